/*
 * Names an attribute and the .NET type of its values; the document writes that type's full name.
 */
using System;

namespace AC.Applications.StruWalker.Controls
{
    public class AttributeDefinition
    {
        public AttributeDefinition(string name, Type dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public string Name { get; }
        public Type DataType { get; }
    }
}
