/*
 * Holds two serializable flags that switch music and sound effects on.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class SoundSettings
	{
		/// <summary>
		/// Both flags default to true, so new settings start with sound enabled.
		/// </summary>
		public bool MusicOn = true;
		public bool SfxOn = true;
	}
}
