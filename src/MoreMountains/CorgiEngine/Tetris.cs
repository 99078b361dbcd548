/*
 * When this object collides with anything on layer 8, it removes its KillPlayerOnTouch component
 * and turns on its SoundClip.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class Tetris : MonoBehaviour
	{
		void OnCollisionEnter2D(Collision2D collision)
		{

			if (collision == null) return;


			if (collision.gameObject.layer == 8)
			{
				Destroy(GetComponent<KillPlayerOnTouch>());
				GetComponent<SoundClip>().SetSoundOn();
			}

		}




	}
}
