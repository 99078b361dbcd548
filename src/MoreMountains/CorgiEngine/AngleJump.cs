/*
 * A springboard that launches the player at an angle and plays a three-sprite press animation.
 * When a Player enters the trigger, it copies this object's rotation and HorizontalPower into the
 * player's CharacterAngleJump and calls AngleJump(). It also sets Action, which Update uses to
 * shift from sprite 1 to sprite 2 after 0.1 s. About 1.5 s later it shows sprite 0 and clears
 * itself. When OtherIMG is set, the sprite is never changed and the animation is skipped.
 */
using UnityEngine;
using Facebook.Unity;
using System;
namespace MoreMountains.CorgiEngine
{
    public class AngleJump : MonoBehaviour
    {
        public float HorizontalPower = 1;
        public bool OtherIMG;
        /// <summary>
        /// Needs at least three entries: 0 is the resting sprite, and 1 and 2 are the press frames.
        /// </summary>
        public Sprite[] _Sprite = new Sprite[3];
        

        float Angle;
        /// <summary>
        /// Both timers count down only while Action is set. They are restored to these starting
        /// values when the animation ends.
        /// </summary>
        float SpriteChangeSpeed = 0.1f;
        float Speed = 1.5f;
        bool Action;

        CharacterAngleJump _CharacterAngleJump;
        private void Start()
        {
            if (!OtherIMG)
            {
                GetComponent<SpriteRenderer>().sprite = _Sprite[0];
            }
        }
        private void Update()
        {
            if (OtherIMG)
            {
                return;
            }
            if (Action)
            {
                if (!OtherIMG)
                {
                    GetComponent<SpriteRenderer>().sprite = _Sprite[1];
                }
                SpriteChangeSpeed -= Time.deltaTime;
                if (SpriteChangeSpeed < 0)
                {
                    if (!OtherIMG)
                    {
                        GetComponent<SpriteRenderer>().sprite = _Sprite[2];
                    }
                    Speed -= Time.deltaTime;
                    // For the last 0.1 s of Speed, sprite 1 is shown again before the board
                    // returns to sprite 0.
                    if (Speed < 0.1f && Speed > 0)
                    {
                        GetComponent<SpriteRenderer>().sprite = _Sprite[1];
                    }
                    else if (Speed < 0)
                    {
                        if (!OtherIMG)
                        {
                            GetComponent<SpriteRenderer>().sprite = _Sprite[0];
                        }
                        Action = false;
                        Speed = 1.5f;
                        SpriteChangeSpeed = 0.1f;
                    }
                }
            }
        }
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            else if (collision.gameObject.tag == "Player")
            {
                // This reads the raw quaternion z component, not an Euler angle in degrees. For
                // example, a 90° z rotation gives about 0.707.
                Angle = transform.rotation.z;
                _CharacterAngleJump = collision.gameObject.GetComponent<CharacterAngleJump>();
                _CharacterAngleJump.HorizontalPower = HorizontalPower;
                // Every value is written before AngleJump() is called, so that call sees this
                // board's power and angle.
                _CharacterAngleJump.JumpOn = false;
                _CharacterAngleJump.Angle = Angle;
                _CharacterAngleJump.TriggerOn = true;
                _CharacterAngleJump.AngleJump();
                Action = true;
                // The SoundClip is optional, and the sound plays only if one is attached.
                if (GetComponent<SoundClip>() != null)
                {
                    GetComponent<SoundClip>().SetSoundOn();
                }
            }

        }
        public void Initialization()
        {
            // If no player has touched this board yet, there is no CharacterAngleJump to reset and
            // the method does nothing.
            if (_CharacterAngleJump == null)
            {
                return;
            }
            _CharacterAngleJump.JumpOn = false;
            _CharacterAngleJump.TriggerOn = false;
            Action = false;

        }
    }
}
