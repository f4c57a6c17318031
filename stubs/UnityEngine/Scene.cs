// Plain stand-in for the Unity engine's application services: folders, scene loading, PlayerPrefs (a file),
// Debug (standard output), Time, Resources and the EventSystem. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android }

    public static class Application
    {
        static string s_Root;

        [ModuleInitializer]
        internal static void Init()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try { Console.OutputEncoding = Encoding.UTF8; } catch { }
        }

        /// <summary>The folder the application's data lives in: setting MAKERGAME_HOME, else ./.makergame.</summary>
        public static string Root
        {
            get { return s_Root ?? (s_Root = Path.GetFullPath(Environment.GetEnvironmentVariable("MAKERGAME_HOME") ?? ".makergame")); }
            set { s_Root = Path.GetFullPath(value); PlayerPrefs.Reload(); }
        }

        static string Dir(string sub) { string d = Path.Combine(Root, sub); Directory.CreateDirectory(d); return d; }

        public static string dataPath { get { return Dir("Data"); } }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        /// <summary>The shipped StreamingAssets, copied beside the data on first use.</summary>
        public static string streamingAssetsPath
        {
            get
            {
                string d = Path.Combine(dataPath, "StreamingAssets");
                if (!Directory.Exists(d))
                {
                    Directory.CreateDirectory(d);
                    string shipped = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
                    if (Directory.Exists(shipped))
                        foreach (string f in Directory.GetFiles(shipped)) File.Copy(f, Path.Combine(d, Path.GetFileName(f)));
                }
                return d;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static string LastOpenedUrl;
        /// <summary>
        /// Only records the address and prints it; Unity opens it in the system's browser or the
        /// handler for that kind of address.
        /// </summary>
        public static void OpenURL(string url) { LastOpenedUrl = url; Console.WriteLine("[OpenURL] " + url); }
        public static bool QuitRequested;
        /// <summary>
        /// Only sets a flag and prints; Unity ends the player at this call.
        /// </summary>
        public static void Quit() { QuitRequested = true; Console.WriteLine("[Quit]"); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static bool UnloadLevel(string name) { return false; }
    }

    public static class Time
    {
        /// <summary>
        /// Plain writable fields that nothing in this class advances, unlike Unity, where both are
        /// read-only and updated each frame.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string prefix, object message) { lock (gate) Console.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("[Warning] ", message); }
        public static void LogException(Exception e) { Write("[Exception] ", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }

    /// <summary>Preferences kept in a file under persistentDataPath, as Unity keeps them per application.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Prefs;
        static bool s_Dirty;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (s_Prefs == null)
                    s_Prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return s_Prefs;
            }
        }
        internal static void Reload() { s_Prefs = null; }

        public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; s_Dirty = true; }   // Unity keeps null as ""
        public static void DeleteAll() { Prefs.Clear(); s_Dirty = true; }
        /// <summary>
        /// Writes only when a value changed since the last write, and only when called; Unity also
        /// saves preferences when the application quits.
        /// </summary>
        public static void Save()
        {
            if (!s_Dirty || s_Prefs == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Prefs));
            s_Dirty = false;
        }
    }

    public static class Resources
    {
        /// <summary>The art is not here: a blank placeholder of the asked type.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // For Sprite every path yields a blank 1x1 sprite named after the path, and every
            // other type gives null; Unity returns the asset stored at the path, or null only when
            // none is found.
            object o = typeof(T) == typeof(Sprite) ? Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) : null;
            if (o is Object obj) obj.name = path;
            return (T)o;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static string s_Active = "";
        static string s_Pending;
        /// <summary>Builds the named scene's objects; the start program sets it.</summary>
        public static Action<string> Loader;

        public static Scene GetActiveScene() { return new Scene { name = s_Active }; }
        public static void LoadScene(string sceneName) { s_Pending = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        /// <summary>The stand-in holds one scene at a time: an additive load replaces the scene as well.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
        public static string PendingScene { get { return s_Pending; } }

        /// <summary>Replaces the scene's objects with the asked scene's (done at the end of a frame, as in Unity).</summary>
        public static void LoadPending()
        {
            while (s_Pending != null)
            {
                string name = s_Pending;
                s_Pending = null;
                Engine.ClearScene();
                s_Active = name;
                Console.WriteLine("[Scene] " + name);
                Loader?.Invoke(name);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current
        {
            get
            {
                // Creates an EventSystem object on first use; in Unity, current stays null until
                // an EventSystem exists in the scene.
                if (!s_Current) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.Diagnostics
{
    /// <summary>Web.cs names this namespace only in a using.</summary>
    public enum ForcedCrashCategory { }
}
