namespace AC.Shared.Geometry.SolidModel
{
    // A vertex of a boundary represented solid.
    public class Vertex
    {
    }
}
