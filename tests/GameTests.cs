/*
 * Tests game classes by running them frame by frame through the inherited host and checking the
 * results. They cover text encryption, queued update actions, social reporting gated by sign-in,
 * hero movement, and foe and boss behaviour. Fake axis input and the recorded Social requests let
 * the checks see effects without a device.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the game's own classes that the jobs rest on.
/// </summary>
public class GameTests : PlayerTest
{
    [Fact]
    public void EncryptionRoundTripsAndRefusesAnotherKey()
    {
        string cipher = Etc.EncryptText("{\"ClearCount\":3} 한글", "key one");
        Assert.NotEqual("{\"ClearCount\":3} 한글", cipher);
        Assert.Equal("{\"ClearCount\":3} 한글", Etc.DecryptText(cipher, "key one"));
        // A wrong key must fail with a cryptographic error rather than return garbled text, and
        // input that is not Base64 fails with a format error.
        Assert.ThrowsAny<CryptographicException>(() => Etc.DecryptText(cipher, "key two"));
        Assert.Throws<FormatException>(() => Etc.DecryptText("not base64!", "key one"));
    }

    [Fact]
    public void QueuedActionsRunOnceInTheNextUpdateInOrder()
    {
        List<int> ran = new List<int>();
        UnityThread.executeInUpdate(() => ran.Add(1));
        UnityThread.executeInUpdate(() => ran.Add(2));
        // Queuing alone must not run anything; the actions run only once frames pass, and in the
        // order they were queued.
        Assert.Empty(ran);
        Host.Frame();
        Host.Frame();
        Assert.Equal(new[] { 1, 2 }, ran);
    }

    [Fact]
    public void SignedOutPlayersReportNothing()
    {
        MultiplayManager.Instance.mProgress.data.LottoPuzzle123456 = true;
        MultiplayManager.Instance.ReportSecretFound("Stage Clear", "Stage1", 7);
        MultiplayManager.Instance.UnlockAchievement();
        // Nothing reaches Social before sign-in, even though the puzzle flag is set. After
        // SocialLogin, that flag is reported as progress 100.
        Assert.Empty(Social.asked);
        MultiplayManager.Instance.SocialLogin();
        MultiplayManager.Instance.UnlockAchievement();
        Assert.Contains("ReportProgress LottoPuzzle123456 100", Social.asked);
    }

    [Fact]
    public void GameBoyHeroKeepsItsCourseUntilRestartedOrOver()
    {
        Hero();
        GameBoyPlayer car = Add<GameBoyPlayer>("Car");
        Input.SetAxis("Vertical", 1);
        Host.Frame();
        Input.SetAxis("Vertical", 0);
        // One frame of upward input sets a course the car keeps after the axis returns to zero.
        Host.Run(1f);
        Assert.Equal(2f, car.transform.position.y, 1);
        // Restarting stops the car, so y stays at 2 for the next half second.
        car.Stage1RestartDir();
        Host.Run(0.5f);
        Assert.Equal(2f, car.transform.position.y, 1);
        Input.SetAxis("Horizontal", 1);
        car._GameOver = true;
        Host.Run(0.5f);
        Assert.Equal(0f, car.transform.position.x);
    }

    [Fact]
    public void GameBoyFoesZigzagInTheirLaneAndTheBossComesBackWhole()
    {
        GameBoyEnemy foe = Add<GameBoyEnemy>("Foe");
        foe.transform.position = new Vector3(3, 10, 0);
        foe.GameModeSelect(1);
        // Falling from y 10 to 7 in 3 seconds is 1 unit per second, while x only swings inside its
        // lane.
        Host.Run(3f);
        Assert.InRange(foe.transform.position.x, 2.6f, 3.95f);
        Assert.Equal(7f, foe.transform.position.y, 1);
        GameBoyEnemy boss = Add<GameBoyEnemy>("Boss");
        boss.Boss = true;
        boss.BossHp = 2;
        GameBoyPlayer ship = Add<GameBoyPlayer>("Ship", typeof(BoxCollider2D));
        Host.Frame();
        Enter(boss, Col(ship));
        boss.transform.position = new Vector3(5, 5, 0);
        // After the reset, a second hit on a 2 HP boss leaves it active, so its HP and its
        // position at the origin were both restored.
        boss.BossReset();
        Enter(boss, Col(ship));
        Assert.True(boss.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, boss.transform.position);
    }
}
