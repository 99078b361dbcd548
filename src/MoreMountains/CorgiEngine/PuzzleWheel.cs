/*
 * Polls a set of trigger buttons every frame and lets a moving platform move once every open
 * button is pressed and no close button is. Update copies each button's ButtonMoved into Open and
 * Close, re-initializes all buttons while the reset button reads as moved, then checks the
 * pattern. The success actions run once because Clear latches.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleWheel : MonoBehaviour
    {
        public GameObject[] OpenButton;
        public GameObject[] CloseButton;
        public GameObject ResetButton;
        public MovingPlatform _MovingPlatform;
        /// <summary>
        /// Serialized values replace these initial sizes. Update indexes OpenButton and CloseButton
        /// with these lengths, so each button array needs at least as many entries.
        /// </summary>
        public bool[] Open = new bool[4];
        public bool[] Close = new bool[6];
        public CameraOtherPosMoved _CameraOtherPosMoved;
        private bool Clear;

        private void Start()
        {
            for (int i = 0; i < Open.Length; i++)
            {
                Open[i] = false;
            }
            for (int i = 0; i < Close.Length; i++)
            {
                Close[i] = false;
            }
        }
        private void Update()
        {
            for (int i = 0; i < Open.Length; i++)
            {
                Open[i] = OpenButton[i].GetComponent<CTriggerButton>().ButtonMoved;
            }
            for (int i = 0; i < Close.Length; i++)
            {
                Close[i] = CloseButton[i].GetComponent<CTriggerButton>().ButtonMoved;
            }
            if (ResetButton.GetComponent<CTriggerButton>().ButtonMoved)
            {
                for (int i = 0; i < Open.Length; i++)
                {
                    OpenButton[i].GetComponent<CTriggerButton>().Initialization();
                }
                for (int i = 0; i < Close.Length; i++)
                {
                    CloseButton[i].GetComponent<CTriggerButton>().Initialization();
                }
            }
            // Any pressed close button ends the frame before the open check, so a wrong button
            // blocks the solution until the buttons are reset.
            for (int i = 0; i < Close.Length; i++)
            {
                if (Close[i] == true)
                {
                    return;
                }
            }
            for (int i = 0; i < Open.Length; i++)
            {
                if (Open[i] == false)
                {
                    return;
                }
            }
            // Clear is never cleared in this class, so the platform authorization and the camera
            // script run a single time.
            if (Clear == false)
            {
                Clear = true;
                _MovingPlatform.SetMovementAuthorization(true);
                _CameraOtherPosMoved.ScriptActives(true);
            }
        }
    }
}
