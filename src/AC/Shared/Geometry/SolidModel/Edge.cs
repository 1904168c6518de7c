namespace AC.Shared.Geometry.SolidModel
{
    // An edge between two vertices: a line where it has no curve, else an Arc or an Ellipse.
    public class Edge
    {
        public Edge(Vertex start, Vertex end, object curve = null)
        {
            Start = start;
            End = end;
            Curve = curve;
        }

        public Vertex Start { get; }
        public Vertex End { get; }
        public object Curve { get; }
    }
}
