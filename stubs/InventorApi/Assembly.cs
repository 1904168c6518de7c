// Stand-in for Inventor's interop types (Autodesk Inventor can't be had here):
// component definitions and occurrences, with only the members that the add-in uses.
using System.Collections;

namespace Inventor
{
	/// <summary>
	/// Empty here. Inventor's ComponentDefinition declares many members.
	/// </summary>
	public interface ComponentDefinition
	{
	}

	public interface AssemblyComponentDefinition : ComponentDefinition
	{
		ComponentOccurrences Occurrences { get; }
		Parameters Parameters { get; }
		object Document { get; }
	}

	public interface ComponentOccurrences : IEnumerable
	{
	}

	public interface ComponentOccurrencesEnumerator : IEnumerable
	{
	}

	public interface ComponentOccurrence
	{
		string Name { get; }
		DocumentTypeEnum DefinitionDocumentType { get; }
		ComponentDefinition Definition { get; }
		ComponentOccurrencesEnumerator SubOccurrences { get; }
		SurfaceBodies SurfaceBodies { get; }
		Matrix Transformation { get; }
		RenderStyle GetRenderStyle(out StyleSourceTypeEnum StyleSourceType);
	}
}
