using System;

namespace MoreMountains.Tools
{
	/// <summary>
	/// This class is used to serialize achievements
	/// </summary>
	[Serializable]
	public class SerializedMMAchievementManager 
	{
		/// the array of achievements to be serialized
		public SerializedMMAchievement[] Achievements;
	}
}
