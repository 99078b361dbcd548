using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// This class holds the display logic for an individual achievement (sprite, text, progress bar)
	/// </summary>
	public class MMAchievementDisplayItem : MonoBehaviour
	{
		/// the background of the achievement when it's locked
		public Image BackgroundLocked;
		/// the background of the achievement when it's unlocked
		public Image BackgroundUnlocked;
		/// the icon to display
		public Image Icon;
		/// the title to display
		public Text Title;
		/// the description to display
		public Text Description;
		/// the progress bar (if any) to display a progress for this achievement
		public ProgressBar ProgressBarDisplay;
	}	
}
