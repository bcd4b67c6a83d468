// Stand-in for UnityEngine's Vector3, Quaternion, Color and Random: the arithmetic the scripts use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Random.Range draws from one shared System.Random, so its numbers differ from Unity's and
    /// cannot be seeded, since this stub has no InitState. Color is empty.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float distance = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return current + way * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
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

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>
        /// Rotates z degrees around the z axis, then x around the x axis, then y around the y axis.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Around(y, 0f, 1f, 0f) * Around(x, 1f, 0f, 0f) * Around(z, 0f, 0f, 1f);
        }

        static Quaternion Around(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var twice = new Vector3(2f * (q.y * v.z - q.z * v.y), 2f * (q.z * v.x - q.x * v.z), 2f * (q.x * v.y - q.y * v.x));
            return v + twice * q.w + new Vector3(q.y * twice.z - q.z * twice.y, q.z * twice.x - q.x * twice.z, q.x * twice.y - q.y * twice.x);
        }

        /// <summary>
        /// Turns from a toward b along the shorter arc by the share t, clamped to 0..1.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            double ka = 1.0 - t, kb = t;
            if (dot < 0.9995f)
            {
                double angle = Math.Acos(dot);
                ka = Math.Sin(ka * angle) / Math.Sin(angle);
                kb = Math.Sin(kb * angle) / Math.Sin(angle);
            }
            var q = new Quaternion((float)(ka * a.x + kb * b.x), (float)(ka * a.y + kb * b.y), (float)(ka * a.z + kb * b.z), (float)(ka * a.w + kb * b.w));
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    /// <summary>
    /// Color has no fields in this stub, unlike Unity's Color, which carries r, g, b and a.
    /// </summary>
    public struct Color
    {
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
