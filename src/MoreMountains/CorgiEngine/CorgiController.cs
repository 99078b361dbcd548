using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[Serializable]
	public class CorgiControllerParameters
	{
		/// vertical acceleration in units per second squared
		public float Gravity = -30f;
	}

	/// <summary>
	/// Moves its transform by its speed every frame, with gravity while it is active. It solves no
	/// collisions.
	/// </summary>
	public class CorgiController : MonoBehaviour
	{
		public CorgiControllerParameters Parameters = new CorgiControllerParameters();

		public Vector2 Speed { get { return _speed; } }

		protected Vector2 _speed;
		protected bool _gravityActive = true;

		public virtual void SetForce(Vector2 force)
		{
			_speed = force;
		}

		public virtual void SetHorizontalForce(float x)
		{
			_speed.x = x;
		}

		public virtual void SetVerticalForce(float y)
		{
			_speed.y = y;
		}

		public virtual void AddHorizontalForce(float x)
		{
			_speed.x += x;
		}

		public virtual void AddVerticalForce(float y)
		{
			_speed.y += y;
		}

		public virtual void GravityActive(bool state)
		{
			_gravityActive = state;
		}

		protected virtual void LateUpdate()
		{
			if (_gravityActive)
			{
				_speed.y += Parameters.Gravity * Time.deltaTime;
			}
			transform.Translate(_speed * Time.deltaTime, Space.World);
		}
	}
}
