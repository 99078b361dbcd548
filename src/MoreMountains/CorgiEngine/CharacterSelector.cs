using UnityEngine;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// This class can be added to a gameobject to allow the user to select a character off that list at the start of the level
	/// </summary>
	public class CharacterSelector : MonoBehaviour 
	{
		public string DestinationSceneName;
		public Character CharacterPrefab;

		public virtual void StoreCharacterSelection()
		{
			GameManager.Instance.StoreSelectedCharacter(CharacterPrefab);
		}

		public virtual void LoadNextScene()
		{
			// The choice is stored before any load starts, so the destination scene can read it.
			StoreCharacterSelection();
			// Without a level manager in the scene, the scene is loaded directly through the
			// loading scene manager.
			if (LevelManager.Instance!=null)
			{
				LevelManager.Instance.GotoLevel(DestinationSceneName);
			}
			else
			{
				LoadingSceneManager.LoadScene(DestinationSceneName);
			}
		}
	}
}
