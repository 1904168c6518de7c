using System.Drawing;
using AC.Shared.Geometry;

namespace AC.Applications.StruWalker.Controls
{
    // A body placed in the model by a matrix, in a colour.
    public class Entity
    {
        public Entity(StruWalkerModel model, Body body, Matrix4 matrix, Color color)
        {
            Model = model;
            Body = body;
            Matrix = matrix;
            Color = color;
        }

        public StruWalkerModel Model { get; }
        public Body Body { get; }
        public Matrix4 Matrix { get; }
        public Color Color { get; }
        public AttributeCollection Attributes { get; } = new AttributeCollection();
    }
}
