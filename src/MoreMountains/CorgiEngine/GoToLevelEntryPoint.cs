using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class, when added to a zone activated component, will let you specify a point of entry (through its index in the points of entries' list) in the match level.
	/// </summary>
	public class GoToLevelEntryPoint : FinishLevel 
	{
		/// the index of the entry point the player should spawn look for in the destination level
		[Space(10)]
		[Header("Points of Entry")]
		public int PointOfEntryIndex; 
		/// the direction the player should be facing after using this point of entry
		public Character.FacingDirections FacingDirection;

		public override void GoToNextLevel()
		{
			// The entry point is stored under the destination's name before the base class loads
			// that scene.
			GameManager.Instance.StorePointsOfEntry(LevelName,PointOfEntryIndex,FacingDirection);
			base.GoToNextLevel ();
		}
	}
}
