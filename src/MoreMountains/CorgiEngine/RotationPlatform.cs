/*
 * Turns and sinks a platform for a limited time once the player or a moving platform touches it.
 * When a checkpoint flag is set, it can also hide a child named Platform after that time. Update
 * drives the motion, OnTriggerEnter2D starts and stops it, and Initialization restores position,
 * rotation, timer and the child.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class RotationPlatform : MonoBehaviour
    {
        public Space RotationSpace = Space.Self;
        public Vector3 RotationSpeed = new Vector3(0, 0, 10);
        public float DownSpeed;
        public float MaxActive;
        public bool Ontriggered;
        private float _MaxActive;
        private Vector2 InitializationPos;
        public bool HidePlatform;
        public CheckPoint _CheckPoint;

        private void Start()
        {
            InitializationPos = transform.position;
            // MaxActive counts down during play, so its starting value is saved here for
            // Initialization.
            _MaxActive = MaxActive;
        }

        public void Initialization()
        {
            Ontriggered = false;
            transform.position = InitializationPos;
            transform.rotation = Quaternion.identity;
            MaxActive = _MaxActive;

            if (HidePlatform == true)
            {
                if (_CheckPoint.CheckPointPlayer == false)
                {
                    transform.Find("Platform").gameObject.SetActive(true);
                }
            }
        }

        private void Update()
        {
            if (HidePlatform == true)
            {
                if (MaxActive < 0)
                {
                    if (_CheckPoint.CheckPointPlayer == true)
                    {
                        transform.Find("Platform").gameObject.SetActive(false);
                    }
                }
            }

            if (Ontriggered == false)
                return;

            MaxActive -= Time.deltaTime;

            // Rotation is RotationSpeed degrees per second in RotationSpace, and y drops by
            // DownSpeed units per second.
            transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
            transform.position = new Vector2(transform.position.x, transform.position.y - DownSpeed * Time.deltaTime);

            if (MaxActive < 0)
            {
                Ontriggered = false;
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
                return;

            if(Ontriggered == true)
            {
                if (collision.tag == "MovingPlatform")
                {
                    // A stop caused by a moving platform keeps the remaining MaxActive. A later
                    // trigger therefore resumes with the time left, not the full amount.
                    Ontriggered = false;
                }
            }
            else if (Ontriggered == false)
            {
                if (collision.tag == "Player" ||  collision.tag == "MovingPlatform")
                {
                    Ontriggered = true;
                }
            }
        }
    }
}
