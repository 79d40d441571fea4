// A plain stand-in of the Unity engine, not Unity itself: PlayerPrefs, Resources, Application,
// Input, Random, Screen, Debug, Time and the value types that the game's scripts use, plus AOT's
// MonoPInvokeCallback attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Kept in memory and, where the host names a file, in it as plain key=value lines.
    /// </summary>
    public static class PlayerPrefs {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        public static void SetString(string key, string value) {
            values[key] = value;
            if (file != null) {
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }

        public static string GetString(string key) {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue) {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static bool HasKey(string key) {
            return values.ContainsKey(key);
        }

        internal static void Open(string path) {
            file = path;
            if (File.Exists(path)) {
                foreach (var line in File.ReadAllLines(path)) {
                    int i = line.IndexOf('=');
                    if (i > 0) {
                        values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
        }

        internal static void Clear() {
            values.Clear();
            file = null;
        }
    }

    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            return Host.prefabs.TryGetValue(path, out var prefab) ? prefab as T : null;
        }
    }

    public static class Application {
        /// <summary>
        /// Ends the host's run after the current frame.
        /// </summary>
        public static void Quit() {
            Host.quit = true;
        }
    }

    public enum KeyCode {
        None = 0,
        Escape = 27
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) {
            return key == Host.key;
        }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is left out.
        /// </summary>
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }

        /// <summary>
        /// max is included.
        /// </summary>
        public static float Range(float min, float max) {
            return min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
        }
    }

    public enum ScreenOrientation {
        Portrait = 1
    }

    public static class Screen {
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time {
        /// <summary>
        /// Game time of the current frame, in seconds since the scene began.
        /// </summary>
        public static float time { get { return (float)Host.time; } }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }
}

namespace AOT {
    /// <summary>
    /// Marks a method that native code calls back; nothing reads it here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute {
        public MonoPInvokeCallbackAttribute(Type type) {
        }
    }
}
