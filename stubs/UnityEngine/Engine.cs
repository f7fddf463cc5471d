// A plain stand-in for the Unity engine: time, input, saved preferences, the application, random
// numbers, colours, vectors and sound, as far as src/ and the start call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        A = 97,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// True during the one frame after the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// The host's key press; the next frame sees it.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    /// <summary>
    /// Ints kept in PlayerPrefs.txt under Application.persistentDataPath: read when first used
    /// there, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string folder;
        private static Dictionary<string, int> ints;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, int> Ints
        {
            get
            {
                if (folder == Application.persistentDataPath) return ints;
                folder = Application.persistentDataPath;
                ints = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                {
                    foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
                    {
                        int cut = line.LastIndexOf('=');
                        ints[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
                    }
                }
                return ints;
            }
        }

        public static bool HasKey(string key)
        {
            return Ints.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Ints.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Ints.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// The folder of the save files; the start sets it, the tests set a temp folder.
        /// </summary>
        public static string persistentDataPath { get; set; }

        /// <summary>
        /// Destroys every live object, calling OnDestroy.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.DestroyAll();
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to max - 1; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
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

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The clips are blank placeholders: a source that does not loop plays only in the frame in
    /// which it was started.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public bool loop;
        private bool playing;
        private int playedIn;

        public bool isPlaying => playing && (loop || playedIn == PlayerLoop.frame);

        public void Play()
        {
            playing = true;
            playedIn = PlayerLoop.frame;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>
    /// There is no Java here: calls do nothing.
    /// </summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
        }
    }
}
