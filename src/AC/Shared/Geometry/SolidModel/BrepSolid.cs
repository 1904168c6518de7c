namespace AC.Shared.Geometry.SolidModel
{
    // A solid given by its boundary surfaces and edges.
    public class BrepSolid : ISolid
    {
    }
}
