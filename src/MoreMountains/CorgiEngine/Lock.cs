/*
 * One dial of a combination lock. AddCheckVectorX advances its digit from 0 to 9 and wraps,
 * setting Moved. Update then rotates the transform by RotationSpeed until the angle of its forward
 * vector in the Y-Z plane reaches the stop for that digit, 36 degrees per step. It then reports
 * the digit to PuzzleLock.AnswerCheck. Initialization returns the dial to digit 0 with zero
 * rotation.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class Lock : MonoBehaviour
	{
        public int Index;
        public PuzzleLock _PuzzleLock;
        public Vector3 RotationSpeed;
        public Space RotationSpace = Space.Self;
        public int CheckVectorX;
        bool Moved;

		private void Update()
		{
            if(Moved == true) {
                // Atan2 gives -180 to 180, so digits 1 to 4 stop at -36 to -144, digit 5 near
                // ±180, and digits 6 to 9 at 144 down to 36.
                float angle = Mathf.Atan2(transform.forward.y, transform.forward.z) * Mathf.Rad2Deg;
                // Digit 0 also lands here, with -0 * 36 = 0, so it stops once the angle drops to
                // zero or below.
                if(CheckVectorX < 5) {
                    if(angle > CheckVectorX * -36) {
                        transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
                    }else {
                        _PuzzleLock.AnswerCheck(Index, CheckVectorX);
                        Moved = false;
                    }
                }else if(CheckVectorX == 5) {
                    // Near ±180 the sign flips from frame to frame, so the magnitude is compared
                    // instead: stop once |angle| reaches 179.
                    if(Mathf.Abs(angle) < 179) {
                        transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
                    }else {
                        _PuzzleLock.AnswerCheck(Index, CheckVectorX);
                        Moved = false;
                    }
                }else if(CheckVectorX > 5) {
                    // Past 180 the angle wraps positive, so it keeps turning while still negative;
                    // for digit 7 it stops once the angle is between 0 and 108.
                    if(angle > 360 - CheckVectorX * 36 || angle < 0) {
                        transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
                    }else {
                        _PuzzleLock.AnswerCheck(Index, CheckVectorX);
                        Moved = false;
                    }
                }else if(CheckVectorX == 0) {
                    if(angle > 0) {
                        transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
                    } else {
                        _PuzzleLock.AnswerCheck(Index, CheckVectorX);
                        Moved = false;
                    }
                }
            }
		}

        public void AddCheckVectorX() {
            Moved = true;
            CheckVectorX ++;
            if(CheckVectorX == 10) {
                CheckVectorX = 0;
            }
            // Turning the clip off and on again restarts the click on every step.
            GetComponent<SoundClip>().SetSoundOff();
            GetComponent<SoundClip>().SetSoundOn();
        }

        public void StopRotate() {
            Moved = false;
        }

        public void Initialization() {
            CheckVectorX = 0;
            Moved = false;
            transform.eulerAngles = new Vector3(0,0,0);
        }
    }
}
