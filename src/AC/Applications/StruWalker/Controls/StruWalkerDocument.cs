/*
 * Collects models and writes them as one XML file: a root element with the version, then a Model
 * element for each model in the order it was added. Each Model element holds its attribute
 * definitions, its entities with their body geometry, and its assemblies. Entities and assemblies
 * refer to each other by their position in the model's lists. AddModel keeps a reference to the
 * model, so changes made to it afterwards still appear when the file is written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using AC.Shared.Geometry.SolidModel;
using AC.Shared.Utility;

namespace AC.Applications.StruWalker.Controls
{
    public class StruWalkerDocument
    {
        public enum FileFormat
        {
            XML
        }

        private readonly StruWalkerMajorVersion mVersion;
        private readonly List<StruWalkerModel> mModels = new List<StruWalkerModel>();

        public StruWalkerDocument(StruWalkerMajorVersion version)
        {
            mVersion = version;
        }

        public void AddModel(StruWalkerModel model)
        {
            mModels.Add(model);
        }

        // Writes the document, all its models hold, as plain XML.
        public void SerializeToFile(string path, FileFormat format, AdditionalSerialisedData additionalData)
        {
            // The enum is written by name, so Version reads V12; XDocument.Save creates the file
            // at path or overwrites it.
            new XDocument(new XElement("StruWalkerDocument",
                new XAttribute("Version", mVersion),
                mModels.Select(ModelElement))).Save(path);
        }

        /// <summary>
        /// Name, Identifier and every attribute value must be non-null, since a null XAttribute
        /// value throws. Ids are list indices. Parent and Entities use IndexOf, so an assembly
        /// holding the model's third and first entities writes "2 0", and an entity missing from
        /// the model gives -1. A null Parent is left out. Opaque red writes Color="FFFF0000".
        /// </summary>
        private static XElement ModelElement(StruWalkerModel model)
        {
            return new XElement("Model",
                new XAttribute("Name", model.Name),
                new XAttribute("Identifier", model.Identifier),
                new XAttribute("Source", model.Source),
                new XAttribute("Rotation", Cells(model.ModelRotation.Cells)),
                model.AttributeDefinitions.Select(definition => new XElement("AttributeDefinition",
                    new XAttribute("Name", definition.Name),
                    new XAttribute("DataType", definition.DataType.FullName))),
                model.Entities.Select((entity, index) => new XElement("Entity",
                    new XAttribute("Id", index),
                    new XAttribute("Matrix", Cells(entity.Matrix.Cells)),
                    new XAttribute("Color", entity.Color.ToArgb().ToString("X8")),
                    BodyElement(entity.Body),
                    AttributeElements(entity.Attributes))),
                model.Assemblies.Select((assembly, index) => new XElement("Assembly",
                    new XAttribute("Id", index),
                    assembly.ParentAssembly == null ? null
                        : new XAttribute("Parent", model.Assemblies.IndexOf(assembly.ParentAssembly)),
                    new XAttribute("Entities", string.Join(" ", assembly.Entities.Select(entity => model.Entities.IndexOf(entity)))),
                    AttributeElements(assembly.Attributes))));
        }

        /// <summary>
        /// Only a FacetedSolid's geometry is written, with each face as its 0-based indices such as
        /// "0 1 2"; any other solid gives an empty Body.
        /// </summary>
        private static XElement BodyElement(Body body)
        {
            FacetedSolid solid = body.Solid as FacetedSolid;
            return new XElement("Body",
                solid == null ? null : solid.Vertices.Select(vertex => new XElement("Vertex",
                    new XAttribute("X", vertex.X), new XAttribute("Y", vertex.Y), new XAttribute("Z", vertex.Z))),
                solid == null ? null : solid.Faces.Select(face => new XElement("Face",
                    new XAttribute("Indices", string.Join(" ", face.Indices)))));
        }

        // Lengths in millimetres, masses as their value, the rest as XML writes its type.
        private static IEnumerable<XElement> AttributeElements(AttributeCollection attributes)
        {
            // For example, (Length)2500.0 writes Value="2500"; values of other types are converted
            // as XAttribute converts content, so a bool gives "true".
            return attributes.Select(attribute => new XElement("Attribute",
                new XAttribute("Name", attribute.Key.Name),
                new XAttribute("Value", attribute.Value is Length ? ((Length)attribute.Value).Millimeters
                    : attribute.Value is Mass ? ((Mass)attribute.Value).Value : attribute.Value)));
        }

        /// <summary>
        /// XmlConvert uses a point as the decimal separator whatever the machine's culture: the
        /// identity matrix gives "1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1".
        /// </summary>
        private static string Cells(double[] cells)
        {
            return string.Join(" ", cells.Select(cell => XmlConvert.ToString(cell)));
        }
    }
}
