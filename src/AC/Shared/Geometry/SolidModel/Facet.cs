using System.Collections.Generic;

namespace AC.Shared.Geometry.SolidModel
{
    // A face of a faceted solid: the 0-based indices of its vertices.
    public class Facet
    {
        public Facet(List<int> indices)
        {
            Indices = indices;
        }

        public List<int> Indices { get; }
    }
}
