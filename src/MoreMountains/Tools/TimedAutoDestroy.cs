using UnityEngine;
using System.Collections;

namespace MoreMountains.Tools
{
	/// <summary>
	/// This class will automatically destroy the object its attached on after a certain amount of seconds has passed since its start.
	/// </summary>
	public class TimedAutoDestroy : MonoBehaviour 
	{
		/// the amount of time (in seconds) before destruction
		public float TimeBeforeDestruction = 2f;
		/// the actual time to wait
		protected WaitForSeconds _timeBeforeDestructionWFS;

		/// <summary>
		/// When the game begins, we initialize our wait and wait to destroy the object the right amount of time
		/// </summary>
		protected virtual void Start()
		{
			// The wait is built once here, so later changes to TimeBeforeDestruction have no
			// effect.
			_timeBeforeDestructionWFS = new WaitForSeconds (TimeBeforeDestruction);
			StartCoroutine(Destruction());
		}

		/// <summary>
		/// Wait for the specified time and then destroys the object.
		/// </summary>
		protected virtual IEnumerator Destruction()
		{
			// Uses scaled time, so nothing is destroyed while Time.timeScale stays at 0.
			yield return _timeBeforeDestructionWFS;
			// Removes the whole GameObject, not just this component.
			Destroy (gameObject);
		}
	}
}
