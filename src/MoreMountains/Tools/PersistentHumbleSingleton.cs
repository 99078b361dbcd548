using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Singleton kept across scene loads that gives way: a newer one replaces the older, which is
	/// destroyed.
	/// </summary>
	public class PersistentHumbleSingleton<T> : MonoBehaviour where T : Component
	{
		protected static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		protected virtual void Awake()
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
