using System;

namespace MoreMountains.Tools
{
	/// <summary>
	/// One achievement of the list: its ID, texts and whether it is unlocked.
	/// </summary>
	[Serializable]
	public class MMAchievement
	{
		public string AchievementID;
		public string Title;
		public string Description;
		public bool UnlockedStatus;

		/// <summary>
		/// Unlocks it once and tells the listeners.
		/// </summary>
		public virtual void UnlockAchievement()
		{
			if (UnlockedStatus)
				return;
			UnlockedStatus = true;
			MMEventManager.TriggerEvent(new MMAchievementUnlockedEvent(this));
		}

		public virtual MMAchievement Copy()
		{
			return (MMAchievement)MemberwiseClone();
		}
	}
}
