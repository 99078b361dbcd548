using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene: the engine stand-in's state is static.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
        SceneManager.SetBuildList("Title", "Loading", "Stage1", "Stage2", "Stage3");
    }

    public void Dispose()
    {
        Host.Reset();
    }

    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    protected static T Add<T>(string name, params Type[] components) where T : Component
    {
        return new GameObject(name, components).AddComponent<T>();
    }

    /// <summary>
    /// Added to an inactive object, so its fields can be set before Awake, as a scene sets them.
    /// </summary>
    protected static T Inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// An object with a collider and a tag, to be sent in trigger messages.
    /// </summary>
    protected static Collider2D Body(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(BoxCollider2D));
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        return go.GetComponent<Collider2D>();
    }

    protected static void Enter(Component receiver, Collider2D other)
    {
        receiver.gameObject.SendMessage("OnTriggerEnter2D", other);
    }

    protected static void Exit(Component receiver, Collider2D other)
    {
        receiver.gameObject.SendMessage("OnTriggerExit2D", other);
    }
}

/// <summary>
/// Helpers for scenes with the player.
/// </summary>
public abstract class PlayerTest : EngineTest
{
    /// <summary>
    /// A scripted sound, played only when asked.
    /// </summary>
    protected static SoundClip Sfx(GameObject go)
    {
        SoundClip sound = go.AddComponent<SoundClip>();
        sound.ScriptOn = true;
        sound.UnDist = true;
        sound._AudioClip = Scenes.Clip(go.name + "Sound");
        return sound;
    }

    /// <summary>
    /// "Pomme", with the input manager, without gravity, so it stays where it is put.
    /// </summary>
    protected static Character Hero(float x = 0, float y = 0)
    {
        if (UnityEngine.Object.FindObjectOfType<InputManager>() == null)
        {
            new GameObject("InputManager").AddComponent<InputManager>();
        }
        Character hero = Scenes.Player();
        hero.GetComponent<CorgiController>().GravityActive(false);
        hero.transform.position = new Vector3(x, y, 0);
        return hero;
    }

    /// <summary>
    /// A platform that rises 2 units once allowed to move.
    /// </summary>
    protected static MovingPlatform Door(string name = "Door")
    {
        MovingPlatform door = new GameObject(name).AddComponent<MovingPlatform>();
        door.ScriptActivated = true;
        door.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(0, 0, 0) });
        door.PathElements.Add(new PathMovementElement { PathElementPosition = new Vector3(0, 2, 0) });
        return door;
    }

    protected static bool Opened(MovingPlatform door)
    {
        return door.transform.position.y > 0.1f;
    }

    protected static CTriggerButton Switch(GameObject target, string name)
    {
        CTriggerButton button = new GameObject(name, typeof(BoxCollider2D)).AddComponent<CTriggerButton>();
        button.TargetObj = target;
        button.ButtonDownYPos = 0.2f;
        return button;
    }

    /// <summary>
    /// A camera cue to a target at (50, 20), with the "Main Camera" it moves.
    /// </summary>
    protected static CameraOtherPosMoved Cue(string name = "Cue", float wait = 5)
    {
        if (GameObject.Find("Main Camera") == null)
        {
            new GameObject("Main Camera", typeof(Camera)).AddComponent<CameraController>();
        }
        CameraOtherPosMoved cue = new GameObject(name, typeof(BoxCollider2D)).AddComponent<CameraOtherPosMoved>();
        cue.Target = new GameObject(name + "Target");
        cue.Target.transform.position = new Vector3(50, 20, 0);
        cue.WaitTime = wait;
        return cue;
    }

    protected static bool CameraAway()
    {
        return GameObject.Find("Main Camera").GetComponent<CameraController>().CameraMoveOtherPos;
    }

    protected static Collider2D Col(Component c)
    {
        return c.GetComponent<Collider2D>();
    }

    protected static Vector2 Speed(Component c)
    {
        return c.GetComponent<CorgiController>().Speed;
    }

    protected static Sprite[] Sprites(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = "sprite" + i };
        }
        return sprites;
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
