/*
 * While both WaterIn and BubbleIn are true, spawns one bubble every three seconds from a pool of
 * 20 slots, placed 1.2 right and 0.7 above this object and given a random rightward force of 0.5
 * to 0.7. The first active frame also starts the linked camera move once. Re_CameraOtherPosMoved
 * rearms that, so the next active frame starts it again.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleBubble : MonoBehaviour
    {
        public bool WaterIn;
        public bool BubbleIn;
        public CameraOtherPosMoved _CameraOtherPosMoved;
        public GameObject Bubble;

        /// <summary>
        /// A null slot is filled with Instantiate and an inactive one is reused; when all 20 exist
        /// and are active, that cycle spawns nothing.
        /// </summary>
        GameObject[] _Bubble = new GameObject[20];

        /// <summary>
        /// _CameraMoved is the one-shot latch; CameraMoved records that the puzzle was active and
        /// stays true even after WaterIn or BubbleIn go false.
        /// </summary>
        bool _CameraMoved = true;

        Vector2 BubbleInstancePos;

        float DelayTime;

        bool CameraMoved;

        int i;
        // Start is called before the first frame update
        void Start()
        {
            BubbleInstancePos = new Vector2();
        }

        // Update is called once per frame
        void Update()
        {
            if (WaterIn && BubbleIn)
            {
                Process();

                CameraMoved = true;
            }


            if(CameraMoved)
            {
                if (_CameraMoved)
                {
                    _CameraMoved = false;
                    _CameraOtherPosMoved.ScriptActives(true);
                }
            }
        }

        public void Re_CameraOtherPosMoved()
        {
            CameraMoved = false;
            _CameraMoved = true;
        }

        void Process()
        {
            // DelayTime starts at 0, so the first active frame spawns at once and later spawns
            // follow every 3 seconds.
            DelayTime -= Time.deltaTime;
            if(DelayTime < 0)
            {
                DelayTime = 3;

                for (i = 0; i < _Bubble.Length; i++)
                {
                    if (_Bubble[i] == null)
                    {
                        // The bubble is created at BubbleInstancePos, then moved to the emitter
                        // offset; break limits each cycle to one bubble.
                        _Bubble[i] = Instantiate(Bubble, BubbleInstancePos, Quaternion.identity);
                        _Bubble[i].transform.position = new Vector2(transform.position.x + 1.2f, transform.position.y + 0.7f);
                        float ForceX = Random.Range(0.5f, 0.7f);
                        _Bubble[i].GetComponent<Bubble>().Addforce = new Vector2(ForceX, 0);
                        _Bubble[i].GetComponent<Bubble>().StartMoved = true;
                        break;
                    }
                    else if (!_Bubble[i].activeSelf)
                    {
                        // Initialized runs before SetActive, and the position and force are set
                        // afresh, as for a new bubble.
                        _Bubble[i].GetComponent<Bubble>().Initialized();
                        _Bubble[i].SetActive(true);
                        _Bubble[i].transform.position = new Vector2(transform.position.x + 1.2f, transform.position.y + 0.7f);
                        float ForceX = Random.Range(0.5f, 0.7f);
                        _Bubble[i].GetComponent<Bubble>().Addforce = new Vector2(ForceX, 0);
                        _Bubble[i].GetComponent<Bubble>().StartMoved = true;
                        break;
                    }
                }
            }
        }
    }
}
