/*
 * A rotating puzzle piece with three positions, at 0, 120 and 240 degrees about x. RollingObject
 * picks the next 120° target and plays the sound. Update then turns one degree per frame up to
 * that target and wraps 360 back to 0. It then reports to PuzzleCaculate.AnswerCheck whether
 * Angels / 120 equals Anwer. The report is keyed by this GameObject's name, which must parse as an
 * integer.
 */
using UnityEngine;
using Facebook.Unity;
namespace MoreMountains.CorgiEngine
{
    public class CaculateRoller : MonoBehaviour
    {
        //The answer of Puzzle on Roller
        public int Anwer;
        int CheckAnswer;
        int _Angels=120;
        float Speed = 1f;
        int Angels;
        bool Clear;
        bool Rolling;
        public PuzzleCaculate _PuzzleCaculate;
        private void Start()
        {
            // At start Angels is 0, so only Anwer 0 reports as solved.
            if (Anwer == Angels / 120)
            {
                Clear = true;
            }
            else
            {
                Clear = false;
            }
            _PuzzleCaculate.AnswerCheck(int.Parse(this.gameObject.name), Clear);
        }
        // Update is called once per frame
        void Update()
        {
            if (Rolling)
            {
                // The step is one degree per frame, so each turn takes 120 frames regardless of
                // frame rate.
                Angels++;
                if(Angels == _Angels)
                {
                    Rolling = false;
                    if (Angels==360)
                    {
                        Angels = 0;
                    }
                    // For example, Anwer 2 matches only at 240 (240 / 120 = 2). A full turn back
                    // to 0 gives index 0.
                    if (Anwer == Angels / 120)
                    {
                        Clear = true;
                    }
                    else
                    {
                        Clear = false;
                    }
                    _PuzzleCaculate.AnswerCheck(int.Parse(this.gameObject.name), Clear);
                }
                transform.rotation = Quaternion.Euler(Angels, 0, 0);
            }

        }
        public void RollingObject()
        {
            // Calls made while a turn is still in progress are ignored.
            if (Rolling)
            {
                return;
            }
            Rolling = true;
            if (Angels == 0)
            {
                _Angels = 120;
            }
            else if(Angels==120)
            {
                _Angels = 240;
            }
            else if(Angels == 240)
            {
                _Angels = 360;
            }
            GetComponent<SoundClip>().SetSoundOn();
        }
    }
}
