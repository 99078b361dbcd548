// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): not the engine, only the members the scripts call, with the engine's rules for
// null on destroyed objects, activation, Awake/OnEnable, SendMessage and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        /// <summary>
        /// A null original fails in Cloner with a NullReferenceException; Unity throws an
        /// ArgumentException saying the object to instantiate is null.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Cloner.Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Cloner.Clone(original, position, rotation, parent); }

        /// <summary>Takes effect at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (obj) Host.destroys.Add((obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            // This marks the root even when it is given a child; Unity warns that
            // DontDestroyOnLoad works only for root GameObjects.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Host.FindAll(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
        /// <summary>Returns an array of the asked element type, so callers may cast it.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = Host.FindAll(type).ToList();
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;
        internal bool m_prefab;
        internal bool m_persistent;
        Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, false, components) { }
        internal GameObject(string name, bool prefab, params Type[] types)
        {
            this.name = name;
            m_prefab = prefab;
            SetTransform(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type t in types)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal void SetTransform(Transform t)
        {
            if (m_transform != null)
            {
                t.CopyFrom(m_transform);
                components.Remove(m_transform);
                m_transform.m_destroyed = true;
            }
            t.m_go = this;
            components.Insert(0, t);
            m_transform = t;
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>In the scene: not a prefab nor under one, and not destroyed.</summary>
        internal bool InScene { get { return !m_destroyed && !m_transform.root.gameObject.m_prefab; } }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (InScene && was != activeInHierarchy) Host.Activate(this, !was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>Adds what [RequireComponent] asks first; runs Awake then OnEnable when active.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                SetTransform(t);
                return t;
            }
            c.m_go = this;
            components.Add(c);
            if (InScene && activeInHierarchy && c is MonoBehaviour mb) Host.Wake(mb);
            return c;
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// Gives an empty array for any tag; Unity throws a UnityException when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        /// <summary>Calls the named method, private or not, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.m_destroyed) Host.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        /// <summary>
        /// A destroyed component still answers gameObject, transform and name here; in Unity, such
        /// access throws a MissingReferenceException.
        /// </summary>
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }

        public bool CompareTag(string t) { return m_go.tag == t; }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { m_go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && mb.m_awoken && m_go.InScene && m_go.activeInHierarchy)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && m_go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        /// <summary>
        /// Runs the routine to its first yield even when the object is inactive; Unity logs an
        /// error instead and does not start a coroutine on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true; }

    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>Instantiate: clones a tree, copying serialized fields and re-pointing inner references.</summary>
    static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                T copy = (T)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject clone = Build(source, map, pairs);
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, position.HasValue);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (clone.InScene && clone.activeInHierarchy) Host.Activate(clone, true);
            return original is GameObject ? (T)(object)clone : (T)map[original];
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(src.name, false, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_active = src.m_active;
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.m_destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = go;
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                go.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children)
                Build(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly Assembly Engine = typeof(Object).Assembly;

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == Engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
                    if (serialized) f.SetValue(to, Copy(f.GetValue(from), map));
                }
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(Copy(item, map));
                return n;
            }
            if (value.GetType().IsSerializable && !(value is Delegate))
            {
                object n = RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(n, Copy(f.GetValue(value), map));
                return n;
            }
            // A value whose type is neither serializable nor handled above, delegates included, is
            // shared by reference between the original and the clone; Unity does not copy such
            // fields, so in Unity the clone keeps the value from its own field initializer.
            return value;
        }
    }
}
