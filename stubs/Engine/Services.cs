// Stand-in of the game engine, not the engine itself: time, screen, input, log, application,
// saved preferences, immediate-mode GUI and downloads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }

    public enum KeyCode { None, Escape }

    /// <summary>Set by the host: mouse position in pixels from the bottom left, a held button, keys, tilt.</summary>
    public static class Input
    {
        internal static bool held, heldBefore;
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        /// <summary>
        /// Only button 0 is tracked here, so any other button reads false, whereas Unity reports
        /// the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static bool MouseWentDown => held && !heldBefore;

        /// <summary>A pressed key is down for one frame and let go on the next.</summary>
        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void LogError(object message) => Log("Error: " + message);

        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        internal static string dataFolder;

        /// <summary>The folder of the setting PERSISTENT_DATA_PATH (or the host's), made if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string folder = dataFolder ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MazeGame");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) => EngineHost.pendingLoads.Add((name, false));

        public static void LoadLevelAdditive(string name) => EngineHost.pendingLoads.Add((name, true));

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }

        /// <summary>
        /// Only logs the URL here, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    /// <summary>Each key keeps the type it was set with, in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        static Dictionary<string, object> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (values != null && file == path) return values;
            file = path;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)))
                    values[entry.Key] = entry.Value[0] switch
                    {
                        "float" => float.Parse(entry.Value[1], CultureInfo.InvariantCulture),
                        "int" => int.Parse(entry.Value[1], CultureInfo.InvariantCulture),
                        _ => entry.Value[1],
                    };
            return values;
        }

        static T Get<T>(string key, T defaultValue) => Values().TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;

        static void Set(string key, object value)
        {
            Values()[key] = value;
            // Each set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            Save();
        }

        static void Save()
        {
            var saved = new Dictionary<string, string[]>();
            foreach (var entry in values)
                saved[entry.Key] = new[] { entry.Value is float ? "float" : entry.Value is int ? "int" : "string", Convert.ToString(entry.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(file, JsonSerializer.Serialize(saved));
        }

        internal static void Forget() => values = null;

        public static float GetFloat(string key) => Get(key, 0f);
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, string.Empty);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            if (Values().Remove(key)) Save();
        }
    }

    public class GUIStyle
    {
        public static GUIStyle none { get; } = new GUIStyle();
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    /// <summary>Draws nothing; a button is true on the frame the mouse button goes down inside it.</summary>
    public static class GUI
    {
        internal static bool used;

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            // True on the frame the mouse goes down inside the rectangle, whereas Unity's button
            // reports a click on release.
            if (used || !Input.MouseWentDown) return false;
            used = position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
            return used;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }

        public static void Label(Rect position, string text) { }

        /// <summary>
        /// Returns the text unchanged, so typing never reaches it here, unlike Unity's editable
        /// field.
        /// </summary>
        public static string TextField(Rect position, string text) => text;
    }

    /// <summary>The host types into the keyboard opened last.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard last;

        public string text { get; set; }

        public static TouchScreenKeyboard Open(string text) => last = new TouchScreenKeyboard { text = text };
    }

    /// <summary>A real HTTP GET; HTTP_PROXY, when set, points it at a proxy such as the map server stand-in.</summary>
    public class WWW
    {
        readonly Task<(byte[] data, string error)> download;

        public WWW(string url)
        {
            download = Task.Run(() => Get(url));
        }

        static async Task<(byte[], string)> Get(string url)
        {
            try
            {
                string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
                using var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
                using var response = await client.GetAsync(url);
                byte[] data = await response.Content.ReadAsByteArrayAsync();
                return (data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (new byte[0], e.Message);
            }
        }

        public bool isDone => download.IsCompleted;
        public string error => download.Result.error;
        public int size => download.Result.data.Length;
        public string text => Encoding.UTF8.GetString(download.Result.data);

        public Texture2D texture
        {
            get
            {
                var image = new Texture2D(8, 8, TextureFormat.RGBA32, false);
                image.LoadImage(download.Result.data);
                return image;
            }
        }
    }
}
