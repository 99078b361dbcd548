using System.Collections.Generic;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Kept across scenes: whether the title intro may still play, the entry points chosen for the
	/// levels to come, and the selected character.
	/// </summary>
	public class GameManager : PersistentSingleton<GameManager>
	{
		public struct PointsOfEntryStorage
		{
			public string LevelName;
			public int PointOfEntryIndex;
			public Character.FacingDirections FacingDirection;
		}

		/// the intro plays once per run of the game
		public bool CanIntroPlay = true;
		public Character StoredCharacter;
		public List<PointsOfEntryStorage> PointsOfEntry = new List<PointsOfEntryStorage>();

		/// <summary>
		/// Keeps one entry point per level: a new one replaces that level's old one.
		/// </summary>
		public virtual void StorePointsOfEntry(string levelName, int entryIndex, Character.FacingDirections facingDirection)
		{
			PointsOfEntry.RemoveAll(point => point.LevelName == levelName);
			PointsOfEntry.Add(new PointsOfEntryStorage { LevelName = levelName, PointOfEntryIndex = entryIndex, FacingDirection = facingDirection });
		}

		public virtual void StoreSelectedCharacter(Character selectedCharacter)
		{
			StoredCharacter = selectedCharacter;
		}
	}
}
