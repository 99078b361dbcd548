using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Kept across scenes: the sound settings, the background music, and sounds played at a place.
	/// </summary>
	public class SoundManager : PersistentSingleton<SoundManager>
	{
		public SoundSettings Settings = new SoundSettings();

		protected AudioSource _backgroundMusic;

		/// <summary>
		/// Stops the music playing, if any, and loops the given source instead, when music is on.
		/// </summary>
		public virtual void PlayBackgroundMusic(AudioSource musicAudioSource)
		{
			if (!Settings.MusicOn)
				return;
			if (_backgroundMusic != null)
			{
				_backgroundMusic.Stop();
			}
			_backgroundMusic = musicAudioSource;
			_backgroundMusic.loop = true;
			_backgroundMusic.Play();
		}

		/// <summary>
		/// Plays the clip from a new object at location, and returns its source. A clip that does
		/// not loop destroys its object when it ends. Nothing plays while sound effects are off.
		/// </summary>
		public virtual AudioSource PlaySound(AudioClip sfx, Vector3 location, bool loop = false)
		{
			if (!Settings.SfxOn || sfx == null)
				return null;
			GameObject temporaryAudioHost = new GameObject("TempAudio");
			temporaryAudioHost.transform.position = location;
			AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();
			audioSource.clip = sfx;
			audioSource.loop = loop;
			audioSource.Play();
			if (!loop)
			{
				Destroy(temporaryAudioHost, sfx.length);
			}
			return audioSource;
		}
	}
}
