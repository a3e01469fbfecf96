// Stand-in for Unity's static services (namespaces UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms, UnityEngine.EventSystems): time, input, screen, device, logging,
// PlayerPrefs kept in a text file, Resources read from files, the Social API and scene loading.
// Not Unity: only the members the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { A, F, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>
        /// Stays true on every frame until the host calls Set again, whereas Unity reports a key
        /// only in the frame it went down, or up for GetKeyUp.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>The host sets the touches and keys of the frames to come.</summary>
        public static void Set(Vector2[] touchPositions, KeyCode? keyDown, KeyCode? keyUp)
        {
            touches = touchPositions.Select(p => new Touch { position = p }).ToArray();
            down = new HashSet<KeyCode>(keyDown.HasValue ? new[] { keyDown.Value } : new KeyCode[0]);
            up = new HashSet<KeyCode>(keyUp.HasValue ? new[] { keyUp.Value } : new KeyCode[0]);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string deviceModel => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    public static class Application
    {
        /// <summary>
        /// Prints the link instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Lines of key=value in the file named by PLAYERPREFS_FILE, written on every Set.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;

        internal static void Load()
        {
            path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            values = KeyValueFile.Read(path) ?? new Dictionary<string, string>();
        }

        static string Get(string key)
        {
            if (values == null) Load();
            return values.TryGetValue(key, out var v) ? v : null;
        }

        static void Set(string key, string value)
        {
            Get(key);
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key) => int.TryParse(Get(key), out var v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    /// <summary>Reads files of key=value lines; lines without '=' are skipped.</summary>
    internal static class KeyValueFile
    {
        internal static Dictionary<string, string> Read(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            var result = new Dictionary<string, string>();
            foreach (var pair in File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                result[pair[0].Trim()] = pair[1].Trim();
            return result;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.txt beside the program; null when it is missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only TextAsset loads; any other T gives null in this stub, while Unity loads other
            // asset types too.
            return typeof(T) == typeof(TextAsset) && File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        /// <summary>
        /// With Active unset this throws, while Unity's Social.Active falls back to a built-in
        /// local platform.
        /// </summary>
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>
        /// Returns nothing here rather than Unity's AsyncOperation; as with LoadScene, the scene is
        /// swapped at the end of the current Frame.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only so that the namespace the scripts import exists.</summary>
    public class EventSystem : MonoBehaviour { }
}
