using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The level's screens: pause and the reward offer shown when a level is finished.
	/// </summary>
	public class GUIManager : Singleton<GUIManager>
	{
		public GameObject PauseScreen;
		public GameObject RewardPanel;
		/// set once the level is finished
		public bool Finish;

		public virtual void SetPause(bool state)
		{
			if (PauseScreen != null)
			{
				PauseScreen.SetActive(state);
			}
		}

		public virtual void ShowRewardContine()
		{
			if (RewardPanel != null)
			{
				RewardPanel.SetActive(true);
			}
		}
	}
}
