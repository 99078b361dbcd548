/*
 * Waits until every entry of Answer is true, then once lets _MovingPlatform move and starts the
 * camera move. AnswerCheck sets single entries by index, and Clear stops further checks.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class PuzzleCaculate : MonoBehaviour
    {
        public bool[] Answer = new bool[7];

        public MovingPlatform _MovingPlatform;
        bool Clear;

        public CameraOtherPosMoved _CameraOtherPosMoved;

        int i;

        // Update is called once per frame
        void Update()
        {
            if (Clear) return;

            for(i = 0; i < Answer.Length; i++)
            {
                if (!Answer[i])
                    return;
            }

            Clear = true;
            _MovingPlatform.SetMovementAuthorization(true);
            _CameraOtherPosMoved.ScriptActives(true);
        }

        public void AnswerCheck(int count,bool temp)
        {
            Answer[count] = temp;
        }
    }
}
