// Engine stand-in: camera, screen, immediate-mode GUI, animator, sound, input, levels and the log.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.scene)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 whatever the window, where Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

    public static class GUI
    {
        /// <summary>
        /// Only the text is recorded for the host to read; the rectangle is ignored and nothing is
        /// drawn.
        /// </summary>
        public static void Box(Rect position, string text) { StandIn.drawn.Add("Box: " + text); }
        public static void Label(Rect position, string text) { StandIn.drawn.Add("Label: " + text); }
        /// <summary>True once after the host clicked a button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            StandIn.drawn.Add("Button: " + text);
            return StandIn.clicks.Remove(text);
        }
    }

    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        /// <summary>FNV-1a of the name, the same in every run.</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char ch in name) hash = (hash ^ ch) * 16777619;
            return (int)hash;
        }

        public void SetTrigger(int id) { parameters[id] = true; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        /// <summary>Moves the value toward the target, covering deltaTime / dampTime of the gap.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(id);
            SetFloat(id, dampTime <= 0 ? value : current + (value - current) * Mathf.Min(1, deltaTime / dampTime));
        }

        /// <summary>A trigger reads as a bool that stays set.</summary>
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && v is bool b && b; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) && v is float f ? f : 0; }
        public int GetInteger(int id) { return parameters.TryGetValue(id, out object v) && v is int i ? i : 0; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        /// <summary>Every clip played with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// Only records the clip: volumeScale is ignored and no sound plays, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public enum KeyCode { E, R }

    /// <summary>Axes and keys that the host sets for the next frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void ReleaseKey(KeyCode key) { up.Add(key); }
        internal static void Clear() { axes.Clear(); down.Clear(); up.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The scene goes at the end of the frame; then the host builds the level.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            loadedLevel = StandIn.levels.IndexOf(name);
            StandIn.levelToLoad = name;
        }

        public static void LoadLevel(int index) { LoadLevel(StandIn.levels[index]); }
        public static void Quit() { StandIn.quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.log.Add(message?.ToString()); }
        public static void LogError(object message) { StandIn.log.Add("Error: " + message); }
        /// <summary>
        /// The body is empty here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
