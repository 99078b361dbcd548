/*
 * Tilts a platform about z toward whatever weighs on it. Boxes that collided with it come first,
 * then a Player inside its trigger, and with neither it drifts back toward level. The collision
 * and trigger callbacks set Box1_OnPlatform, Box2_OnPlatform, OnTriggerd and TriggerdObject, and
 * each frame Update picks BoxOn, InObject or UnObject from those flags. Tilt speed grows with the
 * load's horizontal offset from the platform, and the angle is held within 18 degrees of level for
 * boxes and 28 for the player.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class PuzzleBalance : MonoBehaviour
    {
        /// <summary>
        /// BoxBall[0] is read as box 1 and BoxBall[1] as box 2, and only while the matching flag is
        /// set.
        /// </summary>
        public GameObject[] BoxBall;

        public float RotationSpeed;
        /// <summary>
        /// Set by OnCollisionEnter2D; nothing in this class sets them back to false, so once a box
        /// lands, boxes keep control of the tilt.
        /// </summary>
        public bool Box1_OnPlatform;
        public bool Box2_OnPlatform;

        /// <summary>
        /// InObject reads TriggerdObject only while OnTriggerd is true; both are kept by the Player
        /// trigger callbacks.
        /// </summary>
        bool OnTriggerd;
        float OnTriggerdX;


        GameObject TriggerdObject;

        private void Awake()
        {
            // Starting level puts eulerAngles.z at 0, inside both clamp windows, so tilting can
            // begin.
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        // Update is called once per frame
        private void Update()
        {
            if (Box1_OnPlatform || Box2_OnPlatform)
                BoxOn();
            else
            {
                if (!OnTriggerd)
                    UnObject();
                else
                    InObject();
            }
        }

        void BoxOn()
        {
            // With both boxes on, the load is their midpoint: boxes at x=2 and x=6 with the
            // platform at x=3 give OnTriggerdX = 4 - 3 = 1.
            if (Box1_OnPlatform && Box2_OnPlatform)
                OnTriggerdX = ((BoxBall[0].transform.position.x + BoxBall[1].transform.position.x) * 0.5f) - transform.position.x;
            else if (Box1_OnPlatform)
                OnTriggerdX = BoxBall[0].transform.position.x - transform.position.x;
            else if (Box2_OnPlatform)
                OnTriggerdX = BoxBall[1].transform.position.x - transform.position.x;
            else return;

            // eulerAngles.z wraps into 0..360, so the window -18..+18 degrees is tested as z >=
            // 342 or z <= 18; outside it no turn is applied this frame.
            if (transform.rotation.eulerAngles.z >= 342 || transform.rotation.eulerAngles.z <= 18)
            {
                if (OnTriggerdX < 0)
                {
                    // Vector3.back times a negative offset is a positive z turn, so a load left of
                    // centre tilts the platform counter-clockwise, faster the farther out it is:
                    // offset -2 with RotationSpeed 10 turns 20 degrees per second.
                    transform.Rotate(Vector3.back * RotationSpeed * OnTriggerdX * Time.deltaTime);
                    // An overshoot past 18 is pinned to 17.99 so the next frame still passes the
                    // window test; the < 100 check keeps angles near 360 from matching.
                    if (transform.rotation.eulerAngles.z >= 18)
                        if (transform.rotation.eulerAngles.z < 100)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 17.99f);
                        }
                }

                else if (OnTriggerdX >= 0)
                {
                    // Vector3.forward times the negated offset gives a clockwise turn for a load
                    // right of centre; an offset of exactly 0 lands here and turns nothing.
                    transform.Rotate(Vector3.forward * RotationSpeed * - OnTriggerdX * Time.deltaTime);
                    // Mirror clamp: a turn below 342 is pinned to 342.01, and > 260 keeps small
                    // positive angles from matching.
                    if (transform.rotation.eulerAngles.z <= 342)
                        if (transform.rotation.eulerAngles.z > 260)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 342.01f);
                        }
                }
            }
        }

        void UnObject()
        {
            if (OnTriggerd) return;

            // With no load the platform turns back toward 0 at RotationSpeed degrees per second,
            // forward from the 332..360 side and back from the 0..28 side; the 28-degree window
            // also covers tilts left by the player.
            if (transform.rotation.eulerAngles.z >= 332)
                transform.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
            if (transform.rotation.eulerAngles.z <= 28)
                transform.Rotate(Vector3.back * RotationSpeed * Time.deltaTime);
        }

        void InObject()
        {
            if (!OnTriggerd) return;

            // The player's x offset drives the tilt just as box offsets do in BoxOn, only within
            // the wider 28-degree window.
            OnTriggerdX = TriggerdObject.transform.position.x - transform.position.x;

            if (transform.rotation.eulerAngles.z >= 332 || transform.rotation.eulerAngles.z <= 28)
            {
                if (OnTriggerdX < 0)
                {
                    transform.Rotate(Vector3.back * RotationSpeed * OnTriggerdX * Time.deltaTime);
                    // As for boxes, the < 100 guard tells an overshoot past 28 apart from angles
                    // near 360.
                    if (transform.rotation.eulerAngles.z >= 28)
                        if (transform.rotation.eulerAngles.z < 100)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 27.99f);
                        }
                }

                else if (OnTriggerdX >= 0)
                {
                    transform.Rotate(Vector3.forward * RotationSpeed * -OnTriggerdX * Time.deltaTime);
                    // A clockwise overshoot below 332 is pinned to 332.01.
                    if (transform.rotation.eulerAngles.z <= 332)
                        if (transform.rotation.eulerAngles.z > 260)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 332.01f);
                        }
                }
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision == null) return;

            // Only Player-tagged colliders count; OnTriggerStay2D refreshes the flag and target
            // every physics step while the player stays inside.
            if (collision.tag != "Player") return;

            OnTriggerd = true;

            TriggerdObject = collision.gameObject;
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null) return;

            if (collision.tag != "Player") return;

            // Clearing the flag hands control to UnObject from the next frame.
            OnTriggerd = false;

            TriggerdObject = null;
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision == null) return;

            // Boxes are recognised only by the exact names BOX1 and BOX2; any other collision is
            // ignored.
            if (collision.gameObject.name == "BOX1")
                Box1_OnPlatform = true;
            if (collision.gameObject.name == "BOX2")
                Box2_OnPlatform = true;
        }
    }
}
