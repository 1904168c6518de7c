// Stand-in for Autodesk Inventor's documents: parts and assemblies held in memory,
// read from a small XML file of this stand-in's own (see Sample.xml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Inventor;

namespace InventorHost
{
    // A collection as Inventor hands it out: enumerable through its own GetEnumerator.
    public class Items<T> : List<T>
    {
        public new IEnumerator GetEnumerator()
        {
            return base.GetEnumerator();
        }
    }

    public class ObjectsEnumerator : Items<object>, Inventor.ObjectsEnumerator { }
    public class PropertySet : Items<Inventor.Property>, Inventor.PropertySet { }
    public class PropertySets : Items<Inventor.PropertySet>, Inventor.PropertySets { }
    public class SurfaceBodies : Items<Inventor.SurfaceBody>, Inventor.SurfaceBodies { }

    // Hands its occurrences on as Inventor.ComponentOccurrence, through InterfaceProxy.
    public class ComponentOccurrences : List<ComponentOccurrence>, Inventor.ComponentOccurrences, ComponentOccurrencesEnumerator
    {
        public new IEnumerator GetEnumerator()
        {
            return this.Select(occurrence => InterfaceProxy.For(typeof(Inventor.ComponentOccurrence), occurrence)).GetEnumerator();
        }
    }

