/*
 * An elliptical curve an Edge can carry: a centre, plus a major and a minor axis direction, each
 * with its radius. All values are stored as given, with no check that the axes are perpendicular.
 */
namespace AC.Shared.Geometry.SolidModel
{
    public class Ellipse
    {
        public Ellipse(Vector3 center, Vector3 majorAxis, double majorRadius, Vector3 minorAxis, double minorRadius)
        {
            Center = center;
            MajorAxis = majorAxis;
            MajorRadius = majorRadius;
            MinorAxis = minorAxis;
            MinorRadius = minorRadius;
        }

        public Vector3 Center { get; }
        public Vector3 MajorAxis { get; }
        public double MajorRadius { get; }
        public Vector3 MinorAxis { get; }
        public double MinorRadius { get; }
    }
}
