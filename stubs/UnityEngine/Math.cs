// Stand-in for the game engine's math types (Vector3, Quaternion, Color): the engine cannot be had
// outside itself, so these do the same math with System.Numerics, in the engine's left-handed
// convention with angles in degrees.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal N.Vector3 Numerics => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Numerics + b.Numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Numerics - b.Numerics);
        public static Vector3 operator -(Vector3 a) => From(-a.Numerics);

        /// <summary>Multiplies component by component.</summary>
        public static Vector3 Scale(Vector3 a, Vector3 b) => From(a.Numerics * b.Numerics);

        /// <summary>The angle between the two directions in degrees, 0 to 180.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            var length = from.Numerics.Length() * to.Numerics.Length();
            if (length < 1e-15f)
            {
                return 0;
            }
            var cos = Math.Clamp(N.Vector3.Dot(from.Numerics, to.Numerics) / length, -1f, 1f);
            return MathF.Acos(cos) * 180f / MathF.PI;
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        private const float Rad = MathF.PI / 180f;
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal N.Quaternion Numerics => new N.Quaternion(x, y, z, w);
        private static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        /// <summary>b is applied first, then a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Numerics * b.Numerics);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Numerics, q.Numerics));

        public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Numerics));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numerics), angle * Rad));

        /// <summary>Turns z degrees around the z axis, then x around the x axis, then y around the y axis.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            From(N.Quaternion.CreateFromYawPitchRoll(euler.y * Rad, euler.x * Rad, euler.z * Rad));

        /// <summary>The rotation whose forward is forward and whose up leans towards up.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var z = N.Vector3.Normalize(forward.Numerics);
            var x = N.Vector3.Normalize(N.Vector3.Cross(up.Numerics, z));
            var y = N.Vector3.Cross(z, x);
            return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        /// <summary>The angles Euler takes to make this rotation, each from 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var sinX = Math.Clamp(-2 * (y * z - w * x), -1f, 1f);
                float ax = MathF.Asin(sinX), ay, az;
                if (MathF.Abs(sinX) > 0.9999f)
                {
                    // Looking straight up or down: y and z turn about the same axis, so z is 0.
                    ay = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                    az = 0;
                }
                else
                {
                    ay = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    az = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        private static float Degrees(float radians) => (radians / Rad % 360 + 360) % 360;
    }

    /// <summary>A colour with components from 0 to 1.</summary>
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}
