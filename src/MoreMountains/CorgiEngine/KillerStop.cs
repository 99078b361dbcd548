/*
 * Sits on a child of a KillerSpineGravity object; when it touches a collider named "Platform", it
 * stops the parent's spine and plays its own sound clip.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
	public class KillerStop : MonoBehaviour {
		
		KillerSpineGravity _KillerSpineGravity;

		// Use this for initialization
		void Start () {
			// The parent must carry KillerSpineGravity, or the trigger handler has nothing to
			// call.
			_KillerSpineGravity = transform.parent.GetComponent<KillerSpineGravity>();
		}
		
		void OnTriggerEnter2D(Collider2D collision){
			if (collision == null){
					return;
			}
			else if(collision.name == "Platform"){
				_KillerSpineGravity.StopSpine();
				GetComponent<SoundClip>().SetSoundOn();
			}
		}
	}
}
