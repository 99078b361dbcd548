using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A touch button that can be switched on and off; a disabled one is greyed and ignores presses.
	/// </summary>
	public class MMTouchButton : MonoBehaviour
	{
		public bool Interactable = true;
		public Color DisabledColor = new Color(1f, 1f, 1f, 0.5f);

		public virtual void DisableButton()
		{
			Interactable = false;
			SetColor(DisabledColor);
		}

		public virtual void EnableButton()
		{
			Interactable = true;
			SetColor(Color.white);
		}

		protected virtual void SetColor(Color color)
		{
			Image image = GetComponent<Image>();
			if (image != null)
			{
				image.color = color;
			}
		}
	}
}
