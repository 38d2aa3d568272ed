// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs, Application, SceneManager, Resources, Debug, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Time
    {
        static float fixedAccumulator;
        static bool inFixedStep;
        static float frameDelta;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        internal static void Advance(float real)
        {
            unscaledDeltaTime = real;
            frameDelta = Mathf.Min(real, 0.3333f) * timeScale;
            time += frameDelta;
            fixedAccumulator += frameDelta;
        }

        internal static bool TakeFixedStep()
        {
            if (fixedAccumulator < fixedDeltaTime) return false;
            fixedAccumulator -= fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() { inFixedStep = false; }

        internal static void Reset()
        {
            time = unscaledDeltaTime = frameDelta = fixedAccumulator = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static int click;
        static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; set; }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void Click() { click = 2; }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
            mouseDown = click == 2;
            mouseUp = click == 1;
            if (click > 0) click--;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = mouseUp = false;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right and middle buttons (1 and
        /// 2), which always give false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values persist as a JSON file under the local application data folder, not in the
        /// per-platform store Unity uses, such as the registry on Windows.
        /// </summary>
        internal static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CarPark", "PlayerPrefs.json");
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null) Open(path);
                return values;
            }
        }

        internal static void Open(string file)
        {
            path = file;
            values = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every set writes the whole file at once, where Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

    }

    public static class Application
    {
        /// <summary>
        /// Fixed at true, whereas in the Unity editor this is false outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            Engine.quitRequested = true;
            Debug.Log("Application: quit");
        }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            var prefab = Engine.Prefab(path);
            if (prefab != null) return prefab;
            foreach (var ext in textExtensions)
            {
                string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) };
            }
            // When no prefab or text file matches, a Sprite, Texture or AudioClip named after the
            // path is still made up and returned, unlike Unity, which returns null for a missing
            // resource.
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(Texture) || type == typeof(Object)) return new Texture { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
