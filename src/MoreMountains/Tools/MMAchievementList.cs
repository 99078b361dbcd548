/*
 * An asset, creatable from the editor's create menu, that holds a list of achievements and an ID,
 * which ResetAchievements hands to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MoreMountains.Tools
{	
	[CreateAssetMenu(fileName = "AchievementList", menuName = "MoreMountains/Achievement List")]
	public class MMAchievementList : ScriptableObject 
	{
		public List<MMAchievement> Achievements;
		/// <summary>
		/// Passed as-is to MMAchievementManager.ResetAchievements, so it decides which achievements
		/// get reset.
		/// </summary>
		public string AchievementsListID = "AchievementsList";

		public virtual void ResetAchievements()
		{
			Debug.LogFormat("Reset Achievements");
			MMAchievementManager.ResetAchievements (AchievementsListID);
		}
	}	
}
