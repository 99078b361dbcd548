/*
 * Flips a platform when the player stands on it. After a one-second delay this object shrinks to
 * zero height while Target grows in. After another second it grows back while Target shrinks away,
 * and Initialization restores the starting state. OnTriggerStay2D starts the sequence only if a
 * short ray from BiganPos toward ArrivePos hits layer 9. PlayerColliderOn and PlayerColliderOff
 * select which phase Update runs.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class RotationOnwayPlatform : MonoBehaviour
    {
        public GameObject Target;
        private bool PlayerColliderOn = false;
        private bool PlayerColliderOff = false;
        private float ScaleY;
        private float TargetScaleY;
        private float PosY;
        private float TargetPosY;
        private SpriteRenderer _SpriteRenderer;
        private float TargetRotateTime = 0;
        private float RotateUpTime = 0;
        public Transform BiganPos;
        public Transform ArrivePos;

        private float _RotateTime = 1.0f;
        private float _RotateTime2 = 1.0f;
        private float RotateTime = 0.5f;

        // Start is called before the first frame update
        void Start()
        {
            ScaleY = this.transform.localScale.y;
            PosY = this.transform.localPosition.y;

            TargetScaleY = Target.transform.localScale.y;
            // Both flip phases place this object relative to Target's local Y; Initialization
            // puts it back at its own PosY.
            TargetPosY = Target.transform.localPosition.y;

            // Target starts with zero height, so it stays hidden until the first flip.
            Target.transform.localScale = new Vector2(Target.transform.localScale.x, 0);
            _SpriteRenderer = Target.GetComponent<SpriteRenderer>();
        }

        // Update is called once per frame
        void Update()
        {
            if (PlayerColliderOn == true)
            {
                _RotateTime -= Time.deltaTime;

                if (_RotateTime < 0)
                {
                    // The collider is switched off from the first shrinking frame until
                    // Initialization turns it back on.
                    GetComponent<BoxCollider2D>().enabled = false;
                    
                    RotateTime -= Time.deltaTime;
                    TargetRotateTime += Time.deltaTime * 2;

                    // RotateTime runs from 0.5 to 0, so the factor RotateTime*2 goes from 1 to 0
                    // over half a second. With ScaleY 2, a quarter second in gives a height of 1.
                    // TargetRotateTime climbs at twice that rate, so Target reaches full height at
                    // the same moment.
                    transform.localScale = new Vector2(transform.localScale.x, ScaleY * RotateTime * 2);
                    Target.transform.localScale = new Vector2(Target.transform.localScale.x, TargetScaleY * TargetRotateTime);
                    // The object is kept one full Target sprite height, twice its extents, below
                    // Target's local Y.
                    transform.localPosition = new Vector2(transform.localPosition.x, TargetPosY - _SpriteRenderer.bounds.extents.y * 2);

                    if (RotateTime < 0)
                    {
                        transform.localScale = new Vector2(transform.localScale.x, 0);
                        Target.transform.localScale = new Vector2(Target.transform.localScale.x, TargetScaleY);
                        RotateTime = 0.5f;
                        TargetRotateTime = 0;

                        PlayerColliderOn = false;
                        PlayerColliderOff = true;
                    }
                }
            }
            else if(PlayerColliderOff == true)
            {
                _RotateTime2 -= Time.deltaTime;

                if (_RotateTime2 < 0)
                {
                    RotateUpTime += Time.deltaTime;

                    // RotateUpTime grows by 1 per second, so the regrowth and Target's matching
                    // shrink both take about one second before Initialization runs.
                    transform.localScale = new Vector2(transform.localScale.x, ScaleY * RotateUpTime);
                    Target.transform.localScale = new Vector2(Target.transform.localScale.x, Target.transform.localScale.y - TargetScaleY * Time.deltaTime);
                    transform.localPosition = new Vector2(transform.localPosition.x, TargetPosY - _SpriteRenderer.bounds.extents.y * 2);
                    if (RotateUpTime > 1)
                    {
                        Initialization();
                    }
                }
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if(collision.tag != "Player")
            {
                return;
            }

            Vector3 dir = ArrivePos.position - BiganPos.position;
            dir.Normalize();
            // The ray has length 0.32 and checks layer 9 only; MMDebug draws it in green. A miss
            // leaves the platform idle.
            RaycastHit2D hit = MMDebug.RayCast(BiganPos.position, dir, 0.32f, 1 << 9, Color.green, true);

            if (!hit)
            {

                return;
            }

            if(PlayerColliderOn == true)
            {
                return;
            }

            PlayerColliderOn = true;
            // Both delays restart at one second on every accepted contact.
            _RotateTime = 1;
            _RotateTime2 = 1;

        }

        public void Initialization()
        {
            transform.localPosition = new Vector2(transform.localPosition.x, PosY);
            transform.localScale = new Vector2(transform.localScale.x, ScaleY);
            Target.transform.localScale = new Vector2(Target.transform.localScale.x, 0);

            GetComponent<BoxCollider2D>().enabled = true;
            RotateUpTime = 0;
            PlayerColliderOff = false;
        }
    }
}
