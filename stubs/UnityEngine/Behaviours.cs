// Part of the Unity stand-in (see Engine.cs): MonoBehaviour, coroutines, time, input, prefs, screen, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool itsStarted;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public static void print(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour itsOwner;
        internal readonly Stack<IEnumerator> itsStack = new Stack<IEnumerator>();
        internal object itsWait;
        internal int itsReadyFrame;
        internal float itsReadyTime;
        internal bool itsDone;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { itsOwner = owner; itsStack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float itsSeconds;
        public WaitForSeconds(float seconds) { itsSeconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> itsPredicate;
        public WaitUntil(Func<bool> predicate) { itsPredicate = predicate; }
    }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> itsPredicate;
        public WaitWhile(Func<bool> predicate) { itsPredicate = predicate; }
    }

    public static class Time
    {
        public static float time => Engine.itsTime;
        /// <summary>
        /// Always the fixed 0.02 s step here; Unity reports the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Engine.itsDeltaTime;
        /// <summary>
        /// Read-only here; Unity lets scripts set the fixed step.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameStep;
    }

    /// <summary>
    /// Only six keys, numbered from zero; Unity's KeyCode has far more, with Space at 32.
    /// </summary>
    public enum KeyCode { None, LeftShift, RightShift, Escape, Space, Return }

    public static class Input
    {
        static HashSet<string> itsHostHeld = new HashSet<string>();
        static HashSet<string> itsHeld = new HashSet<string>();
        static HashSet<string> itsLastHeld = new HashSet<string>();
        static readonly bool[] itsHostMouse = new bool[3];
        static readonly bool[] itsMouse = new bool[3];
        static readonly bool[] itsLastMouse = new bool[3];

        public static Vector3 mousePosition { get; private set; } = new Vector3(-1f, -1f, 0f);

        /// <summary>Host side: the buttons (Unity button or key names) held from the next frame on.</summary>
        public static void SetButtons(IEnumerable<string> names) { itsHostHeld = new HashSet<string>(names); }
        /// <summary>Host side: holds or releases a mouse button from the next frame on.</summary>
        public static void SetMouseButton(int button, bool held) { itsHostMouse[button] = held; }
        /// <summary>Host side: moves the mouse (screen pixels).</summary>
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        internal static void NextFrame()
        {
            itsLastHeld = itsHeld;
            itsHeld = new HashSet<string>(itsHostHeld);
            for (int i = 0; i < 3; i++) { itsLastMouse[i] = itsMouse[i]; itsMouse[i] = itsHostMouse[i]; }
        }

        internal static void Clear()
        {
            itsHostHeld.Clear(); itsHeld.Clear(); itsLastHeld.Clear();
            for (int i = 0; i < 3; i++) itsHostMouse[i] = itsMouse[i] = itsLastMouse[i] = false;
            mousePosition = new Vector3(-1f, -1f, 0f);
        }

        /// <summary>
        /// An unknown name reads false here; Unity throws for a button that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) => itsHeld.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => itsHeld.Contains(buttonName) && !itsLastHeld.Contains(buttonName);
        public static bool GetKey(KeyCode key) => itsHeld.Contains(key.ToString());
        public static bool GetMouseButton(int button) => itsMouse[button];
        public static bool GetMouseButtonDown(int button) => itsMouse[button] && !itsLastMouse[button];
    }

    /// <summary>Kept between runs, as Unity keeps them, in one text file of the home folder, ~/.fenrilix-prefs: a line a
    /// key, "key TAB int|string TAB value". Read at the first use, written whenever a value is set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> itsValues;

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fenrilix-prefs");

        static Dictionary<string, object> Values
        {
            get
            {
                if (itsValues != null) return itsValues;
                itsValues = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return itsValues;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] part = line.Split('\t', 3);
                    if (part.Length < 3) continue;
                    if (part[1] == "int" && int.TryParse(part[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) itsValues[part[0]] = i;
                    else if (part[1] == "string") itsValues[part[0]] = part[2];
                }
                return itsValues;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var kv in itsValues)
            {
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        /// <summary>Host side: a new start reads the file again at the first use.</summary>
        internal static void Reset() { itsValues = null; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>
        /// Fixed values here: never the editor and always a Linux player, whereas Unity reports
        /// where it runs.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only raises a flag that Engine.Run checks; Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }
        /// <summary>
        /// Always 1920 x 1080 here; Unity reports the display's mode.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        /// <summary>
        /// Takes effect at once here; Unity applies it at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
        internal static void Reset() { SetResolution(1280, 720, false); }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>Host side: the texture last set as the cursor (null: the system cursor).</summary>
        public static Texture2D current { get; internal set; }
        /// <summary>
        /// Only records the texture; the hotspot and the mode are ignored.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// An index with no registered builder is dropped silently; Unity logs an error.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
    }
}
