using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Moves from point to point along PathElements (world positions), waiting each point's Delay
	/// there, and stops at the last one. A ScriptActivated platform moves only once it is given
	/// authorization.
	/// </summary>
	public class MovingPlatform : MonoBehaviour
	{
		public List<PathMovementElement> PathElements = new List<PathMovementElement>();
		public float MovementSpeed = 3f;
		/// when set, the platform waits for SetMovementAuthorization(true)
		public bool ScriptActivated;

		/// the index of the point the platform heads for, or rests at
		public int _currentIndex;

		protected bool _canMove;
		protected float _waiting;
		protected Vector3 _startPosition;

		protected virtual void Start()
		{
			_startPosition = transform.position;
		}

		public virtual void SetMovementAuthorization(bool status)
		{
			_canMove = status;
		}

		/// <summary>
		/// Back to where it started, at the first point, and stopped until authorized again.
		/// </summary>
		public virtual void MovedReset()
		{
			transform.position = _startPosition;
			_currentIndex = 0;
			_waiting = 0f;
			_canMove = false;
		}

		protected virtual void Update()
		{
			if (ScriptActivated && !_canMove)
				return;
			if (PathElements.Count == 0 || _currentIndex >= PathElements.Count)
				return;
			if (_waiting > 0f)
			{
				_waiting -= Time.deltaTime;
				if (_waiting <= 0f && _currentIndex < PathElements.Count - 1)
				{
					_currentIndex++;
				}
				return;
			}
			PathMovementElement target = PathElements[_currentIndex];
			transform.position = Vector3.MoveTowards(transform.position, target.PathElementPosition, MovementSpeed * Time.deltaTime);
			if (transform.position == target.PathElementPosition && _currentIndex < PathElements.Count - 1)
			{
				_waiting = target.Delay;
				if (_waiting <= 0f)
				{
					_currentIndex++;
				}
			}
		}
	}
}
