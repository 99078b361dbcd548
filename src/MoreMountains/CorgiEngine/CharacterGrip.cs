using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Holds the character on a grip point, without gravity, until it jumps off or dies.
	/// </summary>
	public class CharacterGrip : CharacterAbility
	{
		public bool Gripping { get; protected set; }

		protected Transform _gripTarget;

		public virtual void StartGripping(Transform gripTarget)
		{
			if (!Permitted)
				return;
			_gripTarget = gripTarget;
			Gripping = true;
			_controller.SetForce(Vector2.zero);
			_controller.GravityActive(false);
			_character.MovementState.ChangeState(CharacterStates.MovementStates.Gripping);
			PlayAbilitySfx();
		}

		protected virtual void Update()
		{
			if (!Gripping)
				return;
			transform.position = _gripTarget.position;
			if (_inputManager != null && _inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
			{
				StopGripping();
				_character.MovementState.ChangeState(CharacterStates.MovementStates.Jumping);
			}
		}

		protected virtual void StopGripping()
		{
			Gripping = false;
			_gripTarget = null;
			_controller.GravityActive(true);
		}

		/// <summary>
		/// Lets go of the grip when the character dies.
		/// </summary>
		public virtual void Dead()
		{
			if (!Gripping)
				return;
			StopGripping();
			_character.MovementState.ChangeState(CharacterStates.MovementStates.Idle);
		}
	}
}
