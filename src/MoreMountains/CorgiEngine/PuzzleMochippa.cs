/*
 * Runs a two-slot game round as a small state machine, then pays out coins or opens a platform.
 * PlayOn starts a round only when idle. Stage 0 draws both slots and plays a sound. Stage 1 blinks
 * the outcome for 2 seconds. On outcome 0, stage 2 spins a wheel, and stage 3 pays GetWinResult
 * coins, or moves the platform when that value is 0. While idle, the slot images are shuffled
 * every 0.2 seconds.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PuzzleMochippa : MonoBehaviour
    {
        public Sprite[] MochippaIMG = new Sprite[3];
        public SpriteRenderer[] _MochippaIMG = new SpriteRenderer[2];
        public Sprite[] MochippaBack = new Sprite[3];
        public SpriteRenderer[] _MochippaBack = new SpriteRenderer[2];

        public GameObject[] Result = new GameObject[3];
        public GameObject[] WinResult = new GameObject[12];

        public GameObject Coin;
        public GameObject CoinPos;

        public AutoRotate _AutoRotate;
        public MovingPlatform _MovingPlatform;

        public int GetWinResult;

        float WinWaitTime;
        float WinRollingTime;

        float _GetWinResult;

        public AudioClip[] _AudioClip = new AudioClip[5];
        private int[] MochippaChoice = new int[2];

        private float MochippaIMGChangeTime = 0.2f;

        private float ResultWaitTime = 2;

        /// <summary>
        /// Stage flags for one round. At most one is true at a time, and all false means idle.
        /// </summary>
        private bool[] Play = new bool[4];

        private int i;
        // Start is called before the first frame update
        void Start()
        {
            for (i = 0; i < Play.Length; i++)
            {
                Play[i] = false;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (Play[0] == true)
            {
                for (i = 0; i < MochippaChoice.Length; i++)
                {
                    // Each slot draws 0, 1 or 2, since the integer Random.Range excludes its upper
                    // bound. Slot 0 is passed to MochippaCaculate as Player and slot 1 as Cpu.
                    MochippaChoice[i] = Random.Range(0, 3);

                    _MochippaIMG[i].sprite = MochippaIMG[MochippaChoice[i]];
                    _MochippaBack[i].sprite = MochippaBack[MochippaChoice[i]];
                }

                if (MochippaCaculate(MochippaChoice[0], MochippaChoice[1]) == 0)
                {
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().SetSoundOn();
                }
                    
                else
                {
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                    GetComponent<SoundClip>().SetSoundOn();
                }
                   

                Play[1] = true;
                Play[0] = false;
            }

            else if (Play[1] == true)
            {
                ResultWaitTime -= Time.deltaTime;
                // The outcome is recomputed from the stored choices each frame, so Result[outcome]
                // is the object that blinks.
                ResulIMGChange(ResultWaitTime, MochippaCaculate(MochippaChoice[0], MochippaChoice[1]));

                if (ResultWaitTime < 0)
                {
                    ResultWaitTime = 2;

                    Play[1] = false;

                    // Only outcome 0 leads to the spin and payout stages. Other outcomes go
                    // straight back to idle.
                    if (MochippaCaculate(MochippaChoice[0], MochippaChoice[1]) == 0)
                    {
                        Play[2] = true;
                        WinWaitTime = Random.Range(3f, 3.5f);

                        // Counts consecutive outcome-0 rounds and goes back to 0 after any other
                        // outcome. UnlockAchievement runs after every increment.
                        MultiplayManager.Instance.mProgress.data.Mochipa5Win += 1;
                        MultiplayManager.Instance.UnlockAchievement();
                    }

                    else
                    {
                        MultiplayManager.Instance.mProgress.data.Mochipa5Win = 0;
                    }    
                }
            }

            else if (Play[2] == true)
            {
                // The spin speed is tied to the time left, so the wheel slows linearly. With 3.2 s
                // left the z speed is -640, and with 0.5 s left it is -100.
                _AutoRotate.RotationSpeed = new Vector3(0, 0, WinWaitTime * -200);

                GetComponent<SoundClip>()._AudioClip = _AudioClip[2];
                GetComponent<SoundClip>().SetSoundOn();

                WinWaitTime -= Time.deltaTime;

                if (WinWaitTime < 0)
                {
                    WinWaitTime = 0;
                    _AutoRotate.RotationSpeed = new Vector3(0, 0, 0);

                    Play[2] = false;
                    Play[3] = true;

                    // Takes GetWinResult as a countdown in seconds. Idle frames reset GetWinResult
                    // to 0, so it must be set during the round to pay anything.
                    _GetWinResult = GetWinResult;
                }
            }

            else if(Play[3] == true)
            {
                // With nothing to pay and a platform assigned, the payout is replaced by showing
                // child "35" and moving the platform.
                if(_GetWinResult == 0 && _MovingPlatform != null)
                {
                    _MovingPlatform.transform.Find("35").gameObject.SetActive(true);
                    _MovingPlatform.SetMovementAuthorization(true);

                    Play[3] = false;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[4];
                    GetComponent<SoundClip>().SetSoundOn();
                    return;
                }

                // Each frame lowers the countdown and lets RewardCoin decide whether a coin drops.
                _GetWinResult -= Time.deltaTime;
                RewardCoin(_GetWinResult);
            }

            // Returns while any stage is active, so the code below runs only when idle.
            for (i = 0; i < Play.Length; i++)
            {
                if(Play[i]==true)
                {
                    return;
                }
            }

            for (i = 0; i < Result.Length; i++)
            {
                Result[i].SetActive(false);
            }

            // Clears any payout left from the last round, so each round must set GetWinResult
            // anew.
            GetWinResult = 0;

            MochippaIMGChangeTime -= Time.deltaTime;

            if (MochippaIMGChangeTime < 0)
            {
                MochippaIMGChangeTime = 0.2f;
                MochippaIMGChange();
            }
        }

        void RewardCoin(float temp)
        {
            // Drops one coin each time the countdown falls below the remaining count. With
            // GetWinResult 3, coins drop at about 2.98, 1.98 and 0.98, about one per second. The
            // round ends when the countdown goes below 0.
            if(temp<0)
            {
                _GetWinResult = 0;
                Play[3] = false;
            }

            else if (temp < GetWinResult)
            {
                GetWinResult -= 1;

                Instantiate(Coin, CoinPos.transform.position, Quaternion.identity);

                GetComponent<SoundClip>()._AudioClip = _AudioClip[3];
                GetComponent<SoundClip>().SetSoundOn();
            }
        }

        void ResulIMGChange(float time, int temp)
        {
            // One chain of checks, so the result blinks on and off every 0.2 s.
            if (time > 1.8f)
            {
                Result[temp].SetActive(true);
            }
            else if (time > 1.6f)
            {
                Result[temp].SetActive(false);
            }
            else if (time > 1.4f)
            {
                Result[temp].SetActive(true);
            }
            else if (time > 1.2f)
            {
                Result[temp].SetActive(false);
            }
            else if (time > 1f)
            {
                Result[temp].SetActive(true);
            }
            else if (time > 0.8f)
            {
                Result[temp].SetActive(false);
            }
            else if (time > 0.6f)
            {
                Result[temp].SetActive(true);
            }
            else if (time > 0.4f)
            {
                Result[temp].SetActive(false);
            }
            else if (time > 0.2f)
            {
                Result[temp].SetActive(true);
            }
            else
            {
                Result[temp].SetActive(false);
            }
        }

        /// <summary>
        /// Returns 1 when both values are equal. It returns 0 for the pairs (0,1), (1,2) and (2,0),
        /// and 2 for the remaining pairs.
        /// </summary>
        int MochippaCaculate(int Player, int Cpu)
        {
            if (Player == 0)
            {
                if (Cpu == 0)
                {
                    return 1;
                }
                else if (Cpu == 1)
                {
                    return 0;
                }
                else if (Cpu == 2)
                {
                    return 2;
                }
            }
            else if (Player == 1)
            {
                if (Cpu == 1)
                {
                    return 1;
                }
                else if (Cpu == 2)
                {
                    return 0;
                }
                else if (Cpu == 0)
                {
                    return 2;
                }
            }
            else if (Player == 2)
            {
                if (Cpu == 2)
                {
                    return 1;
                }
                else if (Cpu == 0)
                {
                    return 0;
                }
                else if (Cpu == 1)
                {
                    return 2;
                }
            }

            // Values outside 0–2 give outcome 2.
            return 2;
        }

        void MochippaIMGChange()
        {
            for(i=0; i<_MochippaIMG.Length; i++)
            {
                int Num = Random.Range(0, 3);

                _MochippaIMG[i].sprite = MochippaIMG[Num];
                _MochippaBack[i].sprite = MochippaBack[Num];
            }
        }

        /// <summary>
        /// Ignored while a round is running, so repeated calls cannot restart or stack rounds.
        /// </summary>
        public void PlayOn()
        {
            for (i = 0; i < Play.Length; i++)
            {
                if (Play[i] == true)
                {
                    return;
                }
            }

            Play[0] = true;
        }
    }
}
