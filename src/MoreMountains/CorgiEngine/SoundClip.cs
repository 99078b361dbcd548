/*
 * Plays one audio clip through the SoundManager at this object's position, with volume scaled by
 * the object's 2D distance to the player. The player is found by the name "Pomme" and the game
 * state by "Cgame", both looked up in Start. When ScriptOn is false, Update starts the sound
 * itself and keeps it positioned and attenuated every frame. When ScriptOn is true, Update only
 * mutes, and playback comes from the public methods. Every path shares one AudioSource, which the
 * SoundManager creates on first use and which is then reused.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class SoundClip : MonoBehaviour
    {
        public AudioClip _AudioClip;
        /// <summary>
        /// When true, Update returns before starting or moving the sound, so only SetSoundOn,
        /// GameBoySoundOn or SetPiano start it.
        /// </summary>
        public bool ScriptOn;
        /// <summary>
        /// Distance in world units at which the volume falls to zero. The fall is linear from full
        /// volume at distance 0.
        /// </summary>
        public float _Dist = 2.5f;
        /// <summary>
        /// When true, distance attenuation is skipped entirely.
        /// </summary>
        public bool UnDist;
        Transform Player;


        /// <summary>
        /// Cached source returned by SoundManager.PlaySound. Every method reuses it instead of
        /// creating a new one on each call.
        /// </summary>
        AudioSource _AudioSource;
        CGame _CGame;

        // Use this for initialization
        void Start()
        {
            if (GameObject.Find("Pomme") != null)
            {
                Player = GameObject.Find("Pomme").transform;
            }
            if (GameObject.Find("Cgame") != null)
            {
                _CGame = GameObject.Find("Cgame").GetComponent<CGame>();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Pausing mutes the source rather than stopping it. Once unpaused, the volume is
            // recomputed below, but only when ScriptOn is false.
            if(_CGame != null && _CGame.mode == CGame.GameMode.Pause)
            {
                if(_AudioSource != null)
                {
                    _AudioSource.volume = 0;
                }

                return;
            }

            if (!SoundManager.Instance.Settings.MusicOn)
            {
                if (_AudioSource != null)
                {
                    _AudioSource.volume = 0;
                }
                return;
            }

            if (ScriptOn)
            {
                return;
            }
            if (_AudioClip != null)
            {
                if(_AudioSource == null)
                {
                    
                    // Created once. Later frames only move the existing source.
                    _AudioSource = SoundManager.Instance.PlaySound(_AudioClip, this.transform.position);
                }
                // The source follows this object every frame, so moving emitters stay in place
                // acoustically.
                _AudioSource.transform.position = this.transform.position;
            }

            // When UnDist is set, or no player exists, the volume is always full and the player's
            // position is not read.
            if (UnDist || Player == null)
            {
                _AudioSource.volume = 1.0f;
                return;
            }


            float _Distanc = Vector2.Distance(this.transform.position, Player.position);

            // With _Dist 2.5, a distance of 1 gives 1 - 0.4 = 0.6, and a distance of 3 gives -0.2,
            // which the clamp below turns into 0.
            float SourceDist = 1.0f - (_Distanc * (1.0f / _Dist));

            if(SourceDist > 1.0f)
            {
                SourceDist = 1.0f;
            }
            if(SourceDist < 0.0f)
            {
                SourceDist = 0;
            }

            _AudioSource.volume = SourceDist;
        }

        public void SetSoundOn()
        {
            if (!SoundManager.Instance.Settings.MusicOn)
            {
                return;
            }
            if (!ScriptOn)
            {
                return;
            }
            if (_AudioClip != null)
            {

                // The first call creates the source. Later calls replay the clip only if nothing
                // is playing, so repeated calls do not stack.
                if (_AudioSource == null)
                {
                    _AudioSource = SoundManager.Instance.PlaySound(_AudioClip, this.transform.position,false);
                    
                }
                else if (!_AudioSource.isPlaying)
                {
                    _AudioSource.PlayOneShot(_AudioClip);
                }

                // Without attenuation, the volume is left at whatever it already was.
                if (UnDist || Player == null)
                {
                    return;
                }


                float _Distanc = Vector2.Distance(this.transform.position, Player.position);

                float SourceDist = 1.0f - (_Distanc * (1.0f / _Dist));

                if (SourceDist > 1.0f)
                {
                    SourceDist = 1.0f;
                }
                if (SourceDist < 0.0f)
                {
                    SourceDist = 0;
                }

                _AudioSource.volume = SourceDist;
            }



            
        }

        public void GameBoySoundOn()
        {
            if (!SoundManager.Instance.Settings.MusicOn)
            {
                return;
            }
            if (!ScriptOn)
            {
                return;
            }
            if (_AudioClip != null)
            {

                if (_AudioSource == null)
                {
                    _AudioSource = SoundManager.Instance.PlaySound(_AudioClip, this.transform.position, false);

                }
                else
                {
                    // Unlike SetSoundOn, this replays on every call even while the clip is still
                    // sounding, so calls overlap.
                    _AudioSource.PlayOneShot(_AudioClip);
                }
                
            }
        }

        public void SetSoundOff()
        {
            if (!SoundManager.Instance.Settings.MusicOn)
            {
                return;
            }
            // The stop routine checks MusicOn again itself.
            SstSounsStop();
        }


        /// <summary>
        /// Unlike SetSoundOn and GameBoySoundOn, this ignores ScriptOn and does not check
        /// _AudioClip for null.
        /// </summary>
        public void SetPiano()
        {
            if (!SoundManager.Instance.Settings.MusicOn)
            {
                return;
            }

            if (_AudioSource == null)
            {
                _AudioSource = SoundManager.Instance.PlaySound(_AudioClip, this.transform.position, false);

            }
            else
            {
                _AudioSource.PlayOneShot(_AudioClip);
            }


        }

        public void SstSounsStop()
        {
            if (!SoundManager.Instance.Settings.MusicOn)
            {
                return;
            }
            if (_AudioSource != null)
            {
                _AudioSource.Stop();
            }
        }

        /// <summary>
        /// Sets the volume regardless of the music setting. When ScriptOn is false, the next Update
        /// overwrites this value with the distance-based one.
        /// </summary>
        public virtual void MusicVolum(float temp)
        {
            if(_AudioSource != null)
            {
                _AudioSource.volume = temp;
            }
        }
    }
}
