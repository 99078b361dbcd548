using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A class used to define what background music should be played in a persistent way
	/// </summary>
	public class BackgroundMusic : PersistentHumbleSingleton<BackgroundMusic>
	{	
		/// the backgrond music object
		public AudioClip SoundClip;

		protected AudioSource _source;

		/// <summary>
		/// At start, we instantiate our background music
		/// </summary>
		protected virtual void Start () 
		{
			// The source is added at runtime with a 2D blend, so the music plays at the same
			// volume wherever the listener is.
			_source = gameObject.AddComponent<AudioSource>();
			_source.playOnAwake=false;
			_source.spatialBlend=0f;
			_source.rolloffMode=AudioRolloffMode.Logarithmic;
			// The clip loops so the music keeps playing until it is stopped.
			_source.loop = true;
			_source.clip=SoundClip;
			SoundManager.Instance.PlayBackgroundMusic(_source);
		}	
	}
}
