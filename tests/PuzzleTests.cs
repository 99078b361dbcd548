/*
 * Exercises each puzzle component by wiring it to objects made on the spot, then pressing trigger
 * buttons, sending collision and trigger messages and advancing time with Host.Run, and checking
 * angles, positions, sprites, opened doors and camera cues. Helpers such as Hero, Door, Cue,
 * Switch, Sfx, Opened and CameraAway build and inspect the common pieces, and Press enters and
 * then leaves a button to make one full press. The Gameboy tests share a console builder, a
 * lose-and-retry helper and a clear helper that together take a mini-game from start through a
 * loss, a retry and a win. Progress is the save data in memory, where the puzzles count deaths,
 * wins, retries and puck drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 65 to 95: the puzzles.
/// </summary>
public class PuzzleTests : PlayerTest
{
    /// <summary>
    /// Save data in memory, read to check counters such as PuckInWaterCount, RestartGamboyCount and
    /// Mochipa5Win.
    /// </summary>
    static CSaveGame.SaveData Progress { get { return MultiplayManager.Instance.mProgress.data; } }

    /// <summary>
    /// Every test starts with a CGame and a "Main Camera" carrying a CameraController; Job90 finds
    /// that camera by name to follow its position.
    /// </summary>
    public PuzzleTests()
    {
        Add<CGame>("Cgame");
        Add<CameraController>("Main Camera", typeof(Camera));
    }

    /// <summary>
    /// Enter followed by Exit makes one full press, so a button that acts on release or toggles
    /// sees the press completed.
    /// </summary>
    static void Press(CTriggerButton button, Character hero)
    {
        Enter(button, Col(hero));
        Exit(button, Col(hero));
    }

    [Fact]
    public void Job65_BalanceTiltsTowardItsBoxesAndLevelsWhenTheyFallOff()
    {
        PuzzleBalance balance = Add<PuzzleBalance>("Balance");
        balance.RotationSpeed = 10;
        GameObject box = Make("BOX1", typeof(BoxCollider2D));
        box.transform.position = new Vector3(-2, 0, 0);
        box.layer = 8;
        balance.BoxBall = new[] { box, Make("BOX2") };
        Balance edge = Add<Balance>("Edge");
        edge._PuzzleBalance = balance;
        edge.transform.position = new Vector3(-8, 0, 0);
        // The box on layer 8 is reported as landing on the plank; with it then inactive, the plank
        // tilts to about 18 degrees within 1.5 s.
        balance.SendMessage("OnCollisionEnter2D", new Collision2D(box.GetComponent<Collider2D>()));
        box.SetActive(false);
        Host.Run(1.5f);
        Assert.Equal(17.99f, balance.transform.eulerAngles.z, 1);
        box.SetActive(true);
        // Once the box is active again, after 3 s it no longer counts as on the platform and the
        // plank is back near level; the angle is checked on both sides of the 0/360 wrap.
        Host.Run(3f);
        Assert.False(balance.Box1_OnPlatform);
        float z = balance.transform.eulerAngles.z;
        Assert.True(z < 1 || z > 359);
        // A player at x = 1 on the plank tilts it the other way: 332.01 is −27.99 wrapped into
        // 0..360. Moving the player to x = −30 swings it to +27.99.
        Character hero = Hero(1, 0);
        balance.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(5f);
        Assert.Equal(332.01f, balance.transform.eulerAngles.z, 1);
        hero.transform.position = new Vector3(-30, 0, 0);
        Host.Run(1f);
        Assert.Equal(27.99f, balance.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void Job66_PuzzleButtonTurnsItsGearsAndClearsWithAllFive()
    {
        Character hero = Hero();
        PuzzleButton puzzle = Add<PuzzleButton>("Gears");
        puzzle.GearOnPos = Make("On").transform;
        puzzle.GearOffPos = Make("Off").transform;
        puzzle.GearOnPos.position = new Vector3(0, -1, 0);
        puzzle.ladder = Door();
        puzzle._CameraOtherPosMoved = Cue();
        for (int i = 0; i < 6; i++)
        {
            puzzle.Gear[i] = Make("Gear" + i);
            Sfx(puzzle.Gear[i]);
            Child(puzzle.Gear[i], "Gear").AddComponent<AutoRotate>();
        }
        // Gear 5 also gets an AutoRotate on its own object, which is the one set spinning when the
        // puzzle is cleared.
        puzzle.Gear[5].AddComponent<AutoRotate>();
        for (int i = 0; i < 5; i++)
            puzzle.Button[i] = Switch(puzzle.gameObject, i.ToString());
        CTriggerButton reset = Switch(puzzle.gameObject, "Reset");
        Host.Frame();
        Press(puzzle.Button[0], hero);
        Press(puzzle.Button[1], hero);
        Host.Run(1.1f);
        // Each pressed button turns its flag on and moves its gear to GearOnPos (y −1). Gear 0's
        // inner gear spins at −60 and gear 1's at +60, so neighbouring gears turn in opposite
        // directions.
        Assert.Equal(new[] { true, true, false, false, false }, puzzle.ButtonOn);
        Assert.Equal(-1f, puzzle.Gear[0].transform.position.y, 1);
        Assert.Equal(new Vector3(0, 0, -60), puzzle.Gear[0].transform.Find("Gear").GetComponent<AutoRotate>().RotationSpeed);
        Assert.Equal(new Vector3(0, 0, 60), puzzle.Gear[1].transform.Find("Gear").GetComponent<AutoRotate>().RotationSpeed);
        // Reset turns every flag off and returns gear 0 to y 0.
        Press(reset, hero);
        Host.Run(1.1f);
        Assert.All(puzzle.ButtonOn, on => Assert.False(on));
        Assert.Equal(0f, puzzle.Gear[0].transform.position.y, 1);
        // With all five pressed, the ladder opens, the camera moves away and the last gear spins
        // at 30 degrees per second.
        foreach (CTriggerButton button in puzzle.Button)
            Press(button, hero);
        Host.Run(1f);
        Assert.True(Opened(puzzle.ladder));
        Assert.True(CameraAway());
        Assert.Equal(new Vector3(0, 0, 30), puzzle.Gear[5].GetComponent<AutoRotate>().RotationSpeed);
        // After a clear, PuzzleReset leaves every flag on, so the solved state is kept.
        puzzle.PuzzleReset();
        Assert.All(puzzle.ButtonOn, on => Assert.True(on));
    }

    [Fact]
    public void Job67_RollersClearTheSumWhenEveryRollerShowsItsAnswer()
    {
        Character hero = Hero();
        PuzzleCaculate puzzle = Add<PuzzleCaculate>("Sum");
        puzzle._MovingPlatform = Door();
        puzzle._CameraOtherPosMoved = Cue();
        CaculateRoller[] rollers = new CaculateRoller[7];
        for (int i = 0; i < 7; i++)
        {
            rollers[i] = Add<CaculateRoller>(i.ToString());
            rollers[i]._PuzzleCaculate = puzzle;
            Sfx(rollers[i].gameObject);
        }
        // Roller 3 is given answer 2; roller 2 keeps its default answer and already counts as
        // correct after the first frame.
        rollers[3].Anwer = 2;
        CTriggerButton button = Switch(rollers[3].gameObject, "Roll");
        Host.Frame();
        Assert.False(puzzle.Answer[3]);
        Assert.True(puzzle.Answer[2]);
        // Each press turns the roller 60 degrees about x: two presses show 120 degrees, which is
        // not the answer, so the platform stays shut.
        Press(button, hero);
        Press(button, hero);
        Host.Run(2.1f);
        Assert.True(Quaternion.Euler(120, 0, 0) == rollers[3].transform.rotation);
        Assert.False(Opened(puzzle._MovingPlatform));
        // The third press makes roller 3 correct; 0.5 s later all seven agree, so the platform
        // opens and the camera moves away.
        Press(button, hero);
        Host.Run(2.1f);
        Assert.True(puzzle.Answer[3]);
        Host.Run(0.5f);
        Assert.True(Opened(puzzle._MovingPlatform));
        Assert.True(CameraAway());
        // A fourth press turns it past the answer, and its flag goes false again.
        Press(button, hero);
        Host.Run(2.1f);
        Assert.False(puzzle.Answer[3]);
    }

    [Fact]
    public void Job68_CellopanPushesItsHintCellToTheTarget()
    {
        PuzzleCellopan pusher = Add<PuzzleCellopan>("Cellopan");
        pusher.target = Make("Target").transform;
        pusher.target.position = new Vector3(4, 0, 0);
        GameObject cell = Make("HintCell", typeof(BoxCollider2D), typeof(Rigidbody2D));
        cell.GetComponent<Rigidbody2D>().gravityScale = 0;
        // The Rock body is ignored; only the HintCell hit turns the cell's collider into a trigger
        // and makes its body kinematic before the push starts.
        pusher.SendMessage("OnCollisionEnter2D", new Collision2D(Body("Rock")));
        pusher.SendMessage("OnCollisionEnter2D", new Collision2D(cell.GetComponent<Collider2D>()));
        Assert.True(cell.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(cell.GetComponent<Rigidbody2D>().isKinematic);
        Host.Run(1f);
        // The cell is at x ≈ 1 after 1 s and exactly at the target, x = 4, after 2.1 s.
        Assert.Equal(1f, cell.transform.position.x, 1);
        Host.Run(1.1f);
        Assert.Equal(new Vector3(4, 0, 0), cell.transform.position);
    }

    [Fact]
    public void Job69_ClickTimingOpensAStageOnAHitAndClosesTheLastOnAMiss()
    {
        GameObject wheel = Make("Wheel");
        PuzzleClickTimming puzzle = Add<PuzzleClickTimming>("Timing");
        puzzle.transform.SetParent(wheel.transform);
        Sfx(puzzle.gameObject);
        puzzle._AudioClip = new[] { Scenes.Clip("wait"), Scenes.Clip("hit"), Scenes.Clip("miss") };
        puzzle.Area = Make("Area");
        puzzle.Area.AddComponent<AutoRotate>().RotationSpeed = new Vector3(0, 0, 90);
        // The area's rotator starts disabled, so the area must stay at 0 degrees until the player
        // reaches the checkpoint.
        puzzle.Area.GetComponent<AutoRotate>().enabled = false;
        Child(puzzle.Area, "Ball");
        puzzle._MovingPlatform = new[] { Door("Open0"), Door("Open1") };
        puzzle._CloseMovingPlatform = new[] { Door("Close0"), Door("Close1") };
        puzzle._CheckPoint = Add<CheckPoint>("CheckPoint");
        Host.Run(0.5f);
        Assert.Equal(0f, puzzle.Area.transform.eulerAngles.z);
        Enter(puzzle._CheckPoint, Col(Hero()));
        Host.Run(0.5f);
        // After the checkpoint the area turns past 30 degrees within 0.5 s and then stops: its
        // angle is unchanged between 1.1 s and 1.3 s, while the parent wheel has turned.
        Assert.True(puzzle.Area.transform.eulerAngles.z > 30);
        Host.Run(0.6f);
        float area = puzzle.Area.transform.eulerAngles.z;
        Host.Run(0.2f);
        Assert.Equal(area, puzzle.Area.transform.eulerAngles.z);
        Assert.NotEqual(0f, wheel.transform.eulerAngles.z);

        // A click while the BOX-tagged Ball is inside the trigger is a hit and opens the first
        // stage platform.
        Enter(puzzle, Body("Ball", "BOX"));
        puzzle.ClickButtone();
        Host.Run(0.5f);
        Assert.True(Opened(puzzle._MovingPlatform[0]));
        Host.Run(3.5f);
        // A click after the Ball has left is a miss: the first close platform moves, and the
        // second open platform stays shut.
        Exit(puzzle, Body("Ball", "BOX"));
        puzzle.ClickButtone();
        Host.Run(0.5f);
        Assert.True(Opened(puzzle._CloseMovingPlatform[0]));
        Assert.False(Opened(puzzle._MovingPlatform[1]));
    }

    [Fact]
    public void Job70_ClockTurnsItsHandAndPlatformsWhileSwitchedOn()
    {
        Character hero = Hero();
        // The clock is made inactive so its fields are set before it wakes. On activation the
        // platform takes the hand's angle of 90 degrees.
        PuzzleClock clock = Inactive<PuzzleClock>("Clock");
        clock.ClockHand = Make("Hand");
        clock.ClockHand.transform.eulerAngles = new Vector3(0, 0, 90);
        clock.Platform = new[] { Make("Step") };
        clock.RotationSpeed = 30;
        clock.gameObject.SetActive(true);
        Assert.Equal(90f, clock.Platform[0].transform.eulerAngles.z, 2);
        CTriggerButton button = Switch(clock.gameObject, "ClockSwitch");
        Host.Run(0.5f);
        Assert.Equal(90f, clock.ClockHand.transform.eulerAngles.z, 2);
        Enter(button, Col(hero));
        // While the player stands on the switch, the hand turns at 30 degrees per second, from 90
        // down to 60 in 1 s, and the platform follows it.
        Host.Run(1f);
        Assert.Equal(60f, clock.ClockHand.transform.eulerAngles.z, 0);
        Assert.Equal(60f, clock.Platform[0].transform.eulerAngles.z, 0);
        Exit(button, Col(hero));
        Host.Run(1f);
        Assert.Equal(60f, clock.ClockHand.transform.eulerAngles.z, 0);
        // After the player and a crate have both stepped on and off, nothing is left on the switch
        // and the hand stays at 60.
        Enter(button, Col(hero));
        Enter(button, Body("Crate", "BOX"));
        Exit(button, Col(hero));
        Exit(button, Body("Crate", "BOX"));
        Host.Run(1f);
        Assert.Equal(60f, clock.ClockHand.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Job71_ColorBoardOpensTheDoorForItsCodeAndTheSecretRoadForTheOther()
    {
        Character hero = Hero();
        PuzzleColorBoard board = Add<PuzzleColorBoard>("Board");
        board.ClearDoor = Door("ClearDoor");
        board.ClearDoorMoved = Cue("ClearCue");
        board.SecretRoad = Door("SecretRoad");
        board.SecretDoorMoved = Cue("SecretCue");
        Dictionary<char, CTriggerButton> keys = new Dictionary<char, CTriggerButton>();
        for (int i = 0; i < 8; i++)
        {
            // Only eight buttons are made, keyed by the digits 0 to 7.
            keys["0123456789"[i]] = Switch(board.gameObject, i.ToString());
            board._CTriggerButton[i] = keys["0123456789"[i]];
        }
        CTriggerButton reset = Switch(board.gameObject, "Reset");
        Host.Frame();
        foreach (char c in "2740")
            Press(keys[c], hero);
        // Each press appends its digit to CheckAnswer, and Reset empties it.
        Assert.Equal("2740", board.CheckAnswer);
        Press(reset, hero);
        Assert.Equal("", board.CheckAnswer);
        // "65130472" opens the secret road but not the clear door.
        foreach (char c in "65130472")
            Press(keys[c], hero);
        Host.Run(1f);
        Assert.True(Opened(board.SecretRoad));
        Assert.False(Opened(board.ClearDoor));
        foreach (char c in "012")
            Press(keys[c], hero);
        // AddAnswer("Reset") discards the stray "012", so "27403156" is checked on its own and
        // opens the clear door.
        board.AddAnswer("Reset");
        foreach (char c in "27403156")
            Press(keys[c], hero);
        Host.Run(1f);
        Assert.True(Opened(board.ClearDoor));
    }

    /// <summary>
    /// A laser at the origin shooting up into a mirror at (0, 3) that turns it right, past a
    /// reflector on layer 28, to a goal at x = 5.
    /// </summary>
    static GameObject LaserBench(string goalName)
    {
        GameObject mirror = Make("Mirror0", typeof(BoxCollider2D));
        mirror.transform.position = new Vector3(0, 3, 0);
        mirror.transform.eulerAngles = new Vector3(0, 0, 225);
        // Layer 8 is what the beam stops on, while the reflector on layer 28 lets it through.
        mirror.layer = 8;
        GameObject reflector = Make("Reflector", typeof(BoxCollider2D));
        reflector.transform.position = new Vector3(2, 2.5f, 0);
        reflector.layer = 28;
        GameObject goal = Make(goalName, typeof(BoxCollider2D));
        goal.transform.position = new Vector3(5, 2.5f, 0);
        goal.layer = 8;
        // The goal's name is set by each test, since the two laser puzzles react to different goal
        // names.
        goal.tag = "MIRRORGOAL";
        return mirror;
    }

    [Fact]
    public void Job72_ColorLaserReachingItsGoalInTheRightColourClearsIt()
    {
        // The player starts at x = −9, away from every button.
        Character hero = Hero(-9, 0);
        PuzzleColorLazer laser = Add<PuzzleColorLazer>("ColorLaser");
        Child(laser.gameObject, "Line", typeof(LineRenderer));
        laser.Target = new[] { LaserBench("Magenta") };
        laser._Material = Enumerable.Range(0, 8).Select(i => new Material { name = "m" + i }).ToArray();
        for (int i = 0; i < 3; i++)
        {
            laser._AutoRotate[i] = Add<AutoRotate>("Goal" + i);
            laser._MovingPlatform[i] = Door("Door" + i);
            laser._CameraOtherPosMoved[i] = Cue("Cue" + i);
        }
        CTriggerButton red = Switch(laser.gameObject, "0");
        CTriggerButton blue = Switch(laser.gameObject, "2");
        laser._CTriggerButton = new[] { red, Switch(laser.gameObject, "1"), blue };
        Host.Frame();
        LineRenderer line = laser.transform.Find("Line").GetComponent<LineRenderer>();
        Assert.Equal("m0", line.material.name);
        // Three points: the source, the mirror at x = 0 and the end at x = 4.5. A default
        // BoxCollider2D is 1 unit wide, so 4.5 is the near edge of the goal centred at x = 5, and
        // the reflected segment is horizontal.
        Assert.Equal(3, line.positionCount);
        Assert.Equal(0f, line.GetPosition(1).x, 3);
        Assert.Equal(4.5f, line.GetPosition(2).x, 3);
        Assert.Equal(line.GetPosition(1).y, line.GetPosition(2).y, 3);
        // Red alone changes the beam to m1 and does not open the Magenta goal.
        Enter(red, Col(hero));
        Host.Frame();
        Assert.Equal("m1", line.material.name);
        Assert.False(Opened(laser._MovingPlatform[0]));
        // Red together with blue gives m5; the beam then clears goal 0, opening its door and
        // spinning its rotator at −30, while door 1 stays shut.
        Enter(blue, Col(hero));
        Host.Run(1f);
        Assert.Equal("m5", line.material.name);
        Assert.True(Opened(laser._MovingPlatform[0]));
        Assert.Equal(new Vector3(0, 0, -30), laser._AutoRotate[0].RotationSpeed);
        Assert.False(Opened(laser._MovingPlatform[1]));
        // PuzzleReset puts the beam back to m0.
        laser.PuzzleReset();
        Host.Frame();
        Assert.Equal("m0", line.material.name);
    }

    [Fact]
    public void Job73_MirrorLaserRaisesTheWaterAtTheGoalOrTheHiddenPlatform()
    {
        PuzzleMirror laser = Add<PuzzleMirror>("MirrorLaser");
        Child(laser.gameObject, "Line", typeof(LineRenderer));
        // The second target is left null.
        laser.Target = new[] { LaserBench("GoalCollider"), null };
        laser.ChangeWater = Door("ChangeWater").gameObject;
        laser.ChangeWater.SetActive(false);
        laser._MovingPlatform = Door("Hidden");
        // A beam reaching an object named GoalCollider shows the water and raises it, while the
        // hidden platform stays shut.
        Host.Run(1f);
        Assert.True(laser.ChangeWater.activeSelf);
        Assert.True(Opened(laser.ChangeWater.GetComponent<MovingPlatform>()));
        Assert.False(Opened(laser._MovingPlatform));
        // Renaming the same object to HiddenCollider opens the hidden platform instead.
        GameObject.Find("GoalCollider").name = "HiddenCollider";
        Host.Run(1f);
        Assert.True(Opened(laser._MovingPlatform));
        GameObject second = GameObject.Find("HiddenCollider");
        // Named "Mirror" and turned to 45 degrees, the object bounces the beam up past a second
        // reflector to the ceiling, giving four points. Renamed "Wall", it stops the beam, giving
        // three.
        second.name = "Mirror";
        second.transform.eulerAngles = new Vector3(0, 0, 45);
        GameObject reflector = Make("Reflector2", typeof(BoxCollider2D));
        reflector.transform.position = new Vector3(4.5f, 4, 0);
        reflector.layer = 28;
        GameObject ceiling = Make("Ceiling", typeof(BoxCollider2D));
        ceiling.transform.position = new Vector3(4.5f, 7, 0);
        ceiling.layer = 8;
        Host.Frame();
        LineRenderer line = laser.transform.Find("Line").GetComponent<LineRenderer>();
        Assert.Equal(4, line.positionCount);
        second.name = "Wall";
        Host.Frame();
        Assert.Equal(3, line.positionCount);
    }

    [Fact]
    public void Job74_CurlingChargesReleasesAndThePuckOpensWhatItStopsOn()
    {
        Character hero = Hero();
        PuzzleCurling curling = Add<PuzzleCurling>("Curling");
        Sfx(curling.gameObject);
        curling._CurlingPuck = Add<CurlingPuck>("Puck");
        curling._CurlingPuck.DoorMovingPlatform = Door("PuckDoor");
        curling._CurlingPuck.StarMovingPlatform = Door("Star");
        CTriggerButton button = Switch(curling.gameObject, "Charge");
        Host.Frame();
        // ActionOn followed at once by ActionOff, with nobody on the button, does nothing.
        curling.ActionOn();
        curling.ActionOff();
        Host.Frame();
        Enter(button, Col(hero));
        // Holding the button for 2 s winds the stone back to 350 degrees, that is −10.
        Host.Run(2f);
        Assert.Equal(350f, curling.transform.eulerAngles.z, 0);
        // Releasing it swings the stone back to 0 within 0.7 s and sends the puck off.
        Exit(button, Col(hero));
        Host.Run(0.7f);
        Assert.Equal(0f, curling.transform.eulerAngles.z);
        Assert.True(curling._CurlingPuck.Moving);
        Host.Run(0.5f);
        // The first DoorOpenPos report comes while the puck is still sliding and opens nothing.
        // The second comes after it has come to rest near x = 1, and it opens the door.
        curling._CurlingPuck.SendMessage("OnTriggerStay2D", Body("DoorOpenPos"));
        Assert.False(Opened(curling._CurlingPuck.DoorMovingPlatform));
        Host.Run(1f);
        Assert.InRange(curling._CurlingPuck.transform.position.x, 0.7f, 1.2f);
        curling._CurlingPuck.SendMessage("OnTriggerStay2D", Body("DoorOpenPos"));
        Host.Run(0.5f);
        Assert.True(Opened(curling._CurlingPuck.DoorMovingPlatform));
        // 2 s later the puck has stopped and is back at x = 0.
        Host.Run(2f);
        Assert.False(curling._CurlingPuck.Moving);
        Assert.Equal(0f, curling._CurlingPuck.transform.position.x);
        // Dropping the puck into Water adds one to PuckInWaterCount.
        Enter(curling._CurlingPuck, Body("Pond", "Water"));
        Assert.Equal(1, Progress.PuckInWaterCount);
    }

    /// <summary>
    /// Pairs the level's hero with the console built for it, so the helpers can check both.
    /// </summary>
    class GameBoy
    {
        public Character Hero;
        public PuzzleGameboy Console;
    }

    /// <summary>
    /// A prefab with a collider and a GameBoyPlayer; the console plays with clones of it, such as
    /// "Car(Clone)".
    /// </summary>
    static GameObject GameBoyHero(string name)
    {
        GameObject hero = Host.Prefab(name, typeof(BoxCollider2D));
        hero.AddComponent<GameBoyPlayer>();
        return hero;
    }

    /// <summary>
    /// A BoxCollider2D is always added after the given component types, then the tag is set.
    /// </summary>
    static GameObject Tagged(string name, string tag, params Type[] components)
    {
        GameObject go = Host.Prefab(name, components.Concat(new[] { typeof(BoxCollider2D) }).ToArray());
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Builds a console with 11 clips, 3 game panels, 12 mode panels and three prize doors and
    /// views. Each game gets its own assets: car and fuel for 0, runner and a road with a Killer
    /// child and 18 Enemy-tagged children for 1, ship, invader and boss for 2. It then selects the
    /// game, has the hero enter (Frozen) and presses Action to start play.
    /// </summary>
    static GameBoy GameBoyConsole(int game)
    {
        GameBoy boy = new GameBoy { Hero = Hero() };
        PuzzleGameboy console = boy.Console = Add<PuzzleGameboy>("Gameboy");
        Sfx(console.gameObject);
        console._AudioClip = Enumerable.Range(0, 11).Select(i => Scenes.Clip("gb" + i)).ToArray();
        console.GamePanel = Enumerable.Range(0, 3).Select(i => Make("Panel" + i)).ToArray();
        console.GameoModePanel = Enumerable.Range(0, 12).Select(i => Make("ModePanel" + i)).ToArray();
        console.GamePanelPos = Cue("Screen");
        console._MovingPlatform = new[] { Door("Prize0"), Door("Prize1"), Door("Prize2") };
        console._CameraOtherPosMoved = new[] { Make("View0").transform, Make("View1").transform, Make("View2").transform };
        console.Stage1Player = GameBoyHero("Car");
        console.Stage1StartPos = Make("Stage1Start").transform;
        console.Gasoline = Tagged("Gasoline", "Gasoline");
        console.GasolineBar = Make("GasolineBar");
        console.Stage2Player = GameBoyHero("Runner");
        console.Stage2RoadLine = Host.Prefab("Road");
        Child(console.Stage2RoadLine, "Killer");
        for (int i = 0; i < 18; i++)
            Child(console.Stage2RoadLine, i.ToString(), typeof(BoxCollider2D)).tag = "Enemy";
        console.Stage2StartPos = Make("Stage2Start").transform;
        console.Player = GameBoyHero("Ship");
        console.Enemy = Tagged("Invader", "Untagged");
        console.Enemy.AddComponent<GameBoyEnemy>();
        console.Bos = Tagged("Boss", "Untagged");
        console.Bos.AddComponent<GameBoyEnemy>().Boss = true;
        console.StartPos = Make("Stage3Start").transform;
        console.EnemyPos = Make("EnemyPos").transform;
        console.EnemyPos.position = new Vector3(0, 5, 0);
        console.BosPos = Make("BosPos").transform;
        Host.Frame();
        // The game index also picks which prize door Cleared expects to open.
        console.GameoModeOn(game);
        Enter(console, Col(boy.Hero));
        Host.Frame();
        Assert.Equal(CharacterStates.CharacterConditions.Frozen, boy.Hero.ConditionState.CurrentState);
        PressAction();
        Assert.Equal(PuzzleGameboy.GamePlay.Gamming, console.GamePlayMode);
        Host.Frame();
        return boy;
    }

    /// <summary>
    /// Action is held for 0.05 s and then released with one more frame, so both the press and the
    /// release are seen.
    /// </summary>
    static void PressAction()
    {
        Input.SetButton("Action", true);
        Host.Run(0.05f);
        Input.SetButton("Action", false);
        Host.Frame();
    }

    /// <summary>
    /// The player clone in play, or null when none exists, as after a loss.
    /// </summary>
    static GameBoyPlayer Player()
    {
        return Object.FindObjectOfType<GameBoyPlayer>();
    }

    /// <summary>
    /// Touching an Enemy-tagged spike ends the game within 1.6 s, shows the given end panel and
    /// removes the player. Action starts a fresh player. The count check assumes this is the test's
    /// first retry.
    /// </summary>
    static void LoseAndRetry(GameBoy boy, int endPanel)
    {
        Enter(Player(), Body("Spike", "Enemy"));
        Host.Run(1.6f);
        Assert.Equal(PuzzleGameboy.GamePlay.End, boy.Console.GamePlayMode);
        Assert.True(boy.Console.GameoModePanel[endPanel].activeSelf);
        Assert.Null(Player());
        PressAction();
        Assert.Equal(PuzzleGameboy.GamePlay.Gamming, boy.Console.GamePlayMode);
        Assert.False(Player()._GameOver);
        Assert.Equal(1, Progress.RestartGamboyCount);
    }

    /// <summary>
    /// After a win: the prize door opens within 2 s, the hero is Normal again 3.5 s later, and 5 s
    /// after that the console is off and back at Start.
    /// </summary>
    static void Cleared(GameBoy boy, int game)
    {
        Host.Run(2f);
        Assert.True(Opened(boy.Console._MovingPlatform[game]));
        Host.Run(3.5f);
        Assert.Equal(CharacterStates.CharacterConditions.Normal, boy.Hero.ConditionState.CurrentState);
        Host.Run(5f);
        Assert.Equal(PuzzleGameboy.Mode.Off, boy.Console.GameMode);
        Assert.Equal(PuzzleGameboy.GamePlay.Start, boy.Console.GamePlayMode);
    }

    [Fact]
    public void Job75_GameboyStage1IsLostRetriedAndClearedWithFuel()
    {
        GameBoy boy = GameBoyConsole(0);
        Assert.True(boy.Console.GameoModePanel[9].activeSelf);
        GameObject fuel = GameObject.Find("Gasoline(Clone)");
        // The fuel is spawned somewhere between x = 2.65 and 3.9.
        Assert.InRange(fuel.transform.position.x, 2.65f, 3.9f);
        LoseAndRetry(boy, 10);
        Host.Frame();
        Assert.True(fuel.activeSelf);
        // Half a second of right input plus half a second of coasting leaves the player at x ≈ 2.
        Input.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Host.Run(0.5f);
        Assert.Equal(2f, Player().transform.position.x, 1);
        // Nine fuel pickups win the game: Clear, panel 11 shown and the player removed.
        for (int i = 0; i < 9; i++)
        {
            Enter(Player(), fuel.GetComponent<Collider2D>());
            Host.Frame();
        }
        Assert.Equal(PuzzleGameboy.GamePlay.Clear, boy.Console.GamePlayMode);
        Host.Frame();
        Assert.True(boy.Console.GameoModePanel[11].activeSelf);
        Assert.Null(Player());
        Cleared(boy, 0);
    }

    /// <summary>
    /// Half a second of play; a lane that has grown to full size has passed the runner and is
    /// put away, as the lane's own animation does in the game.
    /// </summary>
    static void PassLanes()
    {
        Host.Run(0.5f);
        // A lane counts as passed once its x scale has reached 1.
        foreach (Transform lane in GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "EnemyLine" && t.localScale.x >= 1).ToList())
            lane.gameObject.SetActive(false);
    }

    [Fact]
    public void Job75_GameboyStage2IsLostRetriedAndClearedByOutlastingTheBoss()
    {
        GameBoy boy = GameBoyConsole(1);
        Host.Run(0.6f);
        GameObject road = GameObject.Find("EnemyLine");
        Assert.True(road.transform.Find("Killer").gameObject.activeSelf);
        // After 0.6 s the first lane is out, with its Killer active and 2 to 6 children active in
        // all.
        Assert.InRange(road.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf), 2, 6);
        LoseAndRetry(boy, 6);
        // After the retry the same lane has just one child active.
        Assert.Equal(1, road.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        // For the first 40 half-second rounds each lane shows 1 to 11 active children. Sixty
        // rounds, 30 s, are not enough to win, while 24 more, 12 s, end in Clear with panel 7 and
        // no lanes left.
        for (int i = 0; i < 60; i++)
        {
            PassLanes();
            if (i < 40)
                Assert.All(GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "EnemyLine"), lane => Assert.InRange(lane.Cast<Transform>().Count(t => t.gameObject.activeSelf), 1, 11));
        }
        Assert.Equal(PuzzleGameboy.GamePlay.Gamming, boy.Console.GamePlayMode);
        for (int i = 0; i < 24; i++)
            PassLanes();
        Assert.Equal(PuzzleGameboy.GamePlay.Clear, boy.Console.GamePlayMode);
        Assert.True(boy.Console.GameoModePanel[7].activeSelf);
        Assert.Null(GameObject.Find("EnemyLine"));
        Cleared(boy, 1);
    }

    [Fact]
    public void Job75_GameboyStage3IsLostRetriedAndClearedByBeatingTheBoss()
    {
        GameBoy boy = GameBoyConsole(2);
        GameBoyEnemy boss = null;
        for (int round = 0; round < 2; round++)
        {
            // Each round kills at least 30 ordinary enemies by touching each one with the player's
            // collider; half a second later the only enemy left is the boss.
            for (int kills = 0; kills < 30;)
            {
                Host.Run(0.5f);
                foreach (GameBoyEnemy enemy in Object.FindObjectsOfType<GameBoyEnemy>())
                {
                    Assert.False(enemy.Boss);
                    Enter(enemy, Col(Player()));
                    kills++;
                }
            }
            Host.Run(0.5f);
            boss = Object.FindObjectOfType<GameBoyEnemy>();
            Assert.True(boss.Boss);
            // The first round ends with a loss and a retry on panel 2; the second goes on to the
            // boss fight shown on panel 1.
            if (round == 0)
                LoseAndRetry(boy, 2);
        }
        Assert.True(boy.Console.GameoModePanel[1].activeSelf);
        // Ten hits deactivate the boss, and the next frame shows panel 3.
        for (int hit = 0; hit < 10; hit++)
            Enter(boss, Col(Player()));
        Assert.False(boss.gameObject.activeSelf);
        Host.Frame();
        Assert.True(boy.Console.GameoModePanel[3].activeSelf);
        Cleared(boy, 2);
        // After a clear the console can be started again with another game, here the car game.
        boy.Console.GameoModeOn(0);
        Enter(boy.Console, Col(boy.Hero));
        Host.Frame();
        PressAction();
        Assert.Equal("Car(Clone)", Player().name);
    }

    [Fact]
    public void Job76_LockWheelsTurnToTheirDigitAndTheCodeOpensTheDoor()
    {
        Character hero = Hero();
        PuzzleLock puzzle = Add<PuzzleLock>("Lock");
        puzzle.Answer = "12";
        puzzle._MovingPlatform = Door();
        puzzle._CameraOtherPosMoved = Cue();
        puzzle._GravityZone = Add<GravityZone>("Gravity");
        puzzle._NormalZone = Add<GravityZone>("Normal");
        puzzle._NormalZone.gameObject.SetActive(false);
        Lock[] wheels = new Lock[2];
        CTriggerButton[] buttons = new CTriggerButton[2];
        for (int i = 0; i < 2; i++)
        {
            wheels[i] = Add<Lock>("Wheel" + i);
            wheels[i].Index = i;
            wheels[i]._PuzzleLock = puzzle;
            // Each wheel turns at 72 degrees per second about x; the answer "12" asks for 1 on
            // wheel 0 and 2 on wheel 1.
            wheels[i].RotationSpeed = new Vector3(72, 0, 0);
            Sfx(wheels[i].gameObject);
            buttons[i] = Switch(wheels[i].gameObject, "Turn" + i);
        }
        Host.Frame();
        Press(buttons[0], hero);
        Press(buttons[1], hero);
        Host.Run(1f);
        // One press each gives wheel 1 the value 1, which does not match, so the door stays shut.
        Assert.Equal(1, wheels[1].CheckVectorX);
        Assert.False(Opened(puzzle._MovingPlatform));
        Press(buttons[1], hero);
        Host.Run(1.5f);
        Assert.Equal(2, wheels[1].CheckVectorX);
        Host.Run(0.5f);
        // With wheel 1 at 2 the code matches: 0.5 s later the door opens, the gravity zone goes
        // off and the normal zone comes on.
        Assert.True(Opened(puzzle._MovingPlatform));
        Assert.False(puzzle._GravityZone.gameObject.activeSelf);
        Assert.True(puzzle._NormalZone.gameObject.activeSelf);
        wheels[1].Initialization();
        Assert.Equal(0, wheels[1].CheckVectorX);
        // Two AddCheckVectorX calls 0.3 s apart leave a single one-shot on the first audio source
        // found.
        wheels[1].AddCheckVectorX();
        Host.Run(0.3f);
        wheels[1].AddCheckVectorX();
        Assert.Single(Object.FindObjectOfType<AudioSource>().oneShots);
    }

    [Fact]
    public void Job77_LottoDrawsABallAndTheResultSumsTheLastSix()
    {
        Character hero = Hero();
        PuzzleLotto lotto = Add<PuzzleLotto>("Lotto");
        Sfx(lotto.gameObject);
        LottoBall ball = Add<LottoBall>("7", typeof(BoxCollider2D));
        ball.tag = "soap";
        ball._PuzzleLotto = lotto;
        ball.target = Make("Drum").transform;
        ball.SelectPos = Make("Chute");
        ball.SelectPos.transform.position = new Vector3(9, 9, 0);
        CTriggerButton button = Switch(lotto.gameObject, "Draw");
        Host.Frame();
        Press(button, hero);
        Host.Run(0.5f);
        // Half a second after the draw the ball has no Rigidbody2D yet.
        Assert.Null(ball.GetComponent<Rigidbody2D>());
        // Entering the drum gives the ball a Rigidbody2D with gravity 0.2 and moves it to the
        // chute's x = 9, from where it falls below y = 9.
        Enter(lotto, ball.GetComponent<Collider2D>());
        Host.Frame();
        Host.Frame();
        Assert.Equal(0.2f, ball.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(ball.transform.position.y < 9 && ball.transform.position.x == 9);
        Host.Run(1.2f);
        Assert.NotNull(GameObject.Find("TempAudio"));

        LottoResult result = Add<LottoResult>("Result");
        result.Answer = 21;
        result._MovingPlatform = Door();
        result.MachinePos = Make("Machine").transform;
        result.NumberImg = Sprites(10);
        // Fills the six fields Number1 to Number6 by name through reflection, each with a pair of
        // renderers.
        foreach (string field in new[] { "Number1", "Number2", "Number3", "Number4", "Number5", "Number6" })
            typeof(LottoResult).GetField(field).SetValue(result, new[] { Add<SpriteRenderer>(field + "a"), Add<SpriteRenderer>(field + "b") });
        result.ResultNumber = new[] { Add<SpriteRenderer>("R0"), Add<SpriteRenderer>("R1"), Add<SpriteRenderer>("R2") };
        Host.Frame();
        // Balls 1 to 6 are drawn in order, and each one's Rigidbody2D is removed on arrival.
        for (int n = 1; n <= 6; n++)
        {
            Collider2D drawn = Body(n.ToString(), "soap");
            drawn.gameObject.AddComponent<Rigidbody2D>();
            Enter(result, drawn);
            Host.Frame();
            Assert.Null(drawn.GetComponent<Rigidbody2D>());
        }
        // The newest ball is shown first: Number1 shows 6 and Number6 shows 1. Their sum, 1 + 2 +
        // 3 + 4 + 5 + 6 = 21, appears as the digits 2 and 1, matches Answer, sets
        // LottoPuzzle123456 and opens the door 1 s later.
        Assert.Same(result.NumberImg[6], result.Number1[1].sprite);
        Assert.Same(result.NumberImg[1], result.Number6[1].sprite);
        Assert.Same(result.NumberImg[2], result.ResultNumber[1].sprite);
        Assert.Same(result.NumberImg[1], result.ResultNumber[2].sprite);
        Assert.Equal(21, result._Answer);
        Assert.True(Progress.LottoPuzzle123456);
        Host.Run(1f);
        Assert.True(Opened(result._MovingPlatform));
    }

    [Fact]
    public void Job78_MagnifyingGlassShiftsTheZoomedNoteAndShowsTheStar()
    {
        PuzzleMagnifyingGlass glass = Add<PuzzleMagnifyingGlass>("Magnifier");
        glass.MagnifyingGlass = Make("Glass");
        glass.Note = Make("Note", typeof(SpriteRenderer));
        glass.ZommNote = Make("ZoomNote");
        glass.ZommNote.transform.position = new Vector3(6, 0, 0);
        glass.Star = Make("Star");
        Host.Frame();
        Assert.False(glass.Star.activeSelf);
        // The zoomed note moves opposite the glass from x = 6: at glass x = 2 it sits at 6 − 2 = 4
        // and the star shows; at −1 it sits at 7 and the star hides.
        glass.MagnifyingGlass.transform.position = new Vector3(2, 0, 0);
        Host.Frame();
        Assert.Equal(4f, glass.ZommNote.transform.position.x);
        Assert.True(glass.Star.activeSelf);
        glass.MagnifyingGlass.transform.position = new Vector3(-1, 0, 0);
        Host.Frame();
        Assert.Equal(7f, glass.ZommNote.transform.position.x);
        Assert.False(glass.Star.activeSelf);
    }

    [Fact]
    public void Job79_MazeGrowsAndShrinksItsBlocksThenShiftsThePattern()
    {
        Character hero = Hero();
        PuzzleMaze maze = Add<PuzzleMaze>("Maze");
        maze.PlatformPrefab = Host.Prefab("Block");
        maze.BlockOn = new[] { true, false, false, false };
        CTriggerButton button = Switch(maze.gameObject, "MazeSwitch");
        Host.Frame();
        GameObject[] blocks = GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Block(Clone)").Select(t => t.gameObject).ToArray();
        Assert.Equal(4, blocks.Length);
        // Four blocks are spawned 0.5 apart going down from y = 0; a block that is on has scale 1,
        // one that is off has scale 0.
        Assert.Equal(new[] { 0f, -0.5f, -1f, -1.5f }, blocks.Select(b => b.transform.position.y));
        Assert.Equal(new[] { 1f, 0f, 0f, 0f }, blocks.Select(b => b.transform.localScale.x));
        // Holding the switch for 1 s shifts the pattern by one: block 1 grows to 0.65, block 0
        // shrinks to 0 and BlockOn moves along.
        Enter(button, Col(hero));
        Host.Run(1f);
        Assert.Equal(new[] { 0f, 0.65f, 0f, 0f }, blocks.Select(b => b.transform.localScale.x));
        Assert.Equal(new[] { false, true, false, false }, maze.BlockOn);
    }

    [Fact]
    public void Job80_MiniCarRollsBackToItsStartUnderThePlayerAndStopsAtAWall()
    {
        Character hero = Hero(-2, 0);
        PuzzleMiniCar car = Add<PuzzleMiniCar>("MiniCar");
        Sfx(car.gameObject);
        car._AudioClip = new[] { Scenes.Clip("back"), Scenes.Clip("forward") };
        car.Car = car.gameObject;
        GameObject tire = Child(car.gameObject, "Tire1");
        Child(car.gameObject, "Tire2");
        Host.Frame();
        car.transform.position = new Vector3(-2, 0, 0);
        // The player boarding the car at x = −2 carries it to about x = −1 in 0.5 s; the player
        // rides along and the tire turns.
        Enter(car, Col(hero));
        Host.Run(0.5f);
        Assert.InRange(car.transform.position.x, -1.1f, -0.9f);
        Assert.Equal(car.transform.position.x, hero.transform.position.x, 1);
        Assert.NotEqual(0f, tire.transform.eulerAngles.z);
        // A layer-8 wall at x = 0.5 stops the car short of 0: its x does not change over a further
        // 0.5 s.
        GameObject wall = Make("Wall", typeof(BoxCollider2D));
        wall.layer = 8;
        wall.transform.position = new Vector3(0.5f, -0.15f, 0);
        Host.Run(1f);
        float x = car.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, car.transform.position.x, 3);
        Assert.True(x < 0);
        // The player's death returns the car to its start at x = 0.
        hero.ConditionState.ChangeState(CharacterStates.CharacterConditions.Dead);
        Host.Frame();
        Assert.Equal(0f, car.transform.position.x);
        // After a PlayerAttackBall hit, the car no longer moves when the player boards it at x =
        // −2.
        Enter(car, Body("Ball", "PlayerAttackBall"));
        car.transform.position = new Vector3(-2, 0, 0);
        Enter(car, Col(hero));
        Host.Run(0.5f);
        Assert.Equal(-2f, car.transform.position.x);
    }

    [Fact]
    public void Job81_MochippaCountsWinsInARowAndPaysItsCoins()
    {
        Character hero = Hero();
        PuzzleMochippa game = Add<PuzzleMochippa>("Mochippa");
        Sfx(game.gameObject);
        game._AudioClip = Enumerable.Range(0, 5).Select(i => Scenes.Clip("m" + i)).ToArray();
        game.MochippaIMG = Sprites(3);
        game.MochippaBack = Sprites(3);
        game._MochippaIMG = new[] { Add<SpriteRenderer>("Hand0"), Add<SpriteRenderer>("Hand1") };
        game._MochippaBack = new[] { Add<SpriteRenderer>("Back0"), Add<SpriteRenderer>("Back1") };
        game.Result = new[] { Make("Win"), Make("Draw"), Make("Lose") };
        game._AutoRotate = Add<AutoRotate>("Wheel");
        game.Coin = Host.Prefab("Coin");
        game.CoinPos = Make("CoinPos");
        MochippaReward reward = Add<MochippaReward>("Pointer");
        reward._PuzzleMochippa = game;
        reward.WinResult = new[] { Make("Prize") };
        CTriggerButton button = Switch(game.gameObject, "Play");
        Host.Frame();
        int wins = 0, losses = 0;
        // A round's outcome is not fixed, so rounds are played until at least one win and one loss
        // have been seen, up to 40.
        for (int round = 0; round < 40 && (wins == 0 || losses == 0); round++)
        {
            int before = Progress.Mochipa5Win;
            Press(button, hero);
            Host.Run(2.2f);
            // A win adds one to Mochipa5Win and spins the wheel. The pointer stopping on the body
            // named "2" shows its IMG child, the wheel stops after 3.6 s, and 2.2 s later two
            // coins have been paid.
            if (Progress.Mochipa5Win == before + 1)
            {
                wins++;
                Assert.NotEqual(Vector3.zero, game._AutoRotate.RotationSpeed);
                GameObject prize = Body("2", "PuzzleWord").gameObject;
                Child(prize, "IMG").SetActive(false);
                Enter(reward, prize.GetComponent<Collider2D>());
                Assert.True(prize.transform.Find("IMG").gameObject.activeSelf);
                Host.Run(3.6f);
                Assert.Equal(Vector3.zero, game._AutoRotate.RotationSpeed);
                Host.Run(2.2f);
                Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Coin(Clone)"));
                // The coins are removed so the next win's coins can be counted from zero.
                foreach (Transform coin in GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Coin(Clone)").ToList())
                    Object.Destroy(coin.gameObject);
                Host.Frame();
            }
            else
            {
                losses++;
                // Any round that is not a win resets the streak to 0 and leaves the wheel still.
                Assert.Equal(0, Progress.Mochipa5Win);
                Assert.Equal(Vector3.zero, game._AutoRotate.RotationSpeed);
            }
        }
        Assert.True(wins > 0 && losses > 0);
    }

    [Fact]
    public void Job82_EscapePlatformRunsUntilItsGoalAndRestartsFromTheLastCheckpoint()
    {
        Character hero = Hero();
        PuzzleMovingPlatformEscape escape = Add<PuzzleMovingPlatformEscape>("Escape");
        escape.speed = 1;
        escape._MovingPlatform = Door();
        escape._CheckPoint = new[] { Add<CheckPoint>("C0"), Add<CheckPoint>("C1"), Add<CheckPoint>("C2") };
        escape._CheckPoint[1].transform.position = new Vector3(0, 3, 0);
        // Riding the platform lifts it at 1 unit per second, so y ≈ 1 after 1 s, and opens its
        // door.
        Enter(escape, Col(hero));
        Host.Run(1f);
        Assert.Equal(1f, escape.transform.position.y, 1);
        Assert.True(Opened(escape._MovingPlatform));
        Enter(escape._CheckPoint[0], Col(hero));
        Enter(escape._CheckPoint[1], Col(hero));
        // After checkpoints 0 and 1, Initialization places the platform at y 2.5, half a unit
        // below checkpoint 1 at y 3.
        escape.Initialization();
        Assert.Equal(2.5f, escape.transform.position.y, 3);
        // Neither the MIRRORGOAL body nor the player entering again moves it from 2.5.
        Enter(escape, Body("Goal", "MIRRORGOAL"));
        Host.Run(1f);
        Assert.Equal(2.5f, escape.transform.position.y, 3);
        Enter(escape, Col(hero));
        Host.Run(1f);
        Assert.Equal(2.5f, escape.transform.position.y, 3);
    }

    [Fact]
    public void Job83_PianoPlaysEachKeyAndTheTuneOpensTheDoor()
    {
        Character hero = Hero();
        PuzzlePiano piano = Add<PuzzlePiano>("Piano");
        SoundClip sound = Sfx(piano.gameObject);
        piano.AudioClip = Enumerable.Range(1, 13).Select(i => Scenes.Clip("note" + i)).ToArray();
        piano.Door = Door();
        piano._CameraOtherPosMoved = Cue();
        Dictionary<string, CTriggerButton> keys = new[] { "12", "13", "06", "02", "10", "09", "03", "01" }.ToDictionary(k => k, k => Switch(piano.gameObject, k));
        Host.Frame();
        // Each key plays the clip with its number: key "06" plays note6.
        Press(keys["06"], hero);
        Assert.Equal("note6", sound._AudioClip.name);
        Press(keys["13"], hero);
        Assert.Equal("note13", sound._AudioClip.name);
        // The tune is 01 12 13 06 02 10 09 03. The stray presses before it do not stop it, and the
        // door opens only once the last key is pressed.
        foreach (string key in new[] { "01", "12", "13", "06", "02", "10", "09" })
            Press(keys[key], hero);
        Host.Run(0.5f);
        Assert.False(Opened(piano.Door));
        Press(keys["03"], hero);
        Host.Run(0.5f);
        Assert.True(Opened(piano.Door));
        Assert.True(CameraAway());
    }

    [Fact]
    public void Job84_RotateMazeTurnsWithTheInputAndTheBallInTheGoalClearsIt()
    {
        Character hero = Hero(1, 0);
        PuzzleRotateMaze wheel = Add<PuzzleRotateMaze>("MazeWheel");
        wheel.Taget = Make("Maze");
        wheel.WheelObject = Make("Wheel");
        wheel.RotateSpeed = new Vector3(0, 0, 90);
        wheel._MovingPlatform = Door();
        wheel._CameraOtherPosMoved = Cue();
        RotateMaze goal = Add<RotateMaze>("Goal");
        goal._PuzzleRotateMaze = wheel;
        Host.Frame();
        // While the player is in the trigger, right input turns the maze instead of moving the
        // player. The player is held at x = 0 with MovementSpeed 0, and 90 degrees per second for
        // 1.5 s turns both parts 135 degrees clockwise, to 360 − 135 = 225.
        wheel.SendMessage("OnTriggerStay2D", Col(hero));
        Input.SetAxis("Horizontal", 1);
        Host.Run(1.5f);
        Assert.Equal(0f, hero.transform.position.x, 3);
        Assert.Equal(0f, hero.GetComponent<CharacterHorizontalMovement>().MovementSpeed);
        Assert.Equal(225f, wheel.Taget.transform.eulerAngles.z, 0);
        Assert.Equal(225f, wheel.WheelObject.transform.eulerAngles.z, 0);
        // Leaving the trigger gives the player back MovementSpeed 1.
        Exit(wheel, Col(hero));
        Assert.Equal(1f, hero.GetComponent<CharacterHorizontalMovement>().MovementSpeed);
        GameObject ball = Make("Ball", typeof(BoxCollider2D), typeof(SpriteRenderer));
        ball.tag = "BOX";
        // A BOX-tagged ball reaching the goal fades to alpha 0 within 1.1 s, opens the door and
        // moves the camera.
        Enter(goal, ball.GetComponent<Collider2D>());
        Host.Run(1.1f);
        Assert.Equal(0f, ball.GetComponent<SpriteRenderer>().color.a);
        Assert.True(Opened(wheel._MovingPlatform));
        Assert.True(CameraAway());
    }

    [Fact]
    public void Job85_SafeOpensWhenItsWheelsShowTheTimeTurnedByThePlayer()
    {
        Character hero = Hero();
        PuzzleSafeGold safe = Add<PuzzleSafeGold>("Safe");
        Sfx(safe.gameObject);
        safe.GoldSafer = Make("Gold");
        safe.CountIMG = Sprites(10);
        safe._SpriteRenderer = Enumerable.Range(0, 6).Select(i => Add<SpriteRenderer>("Digit" + i)).ToArray();
        safe.WheelObject = new[] { Make("Hours"), Make("Minutes"), Make("Seconds") };
        safe.Teleport = Add<BoxCollider2D>("Teleport");
        safe._MovingPlatform = Door();
        safe._PolygonCollider2D = new[] { Add<PolygonCollider2D>("Lid") };
        SafeGold dial = Add<SafeGold>("Dial");
        dial.SafeGoldObject = safe.WheelObject[2];
        dial.WheelObject = Make("Handle");
        dial.RotateSpeed = new Vector3(0, 0, 90);
        Host.Frame();
        Assert.False(safe.Teleport.enabled);
        // With the player on the dial, left input turns the seconds wheel to 90 degrees in 1 s.
        dial.SendMessage("OnTriggerStay2D", Col(hero));
        Input.SetAxis("Horizontal", -1);
        Host.Run(1f);
        Assert.Equal(90f, safe.WheelObject[2].transform.eulerAngles.z, 0);
        // After a SafeGold-tagged stay report the wheel holds at 90, even though left input is
        // still held.
        dial.SendMessage("OnTriggerStay2D", Body("Gold", "SafeGold"));
        Host.Run(0.5f);
        Assert.Equal(90f, safe.WheelObject[2].transform.eulerAngles.z, 0);
        Input.SetAxis("Horizontal", 0);

        DateTime now = DateTime.Now;
        // Sets each wheel to show the current time. At 3:15:20, for example, the hours wheel is
        // 359.99 − 3·30 = 269.99, minutes 359.99 − 15·6 = 269.99 and seconds 359.99 − 20.5·6 =
        // 236.99.
        safe.WheelObject[0].transform.eulerAngles = new Vector3(0, 0, 359.99f - int.Parse(now.ToString("hh")) * 30);
        safe.WheelObject[1].transform.eulerAngles = new Vector3(0, 0, 359.99f - now.Minute * 6);
        safe.WheelObject[2].transform.eulerAngles = new Vector3(0, 0, 359.99f - (now.Second + 0.5f) * 6);
        Host.Frame();
        // Matching the time enables the teleport and disables the lid collider; 3 s later the door
        // is open and the gold has risen to y ≈ 1.
        Assert.True(safe.Teleport.enabled);
        Assert.False(safe._PolygonCollider2D[0].enabled);
        Host.Run(3f);
        Assert.True(Opened(safe._MovingPlatform));
        Assert.Equal(1f, safe.GoldSafer.transform.position.y, 1);
    }

    [Fact]
    public void Job86_SeesawDropsKillersAndABoxLandingLaunchesThePlayerOnce()
    {
        PuzzleSeesaw puzzle = Add<PuzzleSeesaw>("Seesaw");
        puzzle.Killer = Host.Prefab("Rock");
        puzzle.KillerInstancePos = Make("Sky").transform;
        puzzle._AngleJump = Make("Launcher");
        puzzle._AngleJump.SetActive(false);
        Seesaw plank = Add<Seesaw>("Plank");
        plank._PuzzleSeesaw = puzzle;
        Host.Frame();
        // One rock is dropped at start and a second within 10 s.
        Assert.Single(GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), t => t.name == "Rock(Clone)");
        Host.Run(10f);
        Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Rock(Clone)"));
        // A landing box does nothing until JumpCounditionOn(true) has been called.
        plank.SendMessage("OnCollisionEnter2D", new Collision2D(Body("Crate", "BOX")));
        Host.Frame();
        Assert.False(puzzle._AngleJump.activeSelf);
        puzzle.JumpCounditionOn(true);
        Host.Frame();
        Assert.True(puzzle._AngleJump.activeSelf);
        // The launcher is active only briefly: it is off again after 0.4 s, and a landing right
        // after does not relaunch it.
        Host.Run(0.4f);
        Assert.False(puzzle._AngleJump.activeSelf);
        plank.SendMessage("OnCollisionEnter2D", new Collision2D(Body("Crate", "BOX")));
        Host.Frame();
        Assert.False(puzzle._AngleJump.activeSelf);
        // After 5 s a landing launches again.
        Host.Run(5f);
        plank.SendMessage("OnCollisionEnter2D", new Collision2D(Body("Crate", "BOX")));
        Host.Frame();
        Assert.True(puzzle._AngleJump.activeSelf);
    }

    [Fact]
    public void Job87_SkiJumpSpeedsThePlayerDownTheRampAndLaunchesIt()
    {
        Character hero = Hero();
        hero.Face(Character.FacingDirections.Left);
        PuzzleSkiJump ramp = Add<PuzzleSkiJump>("Ramp");
        SkiJumpEnd end = Add<SkiJumpEnd>("End");
        end._PuzzleSkiJump = ramp;
        Host.Frame();
        Enter(ramp, Col(hero));
        // On the ramp, facing left, direction flipping is turned off and the player slides past x
        // = −1.5 within 2 s.
        Host.Run(2f);
        Assert.False(hero.FlipOnDirectionChange);
        Assert.True(hero.transform.position.x < -1.5f);
        Exit(ramp, Col(hero));
        Assert.True(hero.FlipOnDirectionChange);
        // Leaving the ramp turns flipping back on and launches the player upward at √(2·0.5·30) ≈
        // 5.48.
        Assert.Equal(Mathf.Sqrt(2f * 0.5f * 30f), Speed(hero).y, 1);
        Host.Frame();
        // On the next frame the horizontal speed is −1.4; touching the end sets it to 0.
        Assert.Equal(-1.4f, Speed(hero).x, 1);
        Enter(end, Col(hero));
        Host.Frame();
        Assert.Equal(0f, Speed(hero).x);
    }

    /// <summary>
    /// Adds the TimerIMG sprite child and makes a collider target and a disabled camera; the caller
    /// assigns the returned pair to Target and Camera.
    /// </summary>
    static (GameObject target, GameObject camera) TimerParts(MonoBehaviour timer)
    {
        Child(timer.gameObject, "TimerIMG", typeof(SpriteRenderer));
        GameObject target = Make("TimerTarget", typeof(BoxCollider2D));
        GameObject camera = Make("TimerCamera", typeof(Camera));
        camera.GetComponent<Camera>().enabled = false;
        return (target, camera);
    }

    [Fact]
    public void Job88_TimerCountsDownAfterItsCoinAndClosesItsTarget()
    {
        Character hero = Hero();
        PuzzleTimer timer = Add<PuzzleTimer>("Timer", typeof(BoxCollider2D));
        (timer.Target, timer.Camera) = TimerParts(timer);
        timer.FlowTime = 2;
        timer.Sprites = Sprites(10);
        timer._CameraOtherPosMoved = Cue();
        timer.WindEffect = Make("Wind");
        timer.TimerSound = Sfx(Make("Tick"));
        timer.EndSound = Sfx(Make("End"));
        CTriggerButton coin = Switch(timer.gameObject, "Coin");
        Host.Frame();
        Assert.False(timer.Target.GetComponent<BoxCollider2D>().enabled);
        // The coin turns on the timer camera and the target collider, moves the camera away and
        // shows FlowTime (2) as the first digit.
        Enter(coin, Col(hero));
        Assert.True(timer.Camera.GetComponent<Camera>().enabled);
        Assert.True(timer.Target.GetComponent<BoxCollider2D>().enabled);
        Assert.True(CameraAway());
        Assert.Same(timer.Sprites[2], timer._SpriteRenderer.sprite);
        // The display reads 1 after 4.5 s, with the wind on.
        Host.Run(4.5f);
        Assert.Same(timer.Sprites[1], timer._SpriteRenderer.sprite);
        Assert.True(timer.WindEffect.activeSelf);
        // 3 s later the target closes, the wind stops and the display reads 0; 1 s after that the
        // timer camera is off.
        Host.Run(3f);
        Assert.False(timer.Target.GetComponent<BoxCollider2D>().enabled);
        Assert.False(timer.WindEffect.activeSelf);
        Assert.Same(timer.Sprites[0], timer._SpriteRenderer.sprite);
        Host.Run(1f);
        Assert.False(timer.Camera.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void Job89_StopwatchOpensWhenStoppedInsideItsWindow()
    {
        Character hero = Hero();
        PuzzleTimerStoper watch = Add<PuzzleTimerStoper>("Stopwatch");
        Sfx(watch.gameObject);
        watch._Sprite = Sprites(10);
        watch._SpriteRenderer = Enumerable.Range(0, 3).Select(i => Add<SpriteRenderer>("Digit" + i)).ToArray();
        watch._MovingPlatform = Door();
        watch.Mintime = 1.5f;
        watch.Maxtime = 2f;
        CTriggerButton button = Switch(watch.gameObject, "Stop");
        Host.Frame();
        // With the player in the watch's trigger, holding the button starts timing and releasing
        // it stops.
        Enter(watch, Col(hero));
        Enter(button, Col(hero));
        Host.Run(1f);
        Exit(button, Col(hero));
        Host.Frame();
        // One second reads 1.0, which is below Mintime 1.5, so the door stays shut.
        Assert.Same(watch._Sprite[1], watch._SpriteRenderer[0].sprite);
        Assert.Same(watch._Sprite[0], watch._SpriteRenderer[1].sprite);
        Host.Run(0.5f);
        Assert.False(Opened(watch._MovingPlatform));
        // A 1.75 s hold falls inside 1.5..2: the door opens and the second digit reads 7.
        Enter(button, Col(hero));
        Host.Run(1.75f);
        Exit(button, Col(hero));
        Host.Run(0.5f);
        Assert.True(Opened(watch._MovingPlatform));
        Assert.Same(watch._Sprite[7], watch._SpriteRenderer[1].sprite);
    }

    [Fact]
    public void Job90_WaterBombBlowsTheNextOpenDoorAndTheCameraReturns()
    {
        Character hero = Hero();
        PuzzleWaterBomb puzzle = Add<PuzzleWaterBomb>("WaterBomb");
        puzzle.Bomb = Make("Bomb");
        puzzle.Bomb.transform.position = new Vector3(20, 0, 0);
        puzzle._Animator = Add<Animator>("BombAnimator");
        puzzle._Animator.stateLength = 2;
        CTriggerButton button = Switch(puzzle.gameObject, "Fire");
        CameraController camera = GameObject.Find("Main Camera").GetComponent<CameraController>();
        Host.Frame();
        // Door "0" is reported open before firing, and the fire button then sets trigger "Bomb2".
        puzzle.DoorOpens("0", true);
        Enter(button, Col(hero));
        Host.Frame();
        Assert.Equal(new[] { "Bomb2" }, puzzle._Animator.triggers);
        // The camera jumps to the bomb at x = 20.
        Assert.Equal(20f, camera.transform.position.x);
        // Moving the bomb does not end the shot early: the camera is still away at 1.5 s. By 2.1
        // s, past the 2 s stateLength, the camera is back, the animator is disabled and the bomb
        // is back at (20, 0).
        puzzle.Bomb.transform.position = new Vector3(24, 3, 0);
        Host.Run(1.5f);
        Assert.True(camera.CameraMoveOtherPos);
        Host.Run(0.6f);
        Assert.False(camera.CameraMoveOtherPos);
        Assert.False(puzzle._Animator.enabled);
        Assert.Equal(new Vector3(20, 0, 0), puzzle.Bomb.transform.position);
        // With doors 0 to 2 open, firing sets "Bomb4".
        puzzle.DoorOpens("1", true);
        puzzle.DoorOpens("2", true);
        puzzle.ActionOn(true);
        Host.Frame();
        Assert.Equal("Bomb4", puzzle._Animator.triggers.Last());
    }

    [Fact]
    public void Job91_WaterTimerOpensItsTargetAgainWhenItRunsOut()
    {
        Character hero = Hero();
        PuzzleWaterTimer timer = Add<PuzzleWaterTimer>("WaterTimer");
        (timer.Target, timer.Camera) = TimerParts(timer);
        timer.FlowTime = 1;
        timer.Sprites = Sprites(10);
        timer.TimerSound = Sfx(Make("Tick"));
        timer.EndSound = Sfx(Make("End"));
        CTriggerButton button = Switch(timer.gameObject, "Start");
        Host.Frame();
        // Starting turns on the timer camera while the target stays closed.
        Enter(button, Col(hero));
        Host.Frame();
        Assert.True(timer.Camera.GetComponent<Camera>().enabled);
        Assert.False(timer.Target.GetComponent<BoxCollider2D>().enabled);
        // After 6.5 s the display reads 0 but the target is still closed; within 3.5 s more it
        // opens again, and 1 s later the camera is off.
        Host.Run(6.5f);
        Assert.Same(timer.Sprites[0], timer._SpriteRenderer.sprite);
        Assert.False(timer.Target.GetComponent<BoxCollider2D>().enabled);
        Host.Run(3.5f);
        Assert.True(timer.Target.GetComponent<BoxCollider2D>().enabled);
        Host.Run(1f);
        Assert.False(timer.Camera.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void Job92_WheelOpensWithEveryOpenButtonDownAndNoCloseButton()
    {
        Character hero = Hero();
        PuzzleWheel wheel = Add<PuzzleWheel>("WheelPuzzle");
        wheel._MovingPlatform = Door();
        wheel._CameraOtherPosMoved = Cue();
        GameObject target = Make("Nothing");
        CTriggerButton[] open = Enumerable.Range(0, 4).Select(i => Switch(target, "Open" + i)).ToArray();
        CTriggerButton[] close = Enumerable.Range(0, 6).Select(i => Switch(target, "Close" + i)).ToArray();
        CTriggerButton reset = Switch(target, "Reset");
        wheel.OpenButton = open.Select(b => b.gameObject).ToArray();
        wheel.CloseButton = close.Select(b => b.gameObject).ToArray();
        wheel.ResetButton = reset.gameObject;
        foreach (CTriggerButton b in open.Concat(close).Concat(new[] { reset }))
            b.ButtonDownYPos = 0.2f;
        Host.Frame();
        // All open buttons plus one close button pressed together keep the door shut.
        foreach (CTriggerButton b in open.Concat(new[] { close[5] }))
            Enter(b, Col(hero));
        Host.Run(0.5f);
        Assert.False(Opened(wheel._MovingPlatform));
        // Reset releases every open and close button.
        Enter(reset, Col(hero));
        Host.Run(0.1f);
        Assert.All(open.Concat(close), b => Assert.False(b.ButtonMoved));
        Exit(reset, Col(hero));
        Host.Run(0.5f);
        // Only the four open buttons pressed, with no close button, open the door and move the
        // camera away.
        foreach (CTriggerButton b in open)
            Enter(b, Col(hero));
        Host.Run(0.5f);
        Assert.True(Opened(wheel._MovingPlatform));
        Assert.True(CameraAway());
    }

    [Fact]
    public void Job93_WordBoxesSpellTheAnswerAndTheBoxesFadeAway()
    {
        Character hero = Hero();
        PuzzleWord word = Add<PuzzleWord>("PuzzleWord");
        Sfx(word.gameObject);
        word.RotateObject = Make("Roulette");
        word.Platform = new[] { Door("WordDoor").gameObject };
        word.AnswerWord = new[] { "CA" };
        word.RewardPos = Make("Reward");
        word._Animator = Add<Animator>("WordAnimator");
        word.Coll = Enumerable.Range(0, 4).Select(i => Add<BoxCollider2D>("Slot" + i)).ToArray();
        word.WordBox = Enumerable.Range(0, 12).Select(i =>
        {
            GameObject box = Host.Prefab("ABCDEFGHIJKL"[i] + "Box", typeof(SpriteRenderer), typeof(BoxCollider2D));
            Sfx(box);
            box.AddComponent<WordBox>();
            return box;
        }).ToArray();
        CTriggerButton button = Switch(word.gameObject, "Spin");
        Host.Frame();
        // A roulette angle of 61 degrees makes the spin produce the C box.
        word.RotateObject.transform.eulerAngles = new Vector3(0, 0, 61);
        Press(button, hero);
        Host.Frame();
        WordBox first = word._WordBox.GetComponent<WordBox>();
        Assert.Equal("CBox(Clone)", first.name);
        GameObject slot = Make("Slot", typeof(BoxCollider2D));
        slot.tag = "PuzzleWord";
        slot.transform.position = new Vector3(1, 0, 0);
        // The C box reaching a PuzzleWord-tagged slot appends "C" and clears the current box. It
        // also disables the slot's collider; within 4 s the box settles at the slot's x = 1 and
        // loses its own collider.
        Enter(first, slot.GetComponent<Collider2D>());
        Assert.Equal("C", word.CheckWord);
        Assert.Null(word._WordBox);
        Assert.False(slot.GetComponent<BoxCollider2D>().enabled);
        Host.Run(4f);
        Assert.Equal(1f, first.transform.position.x, 2);
        Assert.False(first.GetComponent<BoxCollider2D>().enabled);

        // With RewardBox set and the roulette at 2 degrees, the next frame produces the A box with
        // no button press.
        word.RotateObject.transform.eulerAngles = new Vector3(0, 0, 2);
        word.RewardBox = true;
        Host.Frame();
        // An untagged slot is ignored; only the tagged one adds the letter.
        Enter(word._WordBox.GetComponent<WordBox>(), Make("Slot2", typeof(BoxCollider2D)).GetComponent<Collider2D>());
        GameObject slot2 = Make("Slot3", typeof(BoxCollider2D));
        slot2.tag = "PuzzleWord";
        Enter(word._WordBox.GetComponent<WordBox>(), slot2.GetComponent<Collider2D>());
        // "CA" matches the answer, so the word door opens within 1 s. 5.5 s later every box is
        // gone, the word is empty and every slot collider is enabled again.
        Assert.Equal("CA", word.CheckWord);
        Host.Run(1f);
        Assert.True(Opened(word.Platform[0].GetComponent<MovingPlatform>()));
        Host.Run(5.5f);
        Assert.Empty(Object.FindObjectsOfType<WordBox>());
        Assert.Equal("", word.CheckWord);
        Assert.All(word.Coll, c => Assert.True(c.enabled));
    }

    [Fact]
    public void Job94_SharpPushesItsSimOnEachPressAndDropsItAtTheEnd()
    {
        Character hero = Hero();
        Puzzlesharp sharp = Add<Puzzlesharp>("Sharp");
        sharp.SharpSim = Host.Prefab("Sim", typeof(SpriteRenderer), typeof(Rigidbody2D));
        sharp.SharpSim.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        sharp.MaxMove = 2;
        CTriggerButton button = Switch(sharp.gameObject, "Push");
        Host.Frame();
        // The first press creates the sim as a child of the sharp and pushes it to x ≈ 1.49.
        Press(button, hero);
        Host.Run(0.5f);
        GameObject sim = GameObject.Find("Sim(Clone)");
        Assert.Same(sharp.transform, sim.transform.parent);
        Assert.Equal(1.4f + 0.09f, sim.transform.position.x, 1);
        // The second press reaches MaxMove 2: the sim turns dynamic and falls below y = 0, and it
        // is destroyed within 0.6 s; a destroyed object compares equal to null.
        Press(button, hero);
        Host.Run(0.5f);
        Assert.Equal(RigidbodyType2D.Dynamic, sim.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(sim.transform.position.y < 0);
        Host.Run(0.6f);
        Assert.True(sim == null);
    }

    [Fact]
    public void Job95_PumpFillsTheWaterTheMixerMakesSoapAndBubblesDrainIt()
    {
        Character hero = Hero();
        PuzzleBubble bubbles = Add<PuzzleBubble>("Bubbles");
        bubbles.Bubble = Host.Prefab("Bubble", typeof(SpriteRenderer), typeof(Rigidbody2D));
        Sfx(bubbles.Bubble);
        bubbles.Bubble.AddComponent<Bubble>()._Sprite = Sprites(6);
        CameraOtherPosMoved cue = Cue("PumpCue");
        cue.gameObject.AddComponent<PolygonCollider2D>();
        bubbles._CameraOtherPosMoved = cue;
        WaterPump pump = Add<WaterPump>("Pump");
        Sfx(pump.gameObject);
        pump._PuzzleBubble = bubbles;
        pump._CameraOtherPosMoved = cue;
        pump.IcePlatformOn = false;
        pump.Water = Make("Water", typeof(WavySprite));
        pump.Water.transform.localScale = new Vector3(1, 0, 1);
        pump.Waters = Host.Prefab("Drop");
        pump.NaxWaterY = 1;
        GameObject mixerBody = Make("MixerBody");
        SoapMixer mixer = Child(mixerBody, "Mixer").AddComponent<SoapMixer>();
        Sfx(mixer.gameObject);
        mixer._PuzzleBubble = bubbles;
        mixer.SoapGrains = Host.Prefab("Grain", typeof(SpriteRenderer));
        mixer.SoapGrainsSprite = Sprites(4);
        mixer.RotateSpeed = new Vector3(0, 0, 90);
        CTriggerButton pumpSwitch = Switch(pump.gameObject, "PumpSwitch");
        CTriggerButton mixerSwitch = Switch(mixer.gameObject, "MixerSwitch");
        Host.Frame();
        // The pump raises the water's y scale from 0 to about 0.5 in 1 s and spawns drops. By 2.2
        // s it is full: WaterIn is set and the cue's collider is off.
        Enter(pumpSwitch, Col(hero));
        Host.Run(1f);
        Assert.Equal(0.5f, pump.Water.transform.localScale.y, 1);
        Assert.NotNull(GameObject.Find("Drop(Clone)"));
        Host.Run(1.2f);
        Assert.True(bubbles.WaterIn);
        Assert.False(cue.GetComponent<PolygonCollider2D>().enabled);

        // The mixer switch alone spawns no grains; a BOX-tagged soap hitting the mixer is
        // destroyed and becomes 40 grains.
        Enter(mixerSwitch, Col(hero));
        Host.Frame();
        Assert.Null(GameObject.Find("Grain(Clone)"));
        GameObject soap = Make("Soap", typeof(BoxCollider2D));
        soap.tag = "BOX";
        mixer.SendMessage("OnCollisionEnter2D", new Collision2D(soap.GetComponent<Collider2D>()));
        Host.Frame();
        Assert.True(soap == null);
        Assert.Equal(40, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Grain(Clone)"));
        // After 5 s the mixer body has not moved, but the mixer itself has turned.
        Host.Run(5f);
        Assert.Equal(Vector3.zero, mixerBody.transform.position);
        Assert.NotEqual(0f, mixer.transform.eulerAngles.z);
        // 8.5 s later bubbles are in and a Bubble exists; 15 s after that the water has drained
        // and the cue's collider is on again.
        Host.Run(8.5f);
        Assert.True(bubbles.BubbleIn);
        Assert.NotNull(Object.FindObjectOfType<Bubble>());
        Host.Run(15f);
        Assert.False(bubbles.WaterIn);
        Assert.True(cue.GetComponent<PolygonCollider2D>().enabled);
    }
}
