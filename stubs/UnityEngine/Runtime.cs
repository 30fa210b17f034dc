// Stand-in for Unity's runtime services, not the engine: time, input, screen, application, log and
// PlayerPrefs, with only the members the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 0.02f;
        internal static double now;

        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)now; } }
        public static float timeSinceLevelLoad { get { return (float)now; } }

        internal static void Reset()
        {
            now = 0;
            timeScale = 1;
            deltaTime = 0;
        }

        internal static void Advance()
        {
            // deltaTime is a fixed 0.02 times timeScale each frame in this stub, unlike Unity,
            // where it follows the real time between frames.
            deltaTime = FrameLength * timeScale;
            now += deltaTime;
        }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>What the host fed counts for one frame. A tap comes as a mouse press, as in the editor.</summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// touches is always empty in this stub, unlike Unity on a touch screen, so taps reach the
        /// game only as mouse presses.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void EndFrame()
        {
            mouseDown = false;
            keys.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 720 by 1280 here, unlike Unity, which reports the real display.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");

        /// <summary>This desktop host plays the editor's part.</summary>
        public static bool isEditor { get { return true; } }

        /// <summary>
        /// OpenURL only prints the address here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    /// <summary>Kept in a file in Application.persistentDataPath: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = !File.Exists(FilePath) ? new Dictionary<string, object>() :
                        JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)).ToDictionary(
                            p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());
                }
                return prefs;
            }
        }

        internal static void Unload() { prefs = null; }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void SetInt(string key, int value) { Prefs[key] = value; }

        public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static void SetString(string key, string value) { Prefs[key] = value; }

        public static string GetString(string key) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }
}
