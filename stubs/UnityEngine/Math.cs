// Stand-in for the Unity 4 engine (UnityEngine): vectors, rotations and the math helpers the game calls. Not Unity's code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float norm = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / norm, -q.y / norm, -q.z / norm, q.w / norm);
        }

        internal Quaternion Normalized()
        {
            float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            return length > 1e-6f ? new Quaternion(x / length, y / length, z / length, w / length) : identity;
        }

        // Degrees, applied in Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude < 0.5f)
                return identity;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.magnitude < 0.5f)
                r = new Vector3(1f, 0f, 0f);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            else if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            else if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
                q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
            }
            return q.Normalized();
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (cos < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                cos = -cos;
            }
            float wa = 1f - t;
            float wb = t;
            if (cos < 0.9995f)
            {
                float angle = (float)Math.Acos(cos);
                float sin = (float)Math.Sin(angle);
                wa = (float)Math.Sin(wa * angle) / sin;
                wb = (float)Math.Sin(wb * angle) / sin;
            }
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w).Normalized();
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static int seed
        {
            set { s_Random = new System.Random(value); }
        }

        // The max is left out.
        public static int Range(int min, int max)
        {
            return max > min ? s_Random.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            // The result can equal min but never max here, since NextDouble stays below 1; Unity's
            // float Range can return max as well.
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do
                {
                    point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                } while (point.magnitude > 1f);
                return point;
            }
        }
    }
}
