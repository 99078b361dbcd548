/*
 * Checks that the values given to PlayerIn follow 0, 1, 2 … 9 in order, wrapping back to 0 after
 * 9.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMine : MonoBehaviour
    {
        float Answer = 0;

        public bool PlayerIn(string temp)
        {
            // A matching value advances the expected number and returns false. Any other value
            // resets the count to 0 and returns true. Non-numeric text makes int.Parse throw.
            if (int.Parse(temp) == Answer)
            {
                if (Answer == 9)
                {
                    Answer = 0;
                }
                else
                {
                    Answer += 1;
                }

                return false;
            }

            Answer = 0;
            return true;
        }

        public void Initialization()
        {
            Answer = 0;
        }
    }
}
