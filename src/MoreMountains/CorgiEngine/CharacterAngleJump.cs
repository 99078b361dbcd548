using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Launches the character off a springboard along the board's tilt. Angle is the board's
	/// rotation.z, the quaternion component, so the tilt is 2 * asin(Angle).
	/// </summary>
	public class CharacterAngleJump : CharacterAbility
	{
		public float JumpPower = 12f;
		/// multiplies the sideways part of the launch
		public float HorizontalPower = 1f;
		public float Angle;
		/// set while the character stands on a springboard
		public bool TriggerOn;
		/// set once the launch has happened
		public bool JumpOn;

		public virtual void AngleJump()
		{
			if (!TriggerOn || JumpOn || !Permitted)
				return;
			double tilt = 2.0 * Math.Asin(Mathf.Clamp(Angle, -1f, 1f));
			Vector2 direction = new Vector2(-(float)Math.Sin(tilt), (float)Math.Cos(tilt));
			_controller.SetForce(new Vector2(direction.x * JumpPower * HorizontalPower, direction.y * JumpPower));
			_character.MovementState.ChangeState(CharacterStates.MovementStates.Jumping);
			JumpOn = true;
			PlayAbilitySfx();
		}
	}
}
