using System.Collections.Generic;

namespace AC.Applications.StruWalker.Controls
{
    // Attribute values keyed by their definition.
    public class AttributeCollection : Dictionary<AttributeDefinition, object>
    {
    }
}
