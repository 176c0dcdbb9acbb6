// Stand-in for the Unity engine's values and services. There is no renderer, browser or speaker
// here: a screenshot is a blank image, OpenURL and AudioSource print what they would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public void Normalize() { float m = magnitude; this = m > 1e-5f ? this * (1 / m) : zero; }
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Rotates about z, then x, then y, as Unity does.
        public static Quaternion Euler(Vector3 e)
        {
            float r = Mathf.PI / 360;
            float cx = Mathf.Cos(e.x * r), sx = Mathf.Sin(e.x * r), cy = Mathf.Cos(e.y * r), sy = Mathf.Sin(e.y * r), cz = Mathf.Cos(e.z * r), sz = Mathf.Sin(e.z * r);
            return new Quaternion(cy * sx * cz + cx * sy * sz, cx * sy * cz - cy * sx * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    // The start program sets the mouse and the key released; the edges are taken at each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButton;
        public static KeyCode keyUp;
        static bool held, down, up;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyUp(KeyCode key) => key == keyUp;

        internal static void BeginFrame()
        {
            down = mouseButton && !held;
            up = !mouseButton && held;
            held = mouseButton;
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    // An orthographic camera.
    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5;

        float Scale => Screen.height / 2f / orthographicSize;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * Scale, Screen.height / 2f + (p.y - c.y) * Scale, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / Scale, c.y + (p.y - Screen.height / 2f) / Scale, c.z + p.z);
        }
    }

    public class Canvas : MonoBehaviour { }

    public class ScriptableObject : Object { }

    public static class Debug
    {
        public static bool isDebugBuild => true;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "persistent");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }

    // Kept in a file under persistentDataPath, written by Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => int.Parse(Prefs[key]);
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public class AudioClip : Object { }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop;
        bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("AudioSource.Play " + clip + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("AudioSource.Stop " + clip);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("AudioSource.PlayOneShot " + clip);
    }

    // Writes a blank PNG of the screen's size at the end of the frame, under persistentDataPath as
    // on a phone.
    public static class ScreenCapture
    {
        static List<string> pending = new List<string>();

        public static void CaptureScreenshot(string filename) => pending.Add(Path.Combine(Application.persistentDataPath, filename));

        internal static void EndOfFrame()
        {
            foreach (string path in pending)
            {
                var pixels = new MemoryStream();
                using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                    z.Write(new byte[(Screen.width * 3 + 1) * Screen.height]);
                var png = new MemoryStream();
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(png, "IHDR", Int(Screen.width).Concat(Int(Screen.height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
                Chunk(png, "IDAT", pixels.ToArray());
                Chunk(png, "IEND", new byte[0]);
                File.WriteAllBytes(path, png.ToArray());
            }
            pending.Clear();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = ~0u;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
            s.Write(Int(data.Length));
            s.Write(body);
            s.Write(Int((int)~crc));
        }

        static byte[] Int(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Reads a text file shipped under Resources/ beside the program.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
            => new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) } as T;
    }
}
