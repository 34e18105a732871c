// Stand-in for the parts of the Unity engine that the scripts call: plain values, and components and
// services that keep their state for a host to read, with no device behind them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z = 0)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public record struct Color(float r, float g, float b, float a);

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public List<string> triggers = new();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays no sound: the clip counts as playing for its length in game time.
    public class AudioSource : Component
    {
        public AudioClip clip;
        float end;

        public bool isPlaying => Player.time < end;

        public void Play() => end = Player.time + (clip?.length ?? 0);
    }

    // No physics: forces are summed.
    public class Rigidbody2D : Component
    {
        public Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera
    {
        public static Camera main = new Camera();

        /// <summary>
        /// This stub uses one fixed camera: 100 pixels per world unit, with world (0, 0) at screen
        /// (540, 960), so world (1, 1) is screen (640, 1060). In Unity the mapping depends on the
        /// camera's settings.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + 540, p.y * 100 + 960, p.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 540) / 100, (p.y - 960) / 100, p.z);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new();

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var value) ? (float)value : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) ? (int)value : defaultValue;

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath = Path.GetTempPath();
        public static bool isEditor;
        public static string identifier = "com.example.dragon";
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Microphone
    {
        // No device here: nothing records.
        public static bool IsRecording(string deviceName) => false;
    }

    // No Android: the calls are only logged.
    public class AndroidJavaObject
    {
        public static List<(AndroidJavaObject target, string method, object[] args)> Log = new();
        public string className;
        public object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) => Log.Add((this, methodName, args));

        /// <summary>
        /// Always returns default here, where Unity returns the result of the Java method.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(className, args);
        }

        /// <summary>
        /// Returns the field's name for strings, and a new object named after the field otherwise,
        /// where Unity returns the Java field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));

        public override string ToString() => className + "(" + string.Join(", ", args) + ")";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
}
