using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The character's state in water volumes, and the splash it makes going in or out.
	/// </summary>
	public class CharacterInWater : CharacterAbility
	{
		/// set by the volcano's water volume while the character is inside it
		public bool InVolcano;

		/// <summary>
		/// Plays the splash sound.
		/// </summary>
		public virtual void SoundOn()
		{
			PlayAbilitySfx();
		}
	}
}
