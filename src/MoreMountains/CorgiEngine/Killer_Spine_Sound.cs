/*
 * Plays this object's SoundClip each time a collider whose object is named "Pos" enters its
 * trigger; all other colliders are ignored.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Killer_Spine_Sound : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if (collision.name == "Pos")
            {
                GetComponent<SoundClip>().SetSoundOn();
            }

        }
    }
}
