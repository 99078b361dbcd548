/*
 * Tests for the title scene, the stage-select widgets, the save format and the achievements, all
 * run through the shared engine host. Each test first sets saved progress or adds components. It
 * then advances simulated time with Host.Run or Host.Frame, and asserts on scene objects, on what
 * was written to PlayerPrefs, and on the calls recorded by Store, Social and Application. Progress
 * points at the live save data that the title reads, so values written before Scenes.Title shape
 * what the title shows. TitleInSelect turns the intro off first, so a test can start from the
 * stage-select page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.MMInterface;
using MoreMountains.Tools;
using Xunit;

/// <summary>
/// Jobs 1 to 14: the title screen, the stage select, the save and the achievements.
/// </summary>
public class TitleTests : EngineTest
{
    /// <summary>
    /// Progress.EndChapter and similar members can be assigned through this property, so the data
    /// is a reference type. Writes here change the same object that the title, SaveProgress and the
    /// achievement unlock read.
    /// </summary>
    static CSaveGame.SaveData Progress { get { return MultiplayManager.Instance.mProgress.data; } }

    static StartMainTitle TitleInSelect()
    {
        // The intro flag has to be cleared before the scene loads. The 0.1 s run then lets the
        // first updates put the title into Select mode, as the no-intro test asserts.
        GameManager.Instance.CanIntroPlay = false;
        StartMainTitle title = Scenes.Title();
        Host.Run(0.1f);
        return title;
    }

    [Fact]
    public void Job01_IntroOpensTheBookThenShowsTheSavedChapter()
    {
        // Chapter 2 is the chapter the book should open at once the intro ends; Page[2] is checked
        // below.
        Progress.EndChapter = 2;
        StartMainTitle title = Scenes.Title();
        // After 3 s the intro is still in Start, with the title almost opaque. Another 4 s, so 7 s
        // in all, reaches Select.
        Host.Run(3f);
        Assert.Equal(StartMainTitle.UI_Type.Start, title._UI_Type);
        Assert.True(title.Title.color.a > 0.9f);
        Host.Run(4f);
        Assert.Equal(StartMainTitle.UI_Type.Select, title._UI_Type);
        // The open-book animation has to end with frame 6 shown and frame 5 hidden.
        Assert.True(title.OpenBook[6].gameObject.activeSelf);
        Assert.False(title.OpenBook[5].gameObject.activeSelf);
        Assert.True(title.Page[2].activeSelf);
        // Playing the intro clears CanIntroPlay, so the intro runs only once per session.
        Assert.False(GameManager.Instance.CanIntroPlay);
    }

    [Fact]
    public void Job01_WithoutIntroSelectComesAtOnceWithTheBlackFade()
    {
        StartMainTitle title = TitleInSelect();
        Assert.Equal(StartMainTitle.UI_Type.Select, title._UI_Type);
        // Without the intro, the black fade is already active on the first frames. It has to be
        // gone within 1.6 s, leaving the button group fully opaque.
        Assert.True(title.FadeIMG.gameObject.activeSelf);
        Assert.True(title.OpenBook[6].gameObject.activeSelf);
        Assert.False(title.Title.gameObject.activeSelf);
        Host.Run(1.6f);
        Assert.False(title.FadeIMG.gameObject.activeSelf);
        Assert.Equal(1f, title.Buttons.alpha);
    }

    [Fact]
    public void Job02_PagesFlipWithTheFlipFramesAndStopAtEitherEnd()
    {
        StartMainTitle title = TitleInSelect();
        // With default progress, Left leaves page 0 showing and starts no flip frame, so page 0 is
        // the left stop.
        title.ClickLeftButton();
        Host.Frame();
        Assert.False(title.PageChanger[5].activeSelf);
        Assert.True(title.Page[0].activeSelf);

        // Right hides the current page at once. Each frame then shows the next flip image. A
        // second Right during the flip still ends on page 1, not page 2, so a click made while
        // flipping does not add a page.
        title.ClickRightButton();
        Assert.False(title.Page[0].activeSelf);
        Host.Frame();
        Assert.True(title.PageChanger[0].activeSelf);
        title.ClickRightButton();
        Host.Frame();
        Assert.True(title.PageChanger[1].activeSelf);
        Assert.False(title.PageChanger[0].activeSelf);
        Host.Run(0.2f);
        Assert.True(title.Page[1].activeSelf);
        Assert.False(title.Page[2].activeSelf);

        // From page 1, four more Rights would reach page 5 if nothing stopped them. Ending on page
        // 3 shows that page 3 is the right stop, and one Left from there gives page 2.
        for (int i = 0; i < 4; i++)
        {
            title.ClickRightButton();
            Host.Run(0.2f);
        }
        Assert.True(title.Page[3].activeSelf);
        title.ClickLeftButton();
        Host.Run(0.2f);
        Assert.True(title.Page[2].activeSelf);
        Assert.False(title.Page[3].activeSelf);
    }

    [Fact]
    public void Job03_SettingsFlipToPage4AndReturnSavesProgress()
    {
        StartMainTitle title = TitleInSelect();
        // The game controller is looked up by its object name in the loaded title scene.
        CGame game = GameObject.Find("Cgame").GetComponent<CGame>();
        title.ClickSettingButton();
        Assert.Equal(CGame.GameMode.Setting, game.mode);
        // 0.7 s covers the flip to the settings page, Page[4].
        Host.Run(0.7f);
        Assert.True(title.Page[4].activeSelf);
        Assert.Equal(StartMainTitle.UI_Type.Setting, title._UI_Type);
        Assert.True(title.ReturnButton.gameObject.activeSelf);

        // JoystickOn is changed while in settings. Escape must leave settings and switch the mode
        // back to Menu on the same frame, and the loaded save must show that leaving wrote the
        // progress to disk. Select mode returns after 0.7 s.
        Progress.JoystickOn = true;
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(CGame.GameMode.Menu, game.mode);
        Assert.False(title.Page[4].activeSelf);
        Assert.True(CSaveGame.LoadFromDisk().data.JoystickOn);
        Host.Run(0.7f);
        Assert.Equal(StartMainTitle.UI_Type.Select, title._UI_Type);
        Assert.True(title.LeftButton.gameObject.activeSelf);
    }

    [Fact]
    public void Job04_SoundAndControlTogglesSwitchButtonsVolumesAndSettings()
    {
        StartMainTitle title = TitleInSelect();
        // Muting swaps the sound button pair, sets StageButton[7]'s AudioSource volume to 0, and
        // turns music and effects off in the sound manager. Unmuting restores volume 1.
        title.SoundOn(false);
        Assert.True(title.SoundButton[0].activeSelf);
        Assert.False(title.SoundButton[1].activeSelf);
        Assert.Equal(0f, title.StageButton[7].GetComponent<AudioSource>().volume);
        Assert.False(SoundManager.Instance.Settings.MusicOn);
        Assert.False(SoundManager.Instance.Settings.SfxOn);
        title.ControllChange(true);
        Assert.True(title.ControllButton[0].activeSelf);
        Assert.False(title.ControllButton[1].activeSelf);
        // SaveProgress writes both toggled values, so the reload can check SoundOn false and
        // JoystickOn true.
        MultiplayManager.Instance.SaveProgress();
        CSaveGame.SaveData saved = CSaveGame.LoadFromDisk().data;
        Assert.False(saved.SoundOn);
        Assert.True(saved.JoystickOn);

        title.SoundOn(true);
        Assert.Equal(1f, title.StageButton[7].GetComponent<AudioSource>().volume);
        Assert.True(SoundManager.Instance.Settings.MusicOn);
    }

    [Fact]
    public void Job05_StageButtonsFollowClearCountAndStarsFollowJewels()
    {
        // Example: ClearCount 2 leaves stage buttons 0 to 2 playable and button 3 locked. Jewel 5
        // shows only silver star 5, and chapter jewel 1 shows only gold star 1.
        Progress.ClearCount = 2;
        Progress.bGetJewelry[5] = true;
        Progress.bGetChapterJewelry[1] = true;
        StartMainTitle title = TitleInSelect();
        Assert.True(title.StageButton[2].Interactable);
        Assert.False(title.StageButton[3].Interactable);
        Assert.True(title.StageDisAbledButton[0].Interactable);
        Assert.True(title.SilverStar[5].activeSelf);
        Assert.False(title.SilverStar[4].activeSelf);
        Assert.True(title.GoldStar[1].activeSelf);
        Assert.False(title.GoldStar[0].activeSelf);

        // ClearCount is raised after the scene loaded, and one frame later button 23 is playable.
        // So the buttons must follow the count while the title runs, not only when it loads.
        Progress.ClearCount = 24;
        Host.Frame();
        Assert.True(title.StageButton[23].Interactable);
    }

    [Fact]
    public void Job06_EscapeTogglesTheQuitPanelAndSetGameOutQuitsOrCloses()
    {
        StartMainTitle title = TitleInSelect();
        // Each Escape flips the quit panel between shown and hidden. After the third press,
        // SetGameOut(false) closes it without quitting, and SetGameOut(true) requests the quit.
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(title.GameOutPanel.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.False(title.GameOutPanel.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        title.SetGameOut(false);
        Assert.False(title.GameOutPanel.activeSelf);
        Assert.False(Application.quitRequested);
        title.SetGameOut(true);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Job07_NoAdsPurchaseUnpaidKeepsTheAds()
    {
        StartMainTitle title = TitleInSelect();
        // The purchase asks the store for "no_ads". With no paid answer, bNoAds stays false and
        // the button remains.
        title.ClickNoAdsButton();
        Host.Frame();
        Assert.Equal(new[] { "no_ads" }, Store.asked);
        Assert.False(Progress.bNoAds);
        Assert.True(title.ButtonNoAds.activeSelf);
    }

    [Fact]
    public void Job07_NoAdsPaidRemovesTheButtonAndIsSaved()
    {
        StartMainTitle title = TitleInSelect();
        // The paid answer has to be set before the click. A successful purchase must write bNoAds
        // to disk and hide the button.
        Store.AnswerPaid(true);
        title.ClickNoAdsButton();
        Host.Frame();
        Assert.True(CSaveGame.LoadFromDisk().data.bNoAds);
        Assert.False(title.ButtonNoAds.activeSelf);
    }

    [Fact]
    public void Job08_SignInShowsOnTheSettingsPageAndInLoginChecking()
    {
        StartMainTitle title = TitleInSelect();
        // The added LoginChecking text shows the sign-in state as "false" or "true".
        Text text = Add<Text>("LoginText");
        text.gameObject.AddComponent<LoginChecking>();
        title.ClickSettingButton();
        Host.Run(0.7f);
        Assert.Equal("false", text.text);
        Assert.True(title.g_Login[0].activeSelf);

        // After OnLogin, both GoGameCenter and GoPlaygames open the achievements UI. Social.asked
        // below has to record Authenticate, two ShowAchievementsUI and then SignOut, in that
        // order.
        title.OnLogin();
        Host.Frame();
        Assert.Equal("true", text.text);
        Assert.True(title.g_Login[1].activeSelf);
        Assert.False(title.g_Login[0].activeSelf);
        title.GoGameCenter();
        title.GoPlaygames();
        // PRIVACY_POLICY has to open the address stored on the multiplayer manager, exactly once.
        MultiplayManager.Instance.PrivacyPolicyURL = "https://privacy.test/policy";
        title.PRIVACY_POLICY();
        Assert.Equal(new[] { "https://privacy.test/policy" }, Application.openedURLs);

        title.SignOut();
        Host.Frame();
        Assert.Equal("false", text.text);
        Assert.True(title.g_Login[0].activeSelf);
        Assert.Equal(new[] { "Authenticate", "ShowAchievementsUI", "ShowAchievementsUI", "SignOut" }, Social.asked);
    }

    [Fact]
    public void Job08_GoGameCenterSignsInFirstWhenSignedOut()
    {
        // When sign-in is refused, GoGameCenter tries Authenticate only, stays signed out and does
        // not open achievements.
        Social.signInAnswer = false;
        MultiplayManager.Instance.GoGameCenter();
        Assert.Equal(new[] { "Authenticate" }, Social.asked);
        Assert.False(MultiplayManager.Instance.Authenticated);
    }

    /// <summary>
    /// Records the Duration of each fade-in event that arrives while it is listening.
    /// </summary>
    class FadeListener : MMEventListener<MMFadeInEvent>
    {
        public readonly List<float> Fades = new List<float>();
        public void OnMMEvent(MMFadeInEvent fade) { Fades.Add(fade.Duration); }
    }

    [Fact]
    public void Job09_StageSelectSlidesOnePanelPerPressAndSendsAFade()
    {
        StageSeledt select = Add<StageSeledt>("StageSelect");
        // Seven panels are placed 300 apart on x. StageIMG and LockIMG share the same array so
        // that every array the component uses is filled.
        select.StagePanel = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            select.StagePanel[i] = Make("Panel" + i, typeof(RectTransform));
            select.StagePanel[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 300, 0);
        }
        select.StageIMG = select.LockIMG = select.StagePanel;
        FadeListener listener = new FadeListener();
        listener.MMEventStartListening<MMFadeInEvent>();
        // One frame lets the component start before any button is pressed.
        Host.Frame();

        // Right lowers CenterStage and Left raises it. After Right then Left it is 1; one more
        // Right gives 0. Within 0.2 s the centred panel must have slid to x 0.
        select.ButtonPressed(Make("Right"));
        Host.Frame();
        select.ButtonPressed(Make("Left"));
        Host.Run(0.2f);
        Assert.Equal(1, select.CenterStage);
        Assert.Equal(0f, select.StagePanel[1].GetComponent<RectTransform>().anchoredPosition.x, 3);
        select.ButtonPressed(Make("Right"));
        Host.Run(0.2f);
        Assert.Equal(0, select.CenterStage);
        Assert.Equal(0f, select.StagePanel[0].GetComponent<RectTransform>().anchoredPosition.x, 3);
        // A press with any other name still sends a fade. The four presses must produce four 1 s
        // fade events.
        select.ButtonPressed(Make("Other"));
        listener.MMEventStopListening<MMFadeInEvent>();
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, listener.Fades);
    }

    [Fact]
    public void Job10_ScrollRectEasesToTheButtonNearestTheCentre()
    {
        ScrollRect scroll = Add<ScrollRect>("Scroll");
        // Buttons sit at x 0, 300 and 600 inside the panel. Before StartStageSelect, and while
        // dragging, the panel must stay at -500.
        scroll.panel = Make("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
        scroll.center = Make("Center", typeof(RectTransform)).GetComponent<RectTransform>();
        scroll.bttn = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            scroll.bttn[i] = Make("Button" + i, typeof(RectTransform));
            scroll.bttn[i].transform.SetParent(scroll.panel, false);
            scroll.bttn[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 300, 0);
        }
        scroll.panel.anchoredPosition = new Vector2(-500, 0);
        Host.Run(1f);
        Assert.Equal(-500f, scroll.panel.anchoredPosition.x);

        scroll.StartStageSelect();
        scroll.StartDrag();
        Host.Run(0.5f);
        Assert.Equal(-500f, scroll.panel.anchoredPosition.x);
        // Worked case: with the panel at -500, the buttons are at -500, -200 and 100 from the
        // centre. Button 2 is nearest, so releasing the drag has to ease the panel to -600, which
        // puts that button on the centre.
        scroll.EndDrag();
        Host.Run(3f);
        Assert.Equal(-600f, scroll.panel.anchoredPosition.x, 0);
    }

    [Fact]
    public void Job11_UIFullSizeSizesItsRectOnceFromTheCanvas()
    {
        RectTransform canvas = Make("Canvas", typeof(RectTransform)).GetComponent<RectTransform>();
        // Size 1.5 times an 800 by 600 canvas gives 1200 by 900. Shrinking the canvas afterwards
        // must not change that, so the size is set once.
        canvas.sizeDelta = new Vector2(800, 600);
        UIFullSize full = Add<UIFullSize>("Full", typeof(RectTransform));
        full.Size = 1.5f;
        Host.Frame();
        Assert.Equal(new Vector2(1200, 900), full.GetComponent<RectTransform>().sizeDelta);
        canvas.sizeDelta = new Vector2(10, 10);
        Host.Frame();
        Assert.Equal(new Vector2(1200, 900), full.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void Job12_SceneSelectorAndCharacterSelectorLoadTheirScenes()
    {
        SceneSelector selector = Add<SceneSelector>("Selector");
        // "Stage2" has to become the active scene, with build index 3 in the host's scene list.
        selector.SceneName = "Stage2";
        selector.LoadScene();
        Host.Frame();
        Assert.Equal("Stage2", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        CharacterSelector characterSelector = Add<CharacterSelector>("CharacterSelector");
        // The chosen prefab must already be stored on GameManager when LoadNextScene returns,
        // before the scene change happens on the next frame.
        characterSelector.CharacterPrefab = Add<Character>("Hero");
        characterSelector.DestinationSceneName = "Stage1";
        characterSelector.LoadNextScene();
        Assert.Same(characterSelector.CharacterPrefab, GameManager.Instance.StoredCharacter);
        Host.Frame();
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job13_SaveGoesEncryptedToPlayerPrefsAndComesBackWithPlayingTime()
    {
        // The saved string must not contain field names in plain form. ToBytesFromDiskString must
        // give back that same stored string as bytes in the default encoding.
        CSaveGame save = new CSaveGame();
        save.data.ClearCount = 7;
        save.data.bGetJewelry[71] = true;
        save.data.TotalMilliseconds = 0;
        save.SaveToDisk();
        string stored = PlayerPrefs.GetString(CSaveGame.PlayerPrefsKey);
        Assert.DoesNotContain("ClearCount", stored);
        Assert.Equal(stored, System.Text.Encoding.Default.GetString(save.ToBytesFromDiskString()));

        CSaveGame loaded = CSaveGame.LoadFromDisk();
        Assert.Equal(7, loaded.data.ClearCount);
        Assert.True(loaded.data.bGetJewelry[71]);
        // A reloaded save keeps the values that were set, and its stage-clear array still has 24
        // entries.
        Assert.Equal(24, loaded.data.bStageClear.Length);

        // ToBytes and FromBytes must round-trip the data without PlayerPrefs.
        CSaveGame copy = CSaveGame.FromBytes(save.ToBytes());
        Assert.Equal(7, copy.data.ClearCount);
    }

    [Fact]
    public void Job13_MissingOrUnreadableSaveGivesFreshDefaults()
    {
        // With no stored key, loading gives fresh data: ClearCount 0 and the default player id. A
        // string that cannot be read also falls back to defaults, with sound on.
        Assert.Equal(0, CSaveGame.LoadFromDisk().data.ClearCount);
        Assert.Equal(Ids.Default_Player_Id, CSaveGame.LoadFromDisk().data.playerID);
        PlayerPrefs.SetString(CSaveGame.PlayerPrefsKey, "not a save");
        CSaveGame loaded = CSaveGame.LoadFromDisk();
        Assert.True(loaded.data.SoundOn);
        Assert.Equal(0, loaded.data.ClearCount);
    }

    [Fact]
    public void Job13_PlayingTimeAddsTheStoredTimeToTheTimeSinceLoad()
    {
        CSaveGame save = new CSaveGame();
        // 600000 ms is 10 minutes. The loaded playing time adds the time since load to it, so it
        // must lie between 10 and 10.5 minutes.
        save.data.TotalMilliseconds = 600000;
        PlayerPrefs.SetString(CSaveGame.PlayerPrefsKey, save.ToString());
        CSaveGame loaded = CSaveGame.LoadFromDisk();
        Assert.InRange(loaded.TotalPlayingTime.TotalMinutes, 10, 10.5);

        // A stored total of -5 ms must still give a playing time between 0 and 0.5 minutes.
        save.data.TotalMilliseconds = -5;
        Assert.InRange(CSaveGame.FromString(save.ToString()).TotalPlayingTime.TotalMinutes, 0, 0.5);
    }

    [Fact]
    public void Job14_AchievementsLoadUnlockFromCountersSaveAndReset()
    {
        // The rules component has to load a list of three achievements. Four Mochipa wins unlock
        // nothing; five wins and the direct clear unlock those two. The Save event stores the
        // list, and reloading shows Lotto still locked.
        Add<MMAchievementRules>("Rules");
        Assert.Equal(3, MMAchievementManager.AchievementsList.Count);
        Progress.Mochipa5Win = 4;
        MultiplayManager.Instance.UnlockAchievement();
        Assert.DoesNotContain(MMAchievementManager.AchievementsList, a => a.UnlockedStatus);
        Progress.Mochipa5Win = 5;
        Progress.Stage3_6DirectClear = true;
        MultiplayManager.Instance.UnlockAchievement();
        MMEventManager.TriggerEvent(new MMGameEvent("Save"));

        MMAchievementManager.LoadAchievementList();
        MMAchievementManager.LoadSavedAchievements();
        Assert.True(MMAchievementManager.AchievementsList.Find(a => a.AchievementID == "Mochipa5Win").UnlockedStatus);
        Assert.True(MMAchievementManager.AchievementsList.Find(a => a.AchievementID == "Stage3_6DirectClear").UnlockedStatus);
        Assert.False(MMAchievementManager.AchievementsList.Find(a => a.AchievementID == "LottoPuzzle123456").UnlockedStatus);

        // Resetting has to clear the live list and the stored copy, so a fresh reload still shows
        // nothing unlocked.
        Resources.Load<MMAchievementList>("AchievementList").ResetAchievements();
        Assert.DoesNotContain(MMAchievementManager.AchievementsList, a => a.UnlockedStatus);
        MMAchievementManager.LoadAchievementList();
        MMAchievementManager.LoadSavedAchievements();
        Assert.DoesNotContain(MMAchievementManager.AchievementsList, a => a.UnlockedStatus);
    }

    [Fact]
    public void Job14_OnlyTheSaveEventSavesAndADisabledRulesHearsNothing()
    {
        // An unlock and a Load event write nothing. A disabled rules component ignores Save. Only
        // Save on an enabled component writes the achievements key.
        MMAchievementRules rules = Add<MMAchievementRules>("Rules");
        MMAchievementManager.UnlockAchievement("LottoPuzzle123456");
        MMEventManager.TriggerEvent(new MMGameEvent("Load"));
        Assert.False(PlayerPrefs.HasKey("MMAchievements_AchievementsList"));
        rules.enabled = false;
        MMEventManager.TriggerEvent(new MMGameEvent("Save"));
        Assert.False(PlayerPrefs.HasKey("MMAchievements_AchievementsList"));
        rules.enabled = true;
        MMEventManager.TriggerEvent(new MMGameEvent("Save"));
        Assert.True(PlayerPrefs.HasKey("MMAchievements_AchievementsList"));
    }
}
