using UnityEngine;
using System.Collections;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;



namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to a button and it'll load the specified level when that button is triggered.
	/// It'll also unlock the next level in the level manager.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Spawn/Finish Level")]
	public class FinishLevel : ButtonActivated
	{
		private int StageCount = 0;
		/// the name of the next level to load
		public string LevelName;
		public int ClaerNumber;
		private int DeathCount = 0;
		private GameObject FinishShader;
		private bool MoveOn;
		private bool StartFadeIn = true;
		public bool GoRight = true;
		protected CorgiController _controller;
		/// a reference to the camera
		public CameraController LevelCameraController { get; set; }
		protected CharacterHorizontalMovement _movement;
		/// the time to wait before loading the next level, can be useful to leave the player the time to enjoy an explosion before going off, for example
		private float NextLevelLoadingWaitTime = 1.2f;

		private float FinishShaderAlpha = 1.5f;
		void Start()
		{
			// we find our camera via tag
			LevelCameraController = GameObject.FindObjectOfType<CameraController>();
			FinishShader = GameObject.Find("FinishShader").gameObject;
			// StageCount is the zero-based index into the stage arrays, so ClaerNumber 1 maps to
			// index 0.
			StageCount = ClaerNumber-1;
		}

		void Update()
		{
			if(StartFadeIn)
			{
				// Alpha starts at 1.5 and drops 0.7 per second. The overlay stays opaque for about
				// 0.7 s and is clear after about 2.1 s.
				FinishShaderAlpha-=Time.deltaTime *0.7f;
				if(FinishShaderAlpha>1)
				{
					return;
				}
				else if(FinishShaderAlpha<0)
				{
					FinishShaderAlpha=0;
					StartFadeIn = false;
				}
				FinishShader.GetComponent<UnityEngine.UI.Image>().color = new Color(0,0,0,FinishShaderAlpha);

			}
			if(MoveOn)
			{
				if(LevelCameraController!=null)
				{
					// The camera stops following so the player can walk out of frame.
					LevelCameraController.FollowsPlayer = false;
				}
				if(GoRight)
				{
					_controller.SetHorizontalForce(1f);
					_movement.SetHorizontalMove(1f);
					_movement.UpdateAnimator ();
				}
				else
				{
					_controller.SetHorizontalForce(-1f);
					_movement.SetHorizontalMove(-1f);
					_movement.UpdateAnimator ();
				}
				// The overlay darkens again at one alpha unit per second while the player walks
				// off, and is clamped at opaque.
				FinishShaderAlpha+=Time.deltaTime;
				if(FinishShaderAlpha>1)
				{
					FinishShaderAlpha=1;
				}
				FinishShader.GetComponent<UnityEngine.UI.Image>().color = new Color(0,0,0,FinishShaderAlpha);

			}
		}

		/// <summary>
		/// Unlocks the zone and activates it
		/// </summary>
		protected override void OnTriggerEnter2D(Collider2D collider)
		{
			base.OnTriggerEnter2D(collider);
			if (collider.tag=="Player")
			{
				_controller = collider.gameObject.GetComponent<CorgiController>();
				_movement = collider.gameObject.GetComponent<CharacterHorizontalMovement>();
				MoveOn = true;
				if(StageCount != 23)
				{
					_movement.Finishlevel();
				}
				// The clear flag is set before the early returns below, so it is recorded even if
				// the gem report is skipped.
				MultiplayManager.Instance.mProgress.data.bStageClear[StageCount] = true;
				// Stage number is the build index minus 2. Scenes with a lower index stop here.
				int stageNum = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex -2;
				if(stageNum<0) return;
				byte nGetJewel = 0;
				byte nJewelSlot = 1;
				if(stageNum==0)
				{
					stageNum = 0;
				}else{
					// Each stage owns three consecutive gem slots, so stage 2 uses slots 6, 7 and
					// 8.
					stageNum = stageNum*3;
				}
				if(stageNum>= MultiplayManager.Instance.mProgress.data.bGetJewelry.Length)
					return;
				if(MultiplayManager.Instance.mProgress.data.bGetJewelry[stageNum])
				{
					// Gems are packed as bits: first slot 1, second 2, third 4. All three give 7.
					nGetJewel = 1;
				}
				stageNum++;
				if(stageNum>= MultiplayManager.Instance.mProgress.data.bGetJewelry.Length)
					return;				
				if(MultiplayManager.Instance.mProgress.data.bGetJewelry[stageNum])
				{
					nJewelSlot=1;
					nJewelSlot<<=1;
					nGetJewel += nJewelSlot;
				}
				stageNum++;
				if(stageNum>= MultiplayManager.Instance.mProgress.data.bGetJewelry.Length)
					return;
				if(MultiplayManager.Instance.mProgress.data.bGetJewelry[stageNum])
				{
					nJewelSlot=1;
					nJewelSlot<<=2;
					nGetJewel += nJewelSlot;
				}
				
				MultiplayManager.Instance.ReportSecretFound("Stage Clear", 
					UnityEngine.SceneManagement.SceneManager.GetActiveScene().name,
					nGetJewel);
				// Index 17 is ClaerNumber 18. The flag is only set when this run had no deaths.
				if(StageCount == 17 && DeathCount == 0)
				{
					MultiplayManager.Instance.mProgress.data.Stage3_6DirectClear = true;
					MultiplayManager.Instance.UnlockAchievement();
				}
			}            
		}
		

		/// <summary>
		/// When the button or zone is triggered, we unlock / enable the specified level
		/// and trigger the next level gotolevel event
		/// </summary>
		public override void TriggerButtonAction()
		{
			if (!CheckNumberOfUses())
				return;

			base.TriggerButtonAction();
			StartCoroutine(GoToNextLevelWaitTime());
			ZoneActivated();                  
		}		

		/// <summary>
		/// Coroutine to wait for the set amount of time until loading the next level.
		/// </summary>
		/// <returns>The next level wait time.</returns>
		IEnumerator GoToNextLevelWaitTime()
		{
			yield return new WaitForSeconds(NextLevelLoadingWaitTime);
			// GoToNextLevel still runs right after the reward prompt is shown.
			if(!MultiplayManager.Instance.mProgress.data.bNoAds)
			{
				GUIManager.Instance.Finish = true;
				GUIManager.Instance.SetPause(true);

				GUIManager.Instance.ShowRewardContine();
			}
			GoToNextLevel();
		}

		/// <summary>
		/// Loads the destination level.
		/// </summary>
		public virtual void GoToNextLevel()
		{
			// ClearCount only ever rises, so replaying an earlier level neither lowers it nor
			// saves.
			if(ClaerNumber>MultiplayManager.Instance.mProgress.data.ClearCount)
			{
				MultiplayManager.Instance.mProgress.data.ClearCount=ClaerNumber;
				MultiplayManager.Instance.UnlockAchievement();
				MultiplayManager.Instance.SaveProgress();
			}
			LoadingSceneManager.LoadScene(LevelName);
		}
		public virtual void SetDeathCount()
		{
			DeathCount++;
			// The stored count rises by at most one per call, so it keeps the highest death count
			// reached in a single run.
			if(DeathCount > MultiplayManager.Instance.mProgress.data.StageDeathCont[StageCount])
			{
				MultiplayManager.Instance.mProgress.data.StageDeathCont[StageCount]++;
			}
		}
	}
}
