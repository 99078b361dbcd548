/*
 * Moves a zoomed copy of a note opposite to a magnifying glass's horizontal offset, and shows a
 * star while the copy sits far enough left. Start records the note's X and the zoomed note's
 * starting X. Update recomputes the offset every frame.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMagnifyingGlass : MonoBehaviour
    {
        public GameObject MagnifyingGlass;
        public GameObject ZommNote;
    
        public GameObject Note;
        public GameObject Star;

        private float NotePos;
        private float MagnifyingGlassPos;
        private float NoteX;
        private float ZommNoteX;

        // Start is called before the first frame update
        void Start()
        {
            NotePos = Note.transform.position.x;
            NoteX = Note.GetComponent<SpriteRenderer>().size.x * 0.5f;
            ZommNoteX = ZommNote.transform.position.x;
        }

        // Update is called once per frame
        void Update()
        {
            MagnifyingGlassPos = MagnifyingGlass.transform.position.x;
            if (NotePos < MagnifyingGlassPos)
            {
                var X = MagnifyingGlassPos - NotePos;
                // The copy moves against the glass. With the glass 2 units right of the note,
                // ZommNote sits 2 units left of its starting X.
                ZommNote.transform.position = new Vector2(ZommNoteX - X, ZommNote.transform.position.y);
            }

            else if (NotePos > MagnifyingGlassPos)
            {
                var X = NotePos - MagnifyingGlassPos;
                ZommNote.transform.position = new Vector2(ZommNoteX + X, ZommNote.transform.position.y);
            }

            if(Star !=null)
            {
                // Uses localPosition, so the 4.8 threshold is measured in the parent's space, not
                // the world.
                if (ZommNote.transform.localPosition.x < 4.8f)
                {
                    Star.SetActive(true);
                }

                else
                {
                    Star.SetActive(false);
                }

            }
        }
    }
}
