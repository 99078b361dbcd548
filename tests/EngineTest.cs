using System;
using UnityEngine;
using UnityEngine.SceneManagement;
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
