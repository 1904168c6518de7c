namespace AC.Shared.Geometry.SolidModel
{
    // A solid that a body can be made of: faceted or boundary represented.
    public interface ISolid
    {
    }
}
