/*
 * Moves this platform in one fixed direction after the player first touches it, and stops it for
 * good when it touches a MIRRORGOAL collider. Initialization places a moving platform back at the
 * last reached checkpoint, using the checkpoint's Y for vertical motion and the matching RePosX
 * entry's X for horizontal motion.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMovingPlatformEscape : MonoBehaviour
    {
        public enum Dir
        {
            Up,
            Down,
            Left,
            Right,
        }

        public Dir Direction;
        public float speed = 0.26f;

        public CheckPoint[] _CheckPoint;

        public Transform[] RePosX;

        public MovingPlatform _MovingPlatform;

        private bool Action;

        private int i;

        private bool End;

        // Update is called once per frame
        void Update()
        {
            if (Action == true)
            {
                if (Direction == Dir.Up)
                {
                    // Translate uses local space, so the direction follows the platform's own
                    // rotation.
                    transform.Translate(Vector2.up * Time.deltaTime * speed);
                }
                else if (Direction == Dir.Down)
                {
                    transform.Translate(Vector2.down * Time.deltaTime * speed);
                }
                else if (Direction == Dir.Left)
                {
                    transform.Translate(Vector2.left * Time.deltaTime * speed);
                }
                else if (Direction == Dir.Right)
                {
                    transform.Translate(Vector2.right * Time.deltaTime * speed);
                }

                if (GetComponent<SoundClip>() != null)
                {
                    // Sound is requested every frame while the platform moves, and only when a
                    // SoundClip is attached.
                    GetComponent<SoundClip>().SetSoundOn();
                }

            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision ==null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                // Only the first player touch starts the motion, and none starts it after End.
                if (End == false)
                {
                    if (Action == false)
                    {
                        Action = true;

                        if (_MovingPlatform != null)
                        {
                            _MovingPlatform.SetMovementAuthorization(true);
                        }
                    }

                }
            }

            // The goal stop is final: End blocks later starts and Initialization does nothing
            // while Action is false.
            if(collision.tag =="MIRRORGOAL")
            {
                Action = false;
                End = true;
            }
        }

        public void Initialization()
        {
            // Does nothing unless the first checkpoint is reached and the platform is moving.
            if (!_CheckPoint[0].CheckPointPlayer)
            {
                return;
            }

            if(!Action)
            {
                return;
            }    

            // Finds the first checkpoint not yet reached and snaps to the one before it. If
            // checkpoints 0 and 1 are reached and 2 is not, a vertical platform goes to checkpoint
            // 1's Y minus 0.5. A horizontal one goes to RePosX[1]'s X. If every checkpoint is
            // reached, nothing moves.
            for (i = 0; i < _CheckPoint.Length; i++)
            {
                if (!_CheckPoint[i].CheckPointPlayer)
                {
                    if (Direction == Dir.Up || Direction == Dir.Down)
                    {
                        transform.position = new Vector3(transform.position.x, _CheckPoint[i - 1].gameObject.transform.position.y-0.5f, transform.position.z);
                    }

                    else
                    {
                        transform.position = new Vector3(RePosX[i - 1].position.x, transform.position.y, transform.position.z);
                    }

                    return;
                }
            }
        }
    }
}
