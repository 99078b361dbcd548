using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Once the player reaches it, it is where the player respawns.
	/// </summary>
	public class CheckPoint : MonoBehaviour
	{
		/// set the first time the player reaches this checkpoint
		public bool CheckPointPlayer;

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			Character character = collider.GetComponent<Character>();
			if (character == null || character.CharacterType != Character.CharacterTypes.Player)
				return;
			if (CheckPointPlayer)
				return;
			CheckPointPlayer = true;
			LevelManager.Instance.SetCurrentCheckpoint(this);
		}
	}
}
