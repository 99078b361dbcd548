/*
 * Pulses an object's uniform scale once it is started. It waits MaxSizeDelay seconds, shrinks at
 * 0.2 per second down to MinScail, holds there for MinSizeDelay seconds, then grows at 0.5 per
 * second back to its starting scale and starts the wait again. Between scaling phases, with Wave
 * on, x and y wobble in opposite directions. Start starts the motion at once only when Wave is on
 * and ScailChange is off; otherwise a Player entering the trigger starts it.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class WaterPlanetScailChange : MonoBehaviour
    {
        public float MaxSizeDelay;
        public float MinSizeDelay;
        public float MinScail;
        public bool Wave = true;
        public bool ScailChange = true;
        /// <summary>
        /// Gates all of Update. It is only ever set to true, so once started the animation keeps
        /// running.
        /// </summary>
        private bool Action = false;

        /// <summary>
        /// These keep the inspector values so the countdown fields can be refilled after each
        /// phase.
        /// </summary>
        private float _MaxSizeDelay;
        private float _MinSizeDelay;

        private bool ScailDown = false;
        private bool ScailUp = false;
        private bool WaveXUp = true;

        /// <summary>
        /// Scail is the current uniform scale; _Scail is the starting x scale that growth returns
        /// to.
        /// </summary>
        private float Scail;
        private float _Scail;
        private float WaveScailx;
        private float WaveScaily;


        private void Start()
        {
            _MaxSizeDelay = MaxSizeDelay;
            _MinSizeDelay = MinSizeDelay;
            // Only x is read; y takes the same value once scaling writes the transform.
            Scail = transform.localScale.x;
            _Scail = Scail;

            if (Wave && !ScailChange)
            {
                Action = true;
            }
        }

        private void Update()
        {
            if(Action)
            {
                
                if(ScailChange)
                {
                    // Counts down each frame. Once it is below zero and growth is not running,
                    // shrinking begins; it stays negative until growth finishes and refills it.
                    MaxSizeDelay -= Time.deltaTime;
                    if(MaxSizeDelay < 0 && !ScailUp)
                    {
                        ScailDown = true;
                    }
                }
                if (ScailDown)
                {
                    // For example, shrinking from 1 to a MinScail of 0.5 takes 2.5 seconds. After
                    // that the scale stays clamped while MinSizeDelay counts down the hold.
                    Scail -= Time.deltaTime * 0.2f;
                    if(Scail < MinScail)
                    {
                        Scail = MinScail;
                        MinSizeDelay -= Time.deltaTime;
                        if(MinSizeDelay < 0)
                        {
                            // Refills the hold timer and hands over to growth.
                            MinSizeDelay = _MinSizeDelay;
                            ScailDown = false;
                            ScailUp = true;
                        }
                    }
                    transform.localScale = new Vector3(Scail, Scail, 1);
                }
                if(ScailUp)
                {
                    // Growth runs faster than shrinking. Overshooting the starting scale clamps
                    // it, refills MaxSizeDelay and ends the cycle.
                    Scail += Time.deltaTime * 0.5f;
                    if (Scail > _Scail)
                    {
                        Scail = _Scail;
                        MaxSizeDelay = _MaxSizeDelay;
                        ScailUp = false;
                    }
                    transform.localScale = new Vector3(Scail, Scail, 1);
                }


                /*
                 * 흔들리는 움직임
                 * */
                if( !ScailUp && !ScailDown && Wave )
                {
                    // y always mirrors x because both start at zero and move opposite ways at 0.02
                    // per second. Direction flips past +0.01 or -0.01, so a full swing between the
                    // limits takes about one second.
                    if (WaveXUp)
                    {
                        WaveScailx += Time.deltaTime * 0.02f;
                        WaveScaily -= Time.deltaTime * 0.02f;
                        if(WaveScailx > 0.01f)
                        {
                            WaveXUp = false;
                        }
                    }
                    else
                    {
                        WaveScailx -= Time.deltaTime * 0.02f;
                        WaveScaily += Time.deltaTime * 0.02f;
                        if (WaveScailx < -0.01f)
                        {
                            WaveXUp = true;
                        }
                    }
                    // The offsets are only applied here, so frames spent shrinking or growing show
                    // the plain scale.
                    transform.localScale = new Vector3(Scail + WaveScailx, Scail + WaveScaily, 1);
                }
            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            // The tag is compared as a string; any other tag leaves Action unchanged.
            if (collision.tag == "Player")
            {
                Action = true;
            }
        }
    }
}
