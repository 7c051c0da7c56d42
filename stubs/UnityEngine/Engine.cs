// Stand-in for the Unity engine (UnityEngine): values, assets, sound, colliders, time, input, screen,
// application and PlayerPrefs, with only the members the game's scripts call. What reaches the phone (a
// sound played, a URL opened, the app quitting, a log line) prints one line through Player.Print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    /// <summary>Art here is blank: a sprite or clip is its name.</summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip here lasts 1 s unless changed, so isPlaying turns false one second after Play
        /// for a clip that does not loop. In Unity the length comes from the audio data.
        /// </summary>
        public float length = 1;
    }

    public class Camera : Component
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        bool playing;
        float startTime;

        public bool isPlaying => playing && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
            Player.Print($"sound {clip.name} volume {volume}{(loop ? " loop" : "")}");
        }

        public void Stop() => playing = false;
    }

    /// <summary>Screen space is world space here, so a screen point is already the world point.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam,
            out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }
    }

    public abstract class Collider2D : Component
    {

        /// <summary>The world point taken into the collider's local space through its parents.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            // Only position and scale are undone: rotation is ignored, and colliders have no
            // offset, unlike Unity's.
            var p = transform.position;
            var s = transform.lossyScale;
            return Contains(new Vector2((point.x - p.x) / s.x, (point.y - p.y) / s.y));
        }

        internal abstract bool Contains(Vector2 p);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        internal override bool Contains(Vector2 p) => Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points;

        internal override bool Contains(Vector2 p)
        {
            var inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                var a = points[i];
                var b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }

            return inside;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Nothing is rendered, so the screen read is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>A real PNG of the blank (black) RGB image.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width));
            header.Write(BigEndian(height));
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (var y = 0; y < height; y++) z.Write(row);
            }

            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(long v) => new[] { (byte) (v >> 24), (byte) (v >> 16), (byte) (v >> 8), (byte) v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(BigEndian(data.Length));
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }

            s.Write(BigEndian(~crc));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyUp(KeyCode key) => Player.keysUp.Contains(key);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920; Unity reports the device's real resolution.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The upper bound is excluded, as in Unity's int Range.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print("log: " + message);
    }

    public class ResourceRequest : AsyncOperation
    {
    }

    /// <summary>There are no resource files; a load finishes at once with nothing.</summary>
    public static class Resources
    {
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest();
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Ukrainian,
        Unknown
    }

    public enum UserAuthorization
    {
        WebCam
    }

    public static class Application
    {
        public static bool isEditor => false;

        /// <summary>From the operating system's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only English, Russian and Ukrainian are told apart; every other language gives
                // Unknown, where Unity names many more.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static string persistentDataPath => Directory.CreateDirectory(Player.DataPath).FullName;

        public static void OpenURL(string url) => Player.Print("opens URL " + url);

        public static void Quit()
        {
            Player.Print("app quits");
            Player.QuitRequested = true;
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) => new AsyncOperation();
    }

    /// <summary>Saved in the file PlayerPrefs.txt under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
