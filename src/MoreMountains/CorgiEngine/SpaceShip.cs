/*
 * Bobs the object up and down until the player first touches it, then carries the player along the
 * path of the attached MovingPlatform. On boarding, it snaps back to its start position, starts
 * the platform, turns off the player's gravity and makes the player invulnerable. While the
 * platform's current index is 3 or lower, Update pins the player to the ship each frame. Once the
 * index passes 3, gravity and vulnerability are restored a single time and the player is left
 * free.
 */
using MoreMountains.Tools;
using UnityEngine;


namespace MoreMountains.CorgiEngine
{
    public class SpaceShip : MonoBehaviour
    {
        MovingPlatform _MovingPlatform;
        GameObject Player;
        CorgiController _CorgiController;

        /// <summary>
        /// Rest position. It is both the bottom of the bob and the place the ride starts from.
        /// </summary>
        Vector3 BiganPos;
        Vector3 ArrivePos;
        bool MoveUp = true;
        /// <summary>
        /// True while idle and bobbing. Cleared for good once the player boards.
        /// </summary>
        bool Wave = true;
        /// <summary>
        /// Ensures boarding runs only on the first player contact.
        /// </summary>
        bool OneMove;

        /// <summary>
        /// Ensures the player is released only once.
        /// </summary>
        bool ExitCharacter;

        // Start is called before the first frame update
        void Start()
        {
            _MovingPlatform = this.GetComponent<MovingPlatform>();
            BiganPos = this.transform.position;
            // The top of the bob is 0.2 units above the rest position.
            ArrivePos = new Vector3(this.transform.position.x, this.transform.position.y+0.2f, this.transform.position.z);
        }

        // Update is called once per frame
        void Update()
        {
            if (Wave)
            {
                if (MoveUp)
                {
                    // At 0.2 units per second, each half of the bob takes about one second.
                    this.transform.Translate((Vector2.up) * Time.deltaTime * 0.2f);
                    if (this.transform.position.y > ArrivePos.y)
                    {
                        MoveUp = false;
                    }
                }
                else
                {
                    this.transform.Translate((Vector2.down) * Time.deltaTime * 0.2f);
                    if (this.transform.position.y < BiganPos.y)
                    {
                        MoveUp = true;
                    }
                }
            }
            else
            {
                // After the platform's index passes 3, the player is no longer held.
                if(_MovingPlatform._currentIndex > 3)
                {
                    if (!ExitCharacter)
                    {
                        _CorgiController.GravityActive(true);
                        Player.GetComponent<Health>().Invulnerable = false;
                        ExitCharacter = true;
                    }

                    return;
                }

                // Zeroing the controller force each frame keeps the player's own motion from
                // fighting the forced position. The z of -1 also places the player in front of the
                // ship.
                _CorgiController.SetForce(Vector2.zero);
                Player.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -1);
            }
            
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player" && !OneMove)
            {
                // Resetting to the rest position makes the ride start from the same point,
                // whatever the bob phase was.
                this.transform.position = BiganPos;
                _MovingPlatform.SetMovementAuthorization(true);
                Player = collision.gameObject;
                _CorgiController = Player.GetComponent<CorgiController>();
                _CorgiController.GravityActive(false);
                Player.GetComponent<Health>().Invulnerable = true;
                Wave = false;
                OneMove = true;
            }
        }
    }
}
