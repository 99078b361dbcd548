/*
 * Runs a word-spelling puzzle. Letters are appended into CheckWord through CheckWordToWordBox, and
 * when the word matches the answer for a platform, that platform is allowed to move. Setting
 * RewardBox spawns one letter box chosen by the z angle of RotateObject. After a match, or after
 * ResetWord, ButtonDestroy waits, fades every WordBox in the scene, destroys them, clears the word
 * and re-enables the four colliders in Coll.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleWord : MonoBehaviour
    {
        public GameObject RotateObject;
        public GameObject[] Platform;
        public GameObject[] WordBox = new GameObject[12];
        public GameObject _WordBox;
        public GameObject RewardPos;
        public bool RewardBox;
        public string CheckWord;
        public BoxCollider2D[] Coll = new BoxCollider2D[4];
        public Animator _Animator;
        public string[] AnswerWord;
        private bool[] Clear;
        private float Alpha = 1;
        private bool Reset;
        private bool Behavior;
        private float BehaviorTime = 7;
        private int i;
        private int j;

        // Start is called before the first frame update
        void Start()
        {
            CheckWord = string.Empty;

            Clear = new bool[Platform.Length];

            for (int i = 0; i < Platform.Length; i++)
            {
                Clear[i] = false;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(RewardBox == true)
            {
                // Each index i from 1 to 11 owns a ten-degree window centred on i*30 degrees. For
                // example, a z of 92 lies between 85 and 95, so WordBox[3] spawns. Angles between
                // windows spawn nothing, yet RewardBox is still cleared below.
                for (int i = 1; i < 12; i++)
                {
                    if (RotateObject.transform.eulerAngles.z >= -5 + i * 30)
                    {
                        if (RotateObject.transform.eulerAngles.z < 5 + i * 30)
                        {
                            // Only one spawned box is kept in _WordBox. A new one appears only
                            // after the previous one has been destroyed and Unity reports it as
                            // null.
                            if (_WordBox == null)
                            {
                                _WordBox = Instantiate(WordBox[i], RewardPos.transform.position, Quaternion.identity);
                            }
                        }
                    }
                }

                // Index 0 covers the window that wraps around 0 degrees, since eulerAngles.z stays
                // within 0 to 360.
                if (RotateObject.transform.eulerAngles.z >= 355 || RotateObject.transform.eulerAngles.z < 5)
                {
                    if (_WordBox == null)
                    {
                        _WordBox = Instantiate(WordBox[0], RewardPos.transform.position, Quaternion.identity);
                    }
                }

                RewardBox = false;
            }

            for (int i = 0; i < Platform.Length; i++)
            {
                // AnswerWord needs at least Platform.Length entries. Clear[i] makes each
                // platform's success actions run only once, even while CheckWord still matches.
                if(CheckWord == AnswerWord[i])
                {
                    if(Clear[i] == false)
                    {
                        Clear[i] = true;
                        Behavior = true;
                        _Animator.enabled = true;
                        _Animator.Play(0);
                        // A match restarts the 5-second wait before the fade. ResetWord instead
                        // sets the wait to 0, so the fade starts at once.
                        BehaviorTime = 5f;
                        Alpha = 1;
                        Platform[i].GetComponent<MovingPlatform>().SetMovementAuthorization(true);
                        GetComponent<SoundClip>().SetSoundOn();
                    }
                }
            }

            if(Behavior == true)
            {
                ButtonDestroy();
            }

            if (Reset == true)
            {
                ButtonDestroy();
            }
        }

        private void ButtonDestroy()
        {
            BehaviorTime -= Time.deltaTime;

            if (BehaviorTime <= 0)
            {
                // Alpha falls by 1 per second, so the fade lasts about one second before the boxes
                // are destroyed.
                Alpha -= Time.deltaTime;

                WordBox[] PickWordSpawnedObject = FindObjectsOfType(typeof(WordBox)) as WordBox[];

                if (Alpha < 0)
                {
                    Alpha = 1;
                    foreach (WordBox PickWord in PickWordSpawnedObject)
                    {
                        Destroy(PickWord.gameObject);
                    }

                    _Animator.enabled = false;
                    Behavior = false;
                    Reset = false;
                    CheckWord = string.Empty;

                    for (int i = 0; i < 4; i++)
                    {
                        Coll[i].enabled = true;
                    }
                }

                foreach (WordBox PickWord in PickWordSpawnedObject)
                {
                    PickWord.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.6792453f, 0.6792453f, 0.6792453f, Alpha);
                }
            }
        }
        public void CheckWordToWordBox(string temp)
        {
            // The word grows only while it is shorter than four characters. A multi-character temp
            // can still push it past four.
            if (CheckWord.Length < 4)
            {
                CheckWord = CheckWord + temp;

            }
        }
        public void ResetWord()
        {
            Alpha = 1f;
            BehaviorTime = 0f;
            Reset = true;
        }
    }
}
