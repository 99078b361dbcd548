using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions queued from any thread (the ad SDK's callbacks) in the next Update of the main
/// thread.
/// </summary>
public class UnityThread : MonoBehaviour
{
    static UnityThread instance;
    static readonly List<Action> queued = new List<Action>();

    /// <summary>
    /// Queues the action; the first call puts a UnityThread in the scene to run the queue.
    /// </summary>
    public static void executeInUpdate(Action action)
    {
        lock (queued)
        {
            queued.Add(action);
        }
        if (instance == null)
        {
            instance = new GameObject("UnityThread").AddComponent<UnityThread>();
            DontDestroyOnLoad(instance.gameObject);
        }
    }

    void Update()
    {
        Action[] actions;
        lock (queued)
        {
            actions = queued.ToArray();
            queued.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
