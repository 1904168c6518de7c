/*
 * The circle carried by a curved Edge: its centre, the normal of its plane and its radius; it
 * holds no start or end angle.
 */
namespace AC.Shared.Geometry.SolidModel
{
    public class Arc
    {
        public Arc(Vector3 center, Vector3 normal, double radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }

        public Vector3 Center { get; }
        public Vector3 Normal { get; }
        public double Radius { get; }
    }
}
