/*
 * Runs the title and chapter-select screen as a small state machine. Start reads saved progress
 * and picks either the intro or the select mode. Every frame, Update re-enables stage buttons up
 * to the clear count and calls the handler for the current UI_Type. The intro fades the title in
 * and out, then flips through the OpenBook frames and switches to Select. Page turns and the moves
 * to and from the settings page are frame-by-frame PageChanger animations: the Click handlers
 * start them, and CanPageChange keeps a second one from starting. Sound and joystick toggles write
 * into the shared progress data, which ClickReturnButton saves.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using UnityEngine.Purchasing;


namespace MoreMountains.CorgiEngine
{
	public class StartMainTitle : MonoBehaviour
	{
	
		/// <summary>
		/// Current screen mode. Start and the animation handlers change it through ChangeMode, and
		/// Update reads it to choose the per-frame handler.
		/// </summary>
		public UI_Type _UI_Type;
		public enum UI_Type
		{
			Start,
			Select,
			Setting
		}
	

		[Header("StartMotionObjact")]
		public Image Title;
		public Transform TitlePos;

		public Image TitleBack1;
		public Image TitleBack2;
		public Image Book;
		public Image[] OpenBook;
		public Image FadeIMG;
		/// <summary>
		/// Alpha of the black overlay used when returning without the intro. It counts down from 1
		/// at 0.7 per second, so the fade lasts about 1.43 s.
		/// </summary>
		private float FadeOutTime = 1;

		[Header("TouchObjact")]
		public CanvasGroup Buttons;
		public Image LeftButton;
		public Image RightButton;
		public Image SettingButton;
		public Image ReturnButton;
		public Image ReStoreButton;


		/// <summary>
		/// Indices 0 to 3 are chapter pages stepped by the left and right buttons, and index 4 is
		/// the settings page.
		/// </summary>
		public GameObject[] Page = new GameObject[5];
		/// <summary>
		/// Six page-turn frames, indices 0 to 5. One frame changes per Update, so a single turn
		/// takes six frames.
		/// </summary>
		public GameObject[] PageChanger = new GameObject[6];
		public GameObject[] SoundButton = new GameObject[2];
		public GameObject[] ControllButton = new GameObject[2];
		/// <summary>
		/// Backgrounds for the settings transition. PageSettingCount walks them down from index 4
		/// to 0, one step per pass of the page-turn frames.
		/// </summary>
		public GameObject[] PageChangeBack = new GameObject[5];

		[Header("Sound")]
		public AudioClip BGM;
		public AudioClip Open;
		public AudioClip Change;
		public AudioClip Option;

		public SoundClip _AudioSource;
		public SoundClip BGMClip;


		/// <summary>
		/// Only indices 0 through ClearCount are enabled each frame.
		/// </summary>
		public MMTouchButton[] StageButton = new MMTouchButton[24];
		public MMTouchButton[] StageDisAbledButton = new MMTouchButton[24];

		private bool CanIntroPlay = false;
		private bool TitleStart = true;
		/// <summary>
		/// When set, the Select handler fades the screen in from black.
		/// </summary>
		private bool Return = false;
		/// <summary>
		/// Seconds since the intro began; it drives the phase changes at 0.5, 4 and 6 s.
		/// </summary>
		private float StartTime = 0;
		private float TitleAlpha = 0;
		/// <summary>
		/// Downward slide speed of the title. It drops by 2 per second, from 10 to about 3 over the
		/// 3.5 s fade-in.
		/// </summary>
		private float Speed = 10;

		/// <summary>
		/// Index of the OpenBook frame to show next, from 0 to 6, advanced every BookOpenDelay
		/// seconds.
		/// </summary>
		private int BookOpenImage = 0;
		private float BookOpenDelay = 0.05f;
		private bool BookOpenSound = false;
		private bool BookOpen = false;

		private bool ButtonAlphaOn = false;
		private float ButtonAlpha = 0;

		/// <summary>
		/// Chapter saved as EndChapter, shown when the intro ends.
		/// </summary>
		private int PagePoint = 0;
		/// <summary>
		/// Chapter page currently shown, kept within 0 to 3 by the click handlers.
		/// </summary>
		private int NowPagePoint = 0;
		/// <summary>
		/// Current frame index into PageChanger during any page animation.
		/// </summary>
		private int PageChagePoint = 0;

		private bool PageLeft = false;
		private bool PageRight = false;
		private bool PageSetting = false;
		private bool PageReturn = false;
		/// <summary>
		/// Background steps left in the settings transition; reset to 4 when the transition ends.
		/// </summary>
		private int PageSettingCount = 4;


		private bool Sound = true;
		private bool JoystickOn = true;
		private bool CanPageChange = true;
		
		public GameObject GameOutPanel;
		private bool GameOutPanelOn = false;

		public GameObject[] g_Login;


		/// <summary>
		/// SilverStar indexes bGetJewelry and GoldStar indexes bGetChapterJewelry, so both saved
		/// arrays need at least as many entries.
		/// </summary>
		public GameObject[] SilverStar = new GameObject[72];
		public GameObject[] GoldStar = new GameObject[4];

		public GameObject GameCenterButton;
		public GameObject PlaygamesButton;

		public GameObject ButtonNoAds;

		private CGame _cgame;
		private float fModeTime = 0.0f;



		// Use this for initialization
		void Start()
		{
			// These start hidden; entering Setting mode shows PlaygamesButton.
			ReStoreButton.gameObject.SetActive(false);
			GameCenterButton.SetActive(false);
			PlaygamesButton.SetActive(false);

			// Needs an object named "Cgame" in the scene. Update and the settings handlers read
			// and switch its mode.
			_cgame = GameObject.Find("Cgame").GetComponent<CGame>();

			CanIntroPlay = PersistentSingleton<GameManager>.Instance.CanIntroPlay;

			// When the intro is skipped, Return makes the Select handler fade in from black.
			if (!PersistentSingleton<GameManager>.Instance.CanIntroPlay)
			{
				Return = true;
			}

			PagePoint = MultiplayManager.Instance.mProgress.data.EndChapter;
			Sound = MultiplayManager.Instance.mProgress.data.SoundOn;
			JoystickOn = MultiplayManager.Instance.mProgress.data.JoystickOn;

			NowPagePoint = PagePoint;


			// Passing the saved values through the toggles writes the same values back and syncs
			// button images and volumes.
			SoundOn(MultiplayManager.Instance.mProgress.data.SoundOn);
			ControllChange(MultiplayManager.Instance.mProgress.data.JoystickOn);


		
			for (int i = 0; i < SilverStar.Length; i++)
			{

				if (MultiplayManager.Instance.mProgress.data.bGetJewelry[i])
				{
					SilverStar[i].SetActive(true);
				}
				else
				{
					SilverStar[i].SetActive(false);
				}

			}

			for (int i = 0; i < GoldStar.Length; i++)
			{

				if (MultiplayManager.Instance.mProgress.data.bGetChapterJewelry[i])
				{
					GoldStar[i].SetActive(true);
				}
				else
				{
					GoldStar[i].SetActive(false);
				}

			}

			// Without the intro, Select runs at once. Its first frame still sees TitleStart true
			// and shows the final open-book frame.
			if (CanIntroPlay)
			{
				ChangeMode(UI_Type.Start);
			}
			else
			{
				ChangeMode(UI_Type.Select);
			}
			Debug.Log(_UI_Type);
		}





		// Update is called once per frame
		void Update()
		{
			// Seconds since the last ChangeMode.
			fModeTime += Time.deltaTime;
			// Escape toggles the quit panel except while CGame is in Setting mode, where
			// ProscessSetting treats Escape as a return.
			if (_cgame.mode != CGame.GameMode.Setting)
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					if (!GameOutPanelOn)
					{
						GameOutPanelOn = true;
						GameOutPanel.SetActive(true);
					}
					else
					{
						GameOutPanelOn = false;
						GameOutPanel.SetActive(false);
					}


				}



			// Disabling everything and then re-enabling up to ClearCount every frame makes unlocks
			// follow progress changes. For example, ClearCount 3 enables stages 0 through 3.
			for (int i = 0; i < StageButton.Length; i++)
			{
				StageButton[i].DisableButton();
				StageDisAbledButton[i].DisableButton();
			}

			for (int i = 0; i < MultiplayManager.Instance.mProgress.data.ClearCount + 1; i++)
			{
				// With ClearCount at 24 the loop reaches i = 24, and skipping that index keeps it
				// inside the 24-entry arrays.
				if (i != 24)
				{
					StageButton[i].EnableButton();
					StageDisAbledButton[i].EnableButton();
				}

			}

			switch (_UI_Type)
			{
				case UI_Type.Start:
					ProscessStart();
					break;
				case UI_Type.Select:
					ProscessSelect();
					break;
				case UI_Type.Setting:
					ProscessSetting();
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Resets the mode timer and sets which navigation, NoAds and Play Games buttons are
		/// visible for the new mode.
		/// </summary>
		void ChangeMode(UI_Type mode)
		{
		
			fModeTime = 0.0f;
			_UI_Type = mode;

			switch (_UI_Type)
			{
				case UI_Type.Select:
					
					for (int i = 0; i < PageChangeBack.Length; i++)
					{
						PageChangeBack[i].SetActive(false);
					}

					LeftButton.gameObject.SetActive(true);
					RightButton.gameObject.SetActive(true);
					SettingButton.gameObject.SetActive(true);
					ReturnButton.gameObject.SetActive(false);
					Page[NowPagePoint].SetActive(true);

					// The NoAds button shows only while the bNoAds purchase flag is unset.
					// ProscessSelect and ProscessSetting repeat this check every frame, so a
					// purchase made in either mode hides it.
					if (MultiplayManager.Instance.mProgress.data.bNoAds)
					{
						ButtonNoAds.SetActive(false);
					}
					else
					{
						ButtonNoAds.SetActive(true);
					}
					break;
				case UI_Type.Setting:
					for (int i = 0; i < PageChangeBack.Length; i++)
					{
						PageChangeBack[i].SetActive(false);
					}
					LeftButton.gameObject.SetActive(false);
					RightButton.gameObject.SetActive(false);
					SettingButton.gameObject.SetActive(false);

					if (MultiplayManager.Instance.mProgress.data.bNoAds)
					{
						ButtonNoAds.SetActive(false);
					}
					else
					{
						ButtonNoAds.SetActive(true);
					}

					PlaygamesButton.SetActive(true);
					break;
				case UI_Type.Start:
					
					ButtonNoAds.SetActive(false);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The branches are checked from the latest phase to the earliest. Once BookOpen is set,
		/// the book animation runs whatever StartTime is.
		/// </summary>
		void ProscessStart()
		{


			if (CanIntroPlay && TitleStart)
			{

				StartTime += Time.deltaTime;

				if (BookOpen)
				{
					BookOpenDelay -= Time.deltaTime;

					// Every 0.05 s the next OpenBook frame replaces the previous one, and the Open
					// sound plays only on the first frame.
					if (BookOpenDelay < 0)
					{

						if (!BookOpenSound)
						{
							BookOpenSound = true;
							SoundOn(Open);
						}

						BookOpenDelay = 0.05f;
						Book.gameObject.SetActive(false);

						if (BookOpenImage > 0)
						{
							OpenBook[BookOpenImage - 1].gameObject.SetActive(false);
						}
						OpenBook[BookOpenImage].gameObject.SetActive(true);

						// Frames 0 to 6 play, seven steps in about 0.35 s, so OpenBook needs at
						// least seven entries.
						if (BookOpenImage < 6)
						{
							BookOpenImage += 1;
						}
						else
						{
							TitleStart = false;
							CanIntroPlay = false;
							// Clearing the GameManager flag stops the intro from playing again on
							// later loads of this scene.
							PersistentSingleton<GameManager>.Instance.CanIntroPlay = false;
							Page[PagePoint].SetActive(true);
							ChangeMode(UI_Type.Select);
						}
					}
				}

				else if (StartTime > 6)
				{
					BookOpen = true;
				}
				else if (StartTime > 4)
				{
					// The title and both backs fade out together at 0.6 alpha per second.
					TitleAlpha -= Time.deltaTime * 0.6f;
					if (TitleAlpha < 0)
					{
						TitleAlpha = 0;
						Title.gameObject.SetActive(false);
					}
					Title.color = new Color(1, 1, 1, TitleAlpha);
					TitleBack1.color = new Color(1, 1, 1, TitleAlpha);
					TitleBack2.color = new Color(1, 1, 1, TitleAlpha);
				}
				else if (StartTime > 0.5f)
				{
					// The title fades in at 0.5 per second, reaching full alpha after 2 s.
					TitleAlpha += Time.deltaTime * 0.5f;
					if (TitleAlpha > 1)
					{
						TitleAlpha = 1;
					}

					Title.color = new Color(1, 1, 1, TitleAlpha);
					Speed -= Time.deltaTime * 2;

					// The title slides down only while it is above TitlePos, so it stops at or
					// just past that height.
					if (Title.rectTransform.position.y > TitlePos.position.y)
					{
						Title.rectTransform.Translate(Vector2.down * Time.deltaTime * Speed);
					}
				}
			}
		}

		void ProscessSelect()
		{
			if (MultiplayManager.Instance.mProgress.data.bNoAds)
			{
				if (ButtonNoAds.activeSelf)
				{
					ButtonNoAds.SetActive(false);
				}
			}
			else
			{
				if (!ButtonNoAds.activeSelf)
				{
					ButtonNoAds.SetActive(true);
				}
			}
			// TitleStart is still true here only when the intro was skipped. The intro's end state
			// is then set up once.
			if (TitleStart)
			{
				Title.gameObject.SetActive(false);
				TitleBack1.color = new Color(1, 1, 1, 0);
				TitleBack2.color = new Color(1, 1, 1, 0);
				OpenBook[6].gameObject.SetActive(true);
				TitleStart = false;
				Page[PagePoint].SetActive(true);

			}


			// Buttons fade in over 1 s, once per scene load.
			if (!ButtonAlphaOn)
			{

				ButtonAlpha += Time.deltaTime;
				if (ButtonAlpha > 1)
				{
					ButtonAlpha = 1;
					ButtonAlphaOn = true;
				}
				Buttons.alpha = ButtonAlpha;
				ButtonNoAds.GetComponent<Image>().color = new Color(1, 1, 1, ButtonAlpha);
				SettingButton.GetComponent<Image>().color = new Color(1, 1, 1, ButtonAlpha);
			}

			// Plays the turn frames backwards, from 5 to 0, one per frame. It then shows the new
			// page and allows turns again.
			if (PageLeft)
			{
				//페이지 바꾸기
				if (PageChagePoint < 5)
				{
					PageChanger[PageChagePoint + 1].SetActive(false);
				}

				PageChanger[PageChagePoint].SetActive(true);

				if (PageChagePoint > 0)
				{
					PageChagePoint -= 1;
				}
				else
				{
					PageLeft = false;
					CanPageChange = true;
					PageChanger[PageChagePoint].SetActive(false);
					Page[NowPagePoint].SetActive(true);
				}
			}
			else if (PageRight)
			{
				//페이지 바꾸기
				if (PageChagePoint > 0)
				{
					PageChanger[PageChagePoint - 1].SetActive(false);
				}

				PageChanger[PageChagePoint].SetActive(true);

				if (PageChagePoint < 5)
				{
					PageChagePoint += 1;
				}
				else
				{
					PageRight = false;
					CanPageChange = true;
					PageChanger[PageChagePoint].SetActive(false);
					Page[NowPagePoint].SetActive(true);
				}
			}
			else if (PageSetting)
			{

				for (int i = 0; i < Page.Length - 1; i++)
				{
					Page[i].SetActive(false);
				}
				//페이지 바꾸기
				if (PageChagePoint > 0)
				{
					PageChanger[PageChagePoint - 1].SetActive(false);
				}

				PageChanger[PageChagePoint].SetActive(true);

				if (PageChagePoint < 5)
				{
					PageChagePoint += 1;
				}
				else
				{

					if (PageSettingCount > 0)
					{

						PageChanger[5].SetActive(false);
						PageChagePoint = 0;
						PageSettingCount -= 1;
						PageChangeBack[PageSettingCount].SetActive(true);
						PageChangeBack[PageSettingCount + 1].SetActive(false);

					}
					else
					{
						ReturnButton.gameObject.SetActive(true);
						PageSetting = false;
						CanPageChange = true;
						PageSettingCount = 4;
						PageChanger[PageChagePoint].SetActive(false);
						Page[4].SetActive(true);
						PageChangeBack[0].SetActive(false);
						ChangeMode(UI_Type.Setting);
					}
				}
			}

			// Alpha goes from 1 to 0 at 0.7 per second, and then the overlay is hidden.
			if (Return)
			{
				FadeIMG.gameObject.SetActive(true);
				FadeOutTime -= Time.deltaTime * 0.7f;
				if (FadeOutTime < 0)
				{
					FadeIMG.gameObject.SetActive(false);
					FadeOutTime = 0;
					Return = false;
				}
				FadeIMG.color = new Color(0, 0, 0, FadeOutTime);
			}


		}

		void ProscessSetting()
		{
			if (MultiplayManager.Instance.mProgress.data.bNoAds)
			{
				if (ButtonNoAds.activeSelf)
				{
					ButtonNoAds.SetActive(false);
				}
			}
			else
			{
				if (!ButtonNoAds.activeSelf)
				{
					ButtonNoAds.SetActive(true);
				}
			}
			// Reverse of the settings transition. Each pass runs the frames backwards: the first
			// starts at 4, set by ClickReturnButton, and later passes start at 5. When the count
			// reaches zero it goes back to Select.
			if (PageReturn)
			{

				Page[4].SetActive(false);
				GameCenterButton.SetActive(false);
				PlaygamesButton.SetActive(false);

				//페이지 바꾸기
				if (PageChagePoint < 5)
				{
					PageChanger[PageChagePoint + 1].SetActive(false);
				}

				PageChanger[PageChagePoint].SetActive(true);

				if (PageChagePoint > 0)
				{
					PageChagePoint -= 1;
				}
				else
				{

					if (PageSettingCount > 0)
					{
						PageChanger[0].SetActive(false);
						PageChagePoint = 5;
						PageSettingCount -= 1;
						PageChangeBack[PageSettingCount].SetActive(true);
						PageChangeBack[PageSettingCount + 1].SetActive(false);

					}
					else
					{
						PageReturn = false;
						CanPageChange = true;
						PageSettingCount = 4;
						PageChanger[0].SetActive(false);
						PageChangeBack[0].SetActive(false);
						ChangeMode(UI_Type.Select);
					}
				}
			}
			else
			{
				// g_Login[1] shows while signed in and g_Login[0] otherwise, refreshed every frame
				// while settings are idle.
				if (MultiplayManager.Instance.Authenticated)
				{
					g_Login[0].gameObject.SetActive(false);
					g_Login[1].gameObject.SetActive(true);
				}
				else
				{
					g_Login[0].gameObject.SetActive(true);
					g_Login[1].gameObject.SetActive(false);
				}

				// Escape here leaves settings. Update skips its quit-panel toggle because CGame is
				// in Setting mode.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					ClickReturnButton();
				}
			}
		}

		/// <summary>
		/// One AudioClip field on the shared SoundClip serves all UI effects, so each call replaces
		/// the previous clip.
		/// </summary>
		public void SoundOn(AudioClip clip)
		{
			_AudioSource._AudioClip = clip;
			_AudioSource.SetSoundOff();
			_AudioSource.SetSoundOn();
		}

		/// <summary>
		/// The page index changes at once, but the new page appears only when the backward
		/// animation ends.
		/// </summary>
		public void ClickLeftButton()
		{
			if (NowPagePoint == 0) return;

			if (!CanPageChange) return;

			CanPageChange = false;
			SoundOn(Change);
			PageLeft = true;
			PageChagePoint = 5;
			Page[NowPagePoint].SetActive(false);
			NowPagePoint -= 1;
		}

		public void ClickRightButton()
		{
			// Index 3 is the last chapter page, so there are four chapter pages.
			if (NowPagePoint == 3) return;

			if (!CanPageChange) return;

			CanPageChange = false;
			SoundOn(Change);
			PageRight = true;
			PageChagePoint = 0;
			Page[NowPagePoint].SetActive(false);
			NowPagePoint += 1;
		}

		//광고 제거 구매 버튼
		public void ClickNoAdsButton()
		{
			MultiplayManager.Instance.BuyNonConsumable();
		}



		/// <summary>
		/// Hides navigation and starts the settings transition from frame 0 with the last
		/// background. ReturnButton reappears when the transition ends.
		/// </summary>
		public void ClickSettingButton()
		{
			if (!CanPageChange) return;

			_cgame.ChangeGameMode(CGame.GameMode.Setting);
			LeftButton.gameObject.SetActive(false);
			RightButton.gameObject.SetActive(false);
			SettingButton.gameObject.SetActive(false);
			ReturnButton.gameObject.SetActive(false);
			CanPageChange = false;
			PageSetting = true;
			PageChagePoint = 0;
			PageChangeBack[4].SetActive(true);
			SoundOn(Option);
		}

		/// <summary>
		/// Starts the reverse transition from frame 4, and saves progress so toggle changes made in
		/// settings are kept.
		/// </summary>
		public void ClickReturnButton()
		{
			if (!CanPageChange) return;

			_cgame.ChangeGameMode(CGame.GameMode.Menu);
			LeftButton.gameObject.SetActive(false);
			RightButton.gameObject.SetActive(false);
			SettingButton.gameObject.SetActive(false);
			ReturnButton.gameObject.SetActive(false);
			CanPageChange = false;
			PageReturn = true;
			PageChagePoint = 4;
			Page[4].SetActive(false);
			ReturnButton.gameObject.SetActive(false);
			PageChangeBack[4].SetActive(true);
			SoundOn(Option);

			MultiplayManager.Instance.SaveProgress();
		}

		/// <summary>
		/// Swaps the button images (index 1 means on) and sets BGM and every stage button's
		/// AudioSource to volume 1 or 0. It also sets the SoundManager music and sfx flags. Each
		/// StageButton needs an AudioSource.
		/// </summary>
		public void SoundOn(bool state)
		{
			Sound = state;
			MultiplayManager.Instance.mProgress.data.SoundOn = state;

			if (state)
			{
				SoundButton[1].SetActive(true);
				SoundButton[0].SetActive(false);


				BGMClip.MusicVolum(1);

				for (int i = 0; i < StageButton.Length; i++)
				{
					StageButton[i].GetComponent<AudioSource>().volume = 1;
				}

			}
			else
			{
				SoundButton[1].SetActive(false);
				SoundButton[0].SetActive(true);

				BGMClip.MusicVolum(0);

				for (int i = 0; i < StageButton.Length; i++)
				{
					StageButton[i].GetComponent<AudioSource>().volume = 0;
				}

			}
			PersistentSingleton<SoundManager>.Instance.Settings.MusicOn = state;
			PersistentSingleton<SoundManager>.Instance.Settings.SfxOn = state;
		}

		/// <summary>
		/// ControllButton[0] shows when the joystick is on, and ControllButton[1] when it is off.
		/// </summary>
		public void ControllChange(bool state)
		{
			JoystickOn = state;
			MultiplayManager.Instance.mProgress.data.JoystickOn = state;

			if (state)
			{
				ControllButton[0].SetActive(true);
				ControllButton[1].SetActive(false);
			}
			else
			{
				ControllButton[0].SetActive(false);
				ControllButton[1].SetActive(true);
			}
		}

		/// <summary>
		/// True quits the application. False closes the panel and clears the flag so the next
		/// Escape opens it again.
		/// </summary>
		public void SetGameOut(bool state)
		{
			if (state)
			{
				Application.Quit();
			}
			else
			{
				GameOutPanelOn = false;
				GameOutPanel.SetActive(false);
			}
		}

		/// <summary>
		/// This and the following handlers pass UI button presses to MultiplayManager unchanged.
		/// </summary>
		public void SignOut()
		{
			MultiplayManager.Instance.SignOut();
		}

		public void OnLogin()
		{
			MultiplayManager.Instance.SocialLogin();
		}

		public void GoGameCenter()
		{
			MultiplayManager.Instance.GoGameCenter();
		}

		public void GoPlaygames()
		{
			MultiplayManager.Instance.GoPlaygames();
		}

		public void PRIVACY_POLICY()
		{
			MultiplayManager.Instance.PRIVACY_POLICY();
		}


	}

}
