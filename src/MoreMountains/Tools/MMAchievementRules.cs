using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// This class defines the rules (what triggers an achievement, how often in what conditions) for Achievements in your game.
	/// It's an example of what you're likely to want to do to generate achievement unlock events in your game.
	/// </summary>
	public class MMAchievementRules : MonoBehaviour, MMEventListener<MMGameEvent>
	{
		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected virtual void Awake()
		{
			// The list loads before saved progress, and both happen in Awake so they finish before
			// OnEnable starts listening.
			MMAchievementManager.LoadAchievementList ();
			MMAchievementManager.LoadSavedAchievements ();
		}

		/// <summary>
		/// OnEnable, we start listening to events.
		/// </summary>
		protected virtual void OnEnable()
		{
			// Paired with OnDisable so a disabled component receives no events.
			this.MMEventStartListening<MMGameEvent>();

		}

		/// <summary>
		/// OnDisable, we stop listening to events.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.MMEventStopListening<MMGameEvent>();
		}

		/// <summary>
		/// OnMMEvent we check for MMGameEvents named Save, at which point we save all achievements to disk
		/// You can also add additional rules to generate non-time based achievement unlock events from there
		/// </summary>
		/// <param name="gameEvent">Game event.</param>
		public virtual void OnMMEvent(MMGameEvent gameEvent)
		{
			// Only the "Save" event is handled; any other event name is ignored.
			switch (gameEvent.EventName)
			{
			case "Save":
				MMAchievementManager.SaveAchievements ();
				break;
			}
		}
	}	
}
