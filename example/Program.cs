/*
 * Plays one scripted run through the title screen and a stage, and prints what it sees at each
 * point. The title objects are built first; the run then advances with Host frames and timed runs,
 * and flips one chapter page. Stage1 is then loaded, and a sceneLoaded handler builds the stage
 * objects. The switch and finish triggers are delivered by hand with SendMessage. The run ends by
 * reading the platform, camera, progress flag and saved clear count.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;

/// <summary>
/// Plays the engine's part for one short run: the title screen's intro to chapter select, then one
/// stage where the player presses a floor switch, the platform it drives moves, and the player
/// finishes the stage. It prints what happens at each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Reset();
        SceneManager.SetBuildList("Title", "Loading", "Stage1", "Stage2");

        StartMainTitle title = Scenes.Title();
        Host.Frame();
        Console.WriteLine("Title: intro plays, mode " + title._UI_Type);
        Host.Run(7f);
        Console.WriteLine("Title: after 7 s, mode " + title._UI_Type + ", chapter page 0 shown: " + title.Page[0].activeSelf);
        title.ClickRightButton();
        Host.Run(0.5f);
        Console.WriteLine("Title: flipped right, chapter page 1 shown: " + title.Page[1].activeSelf);
        Console.WriteLine("Title: stage button 0 usable: " + title.StageButton[0].Interactable + ", stage button 1 usable: " + title.StageButton[1].Interactable);

        // Stays null until sceneLoaded fires for Stage1; the later reads of stage.Player rely on
        // the two frames below having run that handler.
        Scenes.Stage stage = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Any other scene passing through this handler gets no objects; Stage1 is built with
            // Stage2 as its next level and clear number 1.
            if (scene.name == "Stage1")
                stage = Scenes.Stage1("Stage2", 1);
        };
        SceneManager.LoadScene("Stage1");
        Host.Frame();
        Host.Frame();
        Console.WriteLine("Stage: loaded " + SceneManager.GetActiveScene().name + ", player " + stage.Player.name + " at " + stage.Player.transform.position);

        Collider2D player = stage.Player.GetComponent<Collider2D>();
        // SendMessage calls the switch's OnTriggerEnter2D by name with the player's BoxCollider2D,
        // so no physics overlap has to happen.
        stage.Switch.gameObject.SendMessage("OnTriggerEnter2D", player);
        Console.WriteLine("Stage: the player steps on the switch");
        Host.Run(1.5f);
        Console.WriteLine("Stage: platform moved to " + stage.Platform.transform.position + ", heading for point " + stage.Platform._currentIndex);

        // Moving the player onto the finish first makes the walk-off and camera readings start
        // from the finish's position (8, 3).
        stage.Player.transform.position = stage.Finish.transform.position;
        stage.Finish.gameObject.SendMessage("OnTriggerEnter2D", player);
        Console.WriteLine("Stage: the player reaches the finish, stage cleared: " + MultiplayManager.Instance.mProgress.data.bStageClear[0]);
        Host.Run(0.5f);
        Console.WriteLine("Stage: the player walks off to " + stage.Player.transform.position.x.ToString("F1") + ", the camera stopped following: " + !stage.Camera.FollowsPlayer);
        Host.Run(1f);
        Console.WriteLine("Stage: next scene " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Save: ClearCount loaded back from PlayerPrefs = " + CSaveGame.LoadFromDisk().data.ClearCount);
    }
}
