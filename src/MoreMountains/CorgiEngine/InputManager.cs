using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Reads the engine's Input each frame: the "Horizontal" and "Vertical" axes as PrimaryMovement,
	/// and the "Action" button as ActionButton.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		public Vector2 PrimaryMovement { get; protected set; }
		public MMInput.IMButton ActionButton { get; protected set; } = new MMInput.IMButton("Action");

		protected virtual void Update()
		{
			PrimaryMovement = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			ActionButton.Update(Input.GetButton(ActionButton.ButtonID));
		}
	}
}
