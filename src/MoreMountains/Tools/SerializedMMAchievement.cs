using System;

namespace MoreMountains.Tools
{
	/// <summary>
	/// The saved state of one achievement.
	/// </summary>
	[Serializable]
	public class SerializedMMAchievement
	{
		public string AchievementID;
		public bool UnlockedStatus;

		public SerializedMMAchievement(string achievementID, bool unlockedStatus)
		{
			AchievementID = achievementID;
			UnlockedStatus = unlockedStatus;
		}
	}
}
