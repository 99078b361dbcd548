/*
 * When an object named HintCell collides with this one, it is made a kinematic trigger and pulled
 * toward target at one unit per second, then snapped onto target after two seconds. Times then
 * returns to 2, so a later HintCell hit starts a fresh two-second pull.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleCellopan : MonoBehaviour
    {
        public Transform Pos;

        GameObject Pusher;

        bool PusherOn;

        public Transform target;

        float Times =2;

        private void Update()
        {
            if (PusherOn)
            {
                Times -= Time.deltaTime;
                if (Times < 0)
                {
                    Pusher.transform.position = target.position;
                    PusherOn = false;
                    Times = 2;
                }
                else
                    Pusher.transform.position = Vector3.MoveTowards(Pusher.transform.position, target.position, Time.deltaTime);
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision == null) return;

            if (collision.gameObject.name != "HintCell") return;

            PusherOn = true;
            Pusher = collision.gameObject;
            // As a kinematic trigger, the object is no longer pushed by physics while this script
            // moves it.
            Pusher.GetComponent<BoxCollider2D>().isTrigger = true;
            Pusher.GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }
}
