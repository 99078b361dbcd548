/*
 * Loads, by name, whichever scene SceneName holds through Unity's SceneManager when LoadScene is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.MMInterface
{	
	public class SceneSelector : MonoBehaviour 
	{
		public string SceneName;

		public virtual void LoadScene()
		{
			SceneManager.LoadScene (SceneName);
		}
	}
}
