using UnityEngine;

namespace MoreMountains.Tools
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// GetComponent for hot paths; the component or null.
		/// </summary>
		public static T GetComponentNoAlloc<T>(this GameObject gameObject) where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}
}
