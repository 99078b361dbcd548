/*
 * Once the player enters its trigger, spawns a Killer at this position every AttackDelay seconds
 * and gives each one this transform as Pos. An Enemy-tagged collider entering the trigger has its
 * parent object destroyed.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzlePlanetAttacker : MonoBehaviour
    {
        public GameObject Killer;

        public float AttackDelay;

        private GameObject _Killer;

        private float _AttackDelay;

        private bool Action;
        // Start is called before the first frame update
        void Start()
        {
            // Keeps the configured delay so the countdown held in AttackDelay can be refilled.
            _AttackDelay = AttackDelay;
        }

        // Update is called once per frame
        void Update()
        {
            if (Action)
            {
                // The first spawn comes one full delay after the player enters. Spawning never
                // stops once started.
                AttackDelay -= Time.deltaTime;

                if (AttackDelay < 0)
                {
                    AttackDelay = _AttackDelay;

                    _Killer = Instantiate(Killer, transform.position, Quaternion.identity);
                    _Killer.GetComponent<PlanetAttacker>().Pos = transform;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision==null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                Action = true;
            }

            if(collision.tag=="Enemy")
            {
                // Destroys the parent, so Enemy-tagged colliders need a parent object.
                Destroy(collision.transform.parent.gameObject);
            }
        }
    }
}
