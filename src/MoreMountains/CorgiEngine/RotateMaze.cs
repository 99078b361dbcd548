/*
 * Detects a BOX-tagged object entering its trigger, reports the puzzle as solved and lets a linked
 * platform move. It then holds that object at its own position while fading it out over one
 * second.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class RotateMaze : MonoBehaviour
    {
        public PuzzleRotateMaze _PuzzleRotateMaze;
        public MovingPlatform _MovingPlatform;
        private bool Ontrigger;
        private GameObject Ball;
        private float ballAlpha = 1.0f;

        // Update is called once per frame
        void Update()
        {
            if (Ontrigger == true)
            {
                ballAlpha -= Time.deltaTime;

                // Alpha clamps at 0 and the fade stops. Another BOX entry restarts it from 1.
                if (ballAlpha < 0)
                {
                    ballAlpha = 0;
                    Ontrigger = false;
                }
                Ball.transform.position = this.transform.position;
                Ball.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, ballAlpha);
            }

        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
                return;

            if (collision.tag == "BOX")
            {
                Ball = collision.gameObject;
                Ontrigger = true;
                ballAlpha = 1.0f;
                // Both links are optional and are skipped when unassigned.
                if(_PuzzleRotateMaze != null)
                _PuzzleRotateMaze.ClearPuzzleActive();

                if(_MovingPlatform !=null)
                    _MovingPlatform.SetMovementAuthorization(true);
            }

        }
    }
}
