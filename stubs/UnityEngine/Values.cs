// Stand-in for the Unity engine: the plain value types, maths and random numbers that src/ uses.
namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => System.MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>A rotation kept as the Euler angles it was made from; Unity's Z, X, Y order.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

        internal Vector3 Rotate(Vector3 v)
        {
            const float deg = System.MathF.PI / 180;
            var q = System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * deg, euler.x * deg, euler.z * deg);
            var r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

        public static Color white => new Color(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        /// <summary>
        /// Prints as (x,y widthxheight) rounded to whole numbers, unlike Unity, which labels x, y,
        /// width and height and gives each two decimals.
        /// </summary>
        public override string ToString() => $"({x:0},{y:0} {width:0}x{height:0})";
    }

    public static class Mathf
    {
        public static float Sin(float f) => System.MathF.Sin(f);
        /// <summary>
        /// Unlike Unity, which clamps the result to between 0 and length, nothing is clamped here.
        /// </summary>
        public static float Repeat(float t, float length) => t - System.MathF.Floor(t / length) * length;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int seed { set { rng = new System.Random(value); } }

        /// <summary>min is included and max left out, also when min is above max.</summary>
        public static int Range(int min, int max) => min <= max ? min + rng.Next(max - min) : min - rng.Next(min - max);

        public static float Range(float min, float max) => min + (float)(rng.Next(0x1000001) / (double)0x1000000) * (max - min);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
