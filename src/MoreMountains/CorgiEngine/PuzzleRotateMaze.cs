/*
 * Turns a maze by a wheel the player stands at. While the player is in this trigger, they are
 * pulled to the wheel's x and their horizontal speed is zeroed. Left or right input then rotates
 * both WheelObject and Taget instead of walking. OnTriggerStay2D caches the player, input and
 * movement references, Update reads them, and OnTriggerExit2D gives walking back.
 * ClearPuzzleActive lets the linked platform move and makes Update start the camera script once.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
public class PuzzleRotateMaze : MonoBehaviour  {

	public GameObject Taget;
    public GameObject WheelObject;
    public Space RotationSpace = Space.Self;
    public Vector3 RotateSpeed;
    public MovingPlatform _MovingPlatform;
    public CameraOtherPosMoved _CameraOtherPosMoved;
    private bool ClearPuzzle;
    private bool _ClearPuzzle;
    private GameObject Player;
    private bool PlayerOn;
    private float PlayerOnPosX;
    private Character _character;
    private CorgiController _controller;
    private CharacterHorizontalMovement _CharacterHorizontalMovement;
    protected MMStateMachine<CharacterStates.MovementStates> _movement;
    protected InputManager _inputManager;
    private int i;

    // Use this for initialization
    void Start () {
        PlayerOnPosX = this.transform.position.x;
        Vector3 myVector = transform.rotation.eulerAngles;
        // Gives the maze the same z angle as this object, dropping x and y so it turns only in the
        // 2D plane.
        Taget.transform.rotation = Quaternion.Euler(0, 0, myVector.z);
    }
	
	// Update is called once per frame
	void Update () {
        // _ClearPuzzle latches the first frame ClearPuzzle is seen, so ScriptActives(true) is
        // called once rather than every frame.
        if (!_ClearPuzzle && ClearPuzzle)
        {
            _ClearPuzzle = true;
            _CameraOtherPosMoved.ScriptActives(true);
        }

        if (Player == null)
        {
            return;
        }

        if (PlayerOn)
        {
            float step = Time.deltaTime;
            Player.transform.position = Vector3.MoveTowards(Player.transform.position, new Vector3( this.transform.position.x, Player.transform.position.y, -1), step);
            // Zeroing MovementSpeed makes input turn the wheel instead of moving the character;
            // OnTriggerExit2D sets it back to 1.
            _CharacterHorizontalMovement.MovementSpeed = 0;

            if (_inputManager.PrimaryMovement.x > 0)
            {
                // Right input turns both objects by -RotateSpeed per second; with RotateSpeed (0,
                // 0, 90) that is -90 degrees about z each second.
                WheelObject.transform.Rotate(-RotateSpeed * Time.deltaTime, RotationSpace);
                Taget.transform.Rotate(-RotateSpeed * Time.deltaTime, RotationSpace);
            }
            else if (_inputManager.PrimaryMovement.x < 0)
            {
                WheelObject.transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);
                Taget.transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);
            }
        }
    }

    public void ClearPuzzleActive()
    {
        ClearPuzzle = true;
        if (_MovingPlatform == null)
        {
            return;
        }
        _MovingPlatform.SetMovementAuthorization(true);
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
            // Player here is the object cached by the last trigger stay, and its MovementSpeed is
            // restored to 1.
            _CharacterHorizontalMovement = Player.GetComponent<CharacterHorizontalMovement>();
            _CharacterHorizontalMovement.MovementSpeed = 1;
        }
    }
}
}
