/*
 * Runs a fill-and-drain water puzzle. While WaterOn is true and the water is not yet full, it
 * raises the Water object's y scale, plays a sound and spawns short-lived splash objects. Once the
 * scale passes NaxWaterY it enters the full phase and flags the bubble. If ice is enabled, the
 * water then fades out while the ice platforms fade in and become solid. Otherwise, whenever the
 * bubble reports both WaterIn and BubbleIn, the water drains, and emptying returns the pump to
 * filling. The camera object's PolygonCollider2D is switched off while water or ice holds the
 * space and on again after draining.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MoreMountains.CorgiEngine
{
    public class WaterPump : MonoBehaviour
    {
        /// <summary>
        /// Optional. The drain phase returns early without it, and the fill phase only flags it
        /// when it is set.
        /// </summary>
        public PuzzleBubble _PuzzleBubble;
        public CameraOtherPosMoved _CameraOtherPosMoved;

        /// <summary>
        /// Only element 0 has its collider toggled, but every element's sprite alpha follows the
        /// ice fade.
        /// </summary>
        public GameObject[] IcePlatform;
        public GameObject Water;
        public GameObject Waters;
        public bool IcePlatformOn = true;
        public bool WaterOn = false;
        /// <summary>
        /// Y scale at which filling stops and the full phase begins.
        /// </summary>
        public float NaxWaterY;
        private bool IceClear;
        /// <summary>
        /// Starts at 234 out of 255 and falls to zero during the ice fade.
        /// </summary>
        private float WaterAlpha = 234f/255f;
        private float IceAlpha = 0f;
        private bool WaterMax = false;
        private int i;

        // Use this for initialization
        void Start()
        {
            // The first ice platform starts non-solid and only gets its collider back once the ice
            // has fully faded in.
            if(IcePlatformOn)
            {
                IcePlatform[0].GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        void Update()
        {
            if (WaterMax == true)
            {
                // Water alpha and ice alpha move in opposite directions at 0.5 per second.
                if (IcePlatformOn && IceClear == false)
                {
                    WaterAlpha -= Time.deltaTime * 0.5f;
                    IceAlpha += Time.deltaTime * 0.5f;
                    // Water alpha reaches zero after about 1.84 seconds, so the water hides just
                    // before the ice becomes solid at 2 seconds.
                    if (WaterAlpha < 0)
                    {
                        WaterAlpha = 0;
                        Water.SetActive(false);
                    }
                    Water.GetComponent<WavySprite>().tint = new Color(255f / 255f, 208f / 255f, 182f / 255f, WaterAlpha);

                    if (IceAlpha > 1)
                    {
                        IceAlpha = 1;
                        IcePlatform[0].GetComponent<BoxCollider2D>().enabled = true;
                        if( _CameraOtherPosMoved != null )
                        {
                            _CameraOtherPosMoved.GetComponent<PolygonCollider2D>().enabled = false;
                        }
                        IceClear = true;
                    }
                    // Every ice platform shares the same alpha, so all of them fade in together.
                    for (i = 0; i < IcePlatform.Length; i++)
                    {
                        IcePlatform[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, IceAlpha);
                    }
                }
                else
                {

                    // Without a bubble there is nothing to trigger draining, so the full water
                    // stays.
                    if (_PuzzleBubble == null)
                    {
                        return;
                    }
                    // Drains at 0.07 per second. For example, a y scale of 1 takes about 14
                    // seconds to empty.
                    if (_PuzzleBubble.WaterIn == true && _PuzzleBubble.BubbleIn)
                    {
                        Water.transform.localScale = new Vector2(Water.transform.localScale.x, Water.transform.localScale.y - Time.deltaTime * 0.07f);

                        if (Water.transform.localScale.y < 0)
                        {
                            _PuzzleBubble.WaterIn = false;
                            _PuzzleBubble.Re_CameraOtherPosMoved();
                            // Clearing WaterMax sends the next frame back to the fill branch,
                            // which fills again if WaterOn is still true.
                            WaterMax = false;
                            if (IcePlatformOn == false)
                            {
                                if(_CameraOtherPosMoved != null )
                                {
                                    _CameraOtherPosMoved.GetComponent<PolygonCollider2D>().enabled = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {                
                if (WaterOn == true)
                {
                    // Rises at 0.5 per second, and the sound is requested every frame it is still
                    // below the limit.
                    if (Water.transform.localScale.y < NaxWaterY)
                    {
                        Water.transform.localScale = new Vector2(Water.transform.localScale.x, Water.transform.localScale.y + Time.deltaTime * 0.5f );
                        GetComponent<SoundClip>().SetSoundOn();
                    }
                    // This is checked after the raise, so the frame that crosses NaxWaterY enters
                    // the full phase straight away.
                    if(Water.transform.localScale.y > NaxWaterY)
                    {
                        WaterMax = true;
                        GetComponent<SoundClip>().SstSounsStop();
                        if (IcePlatformOn == false)
                        {
                            if( _CameraOtherPosMoved != null )
                            {
                                _CameraOtherPosMoved.GetComponent<PolygonCollider2D>().enabled = false;
                            }
                            
                        }
                        if( _PuzzleBubble != null )
                        {
                            _PuzzleBubble.WaterIn = true;
                        }
                    }
                    // Runs on every filling frame, including the crossing one, so one splash
                    // object is spawned per frame.
                    StartCoroutine(WaterInstance());
                }
                else
                {
                    GetComponent<SoundClip>().SstSounsStop();
                }
            }
        }

        /// <summary>
        /// Places one Waters copy within 0.03 of the pump's x at its y, then destroys it after two
        /// seconds.
        /// </summary>
        private IEnumerator WaterInstance()
        {
            float Randomx = Random.Range(-0.03f, 0.03f);
            GameObject _Water = Instantiate(Waters, new Vector2(transform.position.x + Randomx, transform.position.y), Quaternion.identity );
            yield return new WaitForSeconds(2f);
            Destroy(_Water);
        }
    }
}
