/*
 * xUnit tests of gameplay pieces: switches, platforms, water, portals, falling killers and the
 * player's helpers. Each test builds objects with the EngineTest and PlayerTest helpers and sets
 * their fields. It then usually runs one Host.Frame so the components set themselves up before
 * anything touches them. Next it sends trigger messages with Enter, Exit or SendMessage, advances
 * time with Host.Frame or Host.Run, and asserts on positions, angles, scales, sprites and flags.
 * Many tests also call Initialization to check what a stage reset restores, often before and after
 * a CheckPoint is touched.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Xunit;

/// <summary>
/// Jobs 21 to 46: the player's helpers and the environment.
/// </summary>
public class EnvironmentTests : PlayerTest
{
    /// <summary>
    /// Shortcut to the save data of the MultiplayManager singleton; the spring and ladder tests
    /// read their counters from it.
    /// </summary>
    static CSaveGame.SaveData Progress { get { return MultiplayManager.Instance.mProgress.data; } }

    [Fact]
    public void Job21_AngleJumpLaunchesAlongTheTiltAndAnimatesThePress()
    {
        Character hero = Hero();
        AngleJump board = Add<AngleJump>("Board", typeof(SpriteRenderer));
        board._Sprite = Sprites(3);
        board.HorizontalPower = 2;
        board.transform.rotation = Quaternion.Euler(0, 0, 30);
        // One frame lets the board set itself up; it must show its first sprite as the resting
        // picture before anything touches it.
        Host.Frame();
        Assert.Same(board._Sprite[0], board.GetComponent<SpriteRenderer>().sprite);
        Enter(board, Col(hero));
        // The expected numbers equal a speed of 12 along the board's tilted up direction (−sin30°,
        // cos30°), which gives (−6, ≈10.39), with the horizontal part doubled by HorizontalPower 2
        // to −12.
        Assert.Equal(-12f, Speed(hero).x, 2);
        Assert.Equal(12f * Mathf.Sqrt(3) / 2, Speed(hero).y, 2);
        Assert.True(hero.GetComponent<CharacterAngleJump>().JumpOn);
        Host.Frame();
        // The press animation steps through the sprites: the second one frame after the launch,
        // the third by 0.2 s, and back to the first after a further 1.5 s.
        Assert.Same(board._Sprite[1], board.GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.2f);
        Assert.Same(board._Sprite[2], board.GetComponent<SpriteRenderer>().sprite);
        // By 0.2 s the hero must have flown up and to the left of its starting point at the
        // origin.
        Assert.True(hero.transform.position.x < -2 && hero.transform.position.y > 2);
        Host.Run(1.5f);
        Assert.Same(board._Sprite[0], board.GetComponent<SpriteRenderer>().sprite);
        // Initialization must clear both of the hero's angle-jump flags, so a reset does not leave
        // the hero mid-launch.
        board.Initialization();
        Assert.False(hero.GetComponent<CharacterAngleJump>().TriggerOn);
        Assert.False(hero.GetComponent<CharacterAngleJump>().JumpOn);
    }

    [Fact]
    public void Job22_AutoMoveZonePushesThePlayerWhileInsideAndDrivesItsRotator()
    {
        Character hero = Hero();
        AutoRotate rotator = Add<AutoRotate>("Rotator");
        rotator.ScriptActived = true;
        rotator.RotationSpeed = new Vector3(0, 0, 90);
        AutoMoveZone zone = Add<AutoMoveZone>("Zone", typeof(BoxCollider2D));
        zone.DiretionMaxPower = 2;
        zone._AutoRotate = rotator;
        Host.Frame();
        // A single stay message is sent by hand; over the following second the hero must drift
        // right past x 0.3 and the linked rotator must turn past 80° at 90°/s.
        zone.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1f);
        Assert.True(hero.transform.position.x > 0.3f);
        Assert.True(rotator.transform.eulerAngles.z > 80);
        Exit(zone, Col(hero));
        Host.Frame();
        // After the exit and one settling frame, the hero must hold its x for 0.5 s, so the push
        // ends with the exit.
        float x = hero.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, hero.transform.position.x, 3);

        // With the zone's collider disabled, the rotator may still coast for up to 1.6 s but must
        // then hold its angle.
        zone.GetComponent<BoxCollider2D>().enabled = false;
        Host.Run(1.6f);
        float angle = rotator.transform.eulerAngles.z;
        Host.Run(0.2f);
        Assert.Equal(angle, rotator.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void Job23_AutoRotateTurnsAlwaysOrWhenSwitchedAndNamedPlatformsByTouch()
    {
        AutoRotate free = Add<AutoRotate>("Free");
        free.RotationSpeed = new Vector3(0, 0, 90);
        free.ChildPlatforms = new[] { Make("Step") };
        free.transform.eulerAngles = new Vector3(0, 0, 10);
        AutoRotate switched = Add<AutoRotate>("Switched");
        switched.ScriptActived = true;
        switched.RotationSpeed = new Vector3(0, 0, 90);
        switched.ChildPlatforms = new[] { Make("Arm") };
        // Free has no switch flag and turns from its 10° start at 90°/s to 100° in 1 s, while its
        // child platform turns the other way to 270° (−90°); Switched stays at 0° until turned on.
        Host.Run(1f);
        Assert.Equal(100f, free.transform.eulerAngles.z, 0);
        Assert.Equal(270f, free.ChildPlatforms[0].transform.eulerAngles.z, 0);
        Assert.Equal(0f, switched.transform.eulerAngles.z, 3);
        // ScriptOn(true) starts it and RotateChange(true) reverses it: after 1 s it reads 270°
        // (−90°) and its child platform has turned the opposite way to +90°.
        switched.ScriptOn(true);
        switched.RotateChange(true);
        Host.Run(1f);
        Assert.Equal(270f, switched.transform.eulerAngles.z, 0);
        Assert.Equal(90f, switched.ChildPlatforms[0].transform.eulerAngles.z, 0);
        // Initialization puts Free back to the 10° it had when it was first set up.
        free.Initialization();
        Assert.Equal(10f, free.transform.eulerAngles.z, 2);

        Character hero = Hero();
        // Only its name sets this object apart from Free; the test expects it to give itself a 20
        // by 20 trigger collider and to turn only while the hero stays on it.
        AutoRotate machine = Add<AutoRotate>("BlockMachin4");
        machine.RotationSpeed = new Vector3(0, 0, 90);
        Host.Frame();
        Assert.Equal(new Vector2(20, 20), machine.GetComponent<BoxCollider2D>().size);
        Assert.True(machine.GetComponent<BoxCollider2D>().isTrigger);
        Host.Run(0.5f);
        Assert.Equal(0f, machine.transform.eulerAngles.z, 3);
        machine.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1f);
        Assert.Equal(90f, machine.transform.eulerAngles.z, 0);
        Exit(machine, Col(hero));
        // After the hero leaves and Initialization runs, the angle stays at 90°: this kind is not
        // turned back and stops while untouched.
        machine.Initialization();
        Host.Run(0.5f);
        Assert.Equal(90f, machine.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Job24_JumperBoostsAndTheSpringCountsAChainOfJumps()
    {
        Character hero = Hero();
        Jumper plain = Add<Jumper>("Jumper");
        Jumper spring = Add<Jumper>("Spring", typeof(SpriteRenderer));
        spring.JumpSpring = true;
        spring.ChangeSprite = Sprites(9);
        Host.Frame();
        Enter(plain, Col(hero));
        // √(2·40·30) = √2400 ≈ 48.99, the upward speed the plain jumper must give on the frame of
        // contact.
        Assert.Equal(Mathf.Sqrt(2 * 40 * 30), Speed(hero).y, 2);

        hero.GetComponent<CorgiController>().SetForce(Vector2.zero);
        // The spring does not launch at once: a frame after contact the vertical speed is still 0.
        Enter(spring, Col(hero));
        Host.Frame();
        Assert.Equal(0f, Speed(hero).y);
        Host.Run(0.6f);
        // A second touch 0.6 s later counts one chained spring jump; 0.25 s after it the delayed
        // launch gives the same ≈ 48.99 upward speed.
        Enter(spring, Col(hero));
        Assert.Equal(1, Progress.OneSpringJumpCount);
        Host.Run(0.25f);
        Assert.Equal(Mathf.Sqrt(2 * 40 * 30), Speed(hero).y, 2);
        Host.Run(1.2f);
        Enter(spring, Col(hero));
        Assert.Equal(2, Progress.OneSpringJumpCount);
        // About 3.2 s without a spring touch resets the chain count to 0.
        Host.Run(3.2f);
        Assert.Equal(0, Progress.OneSpringJumpCount);
    }

    [Fact]
    public void Job25_GripHoldsThePlayerSwapsTheSoundAndLocksOutForASecond()
    {
        Character hero = Hero();
        CharacterGrip grip = hero.GetComponent<CharacterGrip>();
        AudioClip own = grip.AbilityInProgressSfx = Scenes.Clip("own");
        Grip point = Add<Grip>("Grip", typeof(BoxCollider2D));
        point.Sound = Scenes.Clip("rope");
        point.transform.position = new Vector3(2, 3, 0);
        Host.Frame();
        Enter(point, Col(hero));
        Assert.True(grip.Gripping);
        Assert.Equal("rope", grip.AbilityInProgressSfx.name);
        Host.Run(0.5f);
        // While gripping, the hero is held at the grip's position (2, 3) in the Gripping movement
        // state.
        Assert.Equal(new Vector3(2, 3, 0), hero.transform.position);
        Assert.Equal(CharacterStates.MovementStates.Gripping, hero.MovementState.CurrentState);

        Exit(point, Col(hero));
        // Leaving the grip restores the very same sound instance the hero had before the swap.
        Assert.Same(own, grip.AbilityInProgressSfx);
        point.Initialization();
        Assert.False(grip.Gripping);
        // Right after Initialization released the hero, a new touch is refused; 1.1 s later it is
        // taken again.
        Enter(point, Col(hero));
        Assert.False(grip.Gripping);
        Host.Run(1.1f);
        Enter(point, Col(hero));
        Assert.True(grip.Gripping);
    }

    [Fact]
    public void Job26_LadderPlacesItsPlatformSetsTheClimbFlagsAndCounts()
    {
        Character hero = Hero();
        Ladder ladder = Add<Ladder>("Ladder", typeof(BoxCollider2D));
        ladder.GetComponent<BoxCollider2D>().size = new Vector2(1, 6);
        ladder.transform.position = new Vector3(3, 0, 0);
        ladder.LadderPlatform = Child(ladder.gameObject, "LadderPlatform", typeof(BoxCollider2D));
        ladder.LadderPlatform.GetComponent<BoxCollider2D>().size = new Vector2(1, 0.5f);
        ladder.AutoPositionLadderPlatform = true;
        ladder.Sound = Scenes.Clip("ladder");
        Host.Frame();
        // 2.75 = 6/2 − 0.5/2: half the ladder's height less half the platform's, which puts the
        // platform's top level with the ladder's top when both colliders are centred.
        Assert.Equal(2.75f, ladder.LadderPlatform.transform.localPosition.y, 3);

        CharacterLadder climber = hero.GetComponent<CharacterLadder>();
        Enter(ladder, Col(hero));
        Assert.True(climber.LadderColliding);
        Assert.Same(ladder, climber.CurrentLadder);
        Assert.Equal("ladder", climber.AbilityInProgressSfx.name);
        // Each entry to a ladder adds one to LadderCount in the save data; the second entry below
        // makes it 2.
        Assert.Equal(1, Progress.LadderCount);
        // Holding up for 1 s makes the hero climb, snapped to the ladder's x of 3 and above y 1.5.
        Input.SetAxis("Vertical", 1);
        Host.Run(1f);
        Assert.True(climber.Climbing);
        Assert.Equal(3f, hero.transform.position.x, 3);
        Assert.True(hero.transform.position.y > 1.5f);
        Exit(ladder, Col(hero));
        Host.Frame();
        // One frame after the exit, the colliding and climbing flags, the current ladder and the
        // ability sound must all be cleared.
        Assert.False(climber.LadderColliding);
        Assert.Null(climber.CurrentLadder);
        Assert.False(climber.Climbing);
        Assert.Null(climber.AbilityInProgressSfx);
        Enter(ladder, Col(hero));
        Assert.Equal(2, Progress.LadderCount);
    }

    [Fact]
    public void Job27_SurfaceModifierAddsItsForcesToAControllerOnIt()
    {
        Character hero = Hero();
        SurfaceModifier surface = Add<SurfaceModifier>("Treadmill");
        surface.AddedForce = new Vector2(3, 0.6f);
        // The expected speed (3, 6) comes from AddedForce (3, 0.6): x equals the force and y is
        // ten times it; the second message, from a body with no CorgiController, must leave the
        // hero's speed alone.
        surface.SendMessage("OnTriggerStay2D", Col(hero));
        surface.SendMessage("OnTriggerStay2D", Body("Rock"));
        Assert.Equal(3f, Speed(hero).x, 3);
        Assert.Equal(6f, Speed(hero).y, 3);
    }

    [Fact]
    public void Job28_VolcanoWaterSetsTheWaterStatesAndPopsThePlayerOut()
    {
        Character hero = Hero();
        hero.GetComponent<CharacterInWater>().AbilityInProgressSfx = Scenes.Clip("splash");
        Volcano volcano = Add<Volcano>("Volcano");
        Host.Frame();
        Enter(volcano, Col(hero));
        Assert.True(hero.GetComponent<Health>().OnWater);
        Assert.True(hero.GetComponent<CharacterInWater>().InVolcano);
        Assert.Equal(CharacterStates.CharacterConditions.InWater, hero.ConditionState.CurrentState);
        // The splash plays through an object named TempAudio whose AudioSource holds the hero's
        // in-water clip.
        Assert.Equal("splash", GameObject.Find("TempAudio").GetComponent<AudioSource>().clip.name);
        // Leaving must clear OnWater, put the condition back to Normal, and throw the hero upward
        // in the Jumping state at the volcano's WaterExitForce.
        Exit(volcano, Col(hero));
        Assert.False(hero.GetComponent<Health>().OnWater);
        Assert.Equal(CharacterStates.CharacterConditions.Normal, hero.ConditionState.CurrentState);
        Assert.Equal(CharacterStates.MovementStates.Jumping, hero.MovementState.CurrentState);
        Assert.Equal(volcano.WaterExitForce, Speed(hero).y, 3);
    }

    [Fact]
    public void Job29_PuzzleBubbleBlowsBubblesThatCarryThePlayerAndPop()
    {
        Character hero = Hero();
        // The bubble template is a prefab with no gravity, its own scripted sound and six sprites,
        // so the copies spawned from it float.
        GameObject prefab = Host.Prefab("Bubble", typeof(SpriteRenderer), typeof(Rigidbody2D));
        prefab.GetComponent<Rigidbody2D>().gravityScale = 0;
        Sfx(prefab);
        prefab.AddComponent<Bubble>()._Sprite = Sprites(6);
        PuzzleBubble machine = Add<PuzzleBubble>("BubbleMachine");
        machine.Bubble = prefab;
        machine._CameraOtherPosMoved = Cue("BubbleCue", 1);
        Add<CGame>("Cgame");
        Host.Frame();
        // Both flags are set after the first frame; the next frame must blow one bubble at x ≈ 1.2
        // and send the camera to the cue.
        machine.WaterIn = machine.BubbleIn = true;
        Host.Frame();
        Bubble bubble = Object.FindObjectOfType<Bubble>();
        Assert.Equal(1.2f, bubble.transform.position.x, 1);
        Assert.True(GameObject.Find("Main Camera").GetComponent<CameraController>().CameraMoveOtherPos);
        Host.Run(0.5f);
        // In half a second the bubble drifts right and grows past 0.9 of its full scale.
        Assert.True(bubble.transform.position.x > 1.2f);
        Assert.True(bubble.transform.localScale.x > 0.9f);

        Enter(bubble, Col(hero));
        Host.Frame();
        // One frame after touching the bubble, the hero rides at the bubble's y less 0.1.
        Assert.Equal(bubble.transform.position.y - 0.1f, hero.transform.position.y, 3);
        // A BubbleDestroyZone pops the bubble within 0.2 s by deactivating it rather than
        // destroying it; about 3 s later the same bubble is back, and there is still only one.
        Enter(bubble, Body("Spikes", "BubbleDestroyZone"));
        Host.Run(0.2f);
        Assert.False(bubble.gameObject.activeSelf);
        Host.Run(3f);
        Assert.True(bubble.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<Bubble>());
    }

    [Fact]
    public void Job30_SpaceShipCarriesAnInvulnerablePlayerAlongItsPathThenLetsGo()
    {
        Character hero = Hero();
        MovingPlatform ship = Add<MovingPlatform>("Ship");
        ship.ScriptActivated = true;
        ship.MovementSpeed = 10;
        // Six path points zigzag through (0,0), (1,1), (2,0), (3,1), (4,0), (5,1) at speed 10.
        for (int i = 0; i < 6; i++)
            ship.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(i, i % 2, 0) });
        ship.gameObject.AddComponent<SpaceShip>();
        // After 0.5 s the ship is still at x 0 but has risen off y 0.
        Host.Run(0.5f);
        Assert.Equal(0f, ship.transform.position.x, 3);
        Assert.True(ship.transform.position.y > 0.05f);
        // Boarding makes the hero invulnerable, and 0.2 s later the hero is carried at the ship's
        // x.
        Enter(ship, Col(hero));
        Assert.True(hero.GetComponent<Health>().Invulnerable);
        Host.Run(0.2f);
        Assert.Equal(ship.transform.position.x, hero.transform.position.x, 3);
        // A second later the ship is past path index 3 and the hero is vulnerable again, so the
        // ship has let go.
        Host.Run(1f);
        Assert.True(ship._currentIndex > 3);
        Assert.False(hero.GetComponent<Health>().Invulnerable);
    }

    [Fact]
    public void Job31_PushableMovesItsTargetByHowFarItIsPushed()
    {
        Pushable box = Add<Pushable>("Box");
        box.PullPlatform = true;
        box.dir = Pushable.direction.up;
        box.target = Make("Gate");
        Pushable mirror = Add<Pushable>("Mirror");
        mirror.PullPlatform = true;
        mirror.MirrorMove = true;
        mirror.dir = Pushable.direction.right;
        mirror.target = Make("Wall");
        GameObject shelf = Make("Shelf");
        shelf.transform.position = new Vector3(0, 2, 0);
        Pushable lift = Child(shelf, "Lift").AddComponent<Pushable>();
        lift.PullPlatform = true;
        lift.DownPossible = true;
        lift.target = Make("Hatch");
        // A first 0.2 s run lets each pushable take its starting position before the boxes are
        // moved by hand.
        Host.Run(0.2f);
        box.transform.position = new Vector3(0.5f, 0, 0);
        mirror.transform.position = new Vector3(0.5f, 0, 0);
        Host.Frame();
        // Box goes to x 0.5 and then back to 0.3; its upward target ends at y 0.3, following the
        // last position rather than the farthest push.
        box.transform.position = new Vector3(0.3f, 0, 0);
        Host.Frame();
        Assert.Equal(0.3f, box.target.transform.position.y, 3);
        // Mirror, pushed to x 0.5, moves its rightward target the opposite way to x −0.5; Lift
        // sits in a shelf at y 2 and is never moved, so its target stays at the origin.
        Assert.Equal(-0.5f, mirror.target.transform.position.x, 3);
        Assert.Equal(Vector3.zero, lift.target.transform.position);
        // Initialization returns both the box and its target to the origin.
        box.Initialization();
        Assert.Equal(Vector3.zero, box.target.transform.position);
        Assert.Equal(Vector3.zero, box.transform.position);
    }

    [Fact]
    public void Job32_DarkLightFollowsThePlayerGrowingOrShrinking()
    {
        Character hero = Hero(3, 1);
        DarkLight light = Add<DarkLight>("Light");
        // Left alone for 5 s, the light grows to scale 4 and sits at the hero's (3, 1) raised by
        // 0.1.
        Host.Run(5f);
        Assert.Equal(4f, light.transform.localScale.x);
        Assert.Equal(new Vector3(3, 1.1f, 0), light.transform.position);
        // A soap contact shrinks the light from 4 to about 1.5 in 0.5 s and to 0 by 1 s, roughly 5
        // units a second.
        Enter(light, Body("Bubble", "soap"));
        Host.Run(0.5f);
        Assert.Equal(1.5f, light.transform.localScale.x, 1);
        Host.Run(0.5f);
        Assert.Equal(0f, light.transform.localScale.x);
        // A Glow contact grows it back from 0 to about 1 in 1 s.
        Enter(light, Body("Lamp", "Glow"));
        Host.Run(1f);
        Assert.Equal(1f, light.transform.localScale.x, 1);
    }

    [Fact]
    public void Job33_FloorSwitchSinksAndDrivesItsPlatformWhilePressed()
    {
        Character hero = Hero();
        MovingPlatform door = Door();
        CTriggerButton button = Switch(door.gameObject, "Switch");
        // On the first frame the switch makes its collider a trigger; the door keeps
        // ScriptActivated and stays at y 0 until the switch is pressed.
        Host.Frame();
        Assert.True(button.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(door.ScriptActivated);
        Host.Run(0.3f);
        Assert.Equal(0f, door.transform.position.y);

        // Pressed for 1 s, the switch sinks by its ButtonDownYPos of 0.2 and the door rises past
        // 0.5.
        Enter(button, Col(hero));
        Host.Run(1f);
        Assert.Equal(-0.2f, button.transform.position.y, 3);
        Assert.True(button.ButtonMoved);
        float y = door.transform.position.y;
        Assert.True(y > 0.5f);
        // After the hero leaves, the switch is back at y 0 within 0.5 s, while the door keeps its
        // height to one decimal.
        Exit(button, Col(hero));
        Host.Run(0.5f);
        Assert.Equal(0f, button.transform.position.y, 3);
        Assert.Equal(y, door.transform.position.y, 1);
        button.Initialization();
        Assert.False(button.ButtonMoved);
    }

    [Fact]
    public void Job33_BoxesPressUnlessElementalAndOnlyBoxRefusesThePlayer()
    {
        MovingPlatform door = Door();
        CTriggerButton boxOnly = Switch(door.gameObject, "BoxOnly");
        boxOnly.OnlyBox = true;
        MovingPlatform fireDoor = Door();
        CTriggerButton fire = Switch(fireDoor.gameObject, "Fire");
        fire.Elementals = CTriggerButton.Elemental.Fire;
        Character hero = Hero();
        Collider2D box = Body("Crate", "BOX");
        Host.Frame();
        // The BoxOnly switch ignores the hero and the Fire switch ignores the crate, so neither
        // door moves; the hero alone also fails to press Fire while not in the fire state.
        Enter(boxOnly, Col(hero));
        Enter(fire, box);
        Host.Run(0.5f);
        Assert.Equal(0f, door.transform.position.y);
        Assert.Equal(0f, fireDoor.transform.position.y);
        Enter(fire, Col(hero));
        Host.Run(0.5f);
        Assert.Equal(0f, fireDoor.transform.position.y);
        // In the fire state the hero presses Fire and the crate presses BoxOnly, and both doors
        // rise.
        hero.ElemantalState.ChangeState(CharacterStates.ElementalStates.Fire);
        Enter(fire, Col(hero));
        Enter(boxOnly, box);
        Host.Run(0.5f);
        Assert.True(fireDoor.transform.position.y > 0.5f);
        Assert.True(door.transform.position.y > 0.5f);
        // Once the crate leaves, the BoxOnly door must stop where it is.
        Exit(boxOnly, box);
        float y = door.transform.position.y;
        Host.Run(0.3f);
        Assert.Equal(y, door.transform.position.y, 3);
    }

    [Fact]
    public void Job33_OnlyOneSwitchStaysDownAndEachTargetKindGetsItsSignal()
    {
        Character hero = Hero();
        // One target carries a collider, an Animator, a Jumper and a switched AutoRotate, so each
        // kind of target is seen reacting to the same switch.
        GameObject target = Make("Target", typeof(BoxCollider2D), typeof(Animator));
        target.AddComponent<Jumper>();
        AutoRotate rotator = target.AddComponent<AutoRotate>();
        rotator.ScriptActived = true;
        rotator.RotationSpeed = new Vector3(0, 0, 90);
        CorgiControllerPhysicsVolume2D wind = Add<CorgiControllerPhysicsVolume2D>("Wind", typeof(BoxCollider2D));
        wind.ChildObject = new[] { Make("Gust") };
        wind.ChildObject[0].SetActive(false);
        CTriggerButton once = Switch(target, "Once");
        once.OnlyOne = true;
        once.StartSwitchOn = true;
        once.g_Particles = new[] { Make("Sparks") };
        once.g_Particles[0].SetActive(false);
        CTriggerButton windSwitch = Switch(wind.gameObject, "WindSwitch");
        // With StartSwitchOn set, the first frame must show the target's collider on and the
        // Sparks object active; the wind volume's collider starts off.
        Host.Frame();
        Assert.True(target.GetComponent<BoxCollider2D>().enabled);
        Assert.False(wind.GetComponent<BoxCollider2D>().enabled);
        Assert.True(once.g_Particles[0].activeSelf);

        // Pressing Once turns the target off: its collider is disabled and its rotator holds its
        // angle.
        Enter(once, Col(hero));
        Assert.False(target.GetComponent<BoxCollider2D>().enabled);
        float angle = rotator.transform.eulerAngles.z;
        Host.Run(0.5f);
        Assert.Equal(angle, rotator.transform.eulerAngles.z, 3);
        // OnlyOne keeps the Once switch sunk at −0.2 after the hero leaves.
        Exit(once, Col(hero));
        Host.Run(0.5f);
        Assert.Equal(-0.2f, once.transform.position.y, 3);
        // A switch whose target is a physics volume turns on its collider and activates its
        // ChildObject entries.
        Enter(windSwitch, Col(hero));
        Assert.True(wind.GetComponent<BoxCollider2D>().enabled);
        Assert.True(wind.ChildObject[0].activeSelf);
    }

    [Fact]
    public void Job34_CameraCueShowsItsTargetForAWhileOrUntilThePlayerLeaves()
    {
        Character hero = Hero();
        CameraOtherPosMoved cue = Cue("Cue", 1);
        cue.OneTime = true;
        CameraController camera = GameObject.Find("Main Camera").GetComponent<CameraController>();
        Host.Frame();
        // One frame after entry the camera sits at the cue target's x of 50; once the 1 s wait is
        // over (checked at 1.1 s) it is back at x 0.
        Enter(cue, Col(hero));
        Host.Frame();
        Assert.Equal(50f, camera.transform.position.x);
        Host.Run(1.1f);
        Assert.False(camera.CameraMoveOtherPos);
        Assert.Equal(0f, camera.transform.position.x);
        // With OneTime set, a second entry no longer moves the camera.
        Enter(cue, Col(hero));
        Host.Frame();
        Assert.False(camera.CameraMoveOtherPos);

        CameraOtherPosMoved held = Cue("Held", 0.5f);
        // ControllToActived keeps the camera away for as long as the hero stays, past the 0.5 s
        // wait.
        held.ControllToActived = true;
        held.OneTime = true;
        Host.Frame();
        Enter(held, Col(hero));
        Host.Run(1f);
        Assert.True(camera.CameraMoveOtherPos);
        // A crate inside does not keep the camera away once the hero leaves; when the hero enters
        // again the camera goes back out despite OneTime.
        Enter(held, Body("Crate", "BOX"));
        Exit(held, Col(hero));
        Host.Frame();
        Assert.False(camera.CameraMoveOtherPos);
        Enter(held, Col(hero));
        Host.Frame();
        Assert.True(camera.CameraMoveOtherPos);
    }

    [Fact]
    public void Job35_BrokenPlatformOpensAfterItsWaitAndResetsBeforeTheCheckpoint()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        BrokenPlatform bridge = Add<BrokenPlatform>("Bridge");
        Sfx(bridge.gameObject);
        bridge.Platform = new[] { Make("Left"), Make("Right") };
        bridge.WaitTime = 0.5f;
        bridge._CheckPoint = Add<CheckPoint>("CheckPoint");
        Host.Frame();
        // The bridge waits 0.5 s after contact: at 0.4 s the left flap is still at 0°, and by 1.6
        // s the flaps stand at 90° and 270°, turned in opposite directions.
        Enter(bridge, Col(hero));
        Host.Run(0.4f);
        Assert.Equal(0f, bridge.Platform[0].transform.eulerAngles.z, 3);
        Host.Run(1.2f);
        Assert.Equal(90f, bridge.Platform[0].transform.eulerAngles.z, 1);
        Assert.Equal(270f, bridge.Platform[1].transform.eulerAngles.z, 1);
        // Before the checkpoint is reached, Initialization closes the bridge again.
        bridge.Initialization();
        Assert.Equal(0f, bridge.Platform[1].transform.eulerAngles.z, 3);
        Enter(bridge, Col(hero));
        Host.Run(1.6f);
        // Once the checkpoint is touched, Initialization leaves the opened bridge as it is.
        Enter(bridge._CheckPoint, Col(hero));
        bridge.Initialization();
        Assert.Equal(90f, bridge.Platform[0].transform.eulerAngles.z, 1);
    }

    [Fact]
    public void Job36_RotationOnewayPlatformFlipsOverWhenThePlayerStandsOnIt()
    {
        Character hero = Hero();
        RotationOnwayPlatform flap = Add<RotationOnwayPlatform>("Flap", typeof(BoxCollider2D));
        flap.Target = Make("Under", typeof(SpriteRenderer));
        flap.Target.transform.localScale = new Vector3(1, 2, 1);
        flap.Target.transform.position = new Vector3(0, -1, 0);
        flap.BiganPos = Make("From").transform;
        flap.ArrivePos = Make("To").transform;
        flap.ArrivePos.position = new Vector3(0, 1, 0);
        GameObject feet = Make("Feet", typeof(BoxCollider2D));
        feet.transform.position = new Vector3(0, 0.3f, 0);
        feet.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Host.Frame();
        // The first frame collapses the Under target to a y scale of 0.
        Assert.Equal(0f, flap.Target.transform.localScale.y);
        // While the Feet box is on the default layer, a stay message leaves the flap's collider
        // on.
        flap.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1.2f);
        Assert.True(flap.GetComponent<BoxCollider2D>().enabled);
        // With Feet on layer 9, the flap disables its collider, folds to a y scale of 0 and
        // unfolds the target to its full y scale of 2; within a further 2.2 s everything is back
        // to its starting state.
        feet.layer = 9;
        flap.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1.6f);
        Assert.False(flap.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(2f, flap.Target.transform.localScale.y, 3);
        Assert.Equal(0f, flap.transform.localScale.y);
        Host.Run(2.2f);
        Assert.True(flap.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1f, flap.transform.localScale.y);
        Assert.Equal(0f, flap.transform.localPosition.y);
        Assert.Equal(0f, flap.Target.transform.localScale.y);
    }

    [Fact]
    public void Job37_RotationPlatformTurnsAndSinksForItsTimeAndHidesPastTheCheckpoint()
    {
        Character hero = Hero();
        RotationPlatform platform = Add<RotationPlatform>("Spinner");
        platform.DownSpeed = 1;
        platform.MaxActive = 1;
        platform.HidePlatform = true;
        platform._CheckPoint = Add<CheckPoint>("CheckPoint");
        Child(platform.gameObject, "Platform");
        Host.Frame();
        // Two entries within MaxActive's 1 s set Ontriggered; a further second clears it, with the
        // platform sunk 1 unit at DownSpeed 1 and turned to 10°.
        Enter(platform, Col(hero));
        Host.Run(0.5f);
        Enter(platform, Col(hero));
        Assert.True(platform.Ontriggered);
        Host.Run(1f);
        Assert.False(platform.Ontriggered);
        Assert.Equal(-1f, platform.transform.position.y, 1);
        Assert.Equal(10f, platform.transform.eulerAngles.z, 0);
        Assert.True(platform.transform.Find("Platform").gameObject.activeSelf);
        // With HidePlatform set, the child named Platform is hidden on the frame after the
        // checkpoint is touched.
        Enter(platform._CheckPoint, Col(hero));
        Host.Frame();
        Assert.False(platform.transform.Find("Platform").gameObject.activeSelf);
        platform.Initialization();
        Assert.Equal(Vector3.zero, platform.transform.position);
        // Bodies tagged MovingPlatform never set Ontriggered, even when they enter twice.
        Enter(platform, Body("Lift", "MovingPlatform"));
        Enter(platform, Body("Lift", "MovingPlatform"));
        Assert.False(platform.Ontriggered);
    }

    [Fact]
    public void Job38_SeesawPlatformTiltsUnderThePlayerAndLevelsWhenLeft()
    {
        Character hero = Hero(2, 0);
        AutoRotate rotator = Add<AutoRotate>("Seesaw");
        SeasowPlatform seesaw = rotator.gameObject.AddComponent<SeasowPlatform>();
        Host.Frame();
        // The hero stands at x 2, right of centre; after 1.2 s the seesaw has tilted clockwise to
        // between 335° and 340° (−20° to −25°), while the AutoRotate's RotationSpeed stays zero.
        seesaw.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1.2f);
        Assert.InRange(rotator.transform.eulerAngles.z, 335, 340);
        Assert.Equal(Vector3.zero, rotator.RotationSpeed);
        Exit(seesaw, Col(hero));
        Host.Run(6f);
        // eulerAngles reports values in [0, 360), so level can read as just under 360 or just over
        // 0.
        Assert.True(rotator.transform.eulerAngles.z > 359 || rotator.transform.eulerAngles.z < 1);
        Assert.Equal(Vector3.zero, rotator.RotationSpeed);
    }

    [Fact]
    public void Job39_WaterPlatformFloatsOnceInWater()
    {
        WaterPlatform raft = Add<WaterPlatform>("Raft", typeof(Rigidbody2D));
        raft.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        raft.transform.position = new Vector3(1, 2, 0);
        // A Static body stays at y 2 until it touches Water, which makes it Dynamic.
        Host.Run(0.5f);
        Assert.Equal(2f, raft.transform.position.y);
        Enter(raft, Body("Lake", "Water"));
        Assert.Equal(RigidbodyType2D.Dynamic, raft.GetComponent<Rigidbody2D>().bodyType);
        // Gravity is turned off so only the bobbing moves the raft: the expected y after 1.5 s is
        // 2 + sin(1.5)·0.05 ≈ 2.0499, with x unchanged.
        raft.GetComponent<Rigidbody2D>().gravityScale = 0;
        Host.Run(1.5f);
        Assert.Equal(2f + Mathf.Sin(1.5f) * 0.05f, raft.transform.position.y, 2);
        Assert.Equal(1f, raft.transform.position.x);
    }

    [Fact]
    public void Job40_WavePlatformWavesItsPathPointUntilPaused()
    {
        Ferr2DT_PathTerrain terrain = Add<Ferr2DT_PathTerrain>("Wave");
        terrain.PathData.Add(new Vector2(0, 0));
        terrain.PathData.Add(new Vector2(1, 0));
        WavePlatform wave = terrain.gameObject.AddComponent<WavePlatform>();
        // MovingPointInt 1 picks the second path point; only its y waves, while its x and the
        // first point stay put.
        wave.MovingPointInt = 1;
        Host.Run(0.5f);
        float y = terrain.PathData.Get(1).y;
        Assert.True(y > 0.02f);
        Assert.Equal(1f, terrain.PathData.Get(1).x);
        Assert.Equal(Vector2.zero, terrain.PathData.Get(0));
        // ScriptOn(false) freezes the wave where it is.
        wave.ScriptOn(false);
        Host.Run(0.5f);
        Assert.Equal(y, terrain.PathData.Get(1).y);
        Ferr2DT_PathTerrain slow = Add<Ferr2DT_PathTerrain>("SlowWave");
        slow.PathData.Add(new Vector2(1, 0));
        slow.gameObject.AddComponent<WavePlatform>();
        // A second wave stepped at 1/30 s must reach a height within 0.1 of the first wave's after
        // the same 0.5 s.
        Host.Run(0.5f, 1f / 30f);
        Assert.InRange(slow.PathData.Get(0).y, y - 0.1f, y + 0.1f);
    }

    [Fact]
    public void Job41_WaterPlanetShrinksAfterItsDelayWaitsAndGrowsBack()
    {
        Character hero = Hero();
        WaterPlanetScailChange planet = Add<WaterPlanetScailChange>("Planet");
        planet.MaxSizeDelay = 1;
        planet.MinSizeDelay = 1;
        planet.MinScail = 0.5f;
        planet.Wave = false;
        // Nothing shrinks before the hero enters.
        Host.Run(2f);
        Assert.Equal(1f, planet.transform.localScale.x);
        Enter(planet, Col(hero));
        // After entry the planet is down to MinScail 0.5 by 3.6 s, and within a further 2.1 s it
        // is back to full size.
        Host.Run(3.6f);
        Assert.Equal(0.5f, planet.transform.localScale.x);
        Host.Run(2.1f);
        Assert.Equal(1f, planet.transform.localScale.x);
    }

    [Fact]
    public void Job42_PuzzleWaterUpRaisesTheWaterAndResetsItBeforeTheCheckpoint()
    {
        Character hero = Hero();
        ScailUpDown water = Add<ScailUpDown>("Water");
        water.Direction = ScailUpDown.Dir.y;
        water.MaxScail = 3;
        water.Speed = 2;
        water.transform.localScale = new Vector3(1, 0, 1);
        PuzzleWaterUp puzzle = Add<PuzzleWaterUp>("WaterUp");
        puzzle._ScailUpDown = water;
        puzzle._MovingPlatform = Door();
        puzzle._CheckPoint = Add<CheckPoint>("CheckPoint");
        Host.Frame();
        // Entry raises the water's y scale from 0 at Speed 2 to about 2 in 1 s and opens the door.
        puzzle.Initialization();
        Enter(puzzle, Col(hero));
        Host.Run(1f);
        Assert.Equal(2f, water.transform.localScale.y, 1);
        Assert.True(puzzle._MovingPlatform.transform.position.y > 0.5f);
        // By 2 s the y scale has passed MaxScail 3, and from then on it holds.
        Host.Run(1f);
        Assert.True(water.transform.localScale.y > 3);
        float top = water.transform.localScale.y;
        Host.Run(0.5f);
        Assert.Equal(top, water.transform.localScale.y);
        // Before the checkpoint, Initialization drops the water back to 0.
        puzzle.Initialization();
        Assert.Equal(0f, water.transform.localScale.y);
        Enter(puzzle, Col(hero));
        Host.Run(2f);
        // With the checkpoint reached, killing the hero and waiting 1.1 s leaves the water risen
        // past 3.
        Enter(puzzle._CheckPoint, Col(hero));
        LevelManager.Instance.KillPlayer(hero);
        Host.Run(1.1f);
        Assert.True(water.transform.localScale.y > 3);

        // From the default scale of 1 at Speed 1, ScailUpStart brings the x scale to exactly 0
        // within 1.5 s, so it stops at 0 and never goes below it.
        ScailUpDown shrink = Add<ScailUpDown>("Shrink");
        shrink.Speed = 1;
        shrink.ScailUpStart();
        Host.Run(1.5f);
        Assert.Equal(0f, shrink.transform.localScale.x);
    }

    [Fact]
    public void Job43_SpriteChangeCountsDownRandomSpritePicksAndTimedAutoDestroyRemoves()
    {
        SpriteChange change = Add<SpriteChange>("Smoke", typeof(SpriteRenderer));
        change._Sprite = Sprites(3);
        change.ChangeSpeed = 2;
        RandomSprite random = Add<RandomSprite>("Flower");
        random.SpriteCollection = Sprites(4);
        TimedAutoDestroy timed = Add<TimedAutoDestroy>("Spark");
        timed.TimeBeforeDestruction = 1;
        // SpriteChange starts from its last sprite and, at ChangeSpeed 2, steps down one sprite
        // about every 0.5 s (checked at 0.55 and 1.05 s). RandomSprite supplies its own
        // SpriteRenderer and shows one of its four sprites.
        Host.Frame();
        Assert.Same(change._Sprite[2], change.GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(random.GetComponent<SpriteRenderer>());
        Assert.Contains(random.GetComponent<SpriteRenderer>().sprite, random.SpriteCollection);
        Host.Run(0.55f);
        Assert.Same(change._Sprite[1], change.GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.5f);
        Assert.Same(change._Sprite[0], change.GetComponent<SpriteRenderer>().sprite);
        // The 1 s TimedAutoDestroy is gone by 1.05 s, and the smoke removes itself within 0.5 s of
        // reaching its first sprite.
        Assert.Null(GameObject.Find("Spark"));
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("Smoke"));
    }

    [Fact]
    public void Job44_SunPortalAppearsSendsThePlayerToAGoalAndFades()
    {
        Character hero = Hero();
        GameObject portal = Host.Prefab("Portal", typeof(BoxCollider2D));
        portal.AddComponent<Teleporter>();
        Child(portal, "portal", typeof(ParticleSystem));
        Child(portal, "portal (2)", typeof(ParticleSystem));
        SunPotalRespwan sun = Add<SunPotalRespwan>("Sun");
        sun.Potal = portal;
        sun.Delay = 0.5f;
        sun.MinAngle = 10;
        sun.MaxAngle = 20;
        sun.Goal = new[] { Add<Teleporter>("Goal") };
        sun.Goal[0].transform.position = new Vector3(30, 5, 0);
        // The portal appears only after the 0.5 s Delay: at 0.4 s the Teleporter found has no
        // destination; by 0.6 s the clone points to the goal and the sun has turned into the 10°
        // to 20° range.
        Host.Run(0.4f);
        Assert.Null(Object.FindObjectOfType<Teleporter>().Destination);
        Host.Run(0.2f);
        Teleporter made = GameObject.Find("Portal(Clone)").GetComponent<Teleporter>();
        Assert.Same(sun.Goal[0], made.Destination);
        Assert.InRange(sun.transform.eulerAngles.z, 10, 20);
        Host.Run(0.7f);
        // After 0.7 s more, each particle start size lies in its own range, the second range being
        // 0.6 times the first (0.36 to 0.48 against 0.6 to 0.8).
        Assert.InRange(made.transform.Find("portal").GetComponent<ParticleSystem>().main.startSize, 0.6f, 0.8f);
        Assert.InRange(made.transform.Find("portal (2)").GetComponent<ParticleSystem>().main.startSize, 0.36f, 0.48f);
        // Entering the new portal sends the hero to the goal at (30, 5); entering the goal then
        // leaves the hero there.
        Enter(made, Col(hero));
        Assert.Equal(new Vector3(30, 5, 0), hero.transform.position);
        Enter(sun.Goal[0], Col(hero));
        Assert.Equal(new Vector3(30, 5, 0), hero.transform.position);
        Host.Run(0.75f);
        // made == null uses the engine's overloaded equality, which reports a destroyed object as
        // null, whereas Assert.Null would test the plain reference. A Portal(Clone) is still
        // found, so another copy has appeared.
        Assert.True(made == null);
        Assert.NotNull(GameObject.Find("Portal(Clone)"));
    }

    [Fact]
    public void Job45_TrafficLightDropsItsKillerAboveThePlayerWhoDiesOnTouch()
    {
        Character hero = Hero(4, 0);
        GameObject killer = Host.Prefab("Killer", typeof(BoxCollider2D), typeof(Rigidbody2D));
        killer.AddComponent<KillPlayerOnTouch>();
        TrafficLight light = Add<TrafficLight>("Light", typeof(BoxCollider2D));
        light.AttackObject = killer;
        light.OnlyOne = true;
        Host.Frame();
        // The killer drops at (4, 2, 0), two units above the hero at x 4; OnlyOne stops a second
        // entry from dropping another.
        Enter(light, Col(hero));
        KillPlayerOnTouch dropped = Object.FindObjectOfType<KillPlayerOnTouch>();
        Assert.Equal(new Vector3(4, 2, 0), dropped.transform.position);
        Enter(light, Col(hero));
        Assert.Single(Object.FindObjectsOfType<KillPlayerOnTouch>());
        // While Invulnerable the touch leaves the hero Normal; without it the same touch kills.
        hero.GetComponent<Health>().Invulnerable = true;
        Enter(dropped, Col(hero));
        Assert.Equal(CharacterStates.CharacterConditions.Normal, hero.ConditionState.CurrentState);
        hero.GetComponent<Health>().Invulnerable = false;
        Enter(dropped, Col(hero));
        Assert.Equal(CharacterStates.CharacterConditions.Dead, hero.ConditionState.CurrentState);
        // Initialization hides the dropped killer.
        light.Initialization();
        Assert.False(dropped.gameObject.activeSelf);
    }

    [Fact]
    public void Job45_RoofTrafficLightDropsFromItsPoolAndHidesAgain()
    {
        GameObject killer = Host.Prefab("Icicle", typeof(BoxCollider2D), typeof(Rigidbody2D));
        killer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        killer.AddComponent<KillPlayerOnTouch>();
        TrafficLight roof = Add<TrafficLight>("Roof");
        roof.AttackObject = killer;
        roof.Roof = true;
        roof.RoofTime = 1;
        roof.RoofKillerHideTime = 0.5f;
        roof.transform.position = new Vector3(0, 5, 0);
        // After RoofTime's 1 s the icicle appears from the roof at y 5 with HideObject set, falls
        // below 5, and is hidden within RoofKillerHideTime's 0.5 s; FindObjectsOfType then finds
        // none, since it skips inactive objects.
        Host.Run(1.05f);
        KillPlayerOnTouch icicle = Object.FindObjectOfType<KillPlayerOnTouch>();
        Assert.True(icicle.HideObject);
        Host.Run(0.3f);
        Assert.True(icicle.transform.position.y < 5);
        Host.Run(0.3f);
        Assert.False(icicle.gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<KillPlayerOnTouch>());
    }

    [Fact]
    public void Job46_CoinCreatMakesACoinWhenItsSwitchIsPressed()
    {
        Character hero = Hero();
        CoinCreat maker = Add<CoinCreat>("CoinMaker");
        maker.Coin = Host.Prefab("Coin");
        maker.CoinPos = Make("CoinPos").transform;
        maker.CoinPos.position = new Vector3(3, 4, 0);
        // The switch's target is the maker itself; pressing it once must place a Coin clone at
        // CoinPos (3, 4).
        CTriggerButton button = Switch(maker.gameObject, "Switch");
        Host.Frame();
        Enter(button, Col(hero));
        Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("Coin(Clone)").transform.position);
    }
}
