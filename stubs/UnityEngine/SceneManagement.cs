// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are not
// written, so the host sets the build list and builds a scene's objects on sceneLoaded. A load
// takes effect at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> buildList = new List<string>();
        static Scene active;
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host's build list; the first is the active scene.</summary>
        public static void SetBuildList(params string[] names)
        {
            buildList.Clear();
            buildList.AddRange(names);
            active = new Scene { name = names.FirstOrDefault() ?? "", buildIndex = names.Length > 0 ? 0 : -1 };
        }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { pending = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { pending = buildList[sceneBuildIndex]; }

        internal static void EndFrame()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in Host.objects.Where(g => g.transform.parent == null && !g.m_persistent && !g.m_prefab).ToList())
                Host.DestroyNow(go);
            active = new Scene { name = name, buildIndex = buildList.IndexOf(name) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            sceneLoaded = null;
            buildList.Clear();
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
