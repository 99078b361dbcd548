using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Grabs the pushable box the character runs into and drags it along; OffGrap lets it go.
	/// </summary>
	public class CharacterPush : CharacterAbility
	{
		public Pushable GrabbedObject { get; protected set; }

		protected Vector3 _grabOffset;

		protected virtual void OnCollisionEnter2D(Collision2D collision)
		{
			Pushable pushable = collision.gameObject.GetComponent<Pushable>();
			if (pushable == null || GrabbedObject != null)
				return;
			GrabbedObject = pushable;
			_grabOffset = pushable.transform.position - transform.position;
			pushable.CanMove(true);
			PlayAbilitySfx();
		}

		protected virtual void LateUpdate()
		{
			if (GrabbedObject != null)
			{
				GrabbedObject.transform.position = transform.position + _grabOffset;
			}
		}

		public virtual void OffGrap()
		{
			if (GrabbedObject == null)
				return;
			GrabbedObject.CanMove(false);
			GrabbedObject = null;
		}
	}
}
