using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Serializable so waypoint lists can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public class PathMovementElement
	{
		/// the world position of this path element
		public Vector3 PathElementPosition;
		/// the delay (in seconds) to wait before reaching this path element and going to the next one
		public float Delay;
	}
}
