/*
 * Turns a wheel and a linked object with the player's left and right input while the player stands
 * in its trigger. OnTriggerStay2D captures the player's character, input manager and horizontal
 * movement ability. Update then pulls the player toward this object's x, zeroes their movement
 * speed and turns input into rotation. Contact with a SafeGold-tagged collider freezes the
 * mechanism and moves it to layer 0 until that collider leaves, which sets layer 8 again.
 */
using UnityEngine;
using MoreMountains.Tools;
namespace MoreMountains.CorgiEngine
{
    public class SafeGold : MonoBehaviour
    {
        public GameObject SafeGoldObject;
        public GameObject WheelObject;
        public Space RotationSpace = Space.Self;
        public Vector3 RotateSpeed;

        private float PlayerOnPosX;
        private bool PlayerOn = false;
        private GameObject Player;
        private Character _character;
        private CorgiController _controller;
        private bool CanMove = true;
        private CharacterHorizontalMovement _CharacterHorizontalMovement;
        protected MMStateMachine<CharacterStates.MovementStates> _movement;
        protected InputManager _inputManager;
        // Start is called before the first frame update
        void Start()
        {
            PlayerOnPosX = this.transform.position.x;

            Vector3 Rote = transform.rotation.eulerAngles;
            // The linked object starts with the same z rotation as this object.
            SafeGoldObject.transform.rotation = Quaternion.Euler(0, 0, Rote.z);
        }

        // Update is called once per frame
        void Update()
        {
            if(CanMove == false)
            {
                return;
            }

            if (Player == null)
            {
                return;
            }

            if (PlayerOn == true)
            {
                float tempSpeed = Time.deltaTime;

                // MoveTowards with a step of deltaTime moves the player at most 1 unit per second
                // toward this object's x. It keeps the player's y and sets z to -1.
                Player.transform.position = Vector3.MoveTowards(Player.transform.position, new Vector3(transform.position.x, Player.transform.position.y, -1), tempSpeed);

                // Zeroing the speed stops walking, so horizontal input only turns the wheel.
                // Leaving the trigger sets the speed back to 1.
                _CharacterHorizontalMovement.MovementSpeed = 0;

                if (_inputManager.PrimaryMovement.x > 0)
                {
                    // Right input turns both objects by the negated RotateSpeed per second, and
                    // left input by RotateSpeed. The sound plays only when a SoundClip is present.
                    WheelObject.transform.Rotate(-RotateSpeed * Time.deltaTime, RotationSpace);
                    SafeGoldObject.transform.Rotate(-RotateSpeed * Time.deltaTime, RotationSpace);

                    if (GetComponent<SoundClip>() != null)
                        GetComponent<SoundClip>().SetSoundOn();
                }
                else if (_inputManager.PrimaryMovement.x < 0)
                {
                    WheelObject.transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);
                    SafeGoldObject.transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);

                    if (GetComponent<SoundClip>() != null)
                        GetComponent<SoundClip>().SetSoundOn();
                }

            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                _character = collision.GetComponent<Character>();

                // Player-tagged colliders without a Character component are ignored.
                if (_character == null)
                {
                    return;
                }

                _controller = _character.GetComponent<CorgiController>();

                Player = collision.gameObject;
                _movement = _character.MovementState;
                _inputManager = _character.LinkedInputManager;
                _CharacterHorizontalMovement = Player.GetComponent<CharacterHorizontalMovement>();
                PlayerOn = true;
            }
            else if(collision.tag == "SafeGold")
            {
                CanMove = false;
                gameObject.layer = 0;
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                _character = collision.GetComponent<Character>();
                if (_character == null)
                {
                    return;
                }

                PlayerOn = false;
                // Player comes from the last OnTriggerStay2D, so the ability is looked up on that
                // stored object.
                _CharacterHorizontalMovement = Player.GetComponent<CharacterHorizontalMovement>();
                _CharacterHorizontalMovement.MovementSpeed = 1;
            }
            else if (collision.tag == "SafeGold")
            {
                CanMove = true;
                gameObject.layer = 8;
            }
        }
    }
}
