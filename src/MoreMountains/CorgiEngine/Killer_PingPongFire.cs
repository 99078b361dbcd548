using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Flips the flame particles' start rotation by about pi radians while moving up, so they point
    /// with the direction of travel.
    /// </summary>
    public class Killer_PingPongFire : MonoBehaviour
    {
        Rigidbody2D _Rigidbody2D;
        public ParticleSystem _ParticleSystem;
        // Start is called before the first frame update
        void Start()
        {
            _Rigidbody2D = GetComponent<Rigidbody2D>();
        }

        // Update is called once per frame
        void Update()
        {
            if (_Rigidbody2D.velocity.y > 0)
            {
                _ParticleSystem.startRotation3D = new Vector3(0, 0, 3.12f);
            }
            else
            {
                _ParticleSystem.startRotation3D = new Vector3(0, 0, 0);
            }
        }
    }
}
