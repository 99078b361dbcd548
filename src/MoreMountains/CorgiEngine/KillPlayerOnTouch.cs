using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Kills the player that touches it, unless the player is invulnerable. With HideObject set,
	/// the object hides itself HideObjectTime seconds after it shows, so a pool can reuse it.
	/// </summary>
	public class KillPlayerOnTouch : MonoBehaviour
	{
		public bool HideObject;
		public float HideObjectTime = 2f;

		protected float _shownTime;

		protected virtual void OnEnable()
		{
			_shownTime = 0f;
		}

		protected virtual void Update()
		{
			if (!HideObject)
				return;
			_shownTime += Time.deltaTime;
			if (_shownTime >= HideObjectTime)
			{
				gameObject.SetActive(false);
			}
		}

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			Kill(collider);
		}

		protected virtual void OnCollisionEnter2D(Collision2D collision)
		{
			Kill(collision.collider);
		}

		protected virtual void Kill(Collider2D collider)
		{
			Character character = collider.GetComponent<Character>();
			if (character == null || character.CharacterType != Character.CharacterTypes.Player)
				return;
			Health health = character.GetComponent<Health>();
			if (health != null && health.Invulnerable)
				return;
			LevelManager.Instance.KillPlayer(character);
		}
	}
}
