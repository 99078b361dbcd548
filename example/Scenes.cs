/*
 * Builds in code the objects and references that the title and stage scripts read, by setting
 * their public fields directly. Make is the base that every other helper calls. Img, Many, Clip
 * and Buttons wrap it for images, numbered sets of inactive objects, named clips and rows of 24
 * touch buttons. Some objects are found by the scripts rather than handed to them. "Cgame" and
 * "Pomme" are found by name, and the InputManager is found by type, so those names and types must
 * stay as they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

/// <summary>
/// Builds in code what the engine's scenes would hold: the title screen and one stage. Scenes are
/// not written; these are the objects and references the scripts expect.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// With a parent, SetParent is called with worldPositionStays false, so the child keeps its
    /// default local transform instead of being adjusted to hold a world pose.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static Image Img(string name, Transform parent)
    {
        return Make(name, parent, typeof(Image)).GetComponent<Image>();
    }

    /// <summary>
    /// Each object is named by appending its index, so Many("Page", 5, canvas) yields Page0 through
    /// Page4. All of them start inactive unless active is passed as true.
    /// </summary>
    public static GameObject[] Many(string name, int count, Transform parent, bool active = false, params Type[] components)
    {
        GameObject[] made = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            made[i] = Make(name + i, parent, components);
            made[i].SetActive(active);
        }
        return made;
    }

    public static AudioClip Clip(string name, float length = 0.5f)
    {
        // Only the name and length are set; BGM is given 60 seconds, and every other clip keeps
        // the 0.5 default.
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// The title screen: "Cgame", the StartMainTitle with its pages, buttons and stars, under a
    /// "Canvas".
    /// </summary>
    public static StartMainTitle Title()
    {
        // CGame goes on an object named "Cgame", the name under which its own summary says the
        // title screen and SoundClip read the mode.
        Make("Cgame").AddComponent<CGame>();
        // The canvas is a 1920 by 1080 RectTransform, and every title element below is parented
        // under it.
        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        ((RectTransform)canvas).sizeDelta = new Vector2(1920, 1080);
        StartMainTitle title = Make("StartMainTitle", canvas).AddComponent<StartMainTitle>();
        title.Title = Img("Title", canvas);
        // The title image starts at y 5, 3 units above TitlePos at y 2.
        title.Title.transform.position = new Vector3(0, 5, 0);
        title.TitlePos = Make("TitlePos", canvas).transform;
        title.TitlePos.position = new Vector3(0, 2, 0);
        title.TitleBack1 = Img("TitleBack1", canvas);
        title.TitleBack2 = Img("TitleBack2", canvas);
        title.Book = Img("Book", canvas);
        // Seven OpenBook images, each hidden at the start.
        title.OpenBook = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            title.OpenBook[i] = Img("OpenBook" + i, canvas);
            title.OpenBook[i].gameObject.SetActive(false);
        }
        title.FadeIMG = Img("FadeIMG", canvas);
        title.Buttons = Make("Buttons", canvas, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        title.LeftButton = Img("LeftButton", canvas);
        title.RightButton = Img("RightButton", canvas);
        title.SettingButton = Img("SettingButton", canvas);
        title.ReturnButton = Img("ReturnButton", canvas);
        title.ReStoreButton = Img("ReStoreButton", canvas);
        // Every set made with Many here starts inactive, so a page reported as shown in Program's
        // output was switched on by the title script.
        title.Page = Many("Page", 5, canvas);
        title.PageChanger = Many("PageChanger", 6, canvas);
        title.SoundButton = Many("SoundButton", 2, canvas);
        title.ControllButton = Many("ControllButton", 2, canvas);
        title.PageChangeBack = Many("PageChangeBack", 5, canvas);
        title.BGM = Clip("BGM", 60f);
        title.Open = Clip("Open");
        title.Change = Clip("Change");
        title.Option = Clip("Option");
        // The effects source gets ScriptOn and UnDist but no clip; the music source below gets the
        // 60-second BGM clip and UnDist.
        title._AudioSource = Make("Sfx", canvas).AddComponent<SoundClip>();
        title._AudioSource.ScriptOn = true;
        title._AudioSource.UnDist = true;
        title.BGMClip = Make("BGMClip", canvas).AddComponent<SoundClip>();
        title.BGMClip._AudioClip = title.BGM;
        title.BGMClip.UnDist = true;
        // Both stage button rows come from Buttons, so the usable and disabled arrays each hold 24
        // entries at matching indexes.
        title.StageButton = Buttons("StageButton", canvas);
        title.StageDisAbledButton = Buttons("StageDisAbledButton", canvas);
        title.GameOutPanel = Make("GameOutPanel", canvas);
        title.GameOutPanel.SetActive(false);
        title.g_Login = Many("Login", 2, canvas);
        title.SilverStar = Many("SilverStar", 72, canvas);
        title.GoldStar = Many("GoldStar", 4, canvas);
        title.GameCenterButton = Make("GameCenterButton", canvas);
        title.PlaygamesButton = Make("PlaygamesButton", canvas);
        title.ButtonNoAds = Make("ButtonNoAds", canvas, typeof(Image));
        return title;
    }

    /// <summary>
    /// Each button's object also carries an Image and an AudioSource before MMTouchButton is added.
    /// </summary>
    static MMTouchButton[] Buttons(string name, Transform parent)
    {
        MMTouchButton[] buttons = new MMTouchButton[24];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Make(name + i, parent, typeof(Image), typeof(AudioSource)).AddComponent<MMTouchButton>();
        }
        return buttons;
    }

    /// <summary>
    /// The player "Pomme": a Character of type Player with its controller, health and abilities.
    /// </summary>
    public static Character Player()
    {
        // The BoxCollider2D is the Collider2D that Program passes in trigger messages. The
        // "Player" tag is what ButtonActivated checks with CompareTag, and "Pomme" is the name
        // CameraController looks up.
        GameObject player = Make("Pomme", null, typeof(BoxCollider2D));
        player.tag = "Player";
        Character character = player.AddComponent<Character>();
        character.CharacterType = Character.CharacterTypes.Player;
        // Every CharacterAbility fetches Character and CorgiController from its own object in
        // Start, so all of these must sit on the player object itself.
        foreach (Type ability in new[] { typeof(CorgiController), typeof(Health), typeof(CharacterHorizontalMovement), typeof(CharacterJump), typeof(CharacterGrip), typeof(CharacterLadder), typeof(CharacterPush), typeof(CharacterAngleJump), typeof(CharacterInWater) })
        {
            player.AddComponent(ability);
        }
        return character;
    }

    /// <summary>
    /// The objects of a stage.
    /// </summary>
    public class Stage
    {
        public Character Player;
        public CameraController Camera;
        public CTriggerButton Switch;
        public MovingPlatform Platform;
        public FinishLevel Finish;
    }

    /// <summary>
    /// One stage: the player "Pomme" with its abilities, "Main Camera", a floor switch whose
    /// target is a moving platform, and the level's finish leading to nextLevel.
    /// </summary>
    public static Stage Stage1(string nextLevel, int clearNumber)
    {
        Stage stage = new Stage();
        // These must exist by the time Character.Start runs, since a Player character looks up the
        // InputManager by type there.
        Make("InputManager").AddComponent<InputManager>();
        Make("LevelManager").AddComponent<LevelManager>();
        Make("GUIManager").AddComponent<GUIManager>();
        stage.Player = Player();
        // CameraController.Start finds the player by the name "Pomme", and the player is created
        // just above.
        stage.Camera = Make("Main Camera", null, typeof(Camera)).AddComponent<CameraController>();
        Make("FinishShader", null, typeof(Image));

        // The platform starts on its first path point (4, 0, 0); the second point is 3 units
        // straight above it.
        stage.Platform = Make("Platform", null, typeof(BoxCollider2D)).AddComponent<MovingPlatform>();
        stage.Platform.transform.position = new Vector3(4, 0, 0);
        stage.Platform.PathElements = new List<PathMovementElement>
        {
            new PathMovementElement { PathElementPosition = new Vector3(4, 0, 0) },
            new PathMovementElement { PathElementPosition = new Vector3(4, 3, 0) },
        };

        // The switch sits at x 2, left of the platform, and TargetObj hands it the platform's
        // object to act on.
        stage.Switch = Make("Switch", null, typeof(BoxCollider2D)).AddComponent<CTriggerButton>();
        stage.Switch.transform.position = new Vector3(2, 0, 0);
        stage.Switch.TargetObj = stage.Platform.gameObject;
        stage.Switch.ButtonDownYPos = 0.2f;

        // The finish at (8, 3, 0) is level with the platform's upper point. LevelName takes the
        // next scene passed in, and ClaerNumber takes the clear number.
        stage.Finish = Make("Finish", null, typeof(BoxCollider2D)).AddComponent<FinishLevel>();
        stage.Finish.transform.position = new Vector3(8, 3, 0);
        stage.Finish.LevelName = nextLevel;
        stage.Finish.ClaerNumber = clearNumber;
        return stage;
    }
}
