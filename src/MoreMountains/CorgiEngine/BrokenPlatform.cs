/*
 * A two-piece platform that folds open after the player lands on it. A Player trigger sets
 * PlayerOn. Update then counts WaitTime down, swings Platform[1] toward -90° and Platform[0]
 * toward +90° at 100° per second, and plays the SoundClip once. When either piece reaches its
 * limit, OnryOn stays false and the platform never moves again until Initialization.
 */
using UnityEngine;
using Facebook.Unity;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class BrokenPlatform : MonoBehaviour
    {
        public GameObject[] Platform = new GameObject[2];
        public CheckPoint _CheckPoint;
        public float WaitTime;
        float RightPlatformZ;
        float LeftPlatformZ;
        bool PlayerOn;
        bool OnryOn = true;
        bool SoundOn;
        /// <summary>
        /// Keeps the inspector delay, because WaitTime itself is used as the countdown.
        /// </summary>
        float _WaitTime;
        void Start()
        {
            _WaitTime = WaitTime;
        }
        // Update is called once per frame
        void Update()
        {
            if (!OnryOn)
            {
                return;
            }
            if (PlayerOn)
            {
                WaitTime -= Time.deltaTime;
                if (WaitTime < 0.0f)
                {
                    RightPlatformZ -= Time.deltaTime * 100;
                    // The pieces move at the same rate, so both reach ±90° about 0.9 s after the
                    // delay runs out.
                    if (RightPlatformZ < -90f)
                    {
                        RightPlatformZ = -90f;
                        PlayerOn = false;
                        OnryOn = false;
                    }
                    Platform[1].transform.rotation = Quaternion.Euler(0, 0, RightPlatformZ);
                    LeftPlatformZ += Time.deltaTime * 100;
                    if (LeftPlatformZ > 90f)
                    {
                        LeftPlatformZ = 90f;
                        PlayerOn = false;
                        OnryOn = false;
                    }
                    Platform[0].transform.rotation = Quaternion.Euler(0, 0, LeftPlatformZ);

                    if (!SoundOn)
                    {
                        SoundOn = true;
                        // This expects a SoundClip on the same GameObject.
                        GetComponent<SoundClip>().SetSoundOn();
                    }
                }
            }

        }
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if (collision.tag == "Player")
            {
                PlayerOn = true;
            }

        }
        public void Initialization()
        {
            // Once the linked checkpoint has been reached, the platform stays open after a
            // respawn.
            if (_CheckPoint != null && _CheckPoint.CheckPointPlayer == true)
            {
                return;
            }
            RightPlatformZ = 0;
            LeftPlatformZ = 0;
            WaitTime = _WaitTime;
            PlayerOn = false;
            OnryOn = true;
            SoundOn = false;
            Platform[0].transform.rotation = Quaternion.Euler(0, 0, LeftPlatformZ);
            Platform[1].transform.rotation = Quaternion.Euler(0, 0, RightPlatformZ);
        }
    }
}
