// Stand-in for the Unity engine's player loop: the one entry point a host (the example, the tests)
// calls to run frames. Start, FixedUpdate, the Rigidbody2D step, Update, coroutines, LateUpdate,
// OnGUI, then pending destroys and scene loads. No overlap detection: the host sends the trigger
// and collision messages itself with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A prefab: kept out of the frame loop, Find and Awake until instantiated.</summary>
        public static GameObject Prefab(string name, params Type[] components) { return new GameObject(name, true, components); }

        /// <summary>Empties the scene and every static state of the engine stand-in.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.Reset();
            Application.Reset();
            GUILayout.pressed.Clear();
            Social.Reset();
            Purchasing.Store.Reset();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Frame(dt);
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.BeginFrame(dt);
            foreach (MonoBehaviour b in Behaviours())
                if (!b.m_started && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    if (Invoke(b, "Start", null) is IEnumerator routine) b.StartCoroutine(routine);
                }
            // FixedUpdate and the Rigidbody2D step run exactly once per frame here, using that
            // frame's delta, and not at all while timeScale is zero. Unity instead runs them zero
            // or more times a frame on its own fixed timestep.
            if (Time.timeScale > 0)
            {
                Time.inFixedStep = true;
                Each("FixedUpdate");
                foreach (Rigidbody2D body in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                    body.Step(Time.deltaTime);
                Time.inFixedStep = false;
            }
            Each("Update");
            foreach (Coroutine co in coroutines.ToList()) co.Resume();
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            Each("OnGUI");
            GUILayout.pressed.Clear();
            foreach (GameObject go in Live().Where(g => g.activeInHierarchy).ToList())
                foreach (IFrameTicked c in go.components.OfType<IFrameTicked>().ToList()) c.Tick(Time.deltaTime);
            foreach ((Object obj, float at) in destroys.ToList())
                if (at <= Time.time)
                {
                    destroys.Remove((obj, at));
                    DestroyNow(obj);
                }
            Input.EndFrame();
            SceneManagement.SceneManager.EndFrame();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.m_started && b.isActiveAndEnabled) Call(b, method, null);
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.InScene).ToList(); }
        static List<MonoBehaviour> Behaviours()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToList())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        /// <summary>A subtree became active or inactive in the hierarchy.</summary>
        internal static void Activate(GameObject go, bool active)
        {
            if (!go.m_active) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.m_destroyed) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.m_enabled && mb.m_awoken) Call(mb, "OnDisable", null);
                    foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                go.m_destroyed = true;
                return;
            }
            if (obj is MonoBehaviour mb)
            {
                if (mb.m_awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
                if (mb.m_awoken) Call(mb, "OnDestroy", null);
                foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
            }
            if (obj is Component comp && !(comp is Transform && !comp.gameObject.m_destroyed && comp.gameObject.transform == comp))
                comp.gameObject.components.Remove(comp);
            obj.m_destroyed = true;
        }

        /// <summary>Calls a method by name, private or inherited; false when the type has none.</summary>
        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg);
            if (m == null) return false;
            object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            if (result is IEnumerator routine && target is MonoBehaviour mb && name != "Start") mb.StartCoroutine(routine);
            return true;
        }
        internal static object Invoke(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg);
            return m == null ? null : m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        static MethodInfo Find(Type type, string name, object arg)
        {
            int count = arg == null ? 0 : 1;
            (Type, string, int) key = (type, name, count);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == count) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[key] = found;
        }
    }

    /// <summary>Engine components that advance with time (animators, audio, particles).</summary>
    internal interface IFrameTicked
    {
        void Tick(float dt);
    }

    public static class Time
    {
        static float m_delta;
        internal static bool inFixedStep;
        public static float time { get; private set; }
        public static float timeScale = 1f;
        /// <summary>Inside FixedUpdate this is fixedDeltaTime.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_delta; } }
        /// <summary>
        /// In this stub, this is the last frame's delta scaled by timeScale, and it cannot be set.
        /// In Unity, fixedDeltaTime is a settable value that timeScale does not change.
        /// </summary>
        public static float fixedDeltaTime { get { return m_delta; } }

        internal static void BeginFrame(float dt)
        {
            m_delta = dt * timeScale;
            time += m_delta;
        }
        internal static void Reset()
        {
            time = 0;
            m_delta = 0;
            timeScale = 1f;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>A running coroutine: yields null, WaitForSeconds, WaitUntil, nested routines.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt;
        Func<bool> until;
        Coroutine nested;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Resume()
        {
            if (done || owner.m_destroyed || !owner.gameObject.activeInHierarchy) return;
            if (Time.time < resumeAt - 1e-5f || until != null && !until() || nested != null && !nested.done) return;
            Step();
        }

        internal void Step()
        {
            until = null;
            nested = null;
            resumeAt = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (y is WaitUntil u) until = u.predicate;
                else if (y is Coroutine c) nested = c;
                return;
            }
        }
    }
}
