using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this component to any environment object (platform to wallcling to, etc) to override the global settings for the ability : for example, to create a slippery wall, or on the contrary a very sticky one. You can disable wallclinging entirely on a platform too.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Environment/Wallclinging Override")]
	public class WallClingingOverride : MonoBehaviour 
	{
		/// <summary>
		/// This component only holds settings and does nothing on its own. Range limits the
		/// inspector slider to 0–2, but code can still assign any value.
		/// </summary>
		[Information("Use this component on any platform or surface a Character could usually wallcling to. Here you can override the slow factor (close to 0 : very slow fall, 1 : normal fall, larger than 1 : faster fall than normal), and decide if wallclinging is possible or not.", InformationAttribute.InformationType.Info,false)]
		///whether or not wallclinging is allowed on this surface
		public bool CanWallClingToThis=true;
		/// a value between 0 and whatever and what you think feels good. 1 is the "default" value, close to 0 will lead to a more "slippery" surface (the character will fall slowly), to over 1 will lead to a "stickier" surface (faster fall)
		[Range(0,2)]		
		public float WallClingingSlowFactor=1;		
	}
}
