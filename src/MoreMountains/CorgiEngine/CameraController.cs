using System.Collections;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Follows the player while FollowsPlayer is set. LookOtherPosition sends it to another
	/// target for a while, then back.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		public bool FollowsPlayer = true;
		/// set while the camera shows another target
		public bool CameraMoveOtherPos;
		/// while set, a held look stays on its target
		public bool ReturnPlayer;

		protected Transform _player;
		protected Transform _otherTarget;

		protected virtual void Start()
		{
			GameObject player = GameObject.Find("Pomme");
			if (player != null)
			{
				_player = player.transform;
			}
		}

		protected virtual void LateUpdate()
		{
			Transform target = CameraMoveOtherPos && _otherTarget != null ? _otherTarget : (FollowsPlayer ? _player : null);
			if (target != null)
			{
				transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
			}
		}

		/// <summary>
		/// Looks at target for wait seconds; when held, stays there until ReturnPlayer is cleared.
		/// Then it returns to the player and clears CameraMoveOtherPos.
		/// </summary>
		public virtual void LookOtherPosition(float wait, Transform target, bool hold)
		{
			StopAllCoroutines();
			StartCoroutine(LookAtOther(wait, target, hold));
		}

		protected virtual IEnumerator LookAtOther(float wait, Transform target, bool hold)
		{
			_otherTarget = target;
			CameraMoveOtherPos = true;
			ReturnPlayer = hold;
			yield return new WaitForSeconds(wait);
			if (hold)
			{
				yield return new WaitUntil(() => !ReturnPlayer);
			}
			_otherTarget = null;
			CameraMoveOtherPos = false;
		}
	}
}
