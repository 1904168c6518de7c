/*
 * A mesh solid: one vertex list shared by faces of indices into it, grown with Add and moved in
 * place with Transform.
 */
using System.Collections.Generic;
using System.Linq;

namespace AC.Shared.Geometry.SolidModel
{
    public class FacetedSolid : ISolid
    {
        public FacetedSolid(List<Vector3> vertices, List<List<int>> faces)
        {
            Add(vertices, faces);
        }

        public List<Vector3> Vertices { get; } = new List<Vector3>();
        public List<Facet> Faces { get; } = new List<Facet>();

        // Appends the vertices and the faces, whose indices count from the first of the vertices given.
        public void Add(List<Vector3> vertices, List<List<int>> faces)
        {
            // Offsetting by the count before appending keeps every face pointing at its own
            // vertices: with 4 vertices held, adding 3 more with face [0, 1, 2] stores [4, 5, 6].
            int offset = Vertices.Count;
            Vertices.AddRange(vertices);
            Faces.AddRange(faces.Select(face => new Facet(face.Select(index => index + offset).ToList())));
        }

        public void Transform(Matrix4 matrix)
        {
            // Each vertex is moved as a row vector, p * M; the faces keep their indices.
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vertices[i] = matrix.TransformPoint(Vertices[i]);
            }
        }
    }
}
