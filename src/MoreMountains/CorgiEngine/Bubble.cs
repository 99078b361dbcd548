/*
 * A bubble that carries the player and then pops. While StartMoved is set, it is pushed by
 * Addforce and grows from scale 0. After that it wobbles in a cycle. A Player trigger turns off
 * the player's gravity, and each frame the player is pinned under the bubble with zero force. A
 * BubbleDestroyZone restores gravity, plays the sound, and plays the pop sprites before
 * deactivating the bubble. Initialized resets the look and carrying state but not StartMoved or
 * Addforce.
 */
using UnityEngine;
using Facebook.Unity;
namespace MoreMountains.CorgiEngine
{
    public class Bubble : MonoBehaviour
    {
        /// <summary>
        /// Index 0 is the whole bubble, and indexes 1 to 5 are shown one per frame when it pops.
        /// </summary>
        public Sprite[] _Sprite = new Sprite[6];
        public Vector2 Addforce;
        Rigidbody2D _Rigidbody2D;
        CorgiController _CorgiController;
        bool PlayerOn;
        public bool StartMoved;
        bool DestroyOn;
        bool ScailUp=true;
        int BoomSprite;
        float ScailTime;
        float Scailx=1;
        float Scaily=1;
        float StartScail;
        GameObject Player;
        // Use this for initialization
        void Start()
        {
            _Rigidbody2D = GetComponent<Rigidbody2D>();
            GetComponent<SpriteRenderer>().sprite = _Sprite[0];
            transform.localScale = new Vector2(0f, 0f);
        }
        // Update is called once per frame
        void Update()
        {
            if (StartMoved)
            {
                // Only Addforce.x shrinks, by 1 per second, and the move phase ends once it goes
                // negative. The y part is applied unchanged the whole time.
                if(Addforce.x < 0)
                {
                    StartMoved = false;
                    Addforce.x = 0;
                }
                Addforce.x -= Time.deltaTime;
                _Rigidbody2D.AddForce(Addforce);
                // Growing at 2 per second, the bubble reaches full scale 1 after 0.5 s.
                StartScail += Time.deltaTime * 2f;
                if (StartScail > 1)
                {
                    StartScail = 1;
                }
                transform.localScale = new Vector2(StartScail, StartScail);
            }
            else
            {
                if (ScailUp)
                {
                    ScailTime += Time.deltaTime;
                    Scaily -= Time.deltaTime * 0.1f;
                    Scailx += Time.deltaTime * 0.1f;
                    // Over one second, x grows to about 1.1 and y shrinks to about 0.9. The next
                    // second reverses this.
                    if(ScailTime > 1)
                    {
                        ScailUp = false;
                    }
                }
                else
                {
                    ScailTime -= Time.deltaTime;
                    Scaily += Time.deltaTime * 0.1f;
                    Scailx -= Time.deltaTime * 0.1f;
                    if (ScailTime < 0)
                    {
                        ScailUp = true;
                    }
                }
                transform.localScale = new Vector2(Scailx, Scaily);
            }
            if (PlayerOn)
            {
                _CorgiController.SetForce(Vector2.zero);
                // Holds the player 0.1 below the bubble centre at z -1 every frame, overriding
                // their own movement.
                Player.transform.position = new Vector3(transform.position.x, transform.position.y - 0.1f,-1);
            }
            if (DestroyOn)
            {
                BoomSprite++;
                // BoomSprite advances once per frame, not per second, so the pop lasts five
                // frames. On the sixth frame the bubble deactivates.
                if (BoomSprite < 6)
                {
                    GetComponent<SpriteRenderer>().sprite = _Sprite[BoomSprite];
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
        public void Initialized()
        {
            GetComponent<SpriteRenderer>().sprite = _Sprite[0];
            transform.localScale = new Vector2(0f, 0f);
            ScailUp = true;
            StartScail = 0f;
            ScailTime = 0;
            Scailx = 1;
            Scaily = 1;
            BoomSprite = 0;
            PlayerOn = false;
            DestroyOn = false;
        }
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if(collision.tag == "Player")
            {
                PlayerOn = true;
                Player = collision.gameObject;
                _CorgiController = Player.GetComponent<CorgiController>();
                _CorgiController.GravityActive(false);
            }
            if (collision.tag == "BubbleDestroyZone")
            {
                PlayerOn = false;
                // The check is on Player, which is set only after a Player trigger, so gravity is
                // restored only if a player was caught.
                if (Player != null)
                {
                    _CorgiController.GravityActive(true);
                }
                DestroyOn = true;
                GetComponent<SoundClip>().SetSoundOn();
            }

        }
    }
}
