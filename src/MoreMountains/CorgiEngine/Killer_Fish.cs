/*
 * Animates a fish enemy that idles in place and chases the player. Every frame its chin swings
 * between about -15 and 15 degrees. While idle, the eye wanders toward a rotating target and the
 * tail and fin pulse in scale. While chasing, the eye turns toward the player, the body flips to
 * face them, and the tail pulses three times as fast. Trigger events on its CircleCollider2D
 * switch between chasing and returning home at half speed. Initialization snaps the fish home and
 * clears the target.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
    public class Killer_Fish : MonoBehaviour
    {
        [SerializeField]
        public Space RotationSpace = Space.Self;

        //탐지 길이 ,속도
        public float FollowLength;
        /// <summary>
        /// World units per second while chasing; the return trip uses half of this.
        /// </summary>
        public float FollowSpeed;

        //눈동자 물체
        public GameObject EyeParent;
        //눈
        public GameObject Eye;
        //눈위치물체
        public GameObject EyePosParent;
        //눈 최종위치
        public Transform EyePos;

        public GameObject Tail;

        //지느러미
        public GameObject Fin;
        //턱
        public GameObject Chin;

        //회전하는 스피드
        Vector3 RotationSpeed;
        /// <summary>
        /// Seconds until the first eye glance; later glances reset this to 3.5.
        /// </summary>
        float EyeMoveTime = 5;
        float EyeSpeed = 0.1f;
        /// <summary>
        /// Minimum time the eye moves before the distance check may end a glance. The eye starts at
        /// its full reach, so without this wait the check would stop a new glance on its first
        /// frame.
        /// </summary>
        float EyeWaitTime = 0.05f;

        //최근위치
        Vector3 OriginPos;
        //추적해서 맞춘 눈위치
        private Transform _EyePos;
        //탐지시 반경
        private float DetectionLength;
        //탐지,추적,복귀 숙주 충돌체
        CircleCollider2D _CircleCollider2D;

        //꼬리 크기
        float TailScail = 0.5f;
        //꼬리 속도
        float TailSpeed = 0.1f;
        
        //턱 각도
        float ChinAngleZ = 0;
        //턱 속도
        float ChinSpeed = 200;
        //액션한지
        bool Action = false;
        //기본 눈 위치로부터 얼마이상 이동했는지
        float EyeMaxLength;

        /// <summary>
        /// TailMove true means the tail is shrinking, and ChinMove true means the chin angle is
        /// increasing. GoRight records which way the body faces, so the scale flip happens once per
        /// change of side.
        /// </summary>
        bool TailMove = true;
        bool ChinMove = true;
        bool EyeMove = false;
        bool GoRight = false;

        /// <summary>
        /// Follow and Return are set together by the trigger handlers; if both were true, Follow
        /// would win in Update.
        /// </summary>
        bool Follow = false;
        bool Return = false;
        Character character;
        void Start()
        {
            _CircleCollider2D = GetComponent<CircleCollider2D>();
            OriginPos = transform.position;

            RotationSpeed = new Vector3(0, 0, 45);
            // The eye's start-up distance from EyeParent becomes the reach that ends each glance.
            EyeMaxLength = Vector2.Distance(EyeParent.transform.position, Eye.transform.position);

        }


        private void Update()
        {
            //턱 움직임
            if (ChinMove)
            {
                // At ChinSpeed 200 degrees per second, a sweep from -15 to 15 takes about 0.15 s.
                // Any overshoot past the limit, up to one frame's step, is kept and not clamped.
                ChinAngleZ += Time.deltaTime * ChinSpeed;
                Chin.transform.eulerAngles = new Vector3(0, 0, ChinAngleZ);

                if (ChinAngleZ > 15)
                    ChinMove = false;
            }
            else
            {
                ChinAngleZ -= Time.deltaTime * ChinSpeed;
                Chin.transform.eulerAngles = new Vector3(0, 0, ChinAngleZ);


                if (ChinAngleZ < -15)
                    ChinMove = true;
            }


            //액션중 아닐때
            if (Action == false)
            {//눈 추적 안할시
                // EyePosParent spins 45 degrees per second, so its child EyePos traces a circle
                // that the eye later chases.
                EyePosParent.transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);

                //눈 이동 시간이랑
                EyeMoveTime -= Time.deltaTime;
                if (EyeMoveTime < 0)
                {
                    EyeMoveTime = 3.5f;
                    EyeMove = true;
                    // _EyePos holds a reference to the EyePos transform, so during a glance the
                    // eye keeps chasing the point as it rotates.
                    _EyePos = EyePos;//최종 이동위치정하기
                }

            


                //눈 위치 이동
                if (EyeMove == true)
                {
                    // With EyeSpeed 0.1, the eye moves toward the target at 0.1 units per second.
                    float speed = EyeSpeed * Time.deltaTime * 1;
                    Eye.transform.position = Vector2.MoveTowards(Eye.transform.position, _EyePos.position, speed);

                    EyeWaitTime -= Time.deltaTime;
                    if (EyeWaitTime < 0)
                    {
                        // The glance ends once the eye is at least its start-up distance from
                        // EyeParent, and the short wait is rearmed for the next glance.
                        if (Vector2.Distance(EyeParent.transform.position, Eye.transform.position) >= EyeMaxLength)
                        {
                            EyeMove = false;
                            EyeWaitTime = 0.05f;
                        }
                    }
                }


                //꼬리 감깔고 펴기
                if (TailMove == true)
                {
                    // Scale oscillates between about 0.4 and 0.5 at 0.1 per second, so each half
                    // takes about 1 s. The tail is scaled in x and the fin in y with the same
                    // value.
                    TailScail -= Time.deltaTime * TailSpeed;
                    if (TailScail < 0.4f)
                    {
                        TailMove = false;

                    }
                    Tail.transform.localScale = new Vector3(TailScail, 0.5f, 1);

                    Fin.transform.localScale = new Vector3(0.5f, TailScail, 1);
                }
                else
                {
                    TailScail += Time.deltaTime * TailSpeed;
                    if (TailScail > 0.5f)
                    {
                        TailMove = true;
                    }
                    Tail.transform.localScale = new Vector3(TailScail, 0.5f, 1);
                    Fin.transform.localScale = new Vector3(0.5f, TailScail, 1);

                }
            }
            //액션시 빠른 움직임
            else
            {
                if (character != null)
                {
                    // GetAngle gives the bearing measured from +y toward +x. Negating it turns
                    // that into a counter-clockwise z rotation, and adding 180 makes EyeParent's
                    // local down axis point at the player.
                    EyeParent.transform.eulerAngles = new Vector3(0, 0, -GetAngle(EyeParent.transform.position.x, EyeParent.transform.position.y, character.gameObject.transform.position.x, character.gameObject.transform.position.y) + 180);


                    if (character.transform.position.x > transform.position.x && GoRight == false)
                    {
                        GoRight = true;
                        // Negative x scale mirrors the fish to face right; 0.5 is the base scale
                        // used throughout.
                        transform.localScale = new Vector3(-0.5f, 0.5f, 1);
                    }
                    else if (character.transform.position.x < transform.position.x && GoRight == true)
                    {
                        GoRight = false;
                        transform.localScale = new Vector3(1 * 0.5f, 0.5f, 1);
                    }
                }
                //꼬리 감깔고 펴기 빠르게
                if (TailMove == true)
                {
                    // Same pulse as the idle one at three times the rate, about 0.33 s per half
                    // cycle.
                    TailScail -= Time.deltaTime * TailSpeed * 3;
                    if (TailScail < 0.4f)
                    {
                        TailMove = false;

                    }
                    Tail.transform.localScale = new Vector3(TailScail, 0.5f, 1);

                    Fin.transform.localScale = new Vector3(0.5f, TailScail, 1);
                }
                else
                {
                    TailScail += Time.deltaTime * TailSpeed * 3;
                    if (TailScail > 0.5f)
                    {
                        TailMove = true;
                    }
                    Tail.transform.localScale = new Vector3(TailScail, 0.5f, 1);
                    Fin.transform.localScale = new Vector3(0.5f, TailScail, 1);

                }
            }

            if (Follow == true)
            {
                // The chase keeps the fish's own z and moves toward the player's x and y at
                // FollowSpeed. character comes from the last Player trigger entry.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(character.gameObject.transform.position.x, character.gameObject.transform.position.y, transform.position.z), Time.deltaTime * FollowSpeed);
            }
            else if (Return == true)
            {
                // Return is never cleared on arrival; once the fish reaches OriginPos, MoveTowards
                // simply holds it there.
                transform.position = Vector3.MoveTowards(transform.position, OriginPos, Time.deltaTime * FollowSpeed * 0.5f);

                if (OriginPos.x > transform.position.x && GoRight == false)
                {
                    GoRight = true;
                    transform.localScale = new Vector3(-0.5f, 0.5f, 1);
                }
                else if (OriginPos.x < transform.position.x && GoRight == true)
                {
                    GoRight = false;
                    transform.localScale = new Vector3(1 * 0.5f, 0.5f, 1);

                }
            }
        }

        /// <summary>
        /// Returns the angle in degrees from +y toward +x, because Atan2 receives (dx, dy) rather
        /// than (dy, dx). Example: a target straight right gives 90, and one straight up gives 0.
        /// </summary>
        float GetAngle(float x1, float y1, float x2, float y2)
        {
            float dx = x2 - x1;
            float dy = y2 - y1;
            float rad = Mathf.Atan2(dx, dy);
            float degree = rad * Mathf.Rad2Deg;

            return (degree);
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null)
            {
                return;
            }

            if (collision.tag == "Player")
            {
                Follow = true;
                Action = true;
                Return = false;
                character = collision.GetComponent<Character>();
                // Widening the trigger to FollowLength keeps the player inside it during a chase,
                // so the exit event comes only once they get that far away.
                _CircleCollider2D.radius = FollowLength;
            }
            
            // A "soap" contact sends the fish home even in the middle of a chase, using the same
            // reset the exit handler uses.
            if (collision.tag == "soap")
            {
                Follow = false;
                Return = true;
                Action = false;
                _CircleCollider2D.radius = 2f;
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
                Follow = false;
                Return = true;
                Action = false;
                _CircleCollider2D.radius = 2f;
            }
        }
        public void Initialization()
        {
            // Unlike a trigger exit, this teleports the fish home at once; Return stays set but
            // has nothing left to do.
            transform.position = OriginPos;
            character = null;
            Follow = false;
            Return = true;
            Action = false;
            _CircleCollider2D.radius = 2f;
        }

    }
}
