using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A zone that changes the controllers inside it, with child objects that switches show.
	/// </summary>
	public class CorgiControllerPhysicsVolume2D : MonoBehaviour
	{
		/// objects shown together with the volume
		public GameObject[] ChildObject = new GameObject[0];
	}
}
