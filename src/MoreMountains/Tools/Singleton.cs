using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Scene singleton: Instance finds the one in the scene, or creates it.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Component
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
			_instance = this as T;
		}
	}
}
