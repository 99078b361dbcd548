using System;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A small state machine over an enum: holds the current state.
	/// </summary>
	public class MMStateMachine<T> where T : struct, IComparable, IConvertible, IFormattable
	{
		public T CurrentState { get; protected set; }

		public virtual void ChangeState(T newState)
		{
			CurrentState = newState;
		}
	}
}
