// Stand-in for the Unity engine: logging, application, settings, resources and the plain components
// (camera, audio, animator, renderer, textures, GUI styles).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only prints the URL, where Unity would open it in the browser.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception.GetType().Name + ": " + exception.Message); }
    }

    public static class Application
    {
        /// <summary>The setting PERSISTENT_DATA_PATH moves it.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "HubWorld");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        /// <summary>Ends the host after the current command.</summary>
        public static void Quit() { Console.WriteLine("quit"); Engine.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity, whose
        /// PlayerPrefs are saved and kept between runs.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) ? v : ""; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on a machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    public static class Resources
    {
        /// <summary>A ScriptableObject's fields come from Resources/&lt;path&gt;.json beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var asset = JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
            asset.name = path;
            return asset;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor { public static CursorLockMode lockState; }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public static class RenderSettings { public static bool fog; public static FogMode fogMode = FogMode.ExponentialSquared; }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
    public enum ShadowQuality { Disable, HardOnly, All }
    public static class QualitySettings
    {
        public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
        public static int antiAliasing = 2;
        public static ShadowQuality shadows = ShadowQuality.All;
    }

    public static class GUIUtility { public static string systemCopyBuffer = ""; }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class GUIStyleState { public Color textColor = Color.black; }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        /// <summary>A deep copy: normal is copied too.</summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize; fontStyle = other.fontStyle; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }
    }

    public class GUISkin { public GUIStyle label = new GUIStyle(), button = new GUIStyle(); }
    public static class GUI { public static GUISkin skin = new GUISkin(); }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    /// <summary>
    /// min and max are dropped here, while Unity's RangeAttribute keeps them as fields for the
    /// inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }

    public class Camera : Behaviour { public float fieldOfView = 60f; }

    public class AudioSource : Behaviour
    {
        float until = -1f, vol = 1f;
        public bool mute;
        public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }
        /// <summary>A clip lasts one second of game time.</summary>
        public bool isPlaying { get { return Time.time < until; } }
        public void Play() { until = Time.time + 1f; }
        public void Stop() { until = -1f; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class Renderer : Component { public bool enabled = true; }

    public class Texture : Object
    {
        public int width, height;
        public override string ToString() { return $"{GetType().Name} {width}x{height}"; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// <summary>
        /// Empty here, while Unity's Apply uploads the pixels set so far to the GPU.
        /// </summary>
        public void Apply() { }
    }
}
