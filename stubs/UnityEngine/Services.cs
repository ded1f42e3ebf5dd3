// Stand-in for Unity's static services: Time, Debug, Input, Screen, QualitySettings, Application, PlayerPrefs, Resources, GUI, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static int frameCount;
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to the console, unlike Unity, which writes to its own log; LogError and
        /// LogException only add a prefix to the text.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        /// <summary>
        /// Gives the raw value with no smoothing, unlike Unity, whose GetAxis eases keyboard axes
        /// toward their target.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }

    /// <summary>A phone held upright.</summary>
    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 by 1136 whatever the display, unlike Unity, which reports the real screen
        /// or window.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>The setting PERSISTENT_DATA_PATH, else a folder of the user's.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>No browser here: the URL is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[browser] open " + url);
        /// <summary>The renderer's part: a blank PNG of the screen's size, written when the frame ends.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var path = Path.Combine(persistentDataPath, filename);
            Engine.afterFrame.Add(() => File.WriteAllBytes(path, Texture2D.Png(Screen.width, Screen.height)));
        }
        /// <summary>
        /// Only records the scene to load and returns nothing, unlike Unity, which returns an
        /// AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name) => Engine.pendingScene = name;
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        }
    }

    /// <summary>Every key lives in a plain text file under persistentDataPath, read at start and written on each change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, (string type, string value)> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, (string type, string value)> Data
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, (string, string)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var parts = line.Split(' ', 2);
                        var kv = parts.Length == 2 ? parts[1].Split(" = ", 2) : new string[0];
                        if (kv.Length == 2) values[kv[0]] = (parts[0], kv[1]);
                    }
                return values;
            }
        }
        /// <summary>
        /// Rewrites the whole file on every set or delete, unlike Unity, which writes on
        /// PlayerPrefs.Save or on quit.
        /// </summary>
        static void Save() => File.WriteAllLines(FilePath, Data.Select(p => p.Value.type + " " + p.Key + " = " + p.Value.value));
        static void Set(string key, string type, string value) { Data[key] = (type, value); Save(); }
        static string Get(string key, string type) => Data.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Get(key, "float") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Get(key, "string") is string s ? JsonSerializer.Deserialize<string>(s) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString());
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) =>
            Set(key, "string", JsonSerializer.Serialize(value, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Sprite : Object { }

    /// <summary>Assets from the game's Resources folder, copied beside the build. A missing one gives null.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object
        {
            var key = typeof(T).Name + ":" + path;
            if (!cache.TryGetValue(key, out var asset))
            {
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
                if (file == null) return null;
                // Only TextAsset, AudioClip and GameObject load, and any other type, Sprite among
                // them, gives null here, unlike Unity, which loads any asset type found at the
                // path.
                if (typeof(T) == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file) };
                else if (typeof(T) == typeof(AudioClip)) asset = new AudioClip();
                else if (typeof(T) == typeof(GameObject)) asset = Layout.Read(file);
                else return null;
                asset.name = Path.GetFileName(path);
                cache[key] = asset;
            }
            return asset as T;
        }
    }

    /// <summary>
    /// A prefab from a plain layout file: {"name", "active", "localScale": [x,y,z], "sizeDelta": [w,h],
    /// "components": ["Image", {"type": "Button", "click": {"target": "path in the layout, '' for its root", "method": "name"}}],
    /// "children": [...]}. Every object of a layout is a UI object.
    /// </summary>
    static class Layout
    {
        internal static GameObject Read(string file)
        {
            var wires = new List<Action<GameObject>>();
            var root = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, wires);
            foreach (var wire in wires) wire(root);
            return root;
        }
        static GameObject Build(JsonElement e, Transform parent, List<Action<GameObject>> wires)
        {
            var g = new GameObject(e.GetProperty("name").GetString(), typeof(RectTransform));
            if (parent == null) g.asset = true;
            else g.transform.SetParent(parent, false);
            if (e.TryGetProperty("active", out var active)) g.activeSelfField = active.GetBoolean();
            if (e.TryGetProperty("localScale", out var s)) g.transform.localScale = new Vector3(s[0].GetSingle(), s[1].GetSingle(), s[2].GetSingle());
            if (e.TryGetProperty("sizeDelta", out var d)) ((RectTransform)g.transform).sizeDelta = new Vector2(d[0].GetSingle(), d[1].GetSingle());
            if (e.TryGetProperty("components", out var components))
                foreach (var c in components.EnumerateArray())
                {
                    var typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
                    var component = g.AddComponent(FindType(typeName));
                    if (c.ValueKind == JsonValueKind.Object && c.TryGetProperty("click", out var click))
                    {
                        var target = click.GetProperty("target").GetString();
                        var method = click.GetProperty("method").GetString();
                        wires.Add(root => ((UI.Button)component).onClick.AddPersistentCall(
                            target == "" ? root : root.transform.FindChild(target).gameObject, method));
                    }
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, g.transform, wires);
            return g;
        }
        static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
    }

    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static string press;
        public static void Box(Rect position, string text) => drawn.Add("Box: " + text);
        public static void Label(Rect position, string text) => drawn.Add("Label: " + text);
        /// <summary>True once, for the first button with the label the host pressed in this pass.</summary>
        public static bool Button(Rect position, string text)
        {
            drawn.Add("[" + text + "]");
            if (press != text) return false;
            press = null;
            return true;
        }
    }
}
