/*
 * Plays the sprite array backwards as a one-shot animation. It starts at the last sprite and steps
 * down one index per interval, then destroys the game object after index 0 has been shown for one
 * interval.
 */
using UnityEngine;
using MoreMountains.Tools;
namespace MoreMountains.CorgiEngine
{
    public class SpriteChange : MonoBehaviour
    {
        /// <summary>
        /// When false, the object stays on the last sprite and is never destroyed.
        /// </summary>
        public bool AutoStart = true;
        public Sprite[] _Sprite;
        public float ChangeSpeed;

        /// <summary>
        /// Counts down from 1 at ChangeSpeed per second. With ChangeSpeed 5, each sprite shows for
        /// 0.2 seconds.
        /// </summary>
        float ChangeTime = 1;

        SpriteRenderer _SpriteRenderer;
        int _SpriteCount;


        // Use this for initialization
        void Start()
        {
            _SpriteRenderer = this.GetComponent<SpriteRenderer>();
            _SpriteCount = _Sprite.Length - 1;
            _SpriteRenderer.sprite = _Sprite[_SpriteCount];


        }

        // Update is called once per frame
        void Update()
        {
            if (AutoStart)
            {
                ChangeTime -= Time.deltaTime * ChangeSpeed;
                if (ChangeTime < 0)
                {
                    if (_SpriteCount < 1)
                    {
                        Destroy(this.gameObject);
                        return;
                    }

                    _SpriteCount--;

                    ChangeTime = 1;
                    _SpriteRenderer.sprite = _Sprite[_SpriteCount];
                }
            }

        }
    }
}
