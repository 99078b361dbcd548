using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Whether the character can be killed, and its death.
	/// </summary>
	public class Health : MonoBehaviour
	{
		/// while set, touching a killer does no harm
		public bool Invulnerable;
		/// set while the character is inside a water volume
		public bool OnWater;

		/// <summary>
		/// The character dies: condition Dead, and its controller stops where it is.
		/// </summary>
		public virtual void Kill()
		{
			SetAlive(false);
		}

		/// <summary>
		/// Brings the character back to life after a respawn.
		/// </summary>
		public virtual void Revive()
		{
			SetAlive(true);
		}

		protected virtual void SetAlive(bool alive)
		{
			Character character = GetComponent<Character>();
			if (character != null)
			{
				character.ConditionState.ChangeState(alive ? CharacterStates.CharacterConditions.Normal : CharacterStates.CharacterConditions.Dead);
			}
			CorgiController controller = GetComponent<CorgiController>();
			if (controller != null)
			{
				controller.SetForce(Vector2.zero);
				controller.GravityActive(alive);
			}
		}
	}
}
