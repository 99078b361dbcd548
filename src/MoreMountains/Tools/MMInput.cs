namespace MoreMountains.Tools
{
	public static class MMInput
	{
		/// the states a button goes through: down on its first frame, pressed while held, up on release
		public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp }

		/// <summary>
		/// A named input button and its state machine.
		/// </summary>
		public class IMButton
		{
			public string ButtonID;
			public MMStateMachine<ButtonStates> State = new MMStateMachine<ButtonStates>();

			public IMButton(string buttonID)
			{
				ButtonID = buttonID;
			}

			/// <summary>
			/// Moves the state one step on from whether the button is held this frame.
			/// </summary>
			public virtual void Update(bool held)
			{
				switch (State.CurrentState)
				{
					case ButtonStates.Off:
					case ButtonStates.ButtonUp:
						State.ChangeState(held ? ButtonStates.ButtonDown : ButtonStates.Off);
						break;
					default:
						State.ChangeState(held ? ButtonStates.ButtonPressed : ButtonStates.ButtonUp);
						break;
				}
			}
		}
	}
}
