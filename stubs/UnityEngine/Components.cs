// Stand-in for the Unity engine's rendering, animation and audio components: plain state, with
// animator time, audio play time and particle duration advancing with the frame loop. Nothing is
// drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(sprite == null ? (Vector3)size : sprite.bounds.size, transform.lossyScale)); }
        }
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Plays named states of a set length; normalizedTime advances with time.</summary>
    public class Animator : Behaviour, IFrameTicked
    {
        public float stateLength = 1f;
        public string currentState = "";
        public readonly List<string> triggers = new List<string>();
        float elapsed;

        public void Play(string stateName) { currentState = stateName; elapsed = 0; }
        public void Play(int stateNameHash) { Play(stateNameHash.ToString()); }
        /// <summary>A trigger starts its state from the beginning.</summary>
        public void SetTrigger(string name) { triggers.Add(name); Play(name); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = stateLength > 0 ? elapsed / stateLength : 1f };
        }
        void IFrameTicked.Tick(float dt) { if (enabled) elapsed += dt; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>isPlaying holds from Play until the clip's length has passed, or until Stop when looping.</summary>
    public class AudioSource : Behaviour, IFrameTicked
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode;
        public float time;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        bool playing;

        public bool isPlaying { get { return playing && clip != null && (loop || time < clip.length); } }
        public void Play() { playing = true; time = 0; }
        public void Stop() { playing = false; time = 0; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { oneShots.Add(clip); }
        /// <summary>
        /// time grows by dt alone, ignoring pitch, and keeps growing past the clip's length when
        /// looping; in Unity, time is the position in the clip, so it wraps on loop and moves
        /// faster at higher pitch.
        /// </summary>
        void IFrameTicked.Tick(float dt) { if (playing) time += dt; }
    }

    /// <summary>isPlaying holds for its duration after Play.</summary>
    public class ParticleSystem : Component, IFrameTicked
    {
        public Vector3 startRotation3D;
        internal float startSize = 1f;
        internal float duration = 1f;
        float elapsed;
        bool playing;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float startSize { get { return system.startSize; } set { system.startSize = value; } }
            public float duration { get { return system.duration; } set { system.duration = value; } }
        }
        public MainModule main { get { return new MainModule(this); } }

        /// <summary>
        /// Ends once duration has passed; Unity's systems loop by default and stay playing while
        /// particles live, and this stub has no loop setting.
        /// </summary>
        public bool isPlaying { get { return playing && elapsed < duration; } }
        public void Play() { playing = true; elapsed = 0; }
        public void Stop() { playing = false; }
        void IFrameTicked.Tick(float dt) { if (playing) elapsed += dt; }
    }
}
