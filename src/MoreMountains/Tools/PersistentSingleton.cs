using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Singleton kept across scene loads: the first one stays, any later copy destroys itself.
	/// </summary>
	public class PersistentSingleton<T> : MonoBehaviour where T : Component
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
