namespace AC.Shared.Geometry.SolidModel
{
    // The geometry of a face of a boundary represented solid.
    public abstract class Surface
    {
    }
}
