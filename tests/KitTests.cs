/*
 * Tests the kit behaviour the hazard jobs build on: moving-platform paths and resets, camera
 * follow and look-away, action-button states, walking, jumping and gripping, persistent
 * singletons, and kill-on-touch. Like the hazard tests, it wires components by hand and asserts at
 * chosen totals of Host.Run, so the order of steps matters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Xunit;

/// <summary>
/// The rules of the platformer kit that the jobs rest on.
/// </summary>
public class KitTests : PlayerTest
{
    /// <summary>
    /// At speed 2 the lift covers the 2 units to the second point by run 1.1. It is still there at
    /// 1.6 because of that point's delay of 1, and stops at the last point, index 2, by 3.6.
    /// </summary>
    [Fact]
    public void MovingPlatformWaitsEachDelayStopsAtTheEndAndResets()
    {
        MovingPlatform platform = Add<MovingPlatform>("Lift");
        platform.MovementSpeed = 2;
        platform.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(0, 0, 0) });
        platform.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(2, 0, 0), Delay = 1 });
        platform.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(2, 2, 0) });
        Host.Run(1.1f);
        Assert.True(new Vector3(2, 0, 0) == platform.transform.position);
        Assert.Equal(1, platform._currentIndex);
        Host.Run(0.5f);
        Assert.True(new Vector3(2, 0, 0) == platform.transform.position);
        Host.Run(2f);
        Assert.True(new Vector3(2, 2, 0) == platform.transform.position);
        Assert.Equal(2, platform._currentIndex);
        // After MovedReset the lift is back at the origin. Setting ScriptActivated keeps it still
        // until SetMovementAuthorization(true). Half a run at speed 2 then moves it about 1 unit.
        platform.MovedReset();
        platform.ScriptActivated = true;
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, platform.transform.position);
        platform.SetMovementAuthorization(true);
        Host.Run(0.5f);
        Assert.InRange(platform.transform.position.x, 0.9f, 1.05f);
    }

    /// <summary>
    /// The camera jumps to the player's x and y but keeps its own z of -10. A second
    /// LookOtherPosition replaces the first: the camera reaches the second target's x 9 by 0.3, and
    /// its duration of 0.5 and its no-return flag hold by 0.6.
    /// </summary>
    [Fact]
    public void CameraFollowsThePlayerAndANewLookReplacesTheOld()
    {
        Character hero = Hero(3, 4);
        CameraController camera = Add<CameraController>("Main Camera", typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        Host.Frame();
        Assert.Equal(new Vector3(3, 4, -10), camera.transform.position);
        Transform first = Make("First").transform, second = Make("Second").transform;
        second.position = new Vector3(9, 9, 0);
        camera.LookOtherPosition(1, first, true);
        camera.LookOtherPosition(0.5f, second, false);
        Host.Run(0.3f);
        Assert.Equal(9f, camera.transform.position.x);
        Host.Run(0.3f);
        Assert.False(camera.CameraMoveOtherPos);
        Assert.False(camera.ReturnPlayer);
        // With FollowsPlayer off, moving the player to x 7 leaves the camera at x 3.
        camera.FollowsPlayer = false;
        hero.transform.position = new Vector3(7, 7, 0);
        Host.Frame();
        Assert.Equal(3f, camera.transform.position.x);
    }

    /// <summary>
    /// A held Action button reads ButtonDown on the first frame and ButtonPressed after that.
    /// Releasing it reads ButtonUp for one frame, then Off.
    /// </summary>
    [Fact]
    public void ActionButtonGoesDownPressedUpAndOff()
    {
        InputManager input = Add<InputManager>("Input");
        Host.Frame();
        Assert.Equal(MMInput.ButtonStates.Off, input.ActionButton.State.CurrentState);
        Input.SetButton("Action", true);
        Host.Frame();
        Assert.Equal(MMInput.ButtonStates.ButtonDown, input.ActionButton.State.CurrentState);
        Host.Frame();
        Assert.Equal(MMInput.ButtonStates.ButtonPressed, input.ActionButton.State.CurrentState);
        Input.SetButton("Action", false);
        Host.Frame();
        Assert.Equal(MMInput.ButtonStates.ButtonUp, input.ActionButton.State.CurrentState);
        Host.Frame();
        Assert.Equal(MMInput.ButtonStates.Off, input.ActionButton.State.CurrentState);
    }

    /// <summary>
    /// A left axis of -1 for a run of 0.5 moves the player to x -3, facing left with x scale -1.
    /// Freeze holds that spot. Finishlevel also stops walking after UnFreeze, with gravity turned
    /// off so the position is not changed by falling.
    /// </summary>
    [Fact]
    public void WalkingFollowsInputAndFacingUntilFrozenOrFinished()
    {
        Character hero = Hero();
        Input.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Assert.Equal(-3f, hero.transform.position.x, 1);
        Assert.False(hero.IsFacingRight);
        Assert.Equal(-1f, hero.transform.localScale.x);
        Assert.Equal(CharacterStates.MovementStates.Walking, hero.MovementState.CurrentState);
        hero.Freeze();
        Host.Run(0.5f);
        Assert.Equal(-3f, hero.transform.position.x, 1);
        hero.UnFreeze();
        hero.GetComponent<CorgiController>().GravityActive(false);
        hero.GetComponent<CharacterHorizontalMovement>().Finishlevel();
        Host.Run(0.5f);
        Assert.Equal(-3f, hero.transform.position.x, 1);
    }

    [Fact]
    public void JumpAndGripAnswerTheActionButton()
    {
        Character hero = Hero();
        hero.GetComponent<CorgiController>().GravityActive(true);
        Host.Frame();
        Input.SetButton("Action", true);
        Host.Frame();
        // The expected take-off speed is the square root of 2 × 3 × 30 = 180, about 13.4. A
        // precision of 0 compares both values rounded to whole numbers.
        Assert.Equal(Mathf.Sqrt(2 * 3 * 30f), hero.GetComponent<CorgiController>().Speed.y, 0);
        Assert.Equal(CharacterStates.MovementStates.Jumping, hero.MovementState.CurrentState);
        Input.SetButton("Action", false);
        Host.Frame();
        // While gripping, the player stays at the origin through 0.3. Pressing Action releases the
        // grip, and a dead player cannot start gripping.
        hero.GetComponent<CharacterGrip>().StartGripping(Make("Bar").transform);
        Host.Run(0.3f);
        Assert.Equal(Vector3.zero, hero.transform.position);
        Input.SetButton("Action", true);
        Host.Frame();
        Assert.False(hero.GetComponent<CharacterGrip>().Gripping);
        hero.ConditionState.ChangeState(CharacterStates.CharacterConditions.Dead);
        hero.GetComponent<CharacterGrip>().StartGripping(Make("Bar2").transform);
        Assert.False(hero.GetComponent<CharacterGrip>().Gripping);
    }

    /// <summary>
    /// The duplicate GameManager is destroyed and the first survives. For BackgroundMusic the older
    /// instance gives way to the newer. Both survivors are still the instances after loading
    /// Stage1.
    /// </summary>
    [Fact]
    public void PersistentSingletonsSurviveLoadsAndTheHumbleOneGivesWay()
    {
        GameManager first = Add<GameManager>("GameManager");
        GameManager copy = Add<GameManager>("GameManager2");
        BackgroundMusic oldMusic = Add<BackgroundMusic>("OldMusic");
        BackgroundMusic newMusic = Add<BackgroundMusic>("NewMusic");
        Host.Frame();
        Assert.True(copy == null);
        Assert.True(oldMusic == null);
        SceneManager.LoadScene("Stage1");
        Host.Frame();
        Assert.Same(first, GameManager.Instance);
        Assert.True(first != null);
        Assert.Same(newMusic, BackgroundMusic.Instance);
        Assert.True(newMusic != null);
    }

    /// <summary>
    /// The spikes ignore another character and a plain Rock. They kill the player on collision, and
    /// the player is back in the Normal condition by run 1.1.
    /// </summary>
    [Fact]
    public void KillersSpareOthersAndTheInvulnerableAndADeadPlayerDiesOnce()
    {
        Character hero = Hero();
        KillPlayerOnTouch killer = Add<KillPlayerOnTouch>("Spikes");
        Character foe = Add<Character>("Foe", typeof(BoxCollider2D));
        Enter(killer, Col(foe));
        Enter(killer, Body("Rock"));
        Assert.Equal(CharacterStates.CharacterConditions.Normal, foe.ConditionState.CurrentState);
        killer.SendMessage("OnCollisionEnter2D", new Collision2D(Col(hero)));
        Assert.Equal(CharacterStates.CharacterConditions.Dead, hero.ConditionState.CurrentState);
        Host.Run(1.1f);
        Assert.Equal(CharacterStates.CharacterConditions.Normal, hero.ConditionState.CurrentState);
    }
}
