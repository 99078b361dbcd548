using UnityEngine;

/// <summary>
/// The game's mode, on the object named "Cgame": the title screen and SoundClip read it.
/// </summary>
public class CGame : MonoBehaviour
{
    public enum GameMode
    {
        Menu,
        Setting,
        Pause
    }

    public GameMode mode = GameMode.Menu;

    public void ChangeGameMode(GameMode newMode)
    {
        mode = newMode;
    }
}
