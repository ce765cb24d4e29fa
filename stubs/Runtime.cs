// Stand-in of the engine's time, application, screen, log, input and saved-settings classes:
// written from what src/ calls, not the engine itself. The host sets the input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 1f / Engine.FramesPerSecond; } }
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static Vector3 mousePosition;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>The phone this stands in for has no mouse: no button is ever pressed.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began, Ended }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}
