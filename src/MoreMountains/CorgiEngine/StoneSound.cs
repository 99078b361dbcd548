/*
 * Gives a physics object positional sounds. Its first contact with any platform layer plays
 * OnPlatformSound, and after that RollingGroundSound starts whenever _AudioSource is null, with
 * pitch following horizontal speed. Each frame the sound source follows the object, and its volume
 * falls off linearly with distance to the player object.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class StoneSound : MonoBehaviour
	{
		public AudioClip OnPlatformSound;
		public AudioClip RollingGroundSound;
		/// <summary>
		/// Distance at which the volume reaches 0.
		/// </summary>
		public float _Dist = 2.5f;

		/// <summary>
		/// Makes only the first platform collision count.
		/// </summary>
		private bool OnryOne = false;
		private bool OnPlatform = false;
		private bool SoundOn = false;
		private bool Rotate = false;
		private AudioSource _AudioSource;
		private Transform Player;



		// Use this for initialization
		void Start()
		{
			// Needs a scene object named "Pomme"; volume is measured from its position.
			Player = GameObject.Find("Pomme").transform;
		}

		// Update is called once per frame
		void Update()
		{
			if (OnPlatform)
			{
				// If a source already exists, the landing sound does not start.
				if(_AudioSource == null)
				_AudioSource = PersistentSingleton<SoundManager>.Instance.PlaySound(OnPlatformSound, this.transform.position, false);

				SoundOn = true;
				OnPlatform = false;
			}
			else if (SoundOn)
			{
				if (_AudioSource == null)
				{
					_AudioSource = PersistentSingleton<SoundManager>.Instance.PlaySound(RollingGroundSound, this.transform.position, false);
					// Only the rolling clip gets velocity-driven pitch.
					Rotate = true;
				}

				
			}

			if (_AudioSource != null)
			{
				_AudioSource.transform.position = this.transform.position;

				if (Rotate)
				{
					float velocity = this.GetComponent<Rigidbody2D>().velocity.x;

					// For example, an x velocity of −1.5 gives pitch 1.5, and standing still gives
					// 0.
					_AudioSource.pitch = Mathf.Abs(velocity);
				}
			}
			
			float dist = Vector2.Distance(this.transform.position, Player.position);
			// For example, with _Dist 2.5 and a distance of 1.25 the volume is 1 − 0.5 = 0.5.
			// Distances of 2.5 or more clamp to 0.
			float volum = 1 - (dist * (1 / _Dist));
			if(volum > 1)
			{
				volum = 1;
			}

			if (volum < 0)
			{
				volum = 0;
			}

			if (_AudioSource != null)
			{
				_AudioSource.volume = volum;
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (OnryOne) return;

			if (collision.gameObject.layer == LayerMask.NameToLayer("Platforms") ||
				collision.gameObject.layer == LayerMask.NameToLayer("OneWayPlatforms") ||
				collision.gameObject.layer == LayerMask.NameToLayer("MovingPlatforms") ||
				collision.gameObject.layer == LayerMask.NameToLayer("MovingOneWayPlatforms"))
			{
				OnPlatform = true;
				OnryOne = true;
			}
		}





	}
}
