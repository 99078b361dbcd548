// Stand-in for the Unity engine's services: Debug, Input (set by the host), Application (Quit and
// OpenURL recorded), PlayerPrefs (in memory), JsonUtility (handing on to System.Text.Json, public
// and [SerializeField] fields only), Resources.Load of the project's data files, the immediate-mode
// GUI (the host presses a button by its label) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where log lines go; nowhere unless the host sets it.</summary>
        public static TextWriter Out = TextWriter.Null;
        public static void Log(object message) { Out.WriteLine(message); }
        public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
        public static void LogFormat(string format, params object[] args) { Out.WriteLine(format, args); }
        /// <summary>
        /// Both draw calls have empty bodies here, so nothing is drawn, whereas Unity draws the
        /// line or ray in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
    }

    public enum KeyCode { None, Escape }

    /// <summary>Keys and axes the host sets; a pressed key is "down" for the next frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetButton(string buttonName, bool held) { if (held) buttons.Add(buttonName); else buttons.Remove(buttonName); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }

        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { down.Clear(); axes.Clear(); buttons.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// A writable field here so the host can choose the platform; in Unity,
        /// Application.platform is a read-only property reporting the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool quitRequested { get; private set; }
        public static readonly List<string> openedURLs = new List<string>();
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { openedURLs.Add(url); }
        internal static void Reset()
        {
            quitRequested = false;
            openedURLs.Clear();
            platform = RuntimePlatform.LinuxPlayer;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Empty: nothing is written anywhere and the values vanish with the process, while Unity's
        /// Save writes the preferences to the device's persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } },
        };

        /// <summary>Public and [SerializeField] fields only, as the engine serializes them.</summary>
        static void Fields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (f.IsDefined(typeof(SerializeField), false))
                {
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
            Type type = info.Type;
            info.CreateObject = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? () => Activator.CreateInstance(type, true)
                : () => RuntimeHelpers.GetUninitializedObject(type);
        }

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
    }

    public class TextAsset : Object
    {
        /// <summary>
        /// A plain writable field here; in Unity, TextAsset.text is a read-only property.
        /// </summary>
        public string text;
    }

    /// <summary>The project's data files: Resources/&lt;path&gt;.json beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string text = File.ReadAllText(file);
            T loaded = typeof(T) == typeof(TextAsset) ? (T)(object)new TextAsset { text = text } : JsonUtility.FromJson<T>(text);
            loaded.name = Path.GetFileName(path);
            return loaded;
        }
    }

    public class GUILayoutOption { }

    /// <summary>Immediate-mode GUI: a button answers true in the OnGUI pass after the host pressed it.</summary>
    public static class GUILayout
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        public static readonly List<string> labels = new List<string>();

        public static void Press(string label) { pressed.Add(label); }
        public static bool Button(string text, params GUILayoutOption[] options) { return pressed.Remove(text); }
        public static void Label(string text, params GUILayoutOption[] options) { labels.Add(text); }
    }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8f; }
        public SpaceAttribute(float height) { this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// Both arguments are dropped here; Unity keeps them as the component's menu path and its
        /// order in that menu.
        /// </summary>
        public AddComponentMenu(string menuName, int order = 0) { }
    }

    /// <summary>AddComponent adds the required components first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
