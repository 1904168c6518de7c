// Stand-in for Inventor's interop types (Autodesk Inventor can't be had here):
// surface bodies and the B-rep geometry that the add-in reads, with only the members that it uses.
namespace Inventor
{
	public interface SurfaceBody
	{
		void GetExistingFacetTolerances(out int ToleranceCount, out double[] ExistingTolerances);
		void CalculateFacets(double Tolerance, out int FacetCount, out int VertexCount, out double[] VertexCoordinates, out double[] NormalVectors, out int[] VertexIndices);
		void GetExistingFacets(double Tolerance, out int FacetCount, out int VertexCount, out double[] VertexCoordinates, out double[] NormalVectors, out int[] VertexIndices);
	}

	/// <summary>
	/// Inventor's SurfaceTypeEnum also has other kinds, such as sphere, torus and B-spline
	/// surfaces, each with a fixed numeric value of its own; here these three take 0, 1 and 2.
	/// </summary>
	public enum SurfaceTypeEnum
	{
		kPlaneSurface,
		kCylinderSurface,
		kConeSurface
	}

	public enum CurveTypeEnum
	{
		kLineCurve,
		kLineSegmentCurve,
		kCircleCurve,
		kCircularArcCurve,
		kEllipseFullCurve,
		kEllipticalArcCurve
	}

	public interface Vector
	{
		double X { get; }
		double Y { get; }
		double Z { get; }
		double Length { get; }
	}

	public interface UnitVector
	{
		double X { get; }
		double Y { get; }
		double Z { get; }
	}

	public interface Cone
	{
		Point BasePoint { get; }
		UnitVector AxisVector { get; }
		double Radius { get; }
		double HalfAngle { get; }
		bool IsExpanding { get; }
	}

	public interface Cylinder
	{
		Point BasePoint { get; }
		UnitVector AxisVector { get; }
		double Radius { get; }
	}

	public interface Circle
	{
		Point Center { get; }
		UnitVector Normal { get; }
		double Radius { get; }
	}

	public interface Arc3d
	{
		Point Center { get; }
		UnitVector Normal { get; }
		double Radius { get; }
	}

	public interface EllipseFull
	{
		Point Center { get; }
		UnitVector Normal { get; }
		Vector MajorAxisVector { get; }
		double MinorMajorRatio { get; }
	}

	/// <summary>
	/// Empty here; Inventor's Vertex also gives its Point.
	/// </summary>
	public interface Vertex
	{
	}

	public interface Edge
	{
		CurveTypeEnum GeometryType { get; }
		object Geometry { get; }
		Vertex StartVertex { get; }
		Vertex StopVertex { get; }
	}

	public interface EdgeLoops
	{
	}

	public interface SurfaceEvaluator
	{
	}
}
