/*
 * Drives a repeating fire trap. While the particle system plays, a child "Killer" box collider is
 * enabled, drifts upward, and grows then shrinks in height. Once the particles stop, the collider
 * is hidden and a countdown restarts the particles, resets the collider, and plays a sound. Start
 * must run first, because it caches the child and its start position.
 */
using MoreMountains.Tools;
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class KillerFire : MonoBehaviour
    {
        Vector2 KillerPos;
        GameObject Collider;
        float KillerSizeY = 0.0001f;
        bool KillerSizeUp = true;

        public bool Roof;
        public float RoofTime;
        /// <summary>
        /// Copy of the Inspector RoofTime, used to refill the countdown each time it runs out.
        /// </summary>
        float _RoofTime;
        // Start is called before the first frame update
        void Start()
        {
            _RoofTime = RoofTime;

            Collider = transform.Find("Killer").gameObject;
            KillerPos = Collider.transform.position;
        }

        // Update is called once per frame
        void Update()
        {
            // All behaviour is gated by Roof; with it false the trap stays as Start left it.
            if(Roof == true) {
                if (GetComponent<ParticleSystem>().isPlaying == false)
                {

                    Collider.SetActive(false);

                    RoofTime -= Time.deltaTime;
                    if (RoofTime < 0)
                    {
                        GetComponent<ParticleSystem>().Play();
                        RoofTime = _RoofTime;
                        KillerSizeY = 0.0001f;
                        Collider.transform.position = KillerPos;

                        KillerSizeUp = true;

                        GetComponent<SoundClip>().SetSoundOn();
                    }


                }
                else
                {
                    Collider.SetActive(true);

                    // Height rises at 0.4 per second until it passes 0.8, which takes about 2
                    // seconds from 0.0001. After that it falls at 0.6 per second for as long as
                    // the particles keep playing.
                    if (KillerSizeY > 0.8f)
                        KillerSizeUp = false;
                    if (KillerSizeUp == true)
                    {
                        KillerSizeY += Time.deltaTime * 0.4f;
                    }
                    else
                    {
                        KillerSizeY -= Time.deltaTime * 0.6f;
                    }

                    Collider.transform.Translate(Vector2.up * Time.deltaTime * 0.33f);

                    Collider.GetComponent<BoxCollider2D>().size = new Vector2(0.17f, KillerSizeY);

                }
            }
        }

    }
}
