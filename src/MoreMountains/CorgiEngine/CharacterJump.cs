/*
 * Jumps when the Action button reports ButtonDown, unless the character is frozen or dead.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Jumps to JumpHeight when the Action button goes down.
	/// </summary>
	public class CharacterJump : CharacterAbility
	{
		public float JumpHeight = 3f;

		protected virtual void Update()
		{
			if (!Permitted || _inputManager == null)
				return;
			if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
			{
				JumpStart();
			}
		}

		public virtual void JumpStart()
		{
			// Take-off speed is sqrt(2·h·|g|): with JumpHeight 3 and gravity -30, sqrt(180) ≈ 13.4
			// units per second.
			_controller.SetVerticalForce(Mathf.Sqrt(2f * JumpHeight * Mathf.Abs(_controller.Parameters.Gravity)));
			_character.MovementState.ChangeState(CharacterStates.MovementStates.Jumping);
			PlayAbilitySfx();
		}
	}
}
