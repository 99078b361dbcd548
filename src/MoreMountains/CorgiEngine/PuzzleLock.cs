/*
 * Turns a row of entered digits into a combination and unlocks scene objects when it matches.
 * Start sizes the digit array to the length of Answer. Each AnswerCheck call stores one digit,
 * rebuilds the whole string and compares it with Answer. If SecretCheck is set, it also compares
 * the string with SecretAnswer.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleLock : MonoBehaviour
    {
        public MovingPlatform _MovingPlatform;

        public CameraOtherPosMoved _CameraOtherPosMoved;

        public GravityZone _GravityZone;
        public GravityZone _NormalZone;

        private int[] _Check;

        private string Check;

        public string Answer;

        private int i;

        public bool SecretCheck;
        public string SecretAnswer;
        public MovingPlatform _SecretMovingPlatform;
        public CameraOtherPosMoved _SecretCameraOtherPosMoved;

        void Start()
        {
            // Must run before any AnswerCheck call, and Index must stay below Answer.Length. Slots
            // not yet set stay 0: with Answer "123" and only slot 1 set to 2, the string is "020".
            _Check = new int[Answer.Length];
        }

        public void AnswerCheck(int Index,int temp)
        {
            Check = null;

            _Check[Index] = temp;

            for (i = 0; i < _Check.Length; i++)
            {
                // Each slot is appended through ToString, so a slot value of 10 adds two
                // characters to the string.
                Check += _Check[i].ToString();
            }

            if (Check == Answer)
            {
                if (_MovingPlatform != null)
                {
                    _MovingPlatform.SetMovementAuthorization(true);
                }

                if (_CameraOtherPosMoved != null)
                {
                    _CameraOtherPosMoved.ScriptActives(true);
                }
               
                if(_GravityZone !=null)
                {
                    _GravityZone.gameObject.SetActive(false);
                    // The swap turns the gravity zone off and the normal zone on. _NormalZone is
                    // only touched when _GravityZone is assigned.
                    _NormalZone.gameObject.SetActive(true);
                }

            }

            // This is checked apart from the main answer, so one entry can trigger both results if
            // SecretAnswer equals Answer.
            if(SecretCheck && Check == SecretAnswer)
            {
                _SecretMovingPlatform.SetMovementAuthorization(true);
                _SecretCameraOtherPosMoved.ScriptActives(true);
            }
        }
    }
}
