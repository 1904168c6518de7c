using System;

namespace AC.Shared.Geometry
{
    // A rotation by an angle in radians about a unit axis.
    public struct Rotation
    {
        public Rotation(Vector3 axis, double angle)
        {
            Axis = axis;
            Angle = angle;
        }

        public Vector3 Axis { get; }
        public double Angle { get; }

        // The matrix that rotates a row vector: p' = p * M.
        public Matrix4 GetRotationMatrix()
        {
            double c = Math.Cos(Angle), s = Math.Sin(Angle), t = 1 - c;
            double x = Axis.X, y = Axis.Y, z = Axis.Z;
            Matrix4 matrix = new Matrix4(new double[]
            {
                t * x * x + c,     t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c,     t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c,     0,
                0,                 0,                 0,                 1
            });
            matrix.Transpose();
            return matrix;
        }
    }
}
