namespace MoreMountains.Tools
{	
	/// <summary>
	/// A struct used to trigger achievement unlocked events, containing the name of the achievement unlocked
	/// </summary>
	public struct MMAchievementUnlockedEvent
	{
		public MMAchievement Achievement;
		/// <summary>
		/// Wraps the unlocked achievement so listeners receive the whole object.
		/// </summary>
		public MMAchievementUnlockedEvent(MMAchievement newAchievement)
		{
			Achievement = newAchievement;
		}
	}	
}
