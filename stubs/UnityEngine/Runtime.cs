/*
 * A plain stand-in for the Unity engine: time, input, the application, the log, saved prefs,
 * resources, random numbers, the screen and scene loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static bool held, down, up;
        internal static string keyUp;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked, and any other button always gives false. Unity also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        /// <summary>
        /// An unknown key name just gives false here. Unity throws an ArgumentException for a key
        /// name it does not know.
        /// </summary>
        public static bool GetKeyUp(string name) { return keyUp == name; }

        internal static void EndFrame()
        {
            down = up = false;
            keyUp = null;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// This is always LinuxPlayer here, so checks for Android are never true. Unity reports the
        /// platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // PERSISTENT_DATA_PATH points it elsewhere, so that each run or test has its own.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // Ends the run; as in Unity, the prefs are written on the way out.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger logger = new Logger();

        public static void Log(object message)
        {
            if (logger.logEnabled)
                Console.WriteLine(message);
        }

        /// <summary>
        /// Errors go to the console as plain lines, the same as Log's, with nothing marking them as
        /// errors the way Unity does.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    // Kept in a file under persistentDataPath, one "i|s key value" line a pref, written by Save.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;

        internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split(' ').Select(Uri.UnescapeDataString).ToArray()))
                            prefs[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[2];
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "i " : "s ") + Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value.ToString())));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    // Reads from the Resources folder beside the game: <path>.txt as a TextAsset, <path>.png as a Sprite.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(TextAsset) && File.Exists(file + ".txt"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (systemTypeInstance == typeof(Sprite) && File.Exists(file + ".png"))
                return new Sprite { name = Path.GetFileName(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * (random.Next(16777217) / 16777216f); }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, where Unity gives the current size of the window
        /// or display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout;
    }

    // There is no network here: a request finishes at once with its error set, as offline.
    public class WWW
    {
        public WWW(string url) { error = "Cannot connect to " + url + ": there is no network here"; }
        public string error { get; private set; }
    }

    // There is no Android runtime here: making a Java object fails.
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { throw NoAndroid(); }
        private static Exception NoAndroid() { return new NotSupportedException("There is no Android runtime here."); }
        public void Call(string methodName, params object[] args) { throw NoAndroid(); }
        public T Call<T>(string methodName, params object[] args) { throw NoAndroid(); }
        public T CallStatic<T>(string methodName, params object[] args) { throw NoAndroid(); }
        public T GetStatic<T>(string fieldName) { throw NoAndroid(); }
        public void Dispose() { throw NoAndroid(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public delegate void AndroidJavaRunnable();
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        private string sceneName;
        public string name { get { return sceneName ?? string.Empty; } internal set { sceneName = value; } }
    }

    // LoadScene takes effect at the end of the frame (Engine.Frame).
    public static class SceneManager
    {
        internal static Scene activeScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return activeScene; }
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        internal static void Loaded()
        {
            if (sceneLoaded != null)
                sceneLoaded(activeScene, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }
    }
}
