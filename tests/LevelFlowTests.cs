/*
 * Drives level flow, death, sound, ads and the Facebook example menus through the test host: each
 * test builds objects, advances time with Host.Frame or Host.Run, and then checks saved progress,
 * the active scene, object state or recorded calls. StageIn loads a scene, builds a stage with a
 * clear number and adds a hidden RewardPanel to the GUIManager, so the finishing tests can see
 * whether the flow shows it. Progress is the save data held in memory by MultiplayManager; tests
 * seed it before acting and compare it with what CSaveGame.LoadFromDisk returns. The ad tests
 * clear StandInAd.Asked before the manager loads, and the menu tests press labelled buttons
 * through GUILayout and read back the last label drawn.
 */
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using garlavio.ad;
using Xunit;

/// <summary>
/// Jobs 15 to 20: finishing a level, death and respawn, level entry points, sound, ads and the
/// Facebook menus.
/// </summary>
public class LevelFlowTests : EngineTest
{
    /// <summary>
    /// Save data in memory. Comparing it with CSaveGame.LoadFromDisk separates what is recorded at
    /// once from what has already been written to disk.
    /// </summary>
    static CSaveGame.SaveData Progress { get { return MultiplayManager.Instance.mProgress.data; } }

    /// <summary>
    /// The scene name only picks the scene that is active while the stage is built; the stage
    /// itself always comes from Scenes.Stage1 with "Stage3" and the given clear number, and the
    /// finishing tests expect "Stage3" to be active afterwards.
    /// </summary>
    static Scenes.Stage StageIn(string scene, int clearNumber)
    {
        SceneManager.LoadScene(scene);
        // The loaded scene becomes active on the next frame, so the stage objects have to be built
        // after this frame to land in it.
        Host.Frame();
        Scenes.Stage stage = Scenes.Stage1("Stage3", clearNumber);
        // The panel starts inactive, so an active panel after finishing shows that the flow turned
        // it on.
        GUIManager.Instance.RewardPanel = new GameObject("RewardPanel");
        GUIManager.Instance.RewardPanel.SetActive(false);
        // Gives the new stage objects a frame to start before the test acts on them.
        Host.Frame();
        return stage;
    }

