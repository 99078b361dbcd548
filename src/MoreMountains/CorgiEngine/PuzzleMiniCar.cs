/*
 * Drives a small car that the player rides, with spinning tires and a sound that depends on
 * direction. When the player enters the trigger, the speed is set from how far the car sits left
 * of OriginPos. Update then moves the car right and keeps the player's X on this object. Player
 * death or Initialization puts the car back at OriginPos. A PlayerAttackBall hit sets Finish,
 * which stops every later Update.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMiniCar : MonoBehaviour
    {
        public AudioClip[] _AudioClip = new AudioClip[2];
        public GameObject Car;

        private GameObject[] Tire = new GameObject[2];
        private GameObject Player;

        private bool PlayerIsColliding;

        private Vector2 OriginPos;

        private float BeforePosX;
        private float NowPos;
        private float Speed;

        private bool Finish;


        public Space RotationSpace = Space.Self;
        private int i;

        void Start()
        {
            OriginPos = Car.transform.position;
            // Needs child objects named Tire1 and Tire2.
            Tire[0] = transform.Find("Tire1").gameObject;
            Tire[1] = transform.Find("Tire2").gameObject;
        }

        // Update is called once per frame
        void Update()
        {
            if(Finish)
            {
                return;
            }

            if (PlayerIsColliding)
            {
                // Casts 2 units right from 0.15 below this object, against layer 8 only. While it
                // hits, speed falls by 3 per second and is held at 0. With no hit, the speed stays
                // constant.
                var hit = MMDebug.RayCast(new Vector2(transform.position.x, transform.position.y - 0.15f), Vector2.right, 2f, 1 << 8, Color.white, true);


                if (hit)
                {
                    Speed = Speed - Time.deltaTime * 3;

                    if (Speed < 0)
                    {
                        Speed = 0;
                    }
                }

                // Pins only the player's X to this object and leaves the vertical movement to the
                // player.
                Player.transform.position = new Vector2(transform.position.x, Player.transform.position.y);
                Car.transform.Translate(Vector2.right * Time.deltaTime * Speed);

                // Death gives the same reset as Initialization: car at OriginPos, no rider and
                // zero speed.
                if (Player.GetComponent<Character>().ConditionState.CurrentState == CharacterStates.CharacterConditions.Dead)
                {
                    PlayerIsColliding = false;

                    Car.transform.position = OriginPos;

                    Player = null;

                    Speed = 0;
                }
            }

            if (BeforePosX != transform.position.x)
            {
                for (i = 0; i < Tire.Length; i++)
                {
                    // Spin is proportional to the X travel this frame. Moving 0.01 right makes the
                    // delta -0.01, so the rotation is -200 × deltaTime on z.
                    Tire[i].transform.Rotate(new Vector3(0, 0, (BeforePosX - transform.position.x) * 20000) * Time.deltaTime, RotationSpace);
                }
            }

            // Moving left plays clip 0, standing still turns the sound off, and moving right plays
            // clip 1.
            if(BeforePosX > transform.position.x)
            {
                GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                GetComponent<SoundClip>().SetSoundOn();
            }
                
            else if(BeforePosX == transform.position.x)
            {
                GetComponent<SoundClip>().SetSoundOff();
            }    
                
            else if(BeforePosX < transform.position.x)
            {
                GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                GetComponent<SoundClip>().SetSoundOn();
            }
                

            // Stored last so the next frame can compare against it. On the first frame BeforePosX
            // is 0, so a nonzero starting X counts as movement.
            BeforePosX = transform.position.x;
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision==null)
            {
                return;
            }

            if(collision.tag=="PlayerAttackBall")
            {
                // Once set, nothing here clears Finish, so the car stays frozen.
                Finish = true;
            }
            if (collision.tag == "Player")
            {
                PlayerIsColliding = true;

                NowPos = Car.transform.position.x;

                // Speed is set only when the car is left of its origin. Origin 10 and car at 7
                // give 3 units per second; otherwise the previous Speed is kept.
                if (OriginPos.x > NowPos)
                {
                    Speed = Mathf.Abs(OriginPos.x - NowPos);
                }

                Player = collision.gameObject;
            }
        }

        void OnTriggerExit2D(Collider2D collision)
        {
            if(collision==null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                PlayerIsColliding = false;
                Player = null;
            }
        }

        public void Initialization()
        {
            PlayerIsColliding = false;

            Car.transform.position = OriginPos;

            Player = null;

            Speed = 0;
        }
    }
}
