using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Singleton kept across scene loads that gives way: a newer one replaces the older, which is
	/// destroyed.
	/// </summary>
	public class PersistentHumbleSingleton<T> : Singleton<T> where T : Component
	{
		protected override void Awake()
		{
			if (_instance != null && _instance != this)
			{
				Destroy(_instance.gameObject);
			}
			_instance = this as T;
			DontDestroyOnLoad(transform.root.gameObject);
		}
	}
}
