/*
 * Drives a front attack trap. An attack object fades in and grows, its collider is active while
 * its alpha is above 0.7, and then it fades out. In RoofAttack mode this cycles forever after an
 * initial WaitTime, resting at minimum alpha for AttackDelay between strikes. Otherwise one strike
 * runs, after an AttackDelay countdown, each time Attack is set. Attack is set by ScriptActive, by
 * a Player entering a trigger added in Start, or, with NodelayAttack on, on each frame a player
 * stays inside.
 */
using UnityEngine;
using MoreMountains.Tools;
namespace MoreMountains.CorgiEngine
{
    public class Killer_FrontAttack : MonoBehaviour
    {
        /// <summary>
        /// Chooses which side trigger boxes Start adds: one at x -1, one at +1, both, or none.
        /// </summary>
        public enum Dir
        {
            Left,
            rjght,
            all,
            none
        }
        public Dir Direction;
        public bool RoofAttack;
        public bool NodelayAttack;
        public GameObject AttackOBJ;
        public float AttackDelay;
        public float WaitTime;
        

        BoxCollider2D _BoxCollider2D;

        bool AttackOn = true;
        float AttackOBJAlpha = 0.4f;
        float _AttackDelay;
        bool Attack = false;
        bool RoofArrackStart = false;
        void Start()
        {
            _AttackDelay = AttackDelay;
            // NodelayAttack takes priority over RoofAttack and forces a 0.5 s delay in both the
            // countdown and its reset copy.
            if (NodelayAttack == true)
            {
                RoofAttack = false;
                _AttackDelay = 0.5f;
                AttackDelay = 0.5f;
            }

            if (RoofAttack == true)
            {
                NodelayAttack = false;
            }

            if (Direction == Dir.Left)
            {
                AddCollider(-1);
            }
            else if (Direction == Dir.rjght)
            {
                AddCollider(1);
            }
            else if (Direction == Dir.all)
            {
                AddCollider(-1);
                AddCollider(1);
            }

            // The attack collider starts off; Update alone turns it on during the visible phase.
            AttackOBJ.GetComponent<BoxCollider2D>().enabled = false;
        }

        void Update()
        {
            if (RoofAttack == true)
            {
                if (RoofArrackStart == true)
                {
                    if (AttackOn == true)
                    {
                        // Rising at 5 per second, alpha goes from 0.4 past 0.7 in about 0.06 s and
                        // reaches 1 in about 0.12 s. SetSoundOn is called on each frame alpha is
                        // above 0.7, not just once.
                        AttackOBJAlpha += Time.deltaTime * 5;
                        if (AttackOBJAlpha > 0.7f)
                        {
                            AttackOBJ.GetComponent<BoxCollider2D>().enabled = true;
                            GetComponent<SoundClip>().SetSoundOn();
                        }
                        if (AttackOBJAlpha > 1)
                        {
                            AttackOBJAlpha = 1;
                            AttackOn = false;
                        }
                    }
                    else
                    {
                        // Fading at 1 per second, alpha takes 0.3 s to drop below 0.7 and 0.6 s to
                        // reach the 0.4 floor.
                        AttackOBJAlpha -= Time.deltaTime;

                        if (AttackOBJAlpha < 0.7f)
                        {
                            AttackOBJ.GetComponent<BoxCollider2D>().enabled = false;
                        }
                        if (AttackOBJAlpha < 0.4f)
                        {
                            AttackOBJAlpha = 0.4f;
                            // AttackDelay counts down only while alpha rests at 0.4, so the gap
                            // between strikes is about AttackDelay plus the fade times.
                            AttackDelay -= Time.deltaTime;

                            if (AttackDelay < 0)
                            {
                                AttackDelay = _AttackDelay;
                                AttackOn = true;

                            }
                        }
                    }
                    // Roof mode scales RGB along with alpha, so the sprite also darkens as it
                    // fades; the triggered strike stays white.
                    AttackOBJ.GetComponent<SpriteRenderer>().color = new Color(AttackOBJAlpha, AttackOBJAlpha, AttackOBJAlpha, AttackOBJAlpha);
                    AttackOBJ.transform.localScale = new Vector3(AttackOBJAlpha, AttackOBJAlpha, 1);
                }
                else
                {
                    WaitTime -= Time.deltaTime;
                    if (WaitTime < 0)
                        RoofArrackStart = true;
                }
            }
            else if (Attack == true)
            {
                // The delay is used up before each strike, and the strike begins on the first
                // frame it is no longer positive.
                AttackDelay -= Time.deltaTime;

                if (AttackDelay > 0)
                {
                    return;
                }
                

                if (AttackOn == true)
                {
                    AttackOBJAlpha += Time.deltaTime * 5;
                    if (AttackOBJAlpha > 0.7f)
                    {
                        AttackOBJ.GetComponent<BoxCollider2D>().enabled = true;
                        GetComponent<SoundClip>().SetSoundOn();
                    }
                    if (AttackOBJAlpha > 1)
                    {
                        AttackOBJAlpha = 1;
                        AttackOn = false;
                    }
                }
                else
                {
                    AttackOBJAlpha -= Time.deltaTime;

                    if (AttackOBJAlpha < 0.7f)
                    {
                        AttackOBJ.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // The strike ends at 0.3, below roof mode's 0.4 floor. It then rearms the
                    // delay and clears Attack, so a new trigger is needed for another strike.
                    if (AttackOBJAlpha < 0.3f)
                    {
                        AttackOBJAlpha = 0.3f;
                        AttackDelay = _AttackDelay; 
                        AttackOn = true;
                        Attack = false ;


                    }
                }
                AttackOBJ.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, AttackOBJAlpha);
                AttackOBJ.transform.localScale = new Vector3(AttackOBJAlpha, AttackOBJAlpha, 1);
            }


        }

        /// <summary>
        /// Each call adds another 1 by 1.5 trigger box with its centre offset by dir, so "all" mode
        /// gets two boxes. _BoxCollider2D keeps only the last one added.
        /// </summary>
        void AddCollider(float dir)
        {
            _BoxCollider2D = gameObject.AddComponent<BoxCollider2D>();

            _BoxCollider2D.isTrigger = true;
            _BoxCollider2D.offset = new Vector2(dir, 0);
            _BoxCollider2D.size = new Vector2(1, 1.5f);


        }


        /// <summary>
        /// Lets other scripts start a strike without a player trigger; in RoofAttack mode, Update
        /// ignores Attack.
        /// </summary>
        public void ScriptActive()
        {
            Attack = true;
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                if (RoofAttack == true)
                {
                    return;
                }
                Attack = true;
            }
        }
        /// <summary>
        /// Stay only rearms once a strike has ended, which gives repeated strikes while the player
        /// remains, and only when NodelayAttack is on.
        /// </summary>
        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                if (RoofAttack == true)
                {
                    return;
                }

                if(NodelayAttack == false)
                {
                    return;
                }

                if (Attack == false)
                {
                    Attack = true;
                }
            }
        }
    }
}
