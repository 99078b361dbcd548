/*
 * Cycles a spine on a timer. After an initial Delay it moves along its local down axis at
 * AttackSpeed until its world y reaches AttackPos, and holds there. It then creeps back toward its
 * starting y at a tenth of that speed until WaitTime runs out, when a sound plays and the cycle
 * repeats.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Killer_UpSpine : MonoBehaviour
    {
        public GameObject Spine;
        public Transform AttackPos;
        public float AttackSpeed;
        public float WaitTime;
        public float Delay;
        

        Vector3 OriginPos;
        bool SpineUp = true;
        bool SpineDown = false;
        float _WaitTime;
        /// <summary>
        /// The hold at AttackPos lasts 1 s on the first strike and 0.5 s after each reset.
        /// </summary>
        float UpWaitingTime = 1;
        int i = 0;

        void Start()
        {
            OriginPos = Spine.transform.position;

            _WaitTime = WaitTime;
        }

        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so all timers here advance
        /// once per physics step.
        /// </summary>
        void FixedUpdate()
        {
            if (Delay > 0)
            {
                Delay -= Time.deltaTime;
                return;
            }
            if (SpineUp == true)
            {
                //도달X
                if (Spine.transform.position.y < AttackPos.position.y)
                {
                    Spine.transform.Translate(Vector2.down * Time.deltaTime * AttackSpeed);
                }
                else
                {
                    UpWaitingTime -= Time.deltaTime;
                    if (UpWaitingTime < 0)
                    {
                        UpWaitingTime = 0.5f;

                        SpineUp = false;
                        SpineDown = true;
                    }

                }

            }
            //공격 복귀
            else if (SpineDown == true)
            {
                // The return is time-bound: if WaitTime ends before the spine gets home, the next
                // strike starts from wherever it stopped.
                WaitTime -= Time.deltaTime;
                if (WaitTime < 0)
                {
                    WaitTime = _WaitTime;

                    SpineUp = true;
                    SpineDown = false;
                    if (GetComponent<SoundClip>() != null)
                    {
                        GetComponent<SoundClip>().SetSoundOn();

                    }
                }

                //도달X
                if (Spine.transform.position.y > OriginPos.y)
                {
                    Spine.transform.Translate(Vector2.up * Time.deltaTime * AttackSpeed/10);
                }

            }

        }
    }
}
