using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Climbs the ladder it touches with the vertical input, without gravity, centred on the ladder
	/// when it asks so.
	/// </summary>
	public class CharacterLadder : CharacterAbility
	{
		public float LadderClimbingSpeed = 2f;
		/// set by the ladder while the character touches it
		public bool LadderColliding;
		public Ladder CurrentLadder;

		public bool Climbing { get; protected set; }

		protected virtual void Update()
		{
			if (!Permitted)
				return;
			if (!LadderColliding || CurrentLadder == null)
			{
				if (Climbing)
				{
					Climbing = false;
					_controller.GravityActive(true);
					_character.MovementState.ChangeState(CharacterStates.MovementStates.Idle);
				}
				return;
			}
			float vertical = _inputManager == null ? 0f : _inputManager.PrimaryMovement.y;
			if (!Climbing && vertical == 0)
				return;
			if (!Climbing)
			{
				Climbing = true;
				_controller.GravityActive(false);
				_character.MovementState.ChangeState(CharacterStates.MovementStates.LadderClimbing);
				PlayAbilitySfx();
				if (CurrentLadder.CenterCharacterOnLadder)
				{
					transform.position = new Vector3(CurrentLadder.transform.position.x, transform.position.y, transform.position.z);
				}
			}
			_controller.SetForce(new Vector2(0f, vertical * LadderClimbingSpeed));
		}
	}
}
