using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A zone the player activates by entering it, as many times as its uses allow.
	/// </summary>
	public class ButtonActivated : MonoBehaviour
	{
		/// when off, the zone can be activated MaxNumberOfActivations times only
		public bool UnlimitedActivations = true;
		public int MaxNumberOfActivations = 1;
		/// the sound played when the zone is activated
		public AudioClip ActivationSfx;

		protected int _numberOfActivationsLeft;

		protected virtual void Awake()
		{
			_numberOfActivationsLeft = MaxNumberOfActivations;
		}

		/// <summary>
		/// Whether a use is left.
		/// </summary>
		protected virtual bool CheckNumberOfUses()
		{
			return UnlimitedActivations || _numberOfActivationsLeft > 0;
		}

		/// <summary>
		/// Plays the activation sound; zones add what the activation does.
		/// </summary>
		public virtual void TriggerButtonAction()
		{
			if (ActivationSfx != null)
			{
				SoundManager.Instance.PlaySound(ActivationSfx, transform.position);
			}
		}

		/// <summary>
		/// Counts one use of the zone.
		/// </summary>
		protected virtual void ZoneActivated()
		{
			_numberOfActivationsLeft--;
		}

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.CompareTag("Player"))
			{
				TriggerButtonAction();
			}
		}
	}
}
