using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{   
    /// <summary>
    /// Ladder 
    /// 플레이어와 닿았을때 CharacterLadder에 전달 하여 Ladder체크
    /// </summary>
    [AddComponentMenu("Corgi Engine/Environment/Ladder")]
    public class Ladder : MonoBehaviour 
	{
        /// the various ways a ladder can be climbed by    
        public enum LadderTypes
        {
            Simple,         ///기본 구조
            BiDirectional   ///양방향 구조
        }
        /// the ladder behaviour (simple ledder, bidirectional ladder)
		[Header("Behaviour")]
		public LadderTypes LadderType;
		/// the ladder's platform
		[Header("Ladder Platform")]
		public GameObject LadderPlatform;
		/// determines whether or not the ladder's platoform should be positioned on top of the ladder
		public bool AutoPositionLadderPlatform;
        /// 중앙에 게임 오브젝트가 있게 하려면 활성화
        public bool CenterCharacterOnLadder = true;
        /// 사다리 사운드
        public AudioClip Sound;

		// private stuff
		protected BoxCollider2D _boxCollider2D;		
		/// <summary>
		/// These are set only when LadderPlatform is assigned, and stay null otherwise.
		/// </summary>
		public BoxCollider2D LadderPlatformBoxCollider2D {get; protected set;}
		public EdgeCollider2D LadderPlatformEdgeCollider2D {get; protected set;}
		protected Vector3 _newLadderPlatformPosition;    
        /// 충돌한 CharacterLadder
        CharacterLadder characterLadder;

        /// 초기화 호출
        protected virtual void Start()
        {
            Initializations();
        }

        /// <summary>
        /// 초기화
        /// </summary>
        protected virtual void Initializations()
        {          
            // if we don't have a ladder platform, we do nothing
            if (LadderPlatform == null)
            {
                // Without a platform, _boxCollider2D is never fetched either, so nothing below can
                // run.
                return;
            }
          
            // we get our collider
            _boxCollider2D = GetComponent<BoxCollider2D>();
            LadderPlatformBoxCollider2D = LadderPlatform.GetComponent<BoxCollider2D>();
            LadderPlatformEdgeCollider2D = LadderPlatform.GetComponent<EdgeCollider2D>();
            // we test for the presence of a box collider or an edge collider
            if ((LadderPlatformBoxCollider2D == null) && (LadderPlatformEdgeCollider2D == null))
            {
                // This only warns. Repositioning then returns early because neither collider
                // exists.
                Debug.LogWarning(this.name + " : this ladder's LadderPlatform is missing a BoxCollider2D or an EdgeCollider2D.");
            }


            // we position our ladder platform on top of the ladder
            if (AutoPositionLadderPlatform)
            {
                RepositionLadderPlatform();
            }
        }
        
		/// <summary>
        /// grabs the ladder's platform and positions it at the top of the ladder
        /// </summary>
		protected virtual void RepositionLadderPlatform()
		{
			// if we don't have our ladder's collider, we do nothing
			if (_boxCollider2D == null)
			{
				return;
			}
			// if we don't have a ladder platform, we do nothing
			if ((LadderPlatformBoxCollider2D == null) && (LadderPlatformEdgeCollider2D == null))
			{
				return;
			}

            //LadderPlatformBoxCollider2D가 있으면 위치를 맞춤
            if (LadderPlatformBoxCollider2D != null)
            {   //로컬 포지션 값을 저장해놓음
                // The platform is centred on x, and y is half the ladder height minus half the
                // platform height. For example, a 6-unit ladder and a 0.5-unit platform give 3 -
                // 0.25 = 2.75. The bounds sizes are world-space, but the result is written as a
                // local offset.
                _newLadderPlatformPosition = LadderPlatformBoxCollider2D.transform.localPosition;
                //=0으로 넣음
                _newLadderPlatformPosition.x = 0f;
                
                //Y에는 사다리 꼭대기 위치를 넣음
                _newLadderPlatformPosition.y = _boxCollider2D.bounds.size.y / 2f - LadderPlatformBoxCollider2D.bounds.size.y / 2f;
                //Z에는 사다리의 Z값을 넣음
                _newLadderPlatformPosition.z = this.transform.position.z;
                //로컬포지션을 재정의 함
                LadderPlatformBoxCollider2D.transform.localPosition = _newLadderPlatformPosition;
            }

            // Both colliders sit on LadderPlatform, so if both exist they share one transform and
            // this second write is the one that stays.
            if (LadderPlatformEdgeCollider2D != null)
            {
                _newLadderPlatformPosition = LadderPlatformEdgeCollider2D.transform.localPosition;
                _newLadderPlatformPosition.x = 0f;
                _newLadderPlatformPosition.y = _boxCollider2D.bounds.size.y / 2f - LadderPlatformEdgeCollider2D.bounds.size.y / 2f;
                _newLadderPlatformPosition.z = this.transform.position.z;
                LadderPlatformEdgeCollider2D.transform.localPosition = _newLadderPlatformPosition;
            }
        }


        /// <summary>
        /// On trigger enter 2D, we detect a CharacterLadder object and let them know they can climb this ladder
        /// </summary>
        /// <param name="collider">Collider.</param>
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {   //만약 Character가 사다리와 충돌 했다면

            // The sound swap and the LadderColliding flag only reach objects that carry a
            // CharacterLadder.
            characterLadder = collider.GetComponent<CharacterLadder>();
            if (characterLadder == null)
            {
                return;
            }
            if (Sound != null)
            {
                // The character's clip is stored so that exit can restore it, unless the ladder it
                // is still on has already swapped it.
                if (characterLadder.CurrentLadder == null || characterLadder.CurrentLadder.Sound == null)
                    characterLadder.SoundClips = characterLadder.AbilityInProgressSfx;
                characterLadder.AbilityInProgressSfx = Sound;
            }
            //Ladder 충돌 판정을 True
            characterLadder.LadderColliding = true;
            //현재 사다리
            characterLadder.CurrentLadder = this;
            // Every trigger entry counts, including stepping onto the same ladder again, and each
            // one checks achievements.
            MultiplayManager.Instance.mProgress.data.LadderCount++;
            MultiplayManager.Instance.UnlockAchievement();
        }

        /// <summary>
        /// On trigger exit 2D, we detect a CharacterLadder object and let them know they can't climb this ladder anymore
        /// </summary>
        /// <param name="collider">Collider.</param>
        protected virtual void OnTriggerExit2D(Collider2D collider)
        {   //CharacterLadder를 가져옴
            characterLadder = collider.GetComponent<CharacterLadder>();
            // Leaving a ladder that is no longer the current one changes nothing.
            if (characterLadder == null || characterLadder.CurrentLadder != this)
            {
                return;
            }

            if (Sound != null)
            {
                characterLadder.AbilityInProgressSfx = characterLadder.SoundClips;
            }

            //false를 하여 사다리 충돌을 해제함
            characterLadder.LadderColliding = false;
            characterLadder.CurrentLadder = null;
        }
	}
}
