/*
 * Plays a piano note for each key code and opens a door when the most recent keys match a fixed
 * sequence. KeyAdd picks the clip from the code, appends the code to a rolling string and compares
 * it with the answer.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzlePiano : MonoBehaviour
    {
        public AudioClip[] AudioClip = new AudioClip[13];

        public MovingPlatform Door;
        public CameraOtherPosMoved _CameraOtherPosMoved;

        private string answerNumber = string.Empty;

        private bool CanSignal = true;
        private float CanSignalTime = 0.1f;

        public void KeyAdd(string Keyboard)
        {
            if (!CanSignal)
            {
                return;
            }
           

            // A leading 0 is skipped: "06" selects AudioClip[5] and "12" selects AudioClip[11].
            // Codes must be numeric or int.Parse throws.
            if (Keyboard.Substring(0, 1) == "0")
            {
                GetComponent<SoundClip>()._AudioClip = AudioClip[int.Parse(Keyboard.Substring(1, 1)) - 1];
            }

            else
            {
                GetComponent<SoundClip>()._AudioClip = AudioClip[int.Parse(Keyboard) - 1];
            }

            GetComponent<SoundClip>().SetPiano();

            answerNumber += Keyboard;

            // With two-character codes, dropping the first two characters keeps only the last
            // seven keys.
            if (answerNumber.Length > 14)
            {
                answerNumber = answerNumber.Substring(2);
            }

            // Camera and door fire whenever the rolling string equals the sequence, including a
            // later repeat of the full sequence.
            if (answerNumber == "12130602100903")
            {
                _CameraOtherPosMoved.ScriptActives(true);
                Door.SetMovementAuthorization(true);
            }
        }

        private void Update()
        {
            if(!CanSignal)
            {
                CanSignalTime -= Time.deltaTime;

                if(CanSignalTime<0)
                {
                    CanSignalTime = 0.1f;
                    CanSignal = true;
                }
            }

          
        }
    }
}
