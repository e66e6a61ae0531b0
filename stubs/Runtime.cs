// Stand-in for Unity's runtime services (Time, Input, Screen, PlayerPrefs, Application, Debug,
// WWW, Physics): only the members the game's scripts use, plus the input state the host sets.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the clock, input, screen size, saved settings and platform as static state that the
    /// engine's frames and the host set and the game's scripts read.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Read inside FixedUpdate, this still gives the frame's time, unlike Unity, which returns
        /// the fixed step's time there.
        /// </summary>
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);
    }

    public enum KeyCode
    {
        A, B, D, L, R, Space, LeftArrow, RightArrow
    }

    public enum TouchPhase
    {
        Began, Moved, Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the fields; keys in `down` and mouseDown last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = new Touch[0];
        public static bool mouseDown;
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here, unlike Unity, where width and height follow the real window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Kept in the file that PLAYERPREFS names, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, Android
    }

    public static class Application
    {
        /// <summary>Set by the host; desktop unless told.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static int loadedLevel => Engine.loadedLevel;

        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void LoadLevel(string name) => Engine.pendingLevel = Engine.IndexOf(name);

        /// <summary>Prints the URL that the phone's browser would open.</summary>
        public static void OpenURL(string url) => System.Console.WriteLine(url);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Uri.EscapeDataString(s);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f);
    }
}
