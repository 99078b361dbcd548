/*
 * Each frame, casts a 10-unit ray to the right against layer mask 256 (layer 8 only). If it hits
 * an object named BOX1 or BOX2, it clears the matching OnPlatform flag on PuzzleBalance.
 */
using UnityEngine;
using Facebook.Unity;
namespace MoreMountains.CorgiEngine
{
    public class Balance : MonoBehaviour
    {
        public PuzzleBalance _PuzzleBalance;

        // Update is called once per frame
        void Update()
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right, 10f, 256);
            // The debug line is only 5 units long, half the ray's length.
            Debug.DrawLine(transform.position, new Vector2(transform.position.x + 5, transform.position.y), Color.red);

            if (!hit)
            {
                return;
            }
            if (hit.collider.gameObject.name == "BOX1")
            {
                _PuzzleBalance.Box1_OnPlatform = false;
            }
            else if (hit.collider.gameObject.name == "BOX2")
            {
                _PuzzleBalance.Box2_OnPlatform = false;
            }


        }
    }
}
