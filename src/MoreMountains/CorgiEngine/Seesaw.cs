/*
 * Calls JumpOn(true) on the linked PuzzleSeesaw when a BOX-tagged object collides with this one,
 * then ignores further collisions for five seconds.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class Seesaw : MonoBehaviour
    {
        public PuzzleSeesaw _PuzzleSeesaw;
        private bool Return;
        private float ReTurnTime;
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if(Return == true)
            {
                ReTurnTime -= Time.deltaTime;
                if(ReTurnTime < 0)
                {
                    Return = false;
                }
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision == null)
            {
                return;
            }

            // While Return is set, every collision is ignored. Update clears Return once
            // ReTurnTime passes zero.
            if (Return == true)
                return;

            if (collision.gameObject.tag == "BOX")
            {
                Return = true;
                ReTurnTime = 5.0f;
                _PuzzleSeesaw.JumpOn(true);
            }

        }
    }
}
