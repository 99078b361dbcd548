using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A touch button that can be switched on and off; a disabled one ignores presses.
	/// </summary>
	public class MMTouchButton : MonoBehaviour
	{
		public bool Interactable = true;

		public virtual void DisableButton()
		{
			Interactable = false;
		}

		public virtual void EnableButton()
		{
			Interactable = true;
		}
	}
}
