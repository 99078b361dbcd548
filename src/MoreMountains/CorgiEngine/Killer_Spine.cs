/*
 * Drops a spine once when the player touches this object's trigger. After a short wait it moves
 * down at 2 units per second until it reaches the height of the "Pos" child, then snaps there and
 * stops. Initialization puts it back unless the linked checkpoint reports the player has reached
 * it.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Killer_Spine : MonoBehaviour
    {
        public GameObject Spine;
        private Transform BiganPos;
        public CheckPoint _CheckPoint;

        Vector2 OriginPos;
        
        
        bool Action = false;
        float WaitTime = 0.2f;
        bool OneMove = true;
        void Start()
        {
            OriginPos = Spine.transform.position;
            // Found by name; if there is no "Pos" child, transform.Find leaves this null.
            BiganPos = transform.Find("Pos");
        }

     
        void Update()
        {
            if (OneMove == false)
            {
                return;
            }

            if (Action == true)
            {
                WaitTime -= Time.deltaTime;

                if (WaitTime < 0)
                {
                    if (Spine.transform.position.y > BiganPos.position.y)
                    {
                        Spine.transform.Translate(Vector2.down * Time.deltaTime*2);

                      
                    }
                    else
                    {
                        // Snapping to BiganPos also sets x and z and removes any overshoot below
                        // it.
                        Spine.transform.position = BiganPos.position;
                        Action = false;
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
                Action = true;
            }
        }

        public void Initialization()
        {
            if (_CheckPoint.CheckPointPlayer == true)
            {
                return;
            }
            Spine.transform.position = OriginPos;
            // The reset wait is 0.3 s, slightly longer than the first wait of 0.2 s.
            WaitTime = 0.3f;
            OneMove = true;
            Action = false;
        }
    }
}
