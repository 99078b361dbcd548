using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Holds the achievements loaded from the project's achievement list (Resources/AchievementList)
	/// and keeps their unlocked state in PlayerPrefs, one entry per list ID.
	/// </summary>
	public static class MMAchievementManager
	{
		public static List<MMAchievement> AchievementsList { get { return _achievements; } }

		private static List<MMAchievement> _achievements = new List<MMAchievement>();
		private static string _listID = "AchievementsList";
		private const string _saveKeyPrefix = "MMAchievements_";

		public static void LoadAchievementList()
		{
			_achievements = new List<MMAchievement>();
			MMAchievementList achievementList = Resources.Load<MMAchievementList>("AchievementList");
			if (achievementList == null)
				return;
			_listID = achievementList.AchievementsListID;
			foreach (MMAchievement achievement in achievementList.Achievements)
			{
				_achievements.Add(achievement.Copy());
			}
		}

		public static void UnlockAchievement(string achievementID)
		{
			MMAchievement achievement = AchievementManagerContains(achievementID);
			if (achievement != null)
			{
				achievement.UnlockAchievement();
			}
		}

		private static MMAchievement AchievementManagerContains(string searchedID)
		{
			return _achievements.Find(achievement => achievement.AchievementID == searchedID);
		}

		public static void SaveAchievements()
		{
			SerializedMMAchievementManager saved = new SerializedMMAchievementManager();
			saved.Achievements = new SerializedMMAchievement[_achievements.Count];
			for (int i = 0; i < _achievements.Count; i++)
			{
				saved.Achievements[i] = new SerializedMMAchievement(_achievements[i].AchievementID, _achievements[i].UnlockedStatus);
			}
			PlayerPrefs.SetString(_saveKeyPrefix + _listID, JsonUtility.ToJson(saved));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Applies the saved state to the loaded list; a saved ID the list lacks is skipped.
		/// </summary>
		public static void LoadSavedAchievements()
		{
			string json = PlayerPrefs.GetString(_saveKeyPrefix + _listID, string.Empty);
			if (string.IsNullOrEmpty(json))
				return;
			SerializedMMAchievementManager saved = JsonUtility.FromJson<SerializedMMAchievementManager>(json);
			foreach (SerializedMMAchievement serialized in saved.Achievements)
			{
				MMAchievement achievement = AchievementManagerContains(serialized.AchievementID);
				if (achievement != null)
				{
					achievement.UnlockedStatus = serialized.UnlockedStatus;
				}
			}
		}

		/// <summary>
		/// Deletes the saved state of that list, and locks the loaded achievements when it is theirs.
		/// </summary>
		public static void ResetAchievements(string listID)
		{
			PlayerPrefs.DeleteKey(_saveKeyPrefix + listID);
			if (listID != _listID)
				return;
			foreach (MMAchievement achievement in _achievements)
			{
				achievement.UnlockedStatus = false;
			}
		}
	}
}
