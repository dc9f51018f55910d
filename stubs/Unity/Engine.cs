// Stand-in for the Unity engine: clock, log, platform, saved preferences, audio, colliders, materials and IMGUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            frameCount = 0;
        }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message, Object context = null)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Korean,
        Unknown
    }

    public static class Application
    {
        internal static readonly string defaultDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "nyanko");

        public static RuntimePlatform platform
        {
            // This stub always reports LinuxPlayer, unlike Unity, which reports the platform the
            // player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "zh": return SystemLanguage.Chinese;
                    case "en": return SystemLanguage.English;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    // Any culture other than these four gives Unknown here, where Unity would name
                    // many more languages, such as French or German.
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static string persistentDataPath { get; internal set; } = defaultDataPath;
    }

    /// <summary>
    /// Kept as JSON in PlayerPrefs.json under persistentDataPath, written at every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        internal static void Reset()
        {
            _values = null;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // This only sets the flag: isPlaying stays true until Stop, unlike Unity, where it
            // turns false once a non-looping clip has finished.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Collider : Behaviour
    {
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            // The bounds are centred on the transform with the given size. Scale and rotation are
            // ignored, unlike Unity, which folds them into the collider's world bounds.
            get { return new Bounds(transform.position, size); }
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new Shader here, unlike Unity, which returns null for a shader it
            // cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            name = shader.name;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// True in the IMGUI pass in which the host clicks the button with this label.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return FrameLoop.ConsumeClick(text);
        }
    }
}
