// Stand-in for the Unity engine: its value types, clock, screen, log, level loading, saved
// preferences, input, audio and web requests, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max, which Unity's Clamp does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes that only code changes, where Unity reports the real screen.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>The level last asked for; nothing is loaded.</summary>
        public static string loadedLevelName;
        public static void LoadLevel(string name) { loadedLevelName = name; }
    }

    public class Camera : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Kept in memory for as long as the process runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T get<T>(string key, T fallback) { return values.TryGetValue(key, out object v) ? (T)v : fallback; }
        public static string GetString(string key, string defaultValue) { return get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue) { return get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Input
    {
        static bool tapped, down;

        /// <summary>Presses the mouse button for the next frame.</summary>
        public static void Tap() { tapped = true; }
        internal static void nextFrame() { down = tapped; tapped = false; }
        /// <summary>
        /// Only a Tap sets this, and only for button 0; Unity reads the real mouse.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    }

    /// <summary>
    /// An HTTP GET. It is done from the frame after it was made, once its answer is in, so a fetch
    /// always lasts one frame.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string[]> answer;
        readonly int frame;

        public WWW(string url)
        {
            frame = Time.frameCount;
            answer = get(url);
        }

        static async Task<string[]> get(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return response.IsSuccessStatusCode ? new[] { body, null } : new[] { string.Empty, (int)response.StatusCode + " " + response.ReasonPhrase };
            }
            catch (Exception e)
            {
                return new[] { string.Empty, e.Message };
            }
        }

        /// <summary>
        /// Blocks the frame for up to 15 seconds waiting for the answer, whereas Unity's isDone
        /// only reports progress.
        /// </summary>
        public bool isDone { get { return Time.frameCount > frame && answer.Wait(TimeSpan.FromSeconds(15)); } }
        public string text { get { return isDone ? answer.Result[0] : string.Empty; } }
        public string error { get { return isDone ? answer.Result[1] : null; } }
    }
}
