/*
 * Moves a spine back and forth in x on a timer, regardless of the player. After an initial Delay
 * it pushes toward AttackPos at AttackSpeed for one second. It then creeps back toward its start
 * at a tenth of that speed for WaitTime seconds and plays a sound as the next push begins. The
 * phases switch on time alone, so the spine can stop short of either end.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Killer_HorizontalSpine : MonoBehaviour
    {
        public enum Direction
        {
            left,
            right,
        }
        public Direction _Direction;
        public GameObject Spine;
        public Transform AttackPos;
        public float AttackSpeed;
        public float WaitTime;
        public float Delay;
        

        Vector3 OriginPos;
        bool SpineBiganPos = true;
        bool SpineAttackPos = false;
        /// <summary>
        /// Keeps the Inspector WaitTime so the return phase length can be refilled each cycle.
        /// </summary>
        float _WaitTime;
        float UpWaitingTime = 1;
        int i = 0;

        void Start()
        {
            
            OriginPos = Spine.transform.position;

            _WaitTime = WaitTime;
        }

        void Update()
        {
            if (Delay > 0)
            {
                Delay -= Time.deltaTime;
                return;
            }
            if (SpineBiganPos == true)
            {
                // The push phase lasts one second whatever the distance; the x check only stops
                // movement once AttackPos is reached.
                UpWaitingTime -= Time.deltaTime;
                if(UpWaitingTime < 0)
                {
                    UpWaitingTime = 1;
                    SpineBiganPos = false;
                    SpineAttackPos = true;
                }
                if (_Direction == Direction.left)
                {
                    //도달X
                    if (Spine.transform.position.x > AttackPos.position.x)
                    {
                        Spine.transform.Translate(Vector2.left * Time.deltaTime * AttackSpeed);
                    }
                    

                }
                else
                {
                    //도달X
                    if (Spine.transform.position.x < AttackPos.position.x)
                    {
                        Spine.transform.Translate(Vector2.right * Time.deltaTime * AttackSpeed);
                    }
                }

            }
            //공격 복귀
            else if (SpineAttackPos == true)
            {
                WaitTime -= Time.deltaTime;
                if (WaitTime < 0)
                {
                    WaitTime = _WaitTime;

                    SpineBiganPos = true;
                    SpineAttackPos = false;
                    // SoundClip is optional here; the sound plays only if this object has one.
                    if(GetComponent<SoundClip>() != null)
                    {
                        GetComponent<SoundClip>().SetSoundOn();

                    }
                }
                if (_Direction == Direction.left)
                {
                    //도달X
                    if (Spine.transform.position.x < OriginPos.x)
                    {
                        // Example: AttackSpeed 10 gives 10 units per second outward and 1 unit per
                        // second back.
                        Spine.transform.Translate(Vector2.right * Time.deltaTime * AttackSpeed/10);
                    }
                    

                }
                else
                {
                    //도달X
                    if (Spine.transform.position.x > OriginPos.x)
                    {
                        Spine.transform.Translate(Vector2.left * Time.deltaTime * AttackSpeed/10);
                    }
                }
            }


        }
    }
}
