/*
 * Drives a jump pad that launches a CorgiController found in Start, either at once on contact or,
 * in spring mode, partway through a sprite animation. In spring mode Update runs a 0.5 s cooldown,
 * then waits for OnTriggerEnter2D to start the animation, and restarts the cooldown once the
 * animation ends. Spring contacts within 3 s of each other are counted as a streak in
 * MultiplayManager's progress data.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// JUMPER로 생성
    /// CorgiController를 가져와 캐릭터 점프
    /// </summary>
    [AddComponentMenu("Corgi Engine/Environment/Jumper")]
    public class Jumper : MonoBehaviour
    {
        /// 점프 강도
        public float JumpPlatformBoost = 40f;
        /// Jump Spring 기능을 사용 할것인지 여부
        public bool JumpSpring;
        /// 점핑을 하였을때 교체될 Sprite
        public Sprite[] ChangeSprite;

        /// CorgiController가 오브젝트 연결
        CorgiController controller;
        /// Sprite 교체 중인지 여부
        bool SpriteChange;
        /// ChageJump 뛰었는지 체크
        bool ChageJump;
        /// ChageJump 점프 가능 여부
        bool CanJump;
        /// 교체될 Sprite Renderer
        SpriteRenderer _SpriteRenderer;
        /// 타이머
        float ChangeTime;

        /// 일정 시간 이내에 다시 점핑하면 시간 초기화로 파쿠르를 계속 사용중인지 카운트 체크
        float ChageTime;

        /// Sprite 체인지 체크
        int temp;

        /// CorgiController를 가져옴
        private void Start()
        {
            // Looks up the object named "Pomme" by name; both launch calls below assume it exists
            // and carries a CorgiController.
            controller = GameObject.Find("Pomme").GetComponent<CorgiController>();
            _SpriteRenderer = GetComponent<SpriteRenderer>(); 
        }

        //매프레임 체크
        private void Update()
        {
            if (JumpSpring)
            {
                if (!CanJump)
                {
                    ChangeTime += Time.deltaTime;

                    // ChangeTime is both the cooldown timer and the animation timer, so it is
                    // zeroed when the cooldown ends.
                    if(ChangeTime > 0.5f)
                    {
                        ChangeTime = 0f;
                        CanJump = true;
                    }
                }
                else
                {
                    if (SpriteChange)
                    {
                        // At five times frame time the 0.1 threshold is crossed about every 0.02
                        // s, so each sprite frame shows for about 0.02 s.
                        ChangeTime += Time.deltaTime * 5f;
                        if (ChangeTime > 0.1f)
                        {
                            ChangeTime = 0;
                            temp += 1;

                            if (temp == 4)
                            {
                                // A launch speed of sqrt(2·boost·g) reaches a height of
                                // JumpPlatformBoost; with boost 40 and gravity -30 it is
                                // sqrt(2400) ≈ 49.
                                controller.SetVerticalForce(Mathf.Sqrt(2 * JumpPlatformBoost * -controller.Parameters.Gravity));
                            }

                            if (temp > 8)
                            {
                                temp = 0;
                                SpriteChange = false;
                                CanJump = false;

                            }
                            // temp runs from 1 to 8 and then wraps to 0, so ChangeSprite needs at
                            // least nine entries.
                            _SpriteRenderer.sprite = ChangeSprite[temp];
                        }
                    }
                }

                if (ChageJump)
                {
                    ChageTime += Time.deltaTime;

                    // Three seconds without another spring contact end the streak and zero its
                    // count.
                    if(ChageTime > 3)
                    {
                        ChageTime = 0f;
                        ChageJump = false;
                        MultiplayManager.Instance.mProgress.data.OneSpringJumpCount = 0;
                    }
                }
            }
        }

        /// 트리거에 닿았을때
        private void OnTriggerEnter2D(Collider2D collider)
        {
            if(collider == null)
            {
                return; 
            }
            if (collider.tag == "Player")
            {
                if (JumpSpring)
                {
                    if (CanJump)
                    {
                        SpriteChange = true;

                        if (GetComponent<SoundClip>() != null)
                        {
                            GetComponent<SoundClip>().SetSoundOn();
                        }

                        // The first contact opens a streak at 1; each later contact within the
                        // window restarts the 3 s timer and adds one.
                        if (!ChageJump)
                        {
                            ChageJump = true;
                            MultiplayManager.Instance.mProgress.data.OneSpringJumpCount = 1;
                        }
                        else
                        {
                            ChageTime = 0;
                            MultiplayManager.Instance.mProgress.data.OneSpringJumpCount++;
                            MultiplayManager.Instance.UnlockAchievement();                            
                        }

                    }

                }
                else
                {
                    controller.SetVerticalForce(Mathf.Sqrt(2 * JumpPlatformBoost * -controller.Parameters.Gravity));
                }
            }
        }
    }
}
