// Stand-in for UnityEngine's services: Time, Input, Screen, Application, Debug, PlayerPrefs
// (a plain text file, a key and its value a line), Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta * timeScale;
        public static float unscaledDeltaTime => frameDelta;

        internal static void BeginFrame(float dt) => frameDelta = dt;

        internal static void EndFrame()
        {
            time += frameDelta * timeScale;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0;
            frameDelta = 0;
            inFixedStep = false;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist, and their numeric values differ from Unity's (there A is 97 and
        /// Space is 32), so integer casts to KeyCode do not match Unity.
        /// </summary>
        None, A, D, S, W, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public int fingerId;
        /// <summary>
        /// SetTouch never sets fingerId, so every touch reports finger 0. Unity gives each finger
        /// its own id.
        /// </summary>
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host between frames; a key or button's Down and Up are true in the one
    /// frame of the change.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;
        static readonly List<Touch> pendingTouches = new List<Touch>();
        static Touch[] frameTouches = new Touch[0];

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Any button other than 0 always reads false. Unity also reports the right button (1) and
        /// the middle button (2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static int touchCount => frameTouches.Length;
        public static Touch GetTouch(int index) => frameTouches[index];

        /// <summary>Host side: holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown) held.Add(key);
            else held.Remove(key);
        }

        /// <summary>Host side: the mouse button's state and the pointer from the next frame on.</summary>
        public static void SetMouse(bool isDown, Vector2 position)
        {
            mouseHeld = isDown;
            mousePosition = position;
        }

        /// <summary>Host side: one touch for the next frame only.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            pendingTouches.Add(new Touch { phase = phase, position = position });
        }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in held) if (!wasHeld.Contains(k)) down.Add(k);
            foreach (KeyCode k in wasHeld) if (!held.Contains(k)) up.Add(k);
            wasHeld.Clear();
            wasHeld.UnionWith(held);
            mouseDown = mouseHeld && !mouseWasHeld;
            mouseUp = !mouseHeld && mouseWasHeld;
            mouseWasHeld = mouseHeld;
            frameTouches = pendingTouches.ToArray();
            pendingTouches.Clear();
        }

        internal static void EndFrame()
        {
            frameTouches = new Touch[0];
        }

        internal static void Reset()
        {
            held.Clear();
            wasHeld.Clear();
            down.Clear();
            up.Clear();
            mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
            pendingTouches.Clear();
            frameTouches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The environment variable UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer");
                return path;
            }
        }

        public static void OpenURL(string url) => Host.Say("[url] " + url);

        internal static void ResetStandIn() => targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Say("[log] " + message);
        public static void LogError(object message) => Host.Say("[log error] " + message);
    }

    /// <summary>Saved values in PlayerPrefs.txt under Application.persistentDataPath, one
    /// "key=value" a line, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string filePath;

        /// <summary>Read at the first use after a start (or the host's reset).</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    filePath = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                    if (File.Exists(filePath))
                    {
                        foreach (string line in File.ReadAllLines(filePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
                return values;
            }
        }

        static void Put(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllLines(filePath, lines);
        }

        public static void SetInt(string key, int value) => Put(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Put(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Put(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

        /// <summary>
        /// All values are stored as text and parsed on read. So a key set with SetInt reads back
        /// through GetFloat or GetString too, whereas Unity keeps each key's type and gives the
        /// default on a mismatch.
        /// </summary>
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out string s) ? s : defaultValue;


        /// <summary>Host side: the values as saved, for the example's "show".</summary>
        public static IReadOnlyDictionary<string, string> All => Values;

        internal static void Reset() => values = null;
    }

    public static class Resources
    {
        /// <summary>What the host registered under that path, else null.</summary>
        public static T Load<T>(string path) where T : Object => Host.LoadResource(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame; the host builds the new one.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.ActiveSceneIndex };
    }
}
