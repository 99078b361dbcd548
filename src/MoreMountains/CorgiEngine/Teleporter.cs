using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Moves a player that enters it to its Destination. The destination ignores the arrival until
	/// the player leaves it, so nobody is sent back at once.
	/// </summary>
	public class Teleporter : MonoBehaviour
	{
		public Teleporter Destination;

		protected List<Transform> _ignoreList = new List<Transform>();

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			if (!collider.CompareTag("Player") || Destination == null || _ignoreList.Contains(collider.transform))
				return;
			Destination._ignoreList.Add(collider.transform);
			collider.transform.position = Destination.transform.position;
		}

		protected virtual void OnTriggerExit2D(Collider2D collider)
		{
			_ignoreList.Remove(collider.transform);
		}
	}
}
