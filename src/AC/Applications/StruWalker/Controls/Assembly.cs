/*
 * Holds a list of entities, its attributes and an optional parent assembly, all tied to one model;
 * AddEntity only appends, so the same entity can be added twice.
 */
using System.Collections.Generic;

namespace AC.Applications.StruWalker.Controls
{
    public class Assembly
    {
        public Assembly(StruWalkerModel model)
        {
            Model = model;
        }

        public StruWalkerModel Model { get; }
        public Assembly ParentAssembly { get; set; }
        public AttributeCollection Attributes { get; } = new AttributeCollection();
        public List<Entity> Entities { get; } = new List<Entity>();

        public void AddEntity(Entity entity)
        {
            Entities.Add(entity);
        }
    }
}
