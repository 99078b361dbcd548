using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Base of the character's abilities: the character, its controller and input, and the sound
	/// played while the ability is in progress.
	/// </summary>
	public class CharacterAbility : MonoBehaviour
	{
		/// the sound played while the ability runs
		public AudioClip AbilityInProgressSfx;
		/// the character's own sound, kept here while a zone lends AbilityInProgressSfx another one
		public AudioClip SoundClips;

		protected Character _character;
		protected CorgiController _controller;

		protected virtual void Start()
		{
			_character = GetComponent<Character>();
			_controller = GetComponent<CorgiController>();
		}

		protected InputManager _inputManager { get { return _character == null ? null : _character.LinkedInputManager; } }

		/// <summary>
		/// Abilities do nothing while the character is frozen or dead.
		/// </summary>
		protected bool Permitted
		{
			get
			{
				return _character != null
					&& _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Frozen
					&& _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Dead;
			}
		}

		protected virtual AudioSource PlayAbilitySfx()
		{
			if (AbilityInProgressSfx == null)
				return null;
			return SoundManager.Instance.PlaySound(AbilityInProgressSfx, transform.position);
		}
	}
}
