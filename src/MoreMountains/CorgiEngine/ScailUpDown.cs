/*
 * Animates this object's scale on one axis after ScailUpStart is called. With MaxScail 0 it
 * shrinks to zero; otherwise it changes by Speed per second until it passes MaxScail. ScailUpStart
 * also turns on a linked camera script, and Initialization stops the animation and zeroes the Y
 * scale.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class ScailUpDown : MonoBehaviour
    {
        public enum Dir
        {
            x,
            y,
        }
        public Dir Direction;
        public float MaxScail;
        public float Speed;
        public CameraOtherPosMoved _CameraOtherPosMoved;
        private float NowScail;
        private bool Upstart = false;

        // Start is called before the first frame update
        void Start()
        {
            if (Direction == Dir.x)
            {
                NowScail = this.transform.localScale.x;
            }
            else
            {
                NowScail = this.transform.localScale.y;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (Upstart == true && MaxScail == 0)
            {
                // Shrinking clamps at exactly 0 before the scale is applied.
                NowScail -= Time.deltaTime * Speed;
                if (NowScail < 0)
                {
                    NowScail = 0;
                    Upstart = false;
                }

                if (Direction == Dir.x)
                {
                    transform.localScale = new Vector2(NowScail, this.transform.localScale.y);
                }
                else
                {
                    transform.localScale = new Vector2(this.transform.localScale.x, NowScail);
                }
            }
            else if (Upstart == true)
            {
                // NowScail always adds Speed times deltaTime here. With Speed 2, going from 1
                // toward a MaxScail of 3 takes about one second and stops on the first frame past
                // 3, without clamping.
                NowScail += Time.deltaTime * Speed;

                if (MaxScail > 0)
                {
                    if (NowScail > MaxScail)
                    {
                        Upstart = false;
                    }
                }
                else if (MaxScail < 0)
                {
                    // For a negative MaxScail, the stop test needs NowScail to fall below it,
                    // which this addition only does with a negative Speed.
                    if (NowScail < MaxScail)
                    {
                        Upstart = false;
                    }
                }

                if (Direction == Dir.x)
                {
                    transform.localScale = new Vector2(NowScail, this.transform.localScale.y);
                }
                else
                {
                    transform.localScale = new Vector2(this.transform.localScale.x, NowScail);
                }
            }
        }

        public void ScailUpStart()
        {
            // Repeat calls while running are ignored, so the camera script is activated once per
            // start.
            if (Upstart == true)
            {
                return;
            }

            Upstart = true;

            if(_CameraOtherPosMoved == null)
                return;

            _CameraOtherPosMoved.ScriptActives(true);
        }

        public void Initialization()
        {
            Upstart = false;
            // Y is zeroed whichever Direction is set. With Dir.x, NowScail then reads the
            // unchanged X.
            transform.localScale = new Vector2(transform.localScale.x, 0);
            if (Direction == Dir.x)
            {
                NowScail = this.transform.localScale.x;
            }
            else
            {
                NowScail = this.transform.localScale.y;
            }
        }
    }
}
