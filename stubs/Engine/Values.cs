// Stand-in of the game engine, not the engine itself: the value types and maths that the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
    }

    /// <summary>Keeps its euler angles, each from 0 to 360.</summary>
    public struct Quaternion
    {
        /// <summary>
        /// Holds only these angles, with no x, y, z, w components or rotation maths as Unity's
        /// Quaternion has.
        /// </summary>
        Vector3 angles;

        public static Quaternion identity => new Quaternion();

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        /// <summary>The yaw and pitch that face along the direction; a zero direction gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            double length = Math.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
            if (length == 0) return identity;
            double toDegrees = 180 / Math.PI;
            return new Quaternion { eulerAngles = new Vector3((float)(-Math.Asin(forward.y / length) * toDegrees), (float)(Math.Atan2(forward.x, forward.z) * toDegrees), 0) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color green => new Color(0, 1, 0, 1);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

        internal static byte ToByte(float value) => (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        /// <summary>An integer from min up to max, max left out.</summary>
        public static int RandomRange(int min, int max) => source.Next(min, max);
    }
}
