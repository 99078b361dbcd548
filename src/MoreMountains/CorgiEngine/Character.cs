using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The character: its type, facing, state machines and the input manager that drives a player.
	/// </summary>
	public class Character : MonoBehaviour
	{
		public enum CharacterTypes { Player, AI }
		public enum FacingDirections { Left, Right }

		public CharacterTypes CharacterType = CharacterTypes.AI;
		/// when set, the character turns to face the way it walks
		public bool FlipOnDirectionChange = true;

		public bool IsFacingRight { get; protected set; } = true;
		public InputManager LinkedInputManager { get; protected set; }

		public MMStateMachine<CharacterStates.MovementStates> MovementState = new MMStateMachine<CharacterStates.MovementStates>();
		public MMStateMachine<CharacterStates.CharacterConditions> ConditionState = new MMStateMachine<CharacterStates.CharacterConditions>();
		public MMStateMachine<CharacterStates.ElementalStates> ElemantalState = new MMStateMachine<CharacterStates.ElementalStates>();

		protected CorgiController _controller;

		protected virtual void Start()
		{
			_controller = GetComponent<CorgiController>();
			if (CharacterType == CharacterTypes.Player)
			{
				LinkedInputManager = FindObjectOfType<InputManager>();
			}
		}

		/// <summary>
		/// Turns the character by flipping its x scale.
		/// </summary>
		public virtual void Face(FacingDirections direction)
		{
			bool right = direction == FacingDirections.Right;
			if (right == IsFacingRight)
				return;
			IsFacingRight = right;
			Vector3 scale = transform.localScale;
			transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
		}

		/// <summary>
		/// Stops the character where it is: no gravity, no speed, condition Frozen.
		/// </summary>
		public virtual void Freeze()
		{
			_controller.GravityActive(false);
			_controller.SetForce(Vector2.zero);
			ConditionState.ChangeState(CharacterStates.CharacterConditions.Frozen);
		}

		public virtual void UnFreeze()
		{
			_controller.GravityActive(true);
			ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
		}
	}
}
