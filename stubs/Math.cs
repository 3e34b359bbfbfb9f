// Stand-in for the Unity engine's math types, not the engine: vectors, rotations about z,
// matrices, colours and random numbers, with the members the game's scripts call.
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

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

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>
        /// Compares exactly, so vectors that differ only by rounding are unequal here, whereas
        /// Unity's == treats vectors closer than a tiny tolerance as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public override bool Equals(object other) { return other is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
        public override string ToString() { return "(" + x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + y.ToString("0.00", CultureInfo.InvariantCulture) + ")"; }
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Exact comparison as for Vector2, unlike Unity's tolerant comparison.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        /// <summary>
        /// Prints only x and y and drops z, whereas Unity's Vector3.ToString prints all three
        /// components.
        /// </summary>
        public override string ToString() { return ((Vector2)this).ToString(); }
    }

    /// <summary>Only turns about z: eulerAngles.z in 0..360.</summary>
    public struct Quaternion
    {
        private readonly float z;

        internal Quaternion(float z) { this.z = z; }

        public static Quaternion identity { get { return new Quaternion(0); } }

        public Vector3 eulerAngles { get { return new Vector3(0, 0, z); } }
    }

    public struct Matrix4x4
    {
        [InlineArray(16)]
        private struct Cells
        {
            private float cell;
        }

        private Cells cells;

        /// <summary>Entries by index, column by column, as the engine numbers them.</summary>
        public float this[int index]
        {
            get { return cells[index]; }
            set { cells[index] = value; }
        }

        private float this[int row, int column] { set { cells[row + column * 4] = value; } }

        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            Matrix4x4 m = new Matrix4x4();
            m[0, 0] = 2 / (right - left);
            m[1, 1] = 2 / (top - bottom);
            m[2, 2] = -2 / (zFar - zNear);
            m[0, 3] = -(right + left) / (right - left);
            m[1, 3] = -(top + bottom) / (top - bottom);
            m[2, 3] = -(zFar + zNear) / (zFar - zNear);
            m[3, 3] = 1;
            return m;
        }

        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float cotangent = 1 / (float)Math.Tan(fov * Math.PI / 360);
            Matrix4x4 m = new Matrix4x4();
            m[0, 0] = cotangent / aspect;
            m[1, 1] = cotangent;
            m[2, 2] = -(zFar + zNear) / (zFar - zNear);
            m[2, 3] = -2 * zFar * zNear / (zFar - zNear);
            m[3, 2] = -1;
            return m;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>host: the same numbers in every run from this seed.</summary>
        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }

        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back here, while Unity's float Range
        /// includes max; for min 0 and max 1 the result lies from 0 up to but not including 1.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (Vector3.Distance(v, Vector3.zero) > 1);
                return v;
            }
        }
    }
}
