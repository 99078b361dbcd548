/*
 * Tilts a seesaw through its AutoRotate component. While the player stands on it, the rotation
 * speed follows the player's horizontal offset until a tilt limit is reached. Once the player
 * leaves, it turns back toward level at a speed of 4. OnTriggerStay2D updates the offset, and
 * OnTriggerExit2D and Initialization clear it.
 */
using UnityEngine;
namespace MoreMountains.CorgiEngine
{
    public class SeasowPlatform : MonoBehaviour
    {
        public float MaxAngle = 340;
        public float MinAngle = 20;
        private bool PlayerOn = false;
        private bool PlayerRight = false;
        private AutoRotate _AutoRotate;
        private float AddPower = 0;

        // Start is called before the first frame update
        void Start()
        {
            _AutoRotate = GetComponent<AutoRotate>();
        }

        // Update is called once per frame
        void Update()
        {
            if(PlayerOn == true)
            {
                if (PlayerRight == true)
                {
                    // eulerAngles.z is within 0 to 360. With the defaults, a player on the right
                    // turns the seesaw clockwise from 0 down to 340, and it stops once z is no
                    // longer above 340 or below 21.
                    if (transform.eulerAngles.z > MaxAngle || (transform.eulerAngles.z < MinAngle + 1))
                    {
                        _AutoRotate.RotationSpeed = new Vector3(0f, 0f, -AddPower);
                    }
                    else
                    {
                        _AutoRotate.RotationSpeed = new Vector3(0f, 0f, 0f);
                    }
                }
                else
                {
                    // A player on the left gives a negative AddPower, so -AddPower turns the
                    // seesaw counterclockwise up to 20 before it stops.
                    if (transform.eulerAngles.z < MinAngle || (transform.eulerAngles.z > MaxAngle - 1))
                    {
                        _AutoRotate.RotationSpeed = new Vector3(0f, 0f, -AddPower);
                    }
                    else
                    {
                        _AutoRotate.RotationSpeed = new Vector3(0f, 0f, 0f);
                    }
                }
            }
            else
            {
                // Within one degree of level the seesaw stops. Above 330 it turns up toward 360,
                // and below 30 it turns down toward 0.
                if (transform.eulerAngles.z > 359 || transform.eulerAngles.z < 1)
                {
                    _AutoRotate.RotationSpeed = new Vector3(0f, 0f, 0f);
                    return;
                }

                if (transform.eulerAngles.z > 330)
                {
                    _AutoRotate.RotationSpeed = new Vector3(0f, 0f, 4f);
                }
                else if (transform.eulerAngles.z < 30)
                {
                    _AutoRotate.RotationSpeed = new Vector3(0f, 0f, -4f);
                }
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                PlayerOn = true;
                // The speed is ten times the horizontal offset, so a player 0.5 units right of
                // centre gives a speed of 5.
                AddPower = (collision.transform.position.x - transform.position.x) * 10;

                if (AddPower > 0)
                {
                    PlayerRight = true;
                }
                else
                {
                    PlayerRight = false;
                }
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                PlayerOn = false;
                AddPower = 0;

            }
        }

        public void Initialization()
        {
            PlayerOn = false;
            AddPower = 0;
        }
    }
}