    [Fact]
    public void Job15_FinishingRecordsReportsWalksOffPromptsSavesAndLoads()
    {
        // Clear number 4 records its clear at bStageClear[3]. Stage arrays here are indexed by
        // clear number minus one: 18 maps to 17 and 3 to 2 in the tests below.
        Scenes.Stage stage = StageIn("Stage2", 4);
        // Logging in first is what lets the finish add a score report to Social.asked.
        MultiplayManager.Instance.SocialLogin();
        Progress.bGetJewelry[3] = true;
        Progress.bGetJewelry[5] = true;
        // One second of play lets the player settle before its x is sampled for the walk-off
        // check.
        Host.Run(1f);
        float x = stage.Player.transform.position.x;
        Enter(stage.Finish, stage.Player.GetComponent<Collider2D>());
        Assert.True(Progress.bStageClear[3]);
        Assert.Contains("ReportScore Stage Clear Stage2 5", Social.asked);
        // One second after the finish, the player has walked on by more than half a unit and the
        // camera has stopped following it, yet the disk copy still reads ClearCount 0: the clear
        // is recorded at once and saved later.
        Host.Run(1f);
        Assert.True(stage.Player.transform.position.x > x + 0.5f);
        Assert.False(stage.Camera.FollowsPlayer);
        Assert.Equal(0, CSaveGame.LoadFromDisk().data.ClearCount);
        GUIManager gui = GUIManager.Instance;
        // After 0.3 s more the prompt is up: Finish is set, the reward panel is shown and the disk
        // now holds ClearCount 4, the stage's clear number.
        Host.Run(0.3f);
        Assert.True(gui.Finish);
        Assert.True(gui.RewardPanel.activeSelf);
        Assert.Equal(4, CSaveGame.LoadFromDisk().data.ClearCount);
        Assert.Equal("Stage3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job15_ReplayingAnEarlierLevelNeitherLowersNorSavesAndNoAdsSkipsThePrompt()
    {
        // A stored ClearCount of 5 is above this stage's clear number 1, which makes this a
        // replay; bNoAds is set too.
        Scenes.Stage stage = StageIn("Stage1", 1);
        Progress.ClearCount = 5;
        Progress.bNoAds = true;
        GUIManager gui = GUIManager.Instance;
        Enter(stage.Finish, stage.Player.GetComponent<Collider2D>());
        // 1.3 s is the whole wait of the first test, so a prompt would have had time to appear.
        Host.Run(1.3f);
        Assert.False(gui.Finish);
        Assert.False(gui.RewardPanel.activeSelf);
        // Nothing was written under the save key, and the in-memory count was not lowered to 1.
        Assert.False(PlayerPrefs.HasKey(CSaveGame.PlayerPrefsKey));
        Assert.Equal(5, Progress.ClearCount);
        // Even with no prompt and no save, the flow still moves on to Stage3.
        Assert.Equal("Stage3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job15_ScenesBeforeTheStagesReportNoGemsAndStage18WithoutDeathIsADirectClear()
    {
        MultiplayManager.Instance.SocialLogin();
        // In the "Loading" scene the clear is recorded at index 17, but no ReportScore of any kind
        // is sent, and the direct-clear flag stays off.
        Scenes.Stage stage = StageIn("Loading", 18);
        Enter(stage.Finish, stage.Player.GetComponent<Collider2D>());
        Assert.True(Progress.bStageClear[17]);
        Assert.DoesNotContain(Social.asked, a => a.StartsWith("ReportScore"));
        Assert.False(Progress.Stage3_6DirectClear);

        // The same clear number 18, finished in "Stage2" with no death counted, sets
        // Stage3_6DirectClear.
        Scenes.Stage second = StageIn("Stage2", 18);
        Enter(second.Finish, second.Player.GetComponent<Collider2D>());
        Assert.True(Progress.Stage3_6DirectClear);
    }

    [Fact]
    public void Job16_KillRespawnsAtTheLastCheckpointResetsObjectsAndCountsTheDeath()
    {
        Scenes.Stage stage = StageIn("Stage2", 3);
        CheckPoint checkPoint = Add<CheckPoint>("CheckPoint");
        checkPoint.transform.position = new Vector3(5, 1, 0);
        Pushable pushable = Add<Pushable>("Pushable");
        // The frame lets the pushable start at the origin before it is moved away, so a reset has
        // to put it back there.
        pushable.target = Make("Target");
        Host.Frame();
        pushable.transform.position = new Vector3(9, 9, 0);
        // Touching the checkpoint marks it as the player's current checkpoint.
        Enter(checkPoint, stage.Player.GetComponent<Collider2D>());
        Assert.True(checkPoint.CheckPointPlayer);

        // KillPlayer sets Dead at once. 1.1 s later the player is Normal again at the checkpoint
        // (x ≈ 5), the pushable is back at the origin and the death count at index 2 reads 1.
        LevelManager.Instance.KillPlayer(stage.Player);
        Assert.Equal(CharacterStates.CharacterConditions.Dead, stage.Player.ConditionState.CurrentState);
        Host.Run(1.1f);
        Assert.Equal(CharacterStates.CharacterConditions.Normal, stage.Player.ConditionState.CurrentState);
        Assert.Equal(5f, stage.Player.transform.position.x, 1);
        Assert.Equal(Vector3.zero, pushable.transform.position);
        Assert.Equal(1, Progress.StageDeathCont[2]);

        // Two kills before one respawn raise the count only to 2, not 3, so a second kill while
        // already dead is not counted.
        LevelManager.Instance.KillPlayer(stage.Player);
        LevelManager.Instance.KillPlayer(stage.Player);
        Host.Run(1.1f);
        Assert.Equal(2, Progress.StageDeathCont[2]);
    }

    [Fact]
    public void Job16_WithoutACheckpointThePlayerRespawnsWhereItStarted()
    {
        Scenes.Stage stage = StageIn("Stage2", 3);
        // With the count preset to 4 and no checkpoint touched, the respawn returns the player to
        // x 0 and the count stays at 4.
        Progress.StageDeathCont[2] = 4;
        stage.Player.transform.position = new Vector3(7, 7, 0);
        LevelManager.Instance.KillPlayer(stage.Player);
        Host.Run(1.1f);
        Assert.Equal(0f, stage.Player.transform.position.x, 1);
        Assert.Equal(4, Progress.StageDeathCont[2]);
    }

    [Fact]
    public void Job17_EntryPointIsStoredBeforeTheLevelLoadsAndRestarterReloadsForAPlayer()
    {
        SceneManager.LoadScene("Stage1");
        Host.Frame();
        Character player = Scenes.Player();
        Make("FinishShader", typeof(UnityEngine.UI.Image));
        GoToLevelEntryPoint entry = Add<GoToLevelEntryPoint>("Entry");
        entry.LevelName = "Stage2";
        // ClaerNumber is the name of the field as it stands.
        entry.ClaerNumber = 2;
        entry.PointOfEntryIndex = 2;
        entry.FacingDirection = Character.FacingDirections.Left;
        Host.Frame();
        Enter(entry, player.GetComponent<Collider2D>());
        // After 1.3 s there is exactly one stored entry point, holding the level name, index and
        // facing given above, and "Stage2" has been loaded.
        Host.Run(1.3f);
        GameManager.PointsOfEntryStorage point = GameManager.Instance.PointsOfEntry.Single();
        Assert.Equal("Stage2", point.LevelName);
        Assert.Equal(2, point.PointOfEntryIndex);
        Assert.Equal(Character.FacingDirections.Left, point.FacingDirection);
        Assert.Equal("Stage2", SceneManager.GetActiveScene().name);

        LevelRestarter restarter = Add<LevelRestarter>("Restarter");
        Character enemy = Add<Character>("Enemy", typeof(BoxCollider2D));
        // Neither a Character without the player's role nor a plain body triggers the restarter,
        // so its object survives the frame.
        Enter(restarter, enemy.GetComponent<Collider2D>());
        Enter(restarter, Body("Rock"));
        Host.Frame();
        Assert.NotNull(GameObject.Find("Restarter"));
        Character hero = Scenes.Player();
        // The player does trigger it; the reload removes the restarter object, and "Stage2" is
        // active again.
        Enter(restarter, hero.GetComponent<Collider2D>());
        Host.Frame();
        Assert.Null(GameObject.Find("Restarter"));
        Assert.Equal("Stage2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job18_SoundClipVolumeFallsWithDistanceAndIsMutedOnPauseOrMusicOff()
    {
        // CGame has to exist so that ChangeGameMode can mute sounds below.
        CGame game = Add<CGame>("Cgame");
        Character player = Scenes.Player();
        // Gravity is set to zero so the player stays exactly at the positions set by the test.
        player.GetComponent<CorgiController>().Parameters.Gravity = 0;
        player.transform.position = new Vector3(1, 0, 0);
        SoundClip sound = Add<SoundClip>("Waterfall");
        sound._AudioClip = Scenes.Clip("water", 10f);
        Host.Frame();
        // The SoundClip plays through a "TempAudio" object. Volume by distance to the player: 1 at
        // 0, 0.6 at 1, 0 at 3.
        AudioSource source = GameObject.Find("TempAudio").GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(0.6f, source.volume, 3);
        player.transform.position = new Vector3(3, 0, 0);
        Host.Frame();
        Assert.Equal(0f, source.volume);
        player.transform.position = Vector3.zero;
        // Pause mutes the sound even at distance 0; Menu brings it back to 1, and turning music
        // off in the SoundManager settings mutes it again.
        game.ChangeGameMode(CGame.GameMode.Pause);
        Host.Frame();
        Assert.Equal(0f, source.volume);
        game.ChangeGameMode(CGame.GameMode.Menu);
        Host.Frame();
        Assert.Equal(1f, source.volume);
        SoundManager.Instance.Settings.MusicOn = false;
        Host.Frame();
        Assert.Equal(0f, source.volume);
    }

    [Fact]
    public void Job18_ScriptedSoundsPlayOnlyWhenAskedAndGameBoySoundsOverlap()
    {
        Add<CGame>("Cgame");
        SoundClip sound = Add<SoundClip>("Bell");
        sound._AudioClip = Scenes.Clip("bell", 1f);
        // With ScriptOn the clip does not start by itself, so no TempAudio exists after the first
        // frame.
        sound.ScriptOn = true;
        sound.UnDist = true;
        Host.Frame();
        Assert.Null(GameObject.Find("TempAudio"));
        sound.SetSoundOn();
        AudioSource source = GameObject.Find("TempAudio").GetComponent<AudioSource>();
        // A second SetSoundOn adds no one-shot, while each GameBoySoundOn call adds one, so two of
        // those overlap.
        sound.SetSoundOn();
        Assert.Empty(source.oneShots);
        sound.GameBoySoundOn();
        sound.GameBoySoundOn();
        Assert.Equal(2, source.oneShots.Count);
        sound.SstSounsStop();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void Job18_BackgroundMusicLoopsThroughTheSoundManagerAndStoneSoundLandsThenRolls()
    {
        BackgroundMusic music = Add<BackgroundMusic>("Music");
        music.SoundClip = Scenes.Clip("theme", 2f);
        Scenes.Player();
        StoneSound stone = Add<StoneSound>("Stone", typeof(Rigidbody2D));
        stone.OnPlatformSound = Scenes.Clip("land", 0.2f);
        stone.RollingGroundSound = Scenes.Clip("roll", 5f);
        stone.GetComponent<Rigidbody2D>().gravityScale = 0;
        stone.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
        Host.Frame();
        AudioSource theme = music.GetComponent<AudioSource>();
        // BackgroundMusic sets up its own AudioSource to loop and starts it within the first
        // frame.
        Assert.True(theme.loop);
        Assert.True(theme.isPlaying);

        GameObject wall = Make("Wall");
        // Hitting a body that is not on the Platforms layer makes no sound.
        stone.SendMessage("OnCollisionEnter2D", new Collision2D(Body("Wall")));
        Host.Frame();
        Assert.Null(GameObject.Find("TempAudio"));
        GameObject ground = Make("Ground", typeof(BoxCollider2D));
        ground.layer = LayerMask.NameToLayer("Platforms");
        // Only a collider on the Platforms layer counts as landing and plays the "land" clip.
        stone.SendMessage("OnCollisionEnter2D", new Collision2D(ground.GetComponent<Collider2D>()));
        Host.Frame();
        Assert.Equal("land", GameObject.Find("TempAudio").GetComponent<AudioSource>().clip.name);
        // 0.4 s covers the 0.2 s landing clip, after which a "roll" clip plays with pitch 2 while
        // the stone moves at 2 units per second.
        Host.Run(0.4f);
        AudioSource rolling = GameObject.Find("TempAudio").GetComponent<AudioSource>();
        Assert.Equal("roll", rolling.clip.name);
        Assert.Equal(2f, rolling.pitch, 3);
    }

    /// <summary>
    /// Clears the request log, reads ADManager.Instance, then runs 0.1 s so the manager's load
    /// requests are made and recorded in StandInAd.Asked.
    /// </summary>
    static ADManager AdsLoaded()
    {
        StandInAd.Asked.Clear();
        ADManager ads = ADManager.Instance;
        Host.Run(0.1f);
        return ads;
    }

    [Fact]
    public void Job19_RewardedAdShowsAndACompletedRewardIsRecorded()
    {
        ADManager ads = AdsLoaded();
        Assert.Contains("load RewardBasedVideoAd ca-app-pub-3940256099942544/5224354917", StandInAd.Asked);
        Assert.False(ads.RewardBasedVideoRewarded);
        // The reward flag stays false until ShowReward has run and a frame has passed.
        ads.ShowReward();
        Host.Frame();
        Assert.True(ads.RewardBasedVideoRewarded);
        Assert.Contains("show RewardBasedVideoAd", StandInAd.Asked);
    }

    [Fact]
    public void Job19_InterstitialShowsOnceLoadedAndBannerShowsAndHides()
    {
        ADManager ads = AdsLoaded();
        ads.ShowInterstitial();
        Assert.Contains("show InterstitialAd ca-app-pub-3940256099942544/1033173712", StandInAd.Asked);
        StandInAd.Asked.Clear();
        // Right after a show, further shows do nothing until 0.1 s has passed and exactly one new
        // interstitial load has been requested; then a show works again.
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.DoesNotContain(StandInAd.Asked, a => a.StartsWith("show"));
        Host.Run(0.1f);
        Assert.Equal(1, StandInAd.Asked.Count(a => a.StartsWith("load InterstitialAd")));
        ads.ShowInterstitial();
        Assert.Contains("show InterstitialAd ca-app-pub-3940256099942544/1033173712", StandInAd.Asked);

        // Show, hide, show yields two show entries and one hide entry for the banner.
        ads.ShowBanner();
        ads.HideBanner();
        ads.ShowBanner();
        Assert.Equal(2, StandInAd.Asked.Count(a => a == "show BannerView ca-app-pub-3940256099942544/6300978111"));
        Assert.Contains("hide BannerView ca-app-pub-3940256099942544/6300978111", StandInAd.Asked);
    }

    [Fact]
    public void Job19_AdConfigIsSupportedOnlyForVersion8AndAnUnitWithoutIdFailsToLoad()
    {
        // A default AdConfig and one with version 9 are both unsupported, while the loaded
        // AdsMaster.config is supported.
        Assert.False(new AdConfig().IsSupported);
        Assert.False(new AdConfig { version = 9 }.IsSupported);
        Assert.True(AdsMaster.config.IsSupported);
        // On the iPhone platform AdId returns the unit's iOS id, and a unit built from "none" has
        // an empty AdId.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("ca-app-pub-3940256099942544/1712485313", AdsMaster.config.admob.rewardeds[0].AdId);
        Assert.Empty(new AdmobRewardedAdUnit("none").AdId);

        // The unit belongs to the static AdsMaster.config, so the finally block restores iosId to
        // keep later tests unaffected.
        AdmobRewardedAdUnit unit = AdsMaster.config.admob.rewardeds[0];
        string saved = unit.iosId;
        unit.iosId = "";
        try
        {
            ADManager ads = AdsLoaded();
            ads.ShowReward();
            Host.Frame();
            // With an empty iOS id the rewarded ad never loads, so ShowReward neither shows it nor
            // grants a reward.
            Assert.False(ads.RewardBasedVideoRewarded);
            Assert.DoesNotContain("show RewardBasedVideoAd", StandInAd.Asked);
        }
        finally
        {
            unit.iosId = saved;
        }
    }

    /// <summary>
    /// Two frames let the pressed button's handler run and the status label be drawn again; the
    /// last label drawn is the status.
    /// </summary>
    static string LastStatus()
    {
        Host.Frame();
        Host.Frame();
        return GUILayout.labels.Last();
    }

    [Fact]
    public void Job20_FacebookMenusReachHandleResultTheStatusAndTheLog()
    {
        FB.AppId = "123";
        LogView.Events.Clear();
        FB.LoggedEvents.Clear();
        Add<AppEvents>("AppEvents");
        GUILayout.Press("Log FB App Event");
        Assert.Equal("Logged FB.AppEvent", LastStatus());
        // The logged event string and the first log entry both carry the AppId set above. New log
        // entries go in at index 0, as the deferred app-link test shows.
        Assert.Equal("fb_mobile_achievement_unlocked fb_description=Clicked 'Log AppEvent' button", FB.LoggedEvents.Single());
        Assert.Equal("You may see results showing up at https://www.facebook.com/analytics/123", LogView.Events[0]);

        Add<AccessTokenMenu>("AccessToken");
        GUILayout.Press("Refresh Access Token");
        Assert.Equal("Success - Check log for details", LastStatus());
        // The refreshed token is built from AppId "123"; with an empty AppId the same press
        // reports an error.
        Assert.Equal("{\"access_token\":\"token-123\"}", LogView.Events[0]);
        FB.AppId = "";
        GUILayout.Press("Refresh Access Token");
        Assert.Equal("Error - Check log for details", LastStatus());
    }

    [Fact]
    public void Job20_DeferredAppLinkIsOfferedOnlyOnMobile()
    {
        FB.AppId = "7";
        LogView.Events.Clear();
        Add<AppLinks>("AppLinks");
        GUILayout.Press("Get App Link");
        Host.Frame();
        // The app link URL is built from AppId "7".
        Assert.Equal("{\"url\":\"fb7://\"}", LogView.Events.Single());
        GUILayout.Press("Fetch Deferred App Link");
        Host.Frame();
        // When not on mobile, fetching a deferred link adds nothing to the log.
        Assert.Single(LogView.Events);
        Application.platform = RuntimePlatform.Android;
        GUILayout.Press("Fetch Deferred App Link");
        Host.Frame();
        // On Android the deferred link is logged and, being newest, takes index 0.
        Assert.Equal("{\"target_url\":\"fb7://deferred\"}", LogView.Events[0]);
    }
}
