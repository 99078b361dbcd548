using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Singleton kept across scene loads: the first one stays, any later copy destroys itself.
	/// </summary>
	public class PersistentSingleton<T> : Singleton<T> where T : Component
	{
		protected override void Awake()
		{
			if (_instance == null)
			{
				_instance = this as T;
				DontDestroyOnLoad(transform.root.gameObject);
			}
			else if (_instance != this)
			{
				Destroy(gameObject);
			}
		}
	}
}
