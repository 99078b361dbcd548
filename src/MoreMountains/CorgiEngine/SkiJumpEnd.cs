/*
 * Ends the linked ski-jump puzzle by calling EndGame when a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class SkiJumpEnd : MonoBehaviour
    {
        public PuzzleSkiJump _PuzzleSkiJump;
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.tag == "Player")
            {
                _PuzzleSkiJump.EndGame();
            }
        }
    }
}
