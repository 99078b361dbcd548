/*
 * Tests the hazard and puzzle components of jobs 47 to 64. Each test builds its component on fresh
 * objects, wires the fields by hand, and raises trigger and collision events through Enter, Exit
 * or SendMessage instead of physics. Time then moves forward through Host.Run and Host.Frame. Run
 * arguments add up within a test, so each assertion is tied to the total run so far. Reordering or
 * resizing one Run shifts every later check. The static helpers Path, Fish, FrontAttack and
 * MineNamed build fixtures that several tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Xunit;

/// <summary>
/// Jobs 47 to 64: the hazards.
/// </summary>
public class HazardTests : PlayerTest
{
    /// <summary>
    /// Adds a MovingPlatform with one path element per point, in the order given. Job50 gives the
    /// trains points x 0..7, a seven-unit path. Job60 gives the door a rise from the origin to y 2.
    /// </summary>
    static MovingPlatform Path(GameObject go, float speed, params Vector3[] points)
    {
        MovingPlatform platform = go.AddComponent<MovingPlatform>();
        platform.MovementSpeed = speed;
        foreach (Vector3 point in points)
            platform.PathElements.Add(new PathMovementElement { PathElementPosition = point });
        return platform;
    }

    /// <summary>
    /// With a flame duration of 1 and RoofTime 0.5, the Killer child is inactive at run 0.3, active
    /// at 0.8, inactive again at 1.8 and active at 2.3. Each Run probes one edge of the
    /// burn-and-rest cycle, so changing either timing moves every later check.
    /// </summary>
    [Fact]
    public void Job47_KillerFireBurnsWhileItsFlameRunsAndRestsBetween()
    {
        Add<CGame>("Cgame");
        KillerFire fire = Add<KillerFire>("Fire", typeof(ParticleSystem));
        ParticleSystem.MainModule main = fire.GetComponent<ParticleSystem>().main;
        main.duration = 1;
        Sfx(fire.gameObject);
        fire.Roof = true;
        fire.RoofTime = 0.5f;
        GameObject killer = Child(fire.gameObject, "Killer", typeof(BoxCollider2D));
        Host.Run(0.3f);
        Assert.False(killer.activeSelf);
        Host.Run(0.5f);
        Assert.True(killer.activeSelf);
        // While burning, the killer's collider height and its y position must both be above 0.05,
        // so an active but zero-sized flame would fail here.
        Assert.True(killer.GetComponent<BoxCollider2D>().size.y > 0.05f);
        Assert.True(killer.transform.position.y > 0.05f);
        // The tests take the presence of a TempAudio object as the sign that a sound was played.
        Assert.NotNull(GameObject.Find("TempAudio"));
        Host.Run(1f);
        Assert.False(killer.activeSelf);
        Host.Run(0.5f);
        Assert.True(killer.activeSelf);
        Assert.True(killer.transform.position.y < 0.2f);
    }

    /// <summary>
    /// After the first trigger stay and a run of 1, the bomb shows the sixth action sprite but has
    /// not moved. By a total of 2.5 it has moved about one unit in x and its green channel has
    /// dropped below 1.
    /// </summary>
    [Fact]
    public void Job48_FollowBombWakesChasesAndBlowsUpOnThePlayer()
    {
        Add<CGame>("Cgame");
        Character hero = Hero(3, 0);
        KillerFollowBomb bomb = Add<KillerFollowBomb>("Bomb", typeof(SpriteRenderer), typeof(CircleCollider2D));
        Sfx(bomb.gameObject);
        bomb.ActionSprites = Sprites(6);
        bomb.BombSprites = Sprites(5);
        bomb.DestroyDelay = 5;
        bomb.EyeParent = Make("EyeParent");
        bomb.EyeBack = Make("EyeBack");
        SpriteRenderer sprite = bomb.GetComponent<SpriteRenderer>();
        Host.Frame();
        bomb.SendMessage("OnTriggerStay2D", Col(hero));
        Host.Run(1f);
        Assert.Same(bomb.ActionSprites[5], sprite.sprite);
        Assert.Equal(0f, bomb.transform.position.x);
        Host.Run(1.5f);
        Assert.InRange(bomb.transform.position.x, 0.8f, 1.2f);
        Assert.True(sprite.color.g < 1);
        // A second trigger stay while the bomb is chasing kills the player straight away, before
        // any further frame.
        bomb.SendMessage("OnTriggerStay2D", Col(hero));
        Assert.Equal(CharacterStates.CharacterConditions.Dead, hero.ConditionState.CurrentState);
        Host.Frame();
        Assert.False(bomb.EyeParent.activeSelf);
        Host.Run(0.4f);
        Assert.False(bomb.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0f, sprite.color.a);
        // Initialization must undo the blast: it re-enables the collider, moves the bomb back to
        // the origin and restores the first action sprite.
        bomb.Initialization();
        Assert.True(bomb.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(Vector3.zero, bomb.transform.position);
        Assert.Same(bomb.ActionSprites[0], sprite.sprite);
    }

    /// <summary>
    /// The spine starts at y 5. After entry and a run of 1.1 it is at y 4 to one decimal. Touching
    /// Rock does not stop it, since it is below 3.8 after another 0.3. Touching Platform plays a
    /// sound and freezes its height.
    /// </summary>
    [Fact]
    public void Job49_GravitySpineFallsTowardItsPointUntilItHitsThePlatform()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        KillerSpineGravity trap = Add<KillerSpineGravity>("Trap");
        trap._CheckPoint = Add<CheckPoint>("CheckPoint");
        trap.Spine = Child(trap.gameObject, "Spine");
        trap.Spine.transform.position = new Vector3(0, 5, 0);
        Sfx(trap.Spine);
        KillerStop stop = trap.Spine.AddComponent<KillerStop>();
        trap.Pos = Make("Bottom").transform;
        Host.Frame();
        Enter(trap, Col(hero));
        Host.Run(1.1f);
        Assert.Equal(4f, trap.Spine.transform.position.y, 1);
        Enter(stop, Body("Rock"));
        Host.Run(0.3f);
        Assert.True(trap.Spine.transform.position.y < 3.8f);
        Enter(stop, Body("Platform"));
        Assert.NotNull(GameObject.Find("TempAudio"));
        Host.Frame();
        float y = trap.Spine.transform.position.y;
        Host.Run(0.5f);
        Assert.Equal(y, trap.Spine.transform.position.y);
        // Before the checkpoint is reached, Initialization returns the spine to y 5. After the
        // checkpoint is entered, a further fall is kept, so y stays below 5.
        trap.Initialization();
        Assert.Equal(5f, trap.Spine.transform.position.y);
        Enter(trap._CheckPoint, Col(hero));
        Enter(trap, Col(hero));
        Host.Run(0.6f);
        trap.Initialization();
        Assert.True(trap.Spine.transform.position.y < 5f);
    }

    /// <summary>
    /// No train spawns before the player enters, even after 2.5. The first clone appears by 2.05
    /// after entry with its Car sprite almost transparent. It has turned in y by 2.35 and is
    /// destroyed by 2.75. The second train appears by 4.25, and leaving stops both.
    /// </summary>
    [Fact]
    public void Job50_KillerTrainSendsItsTrainsThatTurnAndVanishAlongTheirPath()
    {
        Character hero = Hero();
        GameObject[] trains = new GameObject[2];
        for (int t = 0; t < 2; t++)
        {
            trains[t] = Host.Prefab("Train" + t, typeof(SpriteRenderer));
            Child(trains[t], "Car", typeof(SpriteRenderer));
            Path(trains[t], 10, Enumerable.Range(0, 8).Select(i => new Vector3(i, 0, 0)).ToArray());
        }
        KillerTrain line = Add<KillerTrain>("Line");
        line.Train = trains;
        line.TrantCount = 2;
        Host.Run(2.5f);
        Assert.Null(GameObject.Find("Train0(Clone)"));
        Enter(line, Col(hero));
        Host.Run(2.05f);
        GameObject first = GameObject.Find("Train0(Clone)");
        Assert.NotNull(first);
        Assert.True(first.transform.Find("Car").GetComponent<SpriteRenderer>().color.a < 0.1f);
        Host.Run(0.3f);
        Assert.True(first.transform.eulerAngles.y > 1);
        Host.Run(0.4f);
        // This uses == null instead of Assert.Null because Unity's overloaded equality reports a
        // destroyed object as null while the C# reference is still set.
        Assert.True(first == null);
        Host.Run(1.5f);
        Assert.NotNull(GameObject.Find("Train1(Clone)"));
        Exit(line, Col(hero));
        Host.Run(3f);
        Assert.Null(GameObject.Find("Train1(Clone)"));
        Assert.Null(GameObject.Find("Train0(Clone)"));

        // By the kit test's speeds, a speed-1 train needs about seven units of run for its
        // seven-unit path. With Roof set and RoofTime 0.5, the clone found at 2.05 must
        // nonetheless be gone within a further 7.
        GameObject slow = Host.Prefab("Slow");
        Path(slow, 1, Enumerable.Range(0, 8).Select(i => new Vector3(i, 0, 0)).ToArray());
        KillerTrain roof = Add<KillerTrain>("Roof");
        roof.Train = new[] { slow };
        roof.TrantCount = 1;
        roof.Roof = true;
        roof.RoofTime = 0.5f;
        Enter(roof, Col(hero));
        Host.Run(2.05f);
        GameObject early = GameObject.Find("Slow(Clone)");
        Host.Run(7f);
        Assert.True(early == null);
    }

    /// <summary>
    /// Builds a fish with chase radius 6 and speed 2, plus the eye, eye-position, tail, fin and
    /// chin children it drives. The eye is offset 0.1 to the right inside its parent.
    /// </summary>
    static Killer_Fish Fish()
    {
        Killer_Fish fish = Add<Killer_Fish>("Fish", typeof(CircleCollider2D));
        fish.FollowLength = 6;
        fish.FollowSpeed = 2;
        fish.EyeParent = Child(fish.gameObject, "EyeParent");
        fish.Eye = Child(fish.EyeParent, "Eye");
        fish.Eye.transform.localPosition = new Vector3(0.1f, 0, 0);
        fish.EyePosParent = Child(fish.gameObject, "EyePosParent");
        fish.EyePos = Child(fish.EyePosParent, "EyePos").transform;
        fish.Tail = Child(fish.gameObject, "Tail");
        fish.Fin = Child(fish.gameObject, "Fin");
        fish.Chin = Child(fish.gameObject, "Chin");
        return fish;
    }

    /// <summary>
    /// The fish stays at the origin until the player enters. At speed 2 it reaches x 2 after a run
    /// of 1. After the player leaves it swims back to x 1 in the next run of 1.
    /// </summary>
    [Fact]
    public void Job51_FishChasesThePlayerInItsWaterAndSwimsBackWhenLeft()
    {
        Character hero = Hero(4, 0);
        Killer_Fish fish = Fish();
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, fish.transform.position);
        Enter(fish, Col(hero));
        // Entering widens the trigger radius to FollowLength 6. Leaving shrinks it to 2.
        Assert.Equal(6f, fish.GetComponent<CircleCollider2D>().radius);
        Host.Run(1f);
        Assert.Equal(2f, fish.transform.position.x, 1);
        Assert.Equal(-0.5f, fish.transform.localScale.x);
        Exit(fish, Col(hero));
        Assert.Equal(2f, fish.GetComponent<CircleCollider2D>().radius);
        Host.Run(1f);
        Assert.Equal(1f, fish.transform.position.x, 1);
        Enter(fish, Col(hero));
        // A Bubble body with soap entering while the player is still inside sends the fish home,
        // so it is at the origin after 3.
        Enter(fish, Body("Bubble", "soap"));
        Host.Run(3f);
        Assert.Equal(Vector3.zero, fish.transform.position);
    }

    /// <summary>
    /// Builds an attack whose Blade child carries the sprite and box collider the tests watch. The
    /// attack's own object stays free for the trigger zones it adds.
    /// </summary>
    static Killer_FrontAttack FrontAttack(string name)
    {
        Killer_FrontAttack attack = Add<Killer_FrontAttack>(name);
        Sfx(attack.gameObject);
        attack.AttackOBJ = Child(attack.gameObject, "Blade", typeof(SpriteRenderer), typeof(BoxCollider2D));
        return attack;
    }

    /// <summary>
    /// Compares a front attack (delay 0.5, all directions) with a roof attack (delay 0.5, wait 1)
    /// started at the same moment. Both are checked at runs of 0.4, 0.6, 1.1, 3.1 and 3.7 after
    /// entry.
    /// </summary>
    [Fact]
    public void Job52_FrontAttackStrikesAfterItsDelayOrKeepsStrikingFromTheRoof()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        Killer_FrontAttack attack = FrontAttack("Attack");
        attack.Direction = Killer_FrontAttack.Dir.all;
        attack.AttackDelay = 0.5f;
        Killer_FrontAttack roof = FrontAttack("Roof");
        roof.Direction = Killer_FrontAttack.Dir.none;
        roof.RoofAttack = true;
        roof.WaitTime = 1;
        roof.AttackDelay = 0.5f;
        Host.Frame();
        // With Dir.all, the attack adds two trigger boxes at x offsets -1 and 1 on its own object,
        // in that order. The blade's collider starts disabled.
        BoxCollider2D[] zones = attack.GetComponents<BoxCollider2D>();
        Assert.Equal(new[] { -1f, 1f }, zones.Select(z => z.offset.x));
        Assert.All(zones, z => Assert.True(z.isTrigger));
        Assert.False(attack.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Enter(roof, Col(hero));
        Enter(attack, Col(hero));
        // With AttackDelay 0.5, the blade collider is still off at 0.4 and on at 0.6. The roof
        // blade is off at 0.6 but on at 1.1, when the front blade is already off again.
        Host.Run(0.4f);
        Assert.False(attack.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Host.Run(0.2f);
        Assert.True(attack.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Assert.False(roof.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Host.Run(0.5f);
        Assert.False(attack.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Assert.True(roof.AttackOBJ.GetComponent<BoxCollider2D>().enabled);
        Host.Run(2f);
        // At 3.1 and again at 3.7, the front blade's x scale is 0.3 to three decimals. The roof
        // blade must then be either enabled or scaled above 0.4, so it keeps striking.
        Assert.Equal(0.3f, attack.AttackOBJ.transform.localScale.x, 3);
        Host.Run(0.6f);
        Assert.Equal(0.3f, attack.AttackOBJ.transform.localScale.x, 3);
        Assert.True(roof.AttackOBJ.GetComponent<BoxCollider2D>().enabled || roof.AttackOBJ.transform.localScale.x > 0.4f);
    }

    /// <summary>
    /// The run of 0.5 before entry shows the gear trap is idle without a player. After entry the
    /// spine is still at 0 at 0.45, past -1 toward AttackPos at 0.95 with the gear turned, and back
    /// above -1.5 at 1.95.
    /// </summary>
    [Fact]
    public void Job53_GearSlidesItsSpineOutAndBackWhileThePlayerIsNear()
    {
        Character hero = Hero();
        AutoRotate gear = Add<AutoRotate>("Gear");
        gear.ScriptActived = true;
        gear.RotationSpeed = new Vector3(0, 0, 90);
        Killer_Gear trap = Add<Killer_Gear>("GearTrap");
        trap._AutoRotate = gear;
        trap.Spine = Make("Spine");
        trap.AttackPos = Make("AttackPos").transform;
        trap.AttackPos.position = new Vector3(-2, 0, 0);
        trap.AttackSpeed = 4;
        trap.Delay = 0.3f;
        trap.WaitTime = 0.2f;
        Host.Run(0.5f);
        Assert.Equal(0f, trap.Spine.transform.position.x);
        Enter(trap, Col(hero));
        Host.Run(0.45f);
        Assert.Equal(0f, trap.Spine.transform.position.x);
        Host.Run(0.5f);
        Assert.True(trap.Spine.transform.position.x < -1);
        Assert.NotEqual(0f, gear.transform.eulerAngles.z);
        Host.Run(1f);
        Assert.True(trap.Spine.transform.position.x > -1.5f);
        // Once the player leaves, the spine freezes wherever it stands, so its x is unchanged
        // after another 0.5.
        Exit(trap, Col(hero));
        float x = trap.Spine.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, trap.Spine.transform.position.x);
    }

    /// <summary>
    /// This trap needs no player. With Delay 0.5 and AttackSpeed 10, the spine is still at 0 at run
    /// 0.45 and reaches AttackPos x 2 (within 2.2) by 0.95.
    /// </summary>
    [Fact]
    public void Job54_HorizontalSpineThrustsAfterItsDelayAndCreepsBack()
    {
        Add<CGame>("Cgame");
        Killer_HorizontalSpine trap = Add<Killer_HorizontalSpine>("Thrust");
        Sfx(trap.gameObject);
        trap._Direction = Killer_HorizontalSpine.Direction.right;
        trap.Spine = Make("Spine");
        trap.AttackPos = Make("AttackPos").transform;
        trap.AttackPos.position = new Vector3(2, 0, 0);
        trap.AttackSpeed = 10;
        trap.WaitTime = 1;
        trap.Delay = 0.5f;
        Host.Run(0.45f);
        Assert.Equal(0f, trap.Spine.transform.position.x);
        Host.Run(0.5f);
        Assert.InRange(trap.Spine.transform.position.x, 2, 2.2f);
        // At 1.95 it has crept back to between 1 and 1.8 with no sound yet. At 2.65 a sound has
        // played and it is again at 2..2.2, which is a second thrust.
        Host.Run(1f);
        Assert.InRange(trap.Spine.transform.position.x, 1, 1.8f);
        Assert.Null(GameObject.Find("TempAudio"));
        Host.Run(0.7f);
        Assert.NotNull(GameObject.Find("TempAudio"));
        Assert.InRange(trap.Spine.transform.position.x, 2, 2.2f);
    }

    /// <summary>
    /// With the ball moving straight up at 20, the flame's start rotation is set to z 3.12 within
    /// one frame. By run 2.2 the rotation has returned to zero.
    /// </summary>
    [Fact]
    public void Job55_PingPongFireTurnsItsFlameWithItsBall()
    {
        Killer_PingPongFire ball = Add<Killer_PingPongFire>("Ball", typeof(Rigidbody2D));
        ball._ParticleSystem = Add<ParticleSystem>("Flame");
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 20);
        Host.Frame();
        Assert.Equal(new Vector3(0, 0, 3.12f), ball._ParticleSystem.startRotation3D);
        Host.Run(2.2f);
        Assert.Equal(Vector3.zero, ball._ParticleSystem.startRotation3D);
    }

    /// <summary>
    /// The spine falls from y 3 toward the Pos child at y 1. It is at y 2 to one decimal after 0.7
    /// and exactly at 1 by 1.7.
    /// </summary>
    [Fact]
    public void Job56_SpineDropsToItsPointWithASoundAndResetsBeforeTheCheckpoint()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        Killer_Spine trap = Add<Killer_Spine>("Spines");
        trap._CheckPoint = Add<CheckPoint>("CheckPoint");
        trap.Spine = Child(trap.gameObject, "Spine", typeof(BoxCollider2D));
        trap.Spine.transform.position = new Vector3(0, 3, 0);
        Sfx(trap.Spine);
        Killer_Spine_Sound sound = trap.Spine.AddComponent<Killer_Spine_Sound>();
        Child(trap.gameObject, "Pos", typeof(BoxCollider2D)).transform.position = new Vector3(0, 1, 0);
        Host.Frame();
        Enter(trap, Col(hero));
        Host.Run(0.7f);
        Assert.Equal(2f, trap.Spine.transform.position.y, 1);
        Host.Run(1f);
        Assert.Equal(1f, trap.Spine.transform.position.y);
        // The sound component ignores a Stone body and plays only when the Pos child's collider
        // enters.
        Enter(sound, Body("Stone"));
        Assert.Null(GameObject.Find("TempAudio"));
        Enter(sound, trap.transform.Find("Pos").GetComponent<Collider2D>());
        Assert.NotNull(GameObject.Find("TempAudio"));
        trap.Initialization();
        Assert.Equal(3f, trap.Spine.transform.position.y);
    }

    /// <summary>
    /// With Delay 0.2 and AttackSpeed 5, the spine is still at y 0 at 0.15. It is at AttackPos
    /// height 1..1.2 by 0.5, and has sunk to 0.3..0.9 after a further 2 (WaitTime 2). The
    /// 180-degree z turn must not move it in x.
    /// </summary>
    [Fact]
    public void Job57_UpSpineRisesAlongItsOwnAxisWaitsAndSinksBack()
    {
        Killer_UpSpine trap = Add<Killer_UpSpine>("UpSpine");
        trap.Spine = Make("Spine");
        trap.Spine.transform.eulerAngles = new Vector3(0, 0, 180);
        trap.AttackPos = Make("Top").transform;
        trap.AttackPos.position = new Vector3(0, 1, 0);
        trap.AttackSpeed = 5;
        trap.WaitTime = 2;
        trap.Delay = 0.2f;
        Host.Run(0.15f);
        Assert.Equal(0f, trap.Spine.transform.position.y, 3);
        Host.Run(0.35f);
        Assert.InRange(trap.Spine.transform.position.y, 1, 1.2f);
        Assert.Equal(0f, trap.Spine.transform.position.x, 3);
        Host.Run(2f);
        Assert.InRange(trap.Spine.transform.position.y, 0.3f, 0.9f);
    }

    [Fact]
    public void Job58_PuzzleKillerSpinesCloseInOnceThePlayerEnters()
    {
        Character hero = Hero();
        PuzzleKillerSpine trap = Add<PuzzleKillerSpine>("Closing");
        trap._CheckPoint = Add<CheckPoint>("CheckPoint");
        trap.Spine = new[] { Make("Left"), Make("Right") };
        trap.Spine[0].transform.position = new Vector3(-3, 0, 0);
        trap.Spine[1].transform.position = new Vector3(3, 0, 0);
        trap.speed = 2;
        Host.Run(0.5f);
        Assert.Equal(-3f, trap.Spine[0].transform.position.x);
        Enter(trap, Col(hero));
        Host.Run(1f);
        Assert.Equal(-2f, trap.Spine[0].transform.position.x, 1);
        Assert.Equal(2f, trap.Spine[1].transform.position.x, 1);
        trap.Initialization();
        Assert.Equal(3f, trap.Spine[1].transform.position.x);
        Host.Run(0.5f);
        Assert.Equal(3f, trap.Spine[1].transform.position.x);
    }

    /// <summary>
    /// Builds a mine tied to the shared puzzle, with a Panel sprite and a left-facing
    /// Killer_FrontAttack child whose Blast child holds the collider checked when the mine fires.
    /// </summary>
    static Mine MineNamed(string name, PuzzleMine puzzle)
    {
        Mine mine = Add<Mine>(name);
        mine._PuzzleMine = puzzle;
        Child(mine.gameObject, "Panel", typeof(SpriteRenderer));
        Killer_FrontAttack attack = Child(mine.gameObject, "Killer_FrontAttack").AddComponent<Killer_FrontAttack>();
        Sfx(attack.gameObject);
        attack.Direction = Killer_FrontAttack.Dir.Left;
        attack.AttackOBJ = Child(attack.gameObject, "Blast", typeof(SpriteRenderer), typeof(BoxCollider2D));
        return mine;
    }

    /// <summary>
    /// The mines are named "0", "1" and "2", which are the names PlayerIn is queried with. Stepping
    /// on mine 1 after mine 0 leaves mine 1's panel opaque. Stepping on mine 0 again fades its
    /// panel to 0 and enables its blast, and no trigger boxes are added to its attack object.
    /// </summary>
    [Fact]
    public void Job59_MinesAreSafeOnlyInTheirOrder()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        PuzzleMine puzzle = Add<PuzzleMine>("Mines");
        Mine[] mines = Enumerable.Range(0, 3).Select(i => MineNamed(i.ToString(), puzzle)).ToArray();
        Host.Frame();
        Enter(mines[0], Col(hero));
        Enter(mines[1], Col(hero));
        Host.Run(0.5f);
        Assert.Equal(1f, mines[1].transform.Find("Panel").GetComponent<SpriteRenderer>().color.a);
        Enter(mines[0], Col(hero));
        Host.Run(0.5f);
        Assert.Equal(0f, mines[0].transform.Find("Panel").GetComponent<SpriteRenderer>().color.a);
        GameObject blast = mines[0].transform.Find("Killer_FrontAttack/Blast").gameObject;
        Assert.True(blast.GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(mines[0].transform.Find("Killer_FrontAttack").GetComponents<BoxCollider2D>());
        // Initializing one mine restores only its panel. After mine 0 is stepped on again,
        // PlayerIn("1") stays false until the puzzle itself is initialized.
        mines[0].Initialization();
        Assert.Equal(1f, mines[0].transform.Find("Panel").GetComponent<SpriteRenderer>().color.a);
        Enter(mines[0], Col(hero));
        Assert.True(puzzle.PlayerIn("1") == false);
        puzzle.Initialization();
        Assert.True(puzzle.PlayerIn("1"));
    }

    /// <summary>
    /// The tetris sits at (10, 5) and spawns a block each InstanceDelayTime 1 after entry. Each
    /// spawn raises the water and opens the door. Blocks landing on layer 8 lose KillPlayerOnTouch
    /// and play a sound.
    /// </summary>
    [Fact]
    public void Job60_TetrisDropsItsBlocksRaisesTheWaterAndBlocksLandHarmless()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        GameObject[] blocks = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            blocks[i] = Host.Prefab("Block" + i, typeof(BoxCollider2D));
            blocks[i].tag = "TetrisBlock";
            blocks[i].AddComponent<KillPlayerOnTouch>();
            Sfx(blocks[i]);
            blocks[i].AddComponent<Tetris>();
        }
        PuzzleTetris tetris = Add<PuzzleTetris>("Tetris");
        tetris.transform.position = new Vector3(10, 5, 0);
        tetris.Block = blocks;
        tetris.Water = Make("Water");
        tetris.Water.transform.localScale = new Vector3(1, 0, 1);
        tetris.WaterScailYMax = 1;
        tetris.Door = Path(Make("Door"), 5, Vector3.zero, new Vector3(0, 2, 0));
        tetris.Door.ScriptActivated = true;
        tetris.InstanceDelayTime = 1;
        // These are three parallel comma lists of 17 entries each. The first three spawns use
        // positions 2, 4, 6, prefab indexes 1, 0, 1 and rotations 90, 0, 180. The 14 padded
        // entries repeat 2, 0, 0.
        tetris.InstancePosition = "2,4,6" + string.Concat(Enumerable.Repeat(",2", 14));
        tetris.InstanceObject = "1,0,1" + string.Concat(Enumerable.Repeat(",0", 14));
        tetris.InstanceRotation = "90,0,180" + string.Concat(Enumerable.Repeat(",0", 14));
        tetris._CheckPoint = Add<CheckPoint>("CheckPoint");
        Host.Frame();
        Enter(tetris, Col(hero));
        Host.Run(1.05f);
        GameObject first = GameObject.Find("Block1(Clone)");
        // The first clone is Block1 (index 1) at x 10 + 2 × 0.51 = 11.02 with z rotation 90. After
        // it, the water scale is about 0.16 and the door has nearly reached its top at y 2.
        Assert.Equal(10 + 2 * 0.51f, first.transform.position.x, 3);
        Assert.Equal(90f, first.transform.eulerAngles.z, 2);
        Assert.InRange(tetris.Water.transform.localScale.y, 0.15f, 0.17f);
        Assert.True(tetris.Door.transform.position.y > 1.9f);
        Host.Run(1f);
        // By run 2.05, two blocks tagged TetrisBlock are found. After Initialization and one frame
        // none are left, so Initialization destroys every spawned block.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("TetrisBlock").Length);

        GameObject ground = Make("Ground", typeof(BoxCollider2D));
        ground.layer = 8;
        first.SendMessage("OnCollisionEnter2D", new Collision2D(ground.GetComponent<Collider2D>()));
        Host.Frame();
        Assert.Null(first.GetComponent<KillPlayerOnTouch>());
        Assert.NotNull(GameObject.Find("TempAudio"));
        tetris.Initialization();
        Host.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("TetrisBlock"));
        Assert.Equal(0f, tetris.Water.transform.localScale.y);

        // The water is first capped at 0.3 for a run of 3. After Initialization, a cap of 3 with
        // 21 units of run must bring the water scale to at least 3.
        tetris.WaterScailYMax = 0.3f;
        Enter(tetris, Col(hero));
        Host.Run(3f);
        tetris.Initialization();
        tetris.WaterScailYMax = 3;
        Enter(tetris, Col(hero));
        Host.Run(21f);
        Assert.True(tetris.Water.transform.localScale.y >= 3);
    }

    /// <summary>
    /// Every laser and every warning but the first starts inactive. After entry, laser 1 is on with
    /// its warning off at 0.3, laser 1 is off at 3.3 and laser 2 is on at 4.6.
    /// </summary>
    [Fact]
    public void Job61_LasersFireInTurnWithWarningsUntilABoxIsPushedThrough()
    {
        Add<CGame>("Cgame");
        Character hero = Hero();
        PuzzleLazer lazer = Add<PuzzleLazer>("Lazers");
        Sfx(lazer.gameObject);
        lazer.Lazer1 = new[] { Make("L1") };
        lazer.Lazer2 = new[] { Make("L2") };
        lazer.Lazer3 = new[] { Make("L3") };
        lazer.Lazer4 = new[] { Make("L4") };
        lazer.WaringLazer1 = new[] { Make("W1") };
        lazer.WaringLazer2 = new[] { Make("W2") };
        lazer.WaringLazer3 = new[] { Make("W3") };
        lazer.WaringLazer4 = new[] { Make("W4") };
        foreach (GameObject[] set in new[] { lazer.Lazer1, lazer.Lazer2, lazer.Lazer3, lazer.Lazer4, lazer.WaringLazer2, lazer.WaringLazer3, lazer.WaringLazer4 })
            set[0].SetActive(false);
        lazer.In_Teleporter = Add<BoxCollider2D>("Teleporter");
        Enter(lazer, Col(hero));
        Host.Run(0.3f);
        Assert.True(lazer.Lazer1[0].activeSelf);
        Assert.False(lazer.WaringLazer1[0].activeSelf);
        Host.Run(3f);
        Assert.False(lazer.Lazer1[0].activeSelf);
        Host.Run(1.3f);
        Assert.True(lazer.Lazer2[0].activeSelf);
        // The player leaving does not stop the lasers. A crate leaving the trigger deactivates the
        // teleporter, and laser 2 remains on after the player's return.
        Exit(lazer, Col(hero));
        Host.Run(0.5f);
        Assert.True(lazer.Lazer2[0].activeSelf);
        Exit(lazer, Body("Crate", "BOX"));
        Assert.False(lazer.In_Teleporter.gameObject.activeSelf);
        Enter(lazer, Col(hero));
        Host.Run(4f);
        Assert.True(lazer.Lazer2[0].activeSelf);
    }

    /// <summary>
    /// No attacker spawns during 2 units of run before entry. After entry, one spawns by 1.05 with
    /// its Pos set to the spawner, and a second by 2.05 (AttackDelay 1).
    /// </summary>
    [Fact]
    public void Job62_PlanetAttackersSpawnOnTheirSpawnerAndGoRound()
    {
        Character hero = Hero();
        GameObject prefab = Host.Prefab("Attacker");
        prefab.AddComponent<PlanetAttacker>().Speed = 90;
        GameObject blade = Child(prefab, "Blade", typeof(BoxCollider2D));
        blade.tag = "Enemy";
        blade.transform.localPosition = new Vector3(0, 2, 0);
        PuzzlePlanetAttacker spawner = Add<PuzzlePlanetAttacker>("Spawner");
        spawner.Killer = prefab;
        spawner.AttackDelay = 1;
        spawner.transform.position = new Vector3(5, 0, 0);
        Host.Run(2f);
        Assert.Null(GameObject.Find("Attacker(Clone)"));
        Enter(spawner, Col(hero));
        Host.Run(1.05f);
        PlanetAttacker attacker = Object.FindObjectOfType<PlanetAttacker>();
        Assert.Same(spawner.transform, attacker.Pos);
        Host.Run(1f);
        // The attacker stays on the spawner at (5, 0) and turns its blade around it. At speed 90,
        // a quarter turn over the run of 1 moves the blade's local (0, 2) to about (-2, 0),
        // putting its world x near 3, inside 2.9..4.
        Assert.Equal(new Vector3(5, 0, 0), attacker.transform.position);
        Vector3 bladeAt = attacker.transform.Find("Blade").position;
        Assert.InRange(bladeAt.x, 2.9f, 4);
        Assert.Equal(2, Object.FindObjectsOfType<PlanetAttacker>().Length);
        // When the attacker's own blade enters the spawner's trigger, the attacker is destroyed by
        // the next frame.
        Enter(spawner, attacker.transform.Find("Blade").GetComponent<Collider2D>());
        Host.Frame();
        Assert.True(attacker == null);
    }

    /// <summary>
    /// The fire starts at From (0, -1) and holds its x at 0 for the first 0.45 of its 0.5 delay. At
    /// speed 2 it reaches x above 0.85 toward To (1, 0) by 2.95, and swings back below 0.2 by 4.95.
    /// </summary>
    [Fact]
    public void Job63_ChangeFireSwingsBetweenItsPointsAfterItsDelay()
    {
        PuzzleChangeFireRotate swing = Add<PuzzleChangeFireRotate>("Swing");
        swing.ChangeFire = Make("Fire");
        swing.ChangeFire.transform.position = new Vector3(0, -1, 0);
        swing.BiganPos = Make("From").transform;
        swing.BiganPos.position = new Vector3(0, -1, 0);
        swing.ArrivePos = Make("To").transform;
        swing.ArrivePos.position = new Vector3(1, 0, 0);
        swing.Speed = 2;
        swing.Delay = 0.5f;
        Host.Run(0.45f);
        Assert.Equal(0f, swing.ChangeFire.transform.position.x);
        Host.Run(2.5f);
        Assert.True(swing.ChangeFire.transform.position.x > 0.85f);
        Host.Run(2f);
        Assert.True(swing.ChangeFire.transform.position.x < 0.2f);
    }

    /// <summary>
    /// The magnet needs a CameraController named Main Camera to move the view. A player entering
    /// moves nothing, while a BOX crate pulls the saw toward the anchor at y 2.
    /// </summary>
    [Fact]
    public void Job64_MagnetPullsTheKillersOnceABoxArrivesAndRopesFollow()
    {
        Add<CameraController>("Main Camera", typeof(Camera));
        PuzzleMagnet magnet = Add<PuzzleMagnet>("Magnet");
        magnet.Killer = new[] { Add<AutoRotate>("Saw").gameObject };
        magnet.Pos = new[] { Make("Anchor") };
        magnet.Pos[0].transform.position = new Vector3(0, 2, 0);
        magnet.RopeLine = new[] { Make("Rope0"), Make("Rope1") };
        magnet.RopePos = new[] { Make("RopePos0"), Make("RopePos1") };
        magnet.RopePos[1].transform.position = new Vector3(0, 1.5f, 0);
        CameraOtherPosMoved cue = Add<CameraOtherPosMoved>("MagnetCue", typeof(BoxCollider2D));
        cue.Target = Make("MagnetView");
        cue.WaitTime = 5;
        magnet._CameraOtherPosMoved = cue;
        Host.Frame();
        // RopePos1 is 1.5 above RopePos0 at the origin. The second rope's y scale of 3 is twice
        // that gap.
        Assert.Equal(3f, magnet.RopeLine[1].transform.localScale.y);
        magnet.OnTriggerEnter2D(Body("Player", "Player"));
        Host.Run(0.5f);
        Assert.Equal(0f, magnet.Killer[0].transform.position.y);
        magnet.OnTriggerEnter2D(Body("Crate", "BOX"));
        Host.Run(1f);
        // After a run of 1, the saw has risen from 0 to y 1. Its AutoRotate is disabled and the
        // camera has been sent to another position.
        Assert.Equal(1f, magnet.Killer[0].transform.position.y, 1);
        Assert.False(magnet.Killer[0].GetComponent<AutoRotate>().enabled);
        Assert.True(GameObject.Find("Main Camera").GetComponent<CameraController>().CameraMoveOtherPos);
    }
}
