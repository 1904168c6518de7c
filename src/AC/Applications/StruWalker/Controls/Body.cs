/*
 * Pairs a model with its solid: either a faceted solid, which leaves Flag false and Level 0, or a
 * B-rep solid with the flag and level given.
 */
using AC.Shared.Geometry.SolidModel;

namespace AC.Applications.StruWalker.Controls
{
    public class Body
    {
        public Body(StruWalkerModel model, FacetedSolid solid)
        {
            Model = model;
            Solid = solid;
        }

        // A B-rep body; its flag and level are kept as given.
        public Body(StruWalkerModel model, BrepSolid solid, bool flag, int level)
        {
            Model = model;
            Solid = solid;
            Flag = flag;
            Level = level;
        }

        public StruWalkerModel Model { get; }
        public ISolid Solid { get; }
        public bool Flag { get; }
        public int Level { get; }
    }
}
