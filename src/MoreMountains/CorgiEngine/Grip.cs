using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// 파쿠르 Grip을 구현하기 위해 만듬
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    [AddComponentMenu("Corgi Engine/Environment/Grip")]
    public class Grip : MonoBehaviour
    {   /// 플레이어가 Grip 사운드
        public AudioClip Sound;
        /// CharacterGrip(플레이어 Ladder )
        CharacterGrip characterGrip;
        /// 컴포넌트 한번만 실행 시키기 위함
        bool ReturnGrip = true;

        /// 중복 체크 후 다시 실행 시키기 위한 타이머
        float Times = 1f;  

        //매프레임 체크
        private void Update()
        {   

            // After a character leaves, this grip refuses new grips for about one second; the
            // countdown then rearms it and restores the full second for the next exit.
            if (!ReturnGrip)
            {
                Times -= Time.deltaTime;

                if (Times < 0)
                {
                    ReturnGrip = true;
                    Times = 1f;
                }
            }
        }

        /// <summary>
        /// On trigger enter 2d, if we're colliding with a CharacterGrip, it starts gripping.
        /// </summary>
        /// <param name="collider">Collider.</param>
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            characterGrip = collider.gameObject.GetComponentNoAlloc<CharacterGrip>();
            if (characterGrip == null)
            {
                return;
            }

            // The character is looked up before this check so that leaving still restores the
            // sound, even when entering was refused.
            if (!ReturnGrip)
            {
                return; 
            }

            if(Sound != null)
            {
                // The character's own clip is kept in SoundClips so that leaving can put it back.
                characterGrip.SoundClips = characterGrip.AbilityInProgressSfx;
                characterGrip.AbilityInProgressSfx = Sound;
            }

            characterGrip.StartGripping(this.transform);
        }

        protected virtual void OnTriggerExit2D(Collider2D collider)
        {
            characterGrip = collider.gameObject.GetComponentNoAlloc<CharacterGrip>();
            if (characterGrip == null)
            {
                return;
            }

            if (Sound != null)
            {
                characterGrip.AbilityInProgressSfx = characterGrip.SoundClips;
            }

            // Any exit by a CharacterGrip starts the one-second lockout.
            ReturnGrip = false;
        }

        public void Initialization()
        {
            if (characterGrip == null)
            {
                return; 
            }

            // Does nothing until some CharacterGrip has entered or left, because only then is
            // characterGrip set.
            ReturnGrip = false;
            characterGrip.Dead();
        }
    }
}
