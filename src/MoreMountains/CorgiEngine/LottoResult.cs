/*
 * Scoreboard of the lotto machine. A ball tagged "soap" that enters the trigger has its name
 * parsed as a number, and the flag set there is handled in the next Update. The number becomes the
 * newest of six records, the older ones shift along and the oldest drops off. Each record is drawn
 * as two digit sprites and their sum as three. The moving platform is released once the sum equals
 * Answer, and a sum of 21 with all six slots nonzero also sets a saved flag and unlocks an
 * achievement.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class LottoResult : MonoBehaviour
    {
        public MovingPlatform _MovingPlatform;
        /// <summary>
        /// In each NumberN pair, element 0 shows the tens digit and element 1 the ones digit.
        /// </summary>
        public SpriteRenderer[] Number1 = new SpriteRenderer[2];
        public SpriteRenderer[] Number2 = new SpriteRenderer[2];
        public SpriteRenderer[] Number3 = new SpriteRenderer[2];
        public SpriteRenderer[] Number4 = new SpriteRenderer[2];
        public SpriteRenderer[] Number5 = new SpriteRenderer[2];
        public SpriteRenderer[] Number6 = new SpriteRenderer[2];
        public SpriteRenderer[] ResultNumber = new SpriteRenderer[3];
        /// <summary>
        /// Indexed by digit value, so ten sprites for 0 to 9 are required.
        /// </summary>
        public Sprite[] NumberImg = new Sprite[10];
        /// <summary>
        /// Index 0 holds the newest ball and 0 marks an empty slot.
        /// </summary>
        int[] PosAnswer = new int[6];
        public int Answer;
        public Transform MachinePos;
        public int _Answer;
        bool BallOn;
        int BallNumber;
        int i = 0;

        // Start is called before the first frame update
        void Start()
        {
           for(i=0; i< PosAnswer.Length; i ++) {
                PosAnswer[i] = 0;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(BallOn == true) {
               _Answer = 0;

                // Shifts from the end down, so nothing is overwritten early: [3,7,0,0,0,0] with
                // ball 12 becomes [12,3,7,0,0,0].
                for(i= 5; i > 0; i --) {
                    PosAnswer[i] = PosAnswer[i -1];
                }
                PosAnswer[0] = BallNumber;
                SpriteUpdate(0, Number1[0], Number1[1]);
                SpriteUpdate(1, Number2[0], Number2[1]);
                SpriteUpdate(2, Number3[0], Number3[1]);
                SpriteUpdate(3, Number4[0], Number4[1]);
                SpriteUpdate(4, Number5[0], Number5[1]);
                SpriteUpdate(5, Number6[0], Number6[1]);
                BallOn = false;

                for(i = 0; i < PosAnswer.Length; i ++) {
                    _Answer += PosAnswer[i];
                }
                // Digits come from the decimal string: 123 gives 1, 2, 3; 45 gives 0, 4, 5; 7
                // gives 0, 0, 7.
                if(_Answer > 99) {
                    ResultNumber[0].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(0, 1))];
                }else {
                    ResultNumber[0].sprite = NumberImg[0];
                }

                if(_Answer > 99) {
                    ResultNumber[1].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(1, 1))];
                }else if(_Answer > 9) {
                    ResultNumber[1].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(0, 1))];
                }else {
                    ResultNumber[1].sprite = NumberImg[0];
                }

                if (_Answer > 99) {
                    ResultNumber[2].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(2, 1))];
                }else if(_Answer > 9) {
                    ResultNumber[2].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(1, 1))];
                }else {
                    ResultNumber[2].sprite = NumberImg[int.Parse(_Answer.ToString().Substring(0, 1))];
                }

                // This is checked after every ball; movement is granted when the sum matches and
                // is never withdrawn here.
                if(_Answer == Answer) {
                    _MovingPlatform.SetMovementAuthorization(true);
                }

                // Any empty slot ends the frame here, so the achievement needs six balls, all with
                // nonzero numbers.
                for (i = 0; i < PosAnswer.Length; i++) {
                    if(PosAnswer[i] == 0) {
                        return;
                    }
                }
                if(_Answer == 21) {
                    MultiplayManager.Instance.mProgress.data.LottoPuzzle123456 = true;
                    MultiplayManager.Instance.UnlockAchievement();
                }
            }
        }

        /// <summary>
        /// Draws slot rederercount as two digits, so 7 shows as 0 and 7, and 12 as 1 and 2.
        /// </summary>
        private void SpriteUpdate(int rederercount, SpriteRenderer renderer1, SpriteRenderer renderer2) {
            if (PosAnswer[rederercount] > 9) {
                renderer1.sprite = NumberImg[int.Parse(PosAnswer[rederercount].ToString().Substring(0, 1))];
            }else {
                renderer1.sprite = NumberImg[0];
            }
            if (PosAnswer[rederercount] > 9) {
                renderer2.sprite = NumberImg[int.Parse(PosAnswer[rederercount].ToString().Substring(1, 1))];
            } else {
                renderer2.sprite = NumberImg[int.Parse(PosAnswer[rederercount].ToString().Substring(0, 1))];
            }
        }

        void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                return;
            }else if (collision.tag == "soap") {
                BallOn = true;
                // int.Parse throws if the name is not an integer; the ball is then neither moved
                // nor stripped of its body.
                BallNumber = int.Parse(collision.gameObject.name);
                collision.gameObject.transform.position = MachinePos.position;
                // Removing the body parks the ball at MachinePos instead of letting it keep
                // falling.
                Destroy(collision.GetComponent<Rigidbody2D>());
            }
        }
    }
}
