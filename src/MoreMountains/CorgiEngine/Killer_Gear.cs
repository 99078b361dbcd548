/*
 * Moves a gear-mounted spine between its start x and AttackPos x while the player is inside this
 * object's trigger. It waits WaitTime once, then Delay before each leg. At the start of each leg
 * the AutoRotate is enabled and told which way to turn, and at each end it is stopped. Leaving the
 * trigger freezes the spine and rotation mid-leg, and re-entering resumes from the same state.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Killer_Gear : MonoBehaviour
    {
        public enum Direction
        {
            left,
            right
        }
        /// <summary>
        /// Left means the spine travels left to reach AttackPos; the reach tests compare x in that
        /// direction.
        /// </summary>
        public Direction _Direction;
        public GameObject Spine;
        public Transform AttackPos;
        public AutoRotate _AutoRotate;
        public float AttackSpeed;
        public float Delay;
        public float WaitTime;
        

        Vector3 OriginPos;

        bool isCanMoved = false;
        /// <summary>
        /// SpineBiganPos true means the next leg goes out to AttackPos, and SpineAttackPos true
        /// means it goes back. It is public, so the first leg can be chosen from the Inspector.
        /// </summary>
        public bool SpineBiganPos = true;
        bool SpineAttackPos = false;
        /// <summary>
        /// _Delay true means a Delay countdown must finish before the spine moves; CopyDelay
        /// refills the countdown.
        /// </summary>
        bool _Delay = true;
        float CopyDelay;

        void Start()
        {
            OriginPos = Spine.transform.position;

            CopyDelay = Delay;
        }
        void Update()
        {
            if (isCanMoved == true)
            {
                // WaitTime is used up once and never refilled, so it delays only the first
                // activation.
                if (WaitTime > 0)
                {
                    WaitTime -= Time.deltaTime;
                    return;
                }

                //딜레이
                if (_Delay == true)
                {
                    Delay -= Time.deltaTime;
                    if (Delay > 0)
                        return;

                    _Delay = false;
                    Delay = CopyDelay;
                    // The direction passed to AutoRotate is true for the outward leg and false for
                    // the return.
                    _AutoRotate.CanRotate(true);
                    if (SpineBiganPos == true)
                    {
                        _AutoRotate.RotateChange(true);
                    }
                    else
                    {
                        _AutoRotate.RotateChange(false);

                    }
                }


                //공격시작
                if (SpineBiganPos == true)
                {
                    if (_Direction == Direction.left)
                    {
                        //도달X
                        if (Spine.transform.position.x > AttackPos.position.x)
                        {
                            // Translate uses the spine's local axes, so the move is along world x
                            // only while the spine itself is unrotated.
                            Spine.transform.Translate(Vector2.left * Time.deltaTime * AttackSpeed);
                        }
                        else
                        {
                            // On arrival the spine is not snapped to AttackPos, so it can end up
                            // to one frame's step past it.
                            SpineBiganPos = false;
                            SpineAttackPos = true;
                            _AutoRotate.CanRotate(false);
                            _Delay = true;
                        }

                    }
                    else
                    {
                        //도달X
                        if (Spine.transform.position.x < AttackPos.position.x)
                        {
                            Spine.transform.Translate(Vector2.right * Time.deltaTime * AttackSpeed);
                        }
                        else
                        {
                            SpineBiganPos = false;
                            SpineAttackPos = true;
                            _AutoRotate.CanRotate(false);
                            _Delay = true;
                        }
                    }

                }
                //공격 복귀
                else if (SpineAttackPos == true)
                {
                    if (_Direction == Direction.left)
                    {
                        //도달X
                        if (Spine.transform.position.x < OriginPos.x)
                        {
                            Spine.transform.Translate(Vector2.right * Time.deltaTime * AttackSpeed);
                        }
                        else
                        {
                            SpineBiganPos = true;
                            SpineAttackPos = false;
                            // Both ends stop rotation and rearm the delay, which gives a pause at
                            // each turn-around.
                            _AutoRotate.CanRotate(false);
                            _Delay = true;
                        }

                    }
                    else
                    {
                        //도달X
                        if (Spine.transform.position.x > OriginPos.x)
                        {
                            Spine.transform.Translate(Vector2.left * Time.deltaTime * AttackSpeed);
                        }
                        else
                        {
                            SpineBiganPos = true;
                            SpineAttackPos = false;
                            _AutoRotate.CanRotate(false);
                            _Delay = true;
                        }
                    }
                }
            }



        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                isCanMoved = true;
                // Entering starts rotation at once, before any wait or delay has finished.
                _AutoRotate.CanRotate(true);
            }
        }
        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                isCanMoved = false;
                _AutoRotate.CanRotate(false);
            }
        }
    }
}
