/*
 * A pushable letter box for a word puzzle. When it enters a PuzzleWord-tagged trigger, it makes
 * the Pomme character release its grab, locks onto that target, reports its letter to the
 * PuzzleWord object and leaves its physics layer. Update then slides it right to the target's x,
 * shrinks it, and finally removes its Rigidbody2D and turns off its collider. Its first landing on
 * the Platforms layer plays a sound once.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class WordBox : MonoBehaviour
    {
        private CharacterPush _CharacterPush;
        private GameObject ColliderOBJ;
        private PuzzleWord _PuzzleWord;
        private bool ColliderOn = false;
        private bool OnFlatfome = false;
        /// <summary>
        /// Starting uniform scale is 0.36. Shrinking at 0.2 per second reaches 0.3 after about 0.3
        /// seconds.
        /// </summary>
        private float Scails = 360f/1000f;

        // Update is called once per frame
        void Update()
        {
            if (ColliderOn == true)
            {
                // The box only slides rightward: one already at or right of the target's x skips
                // straight to shrinking.
                if (transform.position.x < ColliderOBJ.transform.position.x)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(ColliderOBJ.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime * 0.3f);
                }
                else
                {
                    Scails -= Time.deltaTime * 0.2f;
                    if (Scails > 0.3f)
                    {
                        transform.localScale = new Vector2(Scails, Scails);
                    }
                    else
                    {
                        // Once the box is small enough it moves to z 0.1, loses its Rigidbody2D so
                        // physics no longer moves it, and stops colliding.
                        transform.position = new Vector3(transform.position.x, transform.position.y, 0.1f);
                        Destroy(GetComponent<Rigidbody2D>());
                        GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }
            if (collision.tag == "PuzzleWord")
            {
                // Finds the object named Pomme by name on every entry; it must exist and carry
                // CharacterPush.
                GameObject.Find("Pomme").GetComponent<CharacterPush>().OffGrap();

                ColliderOn = true;
                ColliderOBJ = collision.gameObject;
                // Turning off the target's collider stops this trigger firing again for the same
                // target.
                ColliderOBJ.GetComponent<BoxCollider2D>().enabled = false;
                _PuzzleWord = GameObject.Find("PuzzleWord").GetComponent<PuzzleWord>();
                // The letter reported is the first character of this object's name, so a name like
                // A_Box reports A. An empty name would make Substring throw.
                string WordPick = gameObject.name.Substring(0, 1);
                _PuzzleWord.CheckWordToWordBox(WordPick);
                _PuzzleWord._WordBox = null;
                // Layer 0 is Unity's Default layer.
                gameObject.layer = 0;

            }
        }


        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision == null)
            {
                return;
            }
            // The sound plays only on the first contact with Platforms; later contacts return
            // early.
            if ( OnFlatfome == true )
            {
                return;
            }
            if (collision.gameObject.layer == LayerMask.NameToLayer("Platforms"))
            {
                OnFlatfome = true;
                GetComponent<SoundClip>().SetSoundOn();
            }
        }
    }
}
