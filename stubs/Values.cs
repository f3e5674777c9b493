// Stand-in for the Unity engine's value types and static services (not Unity, not rebuilt): only
// the members that src/ calls, doing plain real work.
using System;
using System.Collections.Generic;
using System.IO;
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
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>A turn of angle degrees about axis; a positive angle about forward turns up to the left.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>Draws only in the editor; does nothing here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.time;
    }

    public static class Application
    {
        /// <summary>The host stops when this is raised.</summary>
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>In memory; the host loads them from a file and saves them back, as the device keeps them.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>One key a line: key, i or s, value, split by tabs.</summary>
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
        }

        public static void Save() =>
            File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
    }
}
