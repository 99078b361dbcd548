using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Attach this class to some objects and it'll restart your level if it's the player (and only if it's the player) that gets touched by it
	/// </summary>
	[AddComponentMenu("Corgi Engine/Spawn/Level Restarter")]
	public class LevelRestarter : MonoBehaviour 
	{
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// Only colliders whose Character is of type Player restart the level. Any other
			// collider is ignored.
			Character character=collider.GetComponent<Character>();
			if (character==null) { return; }
			if (character.CharacterType!=Character.CharacterTypes.Player) { return; }
			// Reloading the active scene by name resets every object in the level.
			LoadingSceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
