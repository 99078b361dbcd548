/*
 * Collects button input as a string of digits and opens a door when the digits form a matching
 * number. Answer opens ClearDoor and SecretAnswer opens SecretRoad, each with its camera move.
 * Passing "Reset" empties the input and reinitialises every button.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleColorBoard : MonoBehaviour
    {
        public CTriggerButton[] _CTriggerButton = new CTriggerButton[8];

        public MovingPlatform ClearDoor;
        public CameraOtherPosMoved ClearDoorMoved;
        public MovingPlatform SecretRoad;
        public CameraOtherPosMoved SecretDoorMoved;

        int Answer = 27403156;
        int SecretAnswer = 65130472;

        int i;

        public string CheckAnswer = string.Empty;

        public void AddAnswer (string temp)
        {
            // The exact string "Reset" is a command, not a digit to append.
            if(temp == "Reset")
            {
                CheckAnswer = string.Empty;

                for (i = 0; i < _CTriggerButton.Length; i++)
                {
                    _CTriggerButton[i].Initialization();
                }
                return;
            }
            // CheckAnswer must stay digits only; a leading 0 is dropped when parsing, and a code
            // too long for an int matches neither answer.
            CheckAnswer += temp;

            // The whole input is compared, so stray digits before the code prevent a match until
            // "Reset" clears them.
            if(int.TryParse(CheckAnswer, out int _Answer) && _Answer == Answer)
            {
                ClearDoor.SetMovementAuthorization(true);
                ClearDoorMoved.ScriptActives(true);
            }

            if (int.TryParse(CheckAnswer, out _Answer) && _Answer == SecretAnswer)
            {
                SecretRoad.SetMovementAuthorization(true);
                SecretDoorMoved.ScriptActives(true);
            }
        }
    }
}
