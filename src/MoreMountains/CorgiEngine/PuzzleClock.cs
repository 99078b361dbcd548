/*
 * While CanAction(true) is in effect, turns ClockHand clockwise at RotationSpeed degrees per
 * second and sets every Platform to the hand's z angle, so they turn with it.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleClock : MonoBehaviour
    {
        public GameObject ClockHand;
        public GameObject[] Platform;

        public float RotationSpeed;
        bool Action;

        int i;

        private void Awake()
        {
            // Platforms take the hand's starting angle before the first frame.
            Vector3 ClockAngle = ClockHand.transform.rotation.eulerAngles;
            for (i = 0; i < Platform.Length; i++)
                Platform[i].transform.rotation = Quaternion.Euler(0, 0, ClockAngle.z);
        }

        // Update is called once per frame
        void Update()
        {
            if (!Action) return;

            // The angle is read before this frame's turn, so the platforms trail the hand by one
            // frame's step.
            Vector3 ClockAngle = ClockHand.transform.rotation.eulerAngles;
            ClockHand.transform.Rotate(-Vector3.forward * RotationSpeed * Time.deltaTime);

            for (i = 0; i < Platform.Length; i++)
                Platform[i].transform.rotation = Quaternion.Euler(0, 0, ClockAngle.z);

            // SoundClip is optional; SetSoundOn is called on every active frame.
            if (GetComponent<SoundClip>() != null)
                GetComponent<SoundClip>().SetSoundOn();
        }

        public void CanAction(bool state)
        {
            Action = state;
        }
    }
}
