// Stand-in for the Unity engine: time, the device's input and settings, storage, assets, logging
// and scene management.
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
        public static float deltaTime, time;
        public static float timeScale = 1;
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    // The device side is set by the player and the tests.
    public static class Input
    {
        public static Vector3 acceleration = new Vector3(0, 0, -1);
        public static Touch[] touches = new Touch[0];
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static void PressKey(KeyCode key) => keys.Add(key);
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier = "com.example.game";
        public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
        public static void Quit() => Engine.Quit();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public static class Caching
    {
        /// <summary>
        /// Always true and clears nothing; Unity returns false while the cache is in use.
        /// </summary>
        public static bool CleanCache() => true;
    }

    // Values live in memory and, once a path is set, in that file, one "type key value" line each.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (file == null || !File.Exists(file)) return;
                foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        private static void Set(string key, object value)
        {
            values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
                + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    // The art is not in the repository: a sprite or clip is a blank one named after its path.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object o)) return o as T;
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
            {
                // A new blank asset comes back on each call; Unity returns null for a path with no
                // asset and the same object on repeated loads.
                var asset = (T)Activator.CreateInstance(typeof(T));
                asset.name = path;
                return asset;
            }
            return null;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        /// <summary>
        /// Active stays null until a platform sets it, so both calls throw before then; Unity
        /// starts with a default platform.
        /// </summary>
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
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
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };

        // The load happens at the end of the frame.
        public static void LoadScene(string name) => Engine.pendingScene = name;

        public static AsyncOperation LoadSceneAsync(string name)
        {
            LoadScene(name);
            var op = new AsyncOperation();
            Engine.pendingLoads.Add(op);
            return op;
        }
    }
}

// Nothing of it is called; a type keeps the namespace that ResultController imports.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
