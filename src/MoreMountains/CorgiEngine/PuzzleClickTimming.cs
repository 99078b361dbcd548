/*
 * Runs a timing game once the player has reached _CheckPoint. This object's parent spins, and
 * ClickButtone asks Update to judge whether a BOX-tagged collider is inside this trigger. A hit
 * clears the next stage, resets that stage's two platforms and lets the opening one move; a miss
 * unmarks the previous stage and lets its closing platform move. After a judgement the spin
 * pauses, then a waiting phase runs Area's AutoRotate, and _AudioClip entries 0, 1 and 2 are
 * played for waiting, hit and miss.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleClickTimming : MonoBehaviour
    {
        public GameObject Area;
        GameObject AreaBall;
        public Space RotationSpace = Space.Self;
        

        public MovingPlatform[] _MovingPlatform;
        /// <summary>
        /// _CloseMovingPlatform is indexed like _MovingPlatform, so it needs at least as many
        /// entries; Clear gets one slot per _MovingPlatform entry.
        /// </summary>
        public MovingPlatform[] _CloseMovingPlatform;

        public CheckPoint _CheckPoint;

        bool GameClear;

        /// <summary>
        /// Waiting starts true, so play opens with a one-second wait; later waits last
        /// Random.Range(1, 2) seconds.
        /// </summary>
        bool Waiting = true;
        float WaitTime = 1;

        bool BallWait;
        public bool BallOn;
        /// <summary>
        /// Starts at 1 but is reset to 3, so only the first pause after a judgement lasts one
        /// second.
        /// </summary>
        float BallWaitTime = 1;

        float AreaActiveTime = 3;

        bool[] Clear;
        bool Chack;

        Vector3 RotationSpeed;

        public AudioClip[] _AudioClip = new AudioClip[3];

        int i;
        // Start is called before the first frame update
        void Start()
        {
            Clear = new bool[_MovingPlatform.Length];
            for (i = 0; i < Clear.Length; i++) Clear[i] = false;

            AreaBall = Area.transform.Find("Ball").gameObject;
        }

        // Update is called once per frame
        void Update()
        {
            if (!_CheckPoint.CheckPointPlayer) return;

            // This branch does not return, so the parent keeps spinning below unless a pause is
            // active; SetSoundOn is called on every frame of the wait.
            if (Waiting)
            {
                WaitTime -= Time.deltaTime;
                Area.GetComponent<AutoRotate>().enabled = true;
                if (WaitTime < 0)
                {
                    WaitTime = Random.Range(1f, 2f);
                    Waiting = false;
                    Area.GetComponent<AutoRotate>().enabled = false;
                }

                GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                GetComponent<SoundClip>().SetSoundOn();
            }
            else if(Chack)
            {
                // A click is judged only outside the wait; a click made while waiting stays
                // pending until the wait ends.
                if (BallOn)
                {
                    // A hit marks the lowest uncleared stage: with stages 0 and 1 cleared, stage 2
                    // is marked and its platforms reset. With every stage cleared nothing is
                    // marked and no pause starts. BallOn is cleared afterwards, so the box must
                    // enter the trigger again to count.
                    for (i = 0; i < Clear.Length; i++)
                    {
                        if (!Clear[i])
                        {
                            Chack = false;
                            Clear[i] = true;
                            BallWait = true;
                            _MovingPlatform[i].MovedReset();
                            _CloseMovingPlatform[i].MovedReset();
                            _MovingPlatform[i].SetMovementAuthorization(true);
                            break;
                        }
                    }
                    Chack = false;
                    BallOn = false;

                    GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                    GetComponent<SoundClip>().SetSoundOn();
                    return;
                }
                else
                {
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[2];
                    GetComponent<SoundClip>().SetSoundOn();

                    // A miss with stages 0 to 2 cleared stops at stage 3, unmarks stage 2 and lets
                    // its closing platform move. With none cleared it only pauses; with all
                    // cleared no pause starts and the spin continues.
                    for (i = 0; i < Clear.Length; i++)
                    {
                        if (!Clear[i])
                        {
                            Chack = false;
                            if (i != 0)
                            {
                                Clear[i - 1] = false;
                                _CloseMovingPlatform[i - 1].SetMovementAuthorization(true);
                            }
                            BallWait = true; return;
                        }
                    }
                    Chack = false;
                }
            }

            if (BallWait)
            {
                BallWaitTime -= Time.deltaTime;
                if (BallWaitTime < 0)
                {
                    BallWaitTime = 3;
                    Waiting = true;
                    BallWait = false;
                }
            }
            else
            {
                // Spin is 200 degrees per second plus 20 per cleared stage, so three cleared
                // stages give 260; the negated vector turns the parent clockwise in RotationSpace.
                RotationSpeed = new Vector3(0,0,200);

                float Speed = RotationSpeed.z;
                
                for (i = 0; i < Clear.Length; i++)
                {
                    if (Clear[i])
                        Speed += 20;
                }
                RotationSpeed = new Vector3(0, 0, Speed);

                transform.parent.Rotate(-RotationSpeed * Time.deltaTime, RotationSpace);
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null) return;

            // Only BOX-tagged colliders set or clear BallOn.
            if (collision.tag != "BOX") return;
            BallOn = true;
        }
        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null) return;

            if (collision.tag != "BOX") return;
            BallOn = false;
        }

        public void ClickButtone()
        {
            Chack = true;
        }
    }
}
