/*
 * After an initial Delay in seconds, moves ChangeFire back and forth between BiganPos and
 * ArrivePos, switching target once it is within 0.1 of the current one. Its speed rises the closer
 * it is to this object compared with where it started, capped at 1.5.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleChangeFireRotate : MonoBehaviour
    {
        public GameObject ChangeFire;
        public Transform BiganPos;
        public Transform ArrivePos;

        public float Speed;
        public float Delay;

        float _Dist;

        bool Action;
        bool GoArrive = true;
        // Start is called before the first frame update
        void Start()
        {
            // The starting distance is the reference for the speed formula.
            _Dist = Vector3.Distance(ChangeFire.transform.position, transform.position);
        }

        // Update is called once per frame
        void Update()
        {
            if (!Action)
            {
                Delay -= Time.deltaTime;
                if (Delay < 0)
                {
                    Action = true;
                }
            }
            else
            {
                float Distance = Vector3.Distance(ChangeFire.transform.position, transform.position);
                // FireSpeed = Speed × (_Dist − Distance + 0.1): with Speed 2, _Dist 3 and Distance
                // 2.5 it is 2 × 0.6 = 1.2. Farther than the start gives zero or negative speed,
                // and MoveTowards with a negative step moves away from the target.
                float FireSpeed = Speed * (_Dist - (Distance - 0.1f));
                if (FireSpeed > 1.5f) FireSpeed = 1.5f;
                if (GoArrive)
                {
                    // The arrival test runs before the move, so the reversal takes effect on the
                    // frame after arrival.
                    if (Vector3.Distance(ChangeFire.transform.position, ArrivePos.position) < 0.1f)
                    {
                        GoArrive = false;
                    }
                    ChangeFire.transform.position = Vector2.MoveTowards(ChangeFire.transform.position, ArrivePos.position, Time.deltaTime * FireSpeed);
                }
                else
                {
                    if (Vector3.Distance(ChangeFire.transform.position, BiganPos.position) < 0.1f)
                    {
                        GoArrive = true;
                    }
                    ChangeFire.transform.position = Vector2.MoveTowards(ChangeFire.transform.position, BiganPos.position, Time.deltaTime * FireSpeed);
                }
            }
        }
    }
}
