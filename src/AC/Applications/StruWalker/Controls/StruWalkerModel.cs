/*
 * Holds one imported model: its source, name, identifier and rotation, plus flat lists of
 * attribute definitions, assemblies and entities that StruWalkerDocument writes in list order. The
 * Add methods only append, with no check for duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AC.Shared.Geometry;

namespace AC.Applications.StruWalker.Controls
{
    public class StruWalkerModel
    {
        public enum ModelSource
        {
            Inventor
        }

        public StruWalkerModel(ModelSource source)
        {
            Source = source;
        }

        public ModelSource Source { get; }
        public string Name { get; set; }
        public string Identifier { get; set; }
        /// <summary>
        /// Identity builds a new matrix on each read, so transposing one model's rotation leaves
        /// every other model's alone.
        /// </summary>
        public Matrix4 ModelRotation { get; set; } = Matrix4.Identity;
        public List<AttributeDefinition> AttributeDefinitions { get; } = new List<AttributeDefinition>();
        public List<Assembly> Assemblies { get; } = new List<Assembly>();
        public List<Entity> Entities { get; } = new List<Entity>();

        // The definition of that name, or null when there is none.
        public AttributeDefinition GetAttributeDefinition(string name)
        {
            // The == comparison is ordinal and case-sensitive; when two definitions share a name,
            // the one added first is returned.
            return AttributeDefinitions.FirstOrDefault(definition => definition.Name == name);
        }

        public AttributeDefinition AddAttributeDefinition(string name, Type dataType)
        {
            AttributeDefinition definition = new AttributeDefinition(name, dataType);
            AttributeDefinitions.Add(definition);
            return definition;
        }

        public void AddAssembly(Assembly assembly)
        {
            Assemblies.Add(assembly);
        }

        public void AddEntity(Entity entity)
        {
            Entities.Add(entity);
        }
    }
}
