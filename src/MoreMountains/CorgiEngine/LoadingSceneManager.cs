using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Loads the scenes of the game.
	/// </summary>
	public class LoadingSceneManager
	{
		public static void LoadScene(string sceneToLoad)
		{
			SceneManager.LoadScene(sceneToLoad);
		}
	}
}
