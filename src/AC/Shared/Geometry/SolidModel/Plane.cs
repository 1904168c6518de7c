/*
 * A planar surface: a point it passes through and its normal, both stored as given.
 */
namespace AC.Shared.Geometry.SolidModel
{
    public class Plane : Surface
    {
        public Plane(Vector3 rootPoint, Vector3 normal)
        {
            RootPoint = rootPoint;
            Normal = normal;
        }

        public Vector3 RootPoint { get; }
        public Vector3 Normal { get; }
    }
}
