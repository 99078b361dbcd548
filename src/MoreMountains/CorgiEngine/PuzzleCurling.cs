/*
 * Charges and fires a curling shot. While ActionOn holds, Power rises at 5 per second up to 35 and
 * the stick tilts to -Power degrees. After ActionOff it swings back at twice Power degrees per
 * second and, on passing level, hands Power to _CurlingPuck. Neither call has any effect while the
 * puck is moving.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleCurling : MonoBehaviour
    {
        bool Action;
        bool Gamming;

        float Power;

        public CurlingPuck _CurlingPuck;

        // Update is called once per frame
        void Update()
        {
            if(Action && !Gamming)
            {
                Power += Time.deltaTime * 5;
                if (Power > 35)
                    Power = 35;

                transform.rotation = Quaternion.Euler(0, 0, -Power);
            }
            else if(!Action && Gamming)
            {
                // eulerAngles.z reads a tilt of -Power as 360 minus Power, so the swing goes on
                // while z is above 300 or exactly 0, and launch comes once it passes into small
                // positive angles. For example, Power 20 leaves the stick at 340 and swings it
                // back at 40 degrees per second, launching about half a second later.
                if (transform.eulerAngles.z == 0 || transform.eulerAngles.z > 300)
                    transform.Rotate(Vector3.forward * Power * 2 * Time.deltaTime);
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    _CurlingPuck.SetSpeed(Power);
                    Power = 0;
                    Gamming = false;

                    GetComponent<SoundClip>().SetSoundOn();
                }
            }
        }

        public void ActionOn()
        {
            if (_CurlingPuck.Moving) return;
            if (!Action)
            {
                Action = true;
            }
        }
        public void ActionOff()
        {
            if (_CurlingPuck.Moving) return;
            if (Action)
            {
                // A release with no charge yet launches nothing.
                Gamming = Power > 0;
                Action = false;
            }
        }
    }
}
