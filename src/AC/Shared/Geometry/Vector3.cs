using System;

namespace AC.Shared.Geometry
{
    /// <summary>
    /// A zero vector has no direction: GetNormalizedCopy gives NaN in every component.
    /// </summary>
    public struct Vector3
    {
        public static readonly Vector3 YAxis = new Vector3(0, 1, 0);
        public static readonly Vector3 ZAxis = new Vector3(0, 0, 1);

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);

        // cross product
        public static Vector3 operator *(Vector3 a, Vector3 b) =>
            new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public Vector3 GetNormalizedCopy() => new Vector3(X / Length, Y / Length, Z / Length);

        // The rotation about the common normal that takes this direction onto the target's.
        public Rotation GetRotationTo(Vector3 target)
        {
            Vector3 from = GetNormalizedCopy();
            Vector3 to = target.GetNormalizedCopy();
            double cos = from.X * to.X + from.Y * to.Y + from.Z * to.Z;
            // This is zero for parallel or opposite directions. The fallback crosses with Y when
            // this direction lies near Z, so its result stays far from zero.
            Vector3 axis = from * to;
            // Parallel or opposite directions have no common normal: turn about any axis normal to this one.
            if (axis.Length == 0)
                axis = from * (Math.Abs(from.Z) < 0.9 ? ZAxis : YAxis);
            // Rounding can put cos just outside [-1, 1], where Acos gives NaN.
            return new Rotation(axis.GetNormalizedCopy(), Math.Acos(Math.Max(-1, Math.Min(1, cos))));
        }
    }
}