    public class Property : Inventor.Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    // Inventor keeps lengths in centimetres.
    public class Parameter : Inventor.Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// Never set, so it is always the enum's default, whereas Inventor's Parameter.Type names
        /// the kind of parameter object.
        /// </summary>
        public ObjectTypeEnum Type { get; }
    }

    /// <summary>
    /// Only a name works as the index here, because of the cast to string, whereas Inventor's
    /// Parameters.Item also accepts a 1-based position.
    /// </summary>
    public class Parameters : Items<Inventor.Parameter>, Inventor.Parameters
    {
        // Fails, as Inventor does, when there is no parameter of that name.
        public Inventor.Parameter this[object index] => this.Single(parameter => ((Parameter)parameter).Name == (string)index);
    }

    // Inventor's matrix: cells row by row, transforming a point as a column vector.
    public class Matrix
    {
        public double[] Cells = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        public void GetMatrixData(ref double[] cells)
        {
            cells = (double[])Cells.Clone();
        }

        // this * other: other's transformation first, then this one.
        public Matrix Times(Matrix other)
        {
            Matrix product = new Matrix();
            for (int cell = 0; cell < 16; cell++)
            {
                product.Cells[cell] = Enumerable.Range(0, 4).Sum(k => Cells[cell / 4 * 4 + k] * other.Cells[k * 4 + cell % 4]);
            }
            return product;
        }

        public double[] TransformPoints(double[] coordinates)
        {
            return coordinates.Select((value, i) => Enumerable.Range(0, 3)
                .Sum(k => Cells[i % 3 * 4 + k] * coordinates[i - i % 3 + k]) + Cells[i % 3 * 4 + 3]).ToArray();
        }
    }

    public class RenderStyle : Inventor.RenderStyle
    {
        public byte Red, Green, Blue;

        public double Opacity { get; set; }

        public void GetDiffuseColor(out byte red, out byte green, out byte blue)
        {
            red = Red;
            green = Green;
            blue = Blue;
        }
    }

    // A triangle mesh: vertex coordinates and 1-based indices, as CalculateFacets gives them,
    // and the facets that already exist, each a mesh of its own, by their tolerance.
    public class SurfaceBody : Inventor.SurfaceBody
    {
        public double[] Coordinates;
        public int[] Indices;
        public Dictionary<double, SurfaceBody> ExistingFacets;

        public SurfaceBody Transformed(Matrix matrix)
        {
            return new SurfaceBody { Coordinates = matrix.TransformPoints(Coordinates), Indices = Indices,
                ExistingFacets = ExistingFacets.ToDictionary(facets => facets.Key, facets => facets.Value.Transformed(matrix)) };
        }

        public void GetExistingFacetTolerances(out int toleranceCount, out double[] existingTolerances)
        {
            existingTolerances = ExistingFacets.Keys.ToArray();
            toleranceCount = existingTolerances.Length;
        }

        // Normals are not kept: an empty array stands for them.
        public void CalculateFacets(double tolerance, out int facetCount, out int vertexCount,
            out double[] vertexCoordinates, out double[] normalVectors, out int[] vertexIndices)
        {
            // The tolerance is ignored and the stored arrays themselves are returned, whereas
            // Inventor computes facets to the tolerance asked for.
            facetCount = Indices.Length / 3;
            vertexCount = Coordinates.Length / 3;
            vertexCoordinates = Coordinates;
            normalVectors = new double[0];
            vertexIndices = Indices;
        }

        // Fails, as Inventor does, where no facets exist at that tolerance.
        public void GetExistingFacets(double tolerance, out int facetCount, out int vertexCount,
            out double[] vertexCoordinates, out double[] normalVectors, out int[] vertexIndices)
        {
            ExistingFacets[tolerance].CalculateFacets(tolerance, out facetCount, out vertexCount, out vertexCoordinates, out normalVectors, out vertexIndices);
        }
    }

    // A document, which is also its own component definition.
    public abstract class Document : Inventor.Document
    {
        public string DisplayName { get; set; }
        public PropertySets PropertySets { get; } = new PropertySets();
        public Parameters Parameters { get; } = new Parameters();
    }

    public class PartDocument : Document, Inventor.PartDocument, PartComponentDefinition, ComponentDefinition
    {
        public SurfaceBodies SurfaceBodies { get; } = new SurfaceBodies();
        /// <summary>
        /// Never set, so it is always the enum's default, whereas Inventor gives
        /// kPartDocumentObject for a part.
        /// </summary>
        public ObjectTypeEnum Type { get; }
        public PartComponentDefinition ComponentDefinition => this;
        object PartComponentDefinition.Document => this;
        Inventor.PropertySets Inventor.PartDocument.PropertySets => PropertySets;
        Inventor.Parameters PartComponentDefinition.Parameters => Parameters;
        Inventor.SurfaceBodies PartComponentDefinition.SurfaceBodies => SurfaceBodies;
    }

    public class AssemblyDocument : Document, Inventor.AssemblyDocument, AssemblyComponentDefinition
    {
        public ComponentOccurrences Occurrences { get; } = new ComponentOccurrences();
        public AssemblyComponentDefinition ComponentDefinition => this;
        object AssemblyComponentDefinition.Document => this;
        Inventor.PropertySets Inventor.AssemblyDocument.PropertySets => PropertySets;
        Inventor.Parameters AssemblyComponentDefinition.Parameters => Parameters;
        Inventor.ComponentOccurrences AssemblyComponentDefinition.Occurrences => Occurrences;
    }

    // An occurrence as the top assembly sees it: its transformation and its bodies
    // are those in the top assembly's space, through every assembly above it.
    // It reaches the add-in as Inventor.ComponentOccurrence through InterfaceProxy.
    public class ComponentOccurrence
    {
        public string Name { get; set; }
        public Document Document;
        public Matrix LocalTransformation = new Matrix();
        public ComponentOccurrence Parent;
        public RenderStyle Style;

        public DocumentTypeEnum DefinitionDocumentType => Document is PartDocument
            ? DocumentTypeEnum.kPartDocumentObject : DocumentTypeEnum.kAssemblyDocumentObject;
        public ComponentDefinition Definition => (ComponentDefinition)Document;
        public Matrix Transformation => Parent == null ? LocalTransformation : Parent.Transformation.Times(LocalTransformation);

        public ComponentOccurrencesEnumerator SubOccurrences
        {
            get
            {
                ComponentOccurrences occurrences = new ComponentOccurrences();
                foreach (ComponentOccurrence occurrence in (Document as AssemblyDocument)?.Occurrences.ToList() ?? new List<ComponentOccurrence>())
                {
                    occurrences.Add(new ComponentOccurrence { Name = occurrence.Name, Document = occurrence.Document,
                        LocalTransformation = occurrence.LocalTransformation, Parent = this, Style = occurrence.Style });
                }
                return occurrences;
            }
        }

        public SurfaceBodies SurfaceBodies
        {
            get
            {
                SurfaceBodies bodies = new SurfaceBodies();
                foreach (SurfaceBody body in (Document as PartDocument)?.SurfaceBodies ?? new SurfaceBodies())
                {
                    bodies.Add(body.Transformed(Transformation));
                }
                return bodies;
            }
        }

        public Inventor.RenderStyle GetRenderStyle(out StyleSourceTypeEnum styleSourceType)
        {
            // With no Style it returns null while reporting kPartRenderStyle, whereas Inventor
            // returns the part's own render style.
            styleSourceType = Style == null ? StyleSourceTypeEnum.kPartRenderStyle : StyleSourceTypeEnum.kOverrideRenderStyle;
            return Style;
        }
    }

    public static class DocumentFile
    {
        // <Part Name> or <Assembly Name> with <PropertySet><Property Name Type Value/></PropertySet>,
        // <Parameter Name Value/> (cm), a part's <Body Vertices Indices> with the <Facets Tolerance Vertices Indices/>
        // that already exist, and an assembly's
        // <Occurrence Name Matrix Color Opacity> each holding the <Part> or <Assembly> it places.
        public static Document Load(string path)
        {
            return Read(XElement.Load(path));
        }

        private static Document Read(XElement element)
        {
            Document document = element.Name == "Part" ? (Document)new PartDocument() : new AssemblyDocument();
            document.DisplayName = (string)element.Attribute("Name");
            foreach (XElement set in element.Elements("PropertySet"))
            {
                PropertySet properties = new PropertySet();
                properties.AddRange(set.Elements("Property").Select(property => new Property
                    { Name = (string)property.Attribute("Name"), Value = Value(property) }));
                document.PropertySets.Add(properties);
            }
            document.Parameters.AddRange(element.Elements("Parameter").Select(parameter => new Parameter
                { Name = (string)parameter.Attribute("Name"), Value = (double)parameter.Attribute("Value") }));
            (document as PartDocument)?.SurfaceBodies.AddRange(element.Elements("Body").Select(Body));
            (document as AssemblyDocument)?.Occurrences.AddRange(element.Elements("Occurrence").Select(occurrence => new ComponentOccurrence
            {
                Name = (string)occurrence.Attribute("Name"),
                Document = Read(occurrence.Elements().Single()),
                LocalTransformation = occurrence.Attribute("Matrix") == null ? new Matrix() : new Matrix { Cells = Numbers(occurrence.Attribute("Matrix")) },
                Style = occurrence.Attribute("Color") == null ? null : Style(Numbers(occurrence.Attribute("Color")), (double?)occurrence.Attribute("Opacity") ?? 1)
            }));
            return document;
        }

        private static SurfaceBody Body(XElement body)
        {
            return new SurfaceBody
            {
                Coordinates = Numbers(body.Attribute("Vertices")),
                Indices = Numbers(body.Attribute("Indices")).Select(index => (int)index).ToArray(),
                ExistingFacets = body.Elements("Facets").ToDictionary(facets => (double)facets.Attribute("Tolerance"), Body)
            };
        }

        private static object Value(XElement property)
        {
            XAttribute value = property.Attribute("Value");
            switch ((string)property.Attribute("Type"))
            {
                case "double": return (double)value;
                case "bool": return (bool)value;
                case "date": return (DateTime)value;
                default: return (string)value;
            }
        }

        private static RenderStyle Style(double[] color, double opacity)
        {
            return new RenderStyle { Red = (byte)color[0], Green = (byte)color[1], Blue = (byte)color[2], Opacity = opacity };
        }

        private static double[] Numbers(XAttribute numbers)
        {
            return ((string)numbers).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(number => double.Parse(number, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
