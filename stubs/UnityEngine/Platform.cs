// Stand-in for Unity's player services (UnityEngine): time, input, prefs, application, screen and the
// device, set by the host example frame by frame instead of by an Android phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double m_time, m_realtime;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return (float)m_time; } }
        public static float realtimeSinceStartup { get { return (float)m_realtime; } }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            m_time += deltaTime;
            m_realtime += seconds;
        }

        internal static void Reset()
        {
            m_time = m_realtime = deltaTime = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { Escape = 27, Menu = 319 }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode[] keys_held = new KeyCode[0];
        public static bool mouse_held, mouse_down, mouse_up;
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the right and middle buttons as
        /// 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse_held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouse_up; }
        public static bool GetKey(KeyCode key) { return keys_held.Contains(key); }
    }

    // Kept in a plain text file, one key a line: TYPE KEY VALUE. With no file named, in memory only.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> m_prefs = new Dictionary<string, object>();
        static string m_file;

        public static string file
        {
            get { return m_file; }
            set
            {
                m_file = value;
                m_prefs.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (string[] parts in File.ReadAllLines(value).Select(line => line.Split(' ', 3)).Where(parts => parts.Length == 3))
                    m_prefs[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
            }
        }

        public static bool HasKey(string key) { return m_prefs.ContainsKey(key); }
        public static int GetInt(string key, int default_value = 0) { return m_prefs.TryGetValue(key, out object value) && value is int number ? number : default_value; }
        public static float GetFloat(string key, float default_value = 0) { return m_prefs.TryGetValue(key, out object value) && value is float number ? number : default_value; }
        public static string GetString(string key, string default_value = "") { return m_prefs.TryGetValue(key, out object value) && value is string text ? text : default_value; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            m_prefs.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            if (m_prefs.TryGetValue(key, out object old) && old.Equals(value)) return;
            m_prefs[key] = value;
            Save();
        }

        /// <summary>
        /// The whole file is rewritten on every change here, whereas Unity writes preferences to
        /// disk on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Save()
        {
            if (m_file == null) return;
            File.WriteAllLines(m_file, m_prefs.Select(pref => (pref.Value is int ? "int " : pref.Value is float ? "float " : "string ") + pref.Key + " " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture)));
        }
    }

    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable }

    public static class Application
    {
        /// <summary>
        /// Both values are fixed here, while Unity reports the platform the player runs on and its
        /// current network state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        public static void LoadLevel(string level_name) { Engine.m_level_to_load = level_name; }
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The same fixed value on every run here, where Unity gives each device its own
        /// identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "3f2a9c1e7b6d4058a1c2e9f07d3b5a64"; } }
    }

    public enum iPhoneGeneration { iPhone, iPhone3G, iPodTouch1Gen, iPodTouch2Gen, iPad1Gen, iPhone4, Unknown }

    public static class iPhoneSettings
    {
        public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
    }

    public static class iPhoneUtils
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        /// <summary>
        /// Internal here, so game scripts cannot call it, though Unity's Debug.LogError is public.
        /// </summary>
        internal static void LogError(object message) { Console.WriteLine("error: " + message); }
    }
}
