using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Walks the character from the horizontal input. Once Finishlevel is called, the input no
	/// longer drives it and only SetHorizontalMove does. A springboard's launch keeps its sideways
	/// speed until the input steers.
	/// </summary>
	public class CharacterHorizontalMovement : CharacterAbility
	{
		/// units per second at full input
		public float WalkSpeed = 6f;
		/// multiplies the walk speed; 0 stops walking
		public float MovementSpeed = 1f;

		protected float _horizontalMovement;
		protected bool _finishLevel;
		protected CharacterAngleJump _angleJump;

		protected override void Start()
		{
			base.Start();
			_angleJump = GetComponent<CharacterAngleJump>();
		}

		public virtual void SetHorizontalMove(float value)
		{
			_horizontalMovement = value;
		}

		/// <summary>
		/// Hands the character over to the level's finish walk-off.
		/// </summary>
		public virtual void Finishlevel()
		{
			_finishLevel = true;
		}

		protected virtual void Update()
		{
			if (!_finishLevel && _inputManager != null)
			{
				_horizontalMovement = _inputManager.PrimaryMovement.x;
			}
			if (!Permitted || _finishLevel)
				return;
			if (_horizontalMovement != 0 && _character.FlipOnDirectionChange)
			{
				_character.Face(_horizontalMovement > 0 ? Character.FacingDirections.Right : Character.FacingDirections.Left);
			}
			if (_angleJump != null && _angleJump.JumpOn)
			{
				if (_horizontalMovement == 0)
					return;
				_angleJump.JumpOn = false;
			}
			_controller.SetHorizontalForce(_horizontalMovement * WalkSpeed * MovementSpeed);
			UpdateAnimator();
		}

		/// <summary>
		/// Walking while moving, idle when standing, unless another movement is under way.
		/// </summary>
		public virtual void UpdateAnimator()
		{
			CharacterStates.MovementStates state = _character.MovementState.CurrentState;
			if (state == CharacterStates.MovementStates.Idle || state == CharacterStates.MovementStates.Walking)
			{
				_character.MovementState.ChangeState(_horizontalMovement != 0 ? CharacterStates.MovementStates.Walking : CharacterStates.MovementStates.Idle);
			}
		}
	}
}
