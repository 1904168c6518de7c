namespace AC.Shared.Geometry.SolidModel
{
    // A cone, or a cylinder at +-90 degrees: +90 where its face looks to the axis.
    public class Cone : Surface
    {
        public Cone(Vector3 basePoint, Vector3 axis, double radius, double angle)
        {
            BasePoint = basePoint;
            Axis = axis;
            Radius = radius;
            Angle = angle;
        }

        public Vector3 BasePoint { get; }
        public Vector3 Axis { get; }
        public double Radius { get; }
        public double Angle { get; }
    }
}
