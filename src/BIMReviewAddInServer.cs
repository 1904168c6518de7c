/*
 * Adds an export command to Inventor and, when it runs, converts the active document into a
 * StruWalker model saved as a .bswx XML file. Activate creates one shared button and places it on
 * the Assembly and Part ribbons or, in the classic interface, on the assembly panel bar; reset
 * events put it back. On export, ExportButton_OnExecute builds a fresh document and model in
 * fields that every traversal and attribute method writes into, so those methods only work after
 * it has set them up and registered the Length, Width and Height definitions. Assemblies are
 * walked depth-first into Assembly objects, and part bodies become faceted Entity objects with
 * placement, color and typed property attributes. Assemblies marked bought-out are merged into a
 * single entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AC.Applications.StruWalker.Controls;
using AC.Shared.Geometry;
using AC.Shared.StruCad;
using AC.Shared.Utility;

using Inventor;

using Application = Inventor.Application;
using AttributeCollection = AC.Applications.StruWalker.Controls.AttributeCollection;
using AttributeDefinition = AC.Applications.StruWalker.Controls.AttributeDefinition;
using BrepSolid = AC.Shared.Geometry.SolidModel.BrepSolid;
using Color = System.Drawing.Color;
using DateTime = System.DateTime;
using DocumentTypeEnum = Inventor.DocumentTypeEnum;
using FacetedSolid = AC.Shared.Geometry.SolidModel.FacetedSolid;
using ISolid = AC.Shared.Geometry.SolidModel.ISolid;
using Length = AC.Shared.Utility.Length;
using Mass = AC.Shared.Utility.Mass;
using Matrix = Inventor.Matrix;
using Matrix4 = AC.Shared.Geometry.Matrix4;
using Vector3 = AC.Shared.Geometry.Vector3;

namespace LorviVia.BIMReview.InventorAddin
{
    [Guid("0d5a5992-aa86-4f1e-a713-4066a92b6434")]
    public partial class BIMReviewAddInServer : ApplicationAddInServer
    {
        #region Fields

        // Inventor application object.
        private Application mInventorApplication;

        /// <summary>
        /// Output container for the current export; a new one is created on each button click, and
        /// the model is added to it just before saving.
        /// </summary>
        private StruWalkerDocument mStruWalkerDocument;
        /// <summary>
        /// Model being filled by the current export. It is replaced on each click, and the
        /// attribute readers register new attribute definitions on it as they meet unknown property
        /// names.
        /// </summary>
        private StruWalkerModel    mModel;

        // we differentiate between unknown property (STRING representation in attributes)
        // and non export properties (we don't wanna bother about them), this is the list of the latter
        private HashSet<string> mNonExportProperties = new HashSet<string>{ "Thumbnail" };

        /// <summary>
        /// These names serve twice: as attribute definition names on the model and as the Inventor
        /// parameter names read in GetComponentDimensions.
        /// </summary>
        private const string LengthAttributeKey  = "Length";
        private const string WidthAttributeKey   = "Width";
        private const string HeightAttributeKey  = "Height";

        /// <summary>
        /// Property name whose value, compared exactly with "YES", makes TraverseAssembly merge a
        /// sub-assembly into one entity instead of recursing into it. Only assembly documents are
        /// checked for it.
        /// </summary>
        private const string BoothsBoughtOutAttributeKey = "BOUGHT-OUT";

        /// <summary>
        /// Client id built in Activate from the class's Guid attribute, wrapped in braces; it stays
        /// empty if that lookup fails and is passed when creating the button and both ribbon
        /// panels.
        /// </summary>
        private string mClientId = string.Empty;

        /// <summary>
        /// One button definition shared by the assembly panel, the part panel and the classic
        /// command bar; its OnExecute handler is attached in Activate.
        /// </summary>
        private ButtonDefinition mExportButton;

        private const int SmallIconSize = 16;
        private const int DefaultLargeIconSize = 32;
        private const int AlternateLargeIconSize = 24;

        /// <summary>
        /// Held in a field so the reset-event subscriptions made in Activate stay attached for the
        /// add-in's lifetime and the object can be released in Deactivate.
        /// </summary>
        private UserInterfaceEvents mToolEvents;

        #endregion Fields

        /// <summary>
        /// Nothing is set up here; Inventor supplies the application only through Activate, so all
        /// fields stay at their defaults until then.
        /// </summary>
        public BIMReviewAddInServer()
        {
        }

        #region Custom Methods

        // Creates or updates the user interface.
        private void CreateOrUpdateRibbonTools()
        {
            // Looks up the built-in Assembly and Part ribbons by name, then the add-ins tab on
            // each; a missing ribbon or tab makes the indexer throw. Runs on first activation and
            // again whenever Inventor resets the ribbon.
            Ribbon assemblyRibbon = mInventorApplication
                .UserInterfaceManager.Ribbons["Assembly"];
            Ribbon partRibbon = mInventorApplication.UserInterfaceManager.Ribbons["Part"];

            RibbonTab assemblyRibbonTab =
                assemblyRibbon.RibbonTabs["id_AddInsTab"];
            RibbonTab partRibbonTab =
                 partRibbon.RibbonTabs["id_AddInsTab"];

            // Each ribbon gets its own panel with a distinct internal name, both tied to this
            // add-in through mClientId.
            var  assemblyPanel = assemblyRibbonTab.RibbonPanels.Add("BIMReview",
                "BIMReviewAssemblyPanel", mClientId, string.Empty, false);
            // Adds the shared button to the panel as a large icon with its text shown.
            assemblyPanel.CommandControls.AddButton(mExportButton, true, true);

            var partPanel = partRibbonTab.RibbonPanels.Add("BIMReview",
                "BIMReviewPartPanel", mClientId, string.Empty, false);
            partPanel.CommandControls.AddButton(mExportButton, true, true);
        }

        // Creates or updates the user interface.
        private void CreateOrUpdateClassicTools()
        {
            // The classic interface only gets the button in the assembly environment's default
            // command bar, so part documents have no export button there.
            mInventorApplication.UserInterfaceManager.Environments[
                "AMxAssemblyEnvironment"].PanelBar.DefaultCommandBar.Controls.
                AddButton(mExportButton);
        }

        /// <summary>
        /// Walks the occurrences depth-first. Sub-assemblies become Assembly objects linked to
        /// their parent and are recursed into, unless marked bought-out, in which case they are
        /// merged into one entity. Part occurrences are handed to TraversePart with their placement
        /// and render style. Occurrences of any other document type are passed over.
        /// </summary>
        private void TraverseAssembly(ComponentOccurrences occurrences, Assembly parentAssembly)
        {
            foreach (ComponentOccurrence componentOccurrence in occurrences)
            {
                if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    // Set through the ref parameter by GetAssemblyAttributes when the
                    // sub-assembly's properties mark it bought-out.
                    bool boughtOutComponent = false;
                    Console.WriteLine("Assembly: " + componentOccurrence.Name);

                    AssemblyComponentDefinition assemblyComponent =
                        componentOccurrence.Definition as AssemblyComponentDefinition;
                    var attributes = GetAssemblyAttributes(assemblyComponent, ref boughtOutComponent);
                    if (boughtOutComponent)
                    {
                        // The whole sub-assembly becomes one entity; continue skips creating an
                        // Assembly, so none of its children are traversed on their own.
                        ComposeAssemblyAsSinglePart(componentOccurrence, parentAssembly, attributes);
                        continue;
                    }

                    Assembly assembly = new Assembly(mModel);
                    // The child points to its parent here; the parent itself is not given the
                    // child in this method.
                    assembly.ParentAssembly = parentAssembly;

                    foreach (KeyValuePair<AttributeDefinition, object> attribute in attributes)
                    {
                        assembly.Attributes[attribute.Key] = attribute.Value;
                    }

                    this.TraverseAssembly(componentOccurrence.SubOccurrences as ComponentOccurrences, assembly);
                    if (assembly != null)
                    {
                        // Added only after the recursion, so every entity and nested assembly
                        // below it is already in the model before this assembly is.
                        mModel.AddAssembly(assembly);
                    }
                }
                else if (componentOccurrence.DefinitionDocumentType ==
                         DocumentTypeEnum.kPartDocumentObject)
                {
                    Console.WriteLine("Part: " + componentOccurrence.Name);

                    try
                    {
                        StyleSourceTypeEnum styleType =
                            StyleSourceTypeEnum.kPartRenderStyle;
                        // The style reported for this occurrence supplies the color TraversePart
                        // gives each body's entity.
                        RenderStyle style =
                            componentOccurrence.GetRenderStyle(out styleType);

                        // The occurrence's Transformation places the part definition's bodies in
                        // the assembly. Any exception raised while handling this part is
                        // swallowed, so a failing part only loses its own entities and the loop
                        // continues with the next occurrence.
                        this.TraversePart((PartComponentDefinition)
                                componentOccurrence.Definition,
                            componentOccurrence.Transformation,
                            style, parentAssembly);
                    }
                    catch (COMException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Merges every body below the occurrence into one faceted solid, colors it from the
        /// occurrence's render style, places it with the identity matrix and gives it the
        /// assembly's attributes. The resulting entity goes into the parent assembly, if there is
        /// one, and into the model.
        /// </summary>
        private void ComposeAssemblyAsSinglePart(
            ComponentOccurrence occurrence, 
            Assembly             parentAssembly, 
            AttributeCollection  attributes)
        {
            // With a null parent transformation, GetRecursiveSolid applies only the identity
            // matrix to each body, so the merged solid keeps the coordinates the bodies report.
            FacetedSolid facetedSolid = this.GetRecursiveSolid(occurrence.SubOccurrences as ComponentOccurrences,null);
            
            
            
            StyleSourceTypeEnum styleType =
                StyleSourceTypeEnum.kPartRenderStyle;
            RenderStyle style =
                occurrence.GetRenderStyle(out styleType);

            // The entity itself is not moved; any placement must already be in the merged
            // geometry.
            Matrix4 globalMatrix = Matrix4.Identity;
            Color diffuseColor = Color.White;

            if (style != null)
            {
                byte red = 255;
                byte green = 255;
                byte blue = 255;

                style.GetDiffuseColor(out red, out green, out blue);
                // Opacity (0 to 1) is scaled to an alpha byte and truncated by the int cast, e.g.
                // 0.5 gives 127.5, stored as 127; with no style the color stays opaque white.
                diffuseColor = Color.FromArgb((int)(style.Opacity * 255), red, green, blue);
            }

            Body b = new Body(mModel, facetedSolid);
            Entity e = new Entity(mModel, b, globalMatrix, diffuseColor);

            foreach (KeyValuePair<AttributeDefinition, object> attribute in attributes)
            {
                e.Attributes[attribute.Key] = attribute.Value;
            }

            if (parentAssembly != null)
            {
                parentAssembly.AddEntity(e);
            }

            // The entity is added to the model whether or not a parent exists, so under an
            // assembly it appears both there and in the model's own list.
            mModel.AddEntity(e);
        }

        /// <summary>
        /// Builds the attribute set for an assembly: the three dimensions, then every document
        /// property. Unknown names get a new model definition, typed by RetrieveDataType or string
        /// by default. A value is stored only when its runtime type equals the definition's type,
        /// apart from double values for Mass definitions. Also sets the bought-out flag. A null
        /// component returns an empty collection and leaves the flag as it was.
        /// </summary>
        private AttributeCollection GetAssemblyAttributes(AssemblyComponentDefinition assemblyComponent, ref bool boughtOutComponent)
        {
            AttributeCollection attributes = new AttributeCollection();
            if (assemblyComponent != null)
            {
                Length length;
                Length width ;
                Length height;
                this.GetComponentDimensions(assemblyComponent, out length, out width, out height);

                // These lookups depend on CreateAttributeDefinitions having registered the keys on
                // the current model.
                attributes[mModel.GetAttributeDefinition(LengthAttributeKey)] = length;
                attributes[mModel.GetAttributeDefinition(WidthAttributeKey)] = width;
                attributes[mModel.GetAttributeDefinition(HeightAttributeKey)] = height;

                PropertySets propertySets = ((AssemblyDocument)assemblyComponent.Document).PropertySets;

                foreach (PropertySet propertySet in propertySets)
                {
                    foreach (Property property in propertySet)
                    {
                        // The flag is reassigned each time a property with this name is met in any
                        // property set, so the last occurrence decides.
                        if (property.Name == BoothsBoughtOutAttributeKey)
                            boughtOutComponent = (property.Value.ToString() == "YES");

                        // Lookup is by bare property name across all sets, so equal names in
                        // different sets share one definition and the later value overwrites the
                        // earlier one.
                        AttributeDefinition attributeDefinition = mModel.GetAttributeDefinition(property.Name);

                        // this unknown and because of that STRING based property doesn't collide with
                        // one of the non-export list
                        if (attributeDefinition == null && !mNonExportProperties.Contains(property.Name))
                        {
                            // Known Inventor property names get a typed definition; the definition
                            // is created once and reused for every later component.
                            Type attributeDefinitionType = this.RetrieveDataType(property.Name);
                            if (attributeDefinitionType != null)
                            {
                                attributeDefinition = mModel.AddAttributeDefinition(property.Name, attributeDefinitionType);
                            }
                            else
                            {
                                // assume a STRING based property here otherwise
                                attributeDefinition = mModel.AddAttributeDefinition(property.Name, typeof(string));
                            }
                        }

                        // Still null only for names on the non-export list that no definition
                        // exists for; those properties are skipped.
                        if (attributeDefinition != null)
                        {
                            if (property.Value != null)
                            {
                                // Requires an exact type match, e.g. a bool value for a bool
                                // definition. Any other mismatch, such as a value whose type
                                // differs from a DateTime definition, is dropped without notice.
                                if (attributeDefinition.DataType == property.Value.GetType())
                                {
                                    object value = (attributeDefinition.DataType == typeof(string)) ? property.Value.ToString() : property.Value;
                                    attributes[attributeDefinition] = value;
                                }
                                else if (attributeDefinition.DataType == typeof(Mass) && property.Value.GetType() == typeof(double))
                                {
                                    // A double value for a Mass definition is divided by 1000
                                    // before the explicit conversion, e.g. 2500.0 becomes 2.5.
                                    Mass mass = (Mass)((double)property.Value / 1000);
                                    attributes[attributeDefinition] = mass;
                                }
                            }
                        }
                    }
                }
            }
            return attributes;
        }

        /// <summary>
        /// Same conversion of dimensions and document properties as GetAssemblyAttributes, for a
        /// part document and without the bought-out check. TraversePart calls it once per body.
        /// </summary>
        private AttributeCollection GetPartAttributes(PartComponentDefinition partComponent)
        {
            AttributeCollection attributes = new AttributeCollection();
            if (partComponent != null)
            {
                Length length;
                Length width;
                Length height;
                this.GetComponentDimensions(partComponent, out length, out width, out height);

                attributes[mModel.GetAttributeDefinition(LengthAttributeKey)] = length;
                attributes[mModel.GetAttributeDefinition(WidthAttributeKey)] = width;
                attributes[mModel.GetAttributeDefinition(HeightAttributeKey)] = height;

                // The cast assumes the definition belongs to a part document, which TraversePart
                // checks before calling.
                PropertySets propertySets = ((PartDocument)partComponent.Document).PropertySets;

                foreach (PropertySet propertySet in propertySets)
                {
                    foreach (Property property in propertySet)
                    {
                        AttributeDefinition attributeDefinition =
                            mModel.GetAttributeDefinition(property.Name);

                        // this unknown and because of that STRING based property doesn't collide with
                        // one of the non-export list
                        if (attributeDefinition == null && !mNonExportProperties.Contains(property.Name))
                        {
                            Type attributeDefinitionType = this.RetrieveDataType(property.Name);
                            if (attributeDefinitionType != null)
                            {
                                attributeDefinition = mModel.AddAttributeDefinition(property.Name, attributeDefinitionType);
                            }
                            else
                            {
                                // assume a STRING based property here otherwise
                                attributeDefinition = mModel.AddAttributeDefinition(property.Name, typeof(string));
                            }
                        }

                        if (attributeDefinition != null)
                        {
                            if (property.Value != null)
                            {
                                if (attributeDefinition.DataType == property.Value.GetType())
                                {
                                    object value = (attributeDefinition.DataType == typeof(string)) ? property.Value.ToString() : property.Value;
                                    attributes[attributeDefinition] = value;
                                }
                                else if (attributeDefinition.DataType == typeof(Mass) && property.Value.GetType() == typeof(double))
                                {
                                    Mass mass = (Mass)((double)property.Value / 1000);
                                    attributes[attributeDefinition] = mass;
                                }
                            }
                        }
                    }
                }
            }
            return attributes;
        }

        /// <summary>
        /// Collects geometry depth-first: each occurrence's descendants are merged first, then each
        /// of its own surface bodies is faceted. The first non-null solid becomes the accumulator
        /// and later ones are appended to it, so the result is null only if no body was found
        /// anywhere below. Every call here passes a null transformation, so each solid is
        /// transformed by the identity matrix.
        /// </summary>
        private FacetedSolid GetRecursiveSolid(ComponentOccurrences occurrences, Matrix parentTransformation)
        {
            FacetedSolid facetedSolid = null;

            if (occurrences != null)
            {
                foreach (ComponentOccurrence occurrence in occurrences)
                {
                    FacetedSolid childFacetedSolid = this.GetRecursiveSolid(occurrence.SubOccurrences as ComponentOccurrences, null);
                    if (facetedSolid == null)
                    {
                        // The first child solid is taken as the accumulator itself rather than
                        // copied, so later additions grow that same object.
                        facetedSolid = childFacetedSolid;
                    }
                    else if (childFacetedSolid != null)
                    {
                        // Appends the child's vertex list and the index list of each of its faces
                        // to the accumulator.
                        facetedSolid.Add(childFacetedSolid.Vertices, childFacetedSolid.Faces.Select(facet => facet.Indices).ToList());
                    }

                    foreach (SurfaceBody surfaceBody in occurrence.SurfaceBodies)
                    {
                        // CreateSolidFromSurfaceBody builds a FacetedSolid, so this cast gives a
                        // usable solid for every body.
                        FacetedSolid solid = this.CreateSolidFromSurfaceBody(surfaceBody) as FacetedSolid;
                        if (solid != null)
                        {
                            Matrix4 matrix = Matrix4.Identity;

                            if (parentTransformation != null 
                                && occurrence.Transformation != null)
                            {
                                Double[] singleMatrix = new double[0];
                                parentTransformation.GetMatrixData(ref singleMatrix);
                                
                                occurrence.Transformation.GetMatrixData(ref singleMatrix);
                                
                                matrix = new Matrix4(singleMatrix);
                                matrix.Transpose();
                            }

                            // The solid is transformed in place before its data is appended.
                            solid.Transform(matrix);

                            if (facetedSolid == null)
                            {
                                facetedSolid = solid;
                            }
                            else if (solid != null)
                            {
                                facetedSolid.Add(solid.Vertices, solid.Faces.Select(facet => facet.Indices).ToList());
                            }
                        }
                    }
                }
            }

            return facetedSolid;
        }

        /// <summary>
        /// Facets each surface body of the part and makes one entity per body, placed by the
        /// occurrence's matrix, colored from its render style and carrying the part's attributes. A
        /// standalone part export passes null for the matrix, style and parent, which gives the
        /// identity placement, opaque white and no parent assembly.
        /// </summary>
        private void TraversePart(PartComponentDefinition component, Matrix inventorMatrix, RenderStyle style, Assembly parentAssembly)
        {
            foreach (SurfaceBody surfaceBody in component.SurfaceBodies)
            {
                // Bodies are only converted when the definition belongs to a part document;
                // otherwise the loop passes over them.
                if (component.Document is PartDocument)
                {
                    ISolid solid =
                        this.CreateSolidFromSurfaceBody(surfaceBody);

                    if (solid != null)
                    {
                        Matrix4 matrix = Matrix4.Identity;
                        if (inventorMatrix != null)
                        {
                            Double[] singleMatrix = new double[0];
                            // GetMatrixData fills the empty array with the matrix's values; the
                            // Matrix4 built from them is transposed before use.
                            inventorMatrix.GetMatrixData(ref singleMatrix);
                            matrix = new Matrix4(singleMatrix);
                            matrix.Transpose();
                        }
                        Color diffuseColor = Color.White;
                        if (style != null)
                        {
                            byte red   = 255;
                            byte green = 255;
                            byte blue  = 255;

                            style.GetDiffuseColor(out red, out green, out blue);
                            diffuseColor = Color.FromArgb((int)(style.Opacity * 255), red, green, blue);
                        }

                        Body b;
                        // The Body constructor is chosen by the solid's runtime type: B-rep solids
                        // use the four-argument form, faceted ones the two-argument form.
                        if (solid is BrepSolid)
                        {
                            b = new Body(mModel, solid as BrepSolid, false, 0);
                        }
                        else
                        {
                            b = new Body(mModel, solid as FacetedSolid);
                        }
                        Entity e = new Entity(mModel, b, matrix, diffuseColor);    

                        // Attributes are read again for each body, so a part with three bodies
                        // produces three entities with identical attribute sets.
                        foreach (KeyValuePair<AttributeDefinition, object> attribute in this.GetPartAttributes(component))
                        {
                            e.Attributes[attribute.Key] = attribute.Value;
                        }

                        if (parentAssembly != null)
                        {
                            parentAssembly.AddEntity(e);
                        }

                        mModel.AddEntity(e);
                    }
                }
            }
        }

        /// <summary>
        /// Turns an Inventor body into a triangle mesh. If facets are already cached, the set with
        /// the largest tolerance is reused; otherwise new facets are computed at tolerance 0.1 in
        /// Inventor's internal length unit. The flat coordinate array becomes vertices, and the
        /// 1-based index triples become 0-based triangle faces.
        /// </summary>
        private ISolid CreateSolidFromSurfaceBody(SurfaceBody inventorBody)
        {
            int faceCount = 0;
            int vertexCount = 0;

            double[] inventorVertexCoords = new double[0];
            double[] inventorVertUnitNormalCoords = new double[0];
            int[] inventorVertexIndex = new int[0];
            double tolerance;

            int existingTolSetCount = 0;
            double[] faceTols = new double[0];

            // Reports how many facet tolerance sets the body already has cached and their values.
            inventorBody.GetExistingFacetTolerances(out existingTolSetCount, out faceTols);
            if (existingTolSetCount < 1)
            {
                inventorBody.CalculateFacets(0.1, out faceCount, out vertexCount,
                    out inventorVertexCoords, out inventorVertUnitNormalCoords,
                    out inventorVertexIndex);
            }
            else
            {
                // Picks the largest cached tolerance, i.e. the coarsest mesh, e.g. tolerances
                // {0.01, 0.05, 0.2} select 0.2.
                tolerance = faceTols[0];
                foreach (double fTol in faceTols)
                {
                    if (tolerance < fTol)
                    {
                        tolerance = fTol;
                    }
                }

                inventorBody.GetExistingFacets(tolerance, out faceCount, out vertexCount,
                    out inventorVertexCoords, out inventorVertUnitNormalCoords,
                    out inventorVertexIndex);
            }

            List<Vector3> vertices = new List<Vector3>();
            List<List<int>> faces = new List<List<int>>();

            // Coordinates come as x, y, z triples, e.g. [0,0,0, 1,0,0, 0,1,0] gives three
            // vertices.
            for (int i = 0; i < inventorVertexCoords.Length; i += 3)
            {
                vertices.Add(new Vector3(inventorVertexCoords[i],
                                         inventorVertexCoords[i + 1],
                                         inventorVertexCoords[i + 2]));
            }

            // Inventor's facet indices start at 1, so each is reduced by one, e.g. the triple
            // (1,2,3) becomes the face [0,1,2].
            for (int i = 0; i < inventorVertexIndex.Length; i += 3)
            {
                faces.Add(new List<int>(new int[] {
                    inventorVertexIndex[i] - 1,
                    inventorVertexIndex[i+1] - 1,
                    inventorVertexIndex[i+2] - 1}));
            }

            return new FacetedSolid(vertices, faces);
        }

        /// <summary>
        /// Maps cone, cylinder and plane faces to the shared solid-model surfaces, with cylinders
        /// expressed as cones. Any other surface type returns null, which callers must handle.
        /// </summary>
        private AC.Shared.Geometry.SolidModel.Surface CreateSurfaceFromInventorFace(Face inventorFace)
        {
            Object surfaceGeometry = inventorFace.Geometry;

            switch (inventorFace.SurfaceType)
            {
                case SurfaceTypeEnum.kConeSurface:
                    Cone inventorCone = surfaceGeometry as Cone;
                    Vector3 coneAxis = new Vector3(
                        inventorCone.AxisVector.X,
                        inventorCone.AxisVector.Y,
                        inventorCone.AxisVector.Z);

                    // Converts the half angle from radians to degrees and takes its complement,
                    // e.g. a half angle of π/6 (30°) gives 60.
                    double angle = 90.0 - (inventorCone.HalfAngle * 180.0 / Math.PI);

                    // For a narrowing cone both the angle sign and the axis direction are flipped.
                    if (!inventorCone.IsExpanding)
                    {
                        angle = -angle;
                        coneAxis = -coneAxis;
                    }

                    return new AC.Shared.Geometry.SolidModel.Cone(
                        new Vector3(
                            inventorCone.BasePoint.X,
                            inventorCone.BasePoint.Y,
                            inventorCone.BasePoint.Z),
                        coneAxis,
                        inventorCone.Radius,
                        angle);

                case SurfaceTypeEnum.kCylinderSurface:
                    Cylinder inventorCylinder =
                        surfaceGeometry as Cylinder;

                    // Under the cone angle convention above, a half angle of 0 gives 90, so ±90
                    // describes a cylinder; the sign records whether the face is interior.
                    double realAngle = IsInteriorCylindricalFace(inventorFace) ?
                        90.0 : -90.0;

                    return new AC.Shared.Geometry.SolidModel.Cone(
                        new Vector3(
                            inventorCylinder.BasePoint.X,
                            inventorCylinder.BasePoint.Y,
                            inventorCylinder.BasePoint.Z),
                        new Vector3(
                            inventorCylinder.AxisVector.X,
                            inventorCylinder.AxisVector.Y,
                            inventorCylinder.AxisVector.Z),
                        inventorCylinder.Radius,
                            realAngle);

                case SurfaceTypeEnum.kPlaneSurface:
                    Plane inventorPlane = surfaceGeometry as Plane;
                    // A plane is carried over as its root point and normal.
                    return new AC.Shared.Geometry.SolidModel.Plane(
                        new Vector3(
                            inventorPlane.RootPoint.X,
                            inventorPlane.RootPoint.Y,
                            inventorPlane.RootPoint.Z),
                        new Vector3(
                            inventorPlane.Normal.X,
                            inventorPlane.Normal.Y,
                            inventorPlane.Normal.Z));

                default:
                    return null;
            }
        }

        // A cylindrical face is a hole when its normal points to the axis, against the surface's own.
        private bool IsInteriorCylindricalFace(Face inventorFace)
        {
            // The decision rests only on the face's parameter-reversed flag, not on any geometric
            // test.
            return inventorFace.IsParamReversed;
        }

        /// <summary>
        /// Builds a shared edge between the mapped start and stop vertices, adding a curve for
        /// circles, arcs and ellipses and none for lines. vertexMap must hold both vertices of the
        /// edge, or the dictionary lookup throws. Any other curve type returns null.
        /// </summary>
        private AC.Shared.Geometry.SolidModel.Edge CreateEdgeFromInventorEdge(
            Edge inventorEdge, Dictionary<Vertex,
            AC.Shared.Geometry.SolidModel.Vertex> vertexMap)
        {
            switch (inventorEdge.GeometryType)
            {
                case CurveTypeEnum.kCircleCurve:
                    Circle inventorCircle = inventorEdge.Geometry as Circle;

                    // Full circles and circular arcs both become an Arc from center, normal and
                    // radius only; the extent comes from the edge's start and stop vertices.
                    AC.Shared.Geometry.SolidModel.Arc arc = new AC.Shared.Geometry.SolidModel.Arc(
                        new Vector3(
                            inventorCircle.Center.X,
                            inventorCircle.Center.Y,
                            inventorCircle.Center.Z),
                        new Vector3(
                            inventorCircle.Normal.X,
                            inventorCircle.Normal.Y,
                            inventorCircle.Normal.Z),
                        inventorCircle.Radius);

                    return new AC.Shared.Geometry.SolidModel.Edge(
                        vertexMap[inventorEdge.StartVertex],
                        vertexMap[inventorEdge.StopVertex],
                        arc);

                case CurveTypeEnum.kCircularArcCurve:
                    Arc3d iArc = inventorEdge.Geometry as Arc3d;

                    AC.Shared.Geometry.SolidModel.Arc arc2 = new AC.Shared.Geometry.SolidModel.Arc(
                        new Vector3(
                            iArc.Center.X,
                            iArc.Center.Y,
                            iArc.Center.Z),
                        new Vector3(
                            iArc.Normal.X,
                            iArc.Normal.Y,
                            iArc.Normal.Z),
                        iArc.Radius);

                    return new AC.Shared.Geometry.SolidModel.Edge(
                        vertexMap[inventorEdge.StartVertex],
                        vertexMap[inventorEdge.StopVertex],
                        arc2);

                case CurveTypeEnum.kEllipseFullCurve:
                    EllipseFull ellipseFull = inventorEdge.Geometry as EllipseFull;

                    Vector3 major = new Vector3(
                            ellipseFull.MajorAxisVector.X,
                            ellipseFull.MajorAxisVector.Y,
                            ellipseFull.MajorAxisVector.Z);
                    Vector3 normal = new Vector3(
                            ellipseFull.Normal.X,
                            ellipseFull.Normal.Y,
                            ellipseFull.Normal.Z);

                    // The major direction is the normalized major-axis vector and the major radius
                    // is that vector's length. The minor direction is the normalized product
                    // normal * major, and the minor radius is the ratio times the major length,
                    // e.g. length 4 and ratio 0.5 give 2.
                    AC.Shared.Geometry.SolidModel.Ellipse ellipse = new AC.Shared.Geometry.SolidModel.Ellipse(
                        new Vector3(
                            ellipseFull.Center.X,
                            ellipseFull.Center.Y,
                            ellipseFull.Center.Z),
                        major.GetNormalizedCopy(),
                        ellipseFull.MajorAxisVector.Length,
                        (normal * major).GetNormalizedCopy(),
                        ellipseFull.MinorMajorRatio * ellipseFull.MajorAxisVector.Length);

                    return new AC.Shared.Geometry.SolidModel.Edge(
                        vertexMap[inventorEdge.StartVertex],
                        vertexMap[inventorEdge.StopVertex],
                        ellipse);

                case CurveTypeEnum.kEllipticalArcCurve:
                    EllipticalArc inventorEllipticalArc =
                        inventorEdge.Geometry as EllipticalArc;

                    // Unlike the full ellipse, the arc's axis vectors are passed as Inventor
                    // reports them, without normalizing, together with its separate major and
                    // minor radii.
                    AC.Shared.Geometry.SolidModel.Ellipse ellipticalArc =
                        new AC.Shared.Geometry.SolidModel.Ellipse(
                            new Vector3(
                                inventorEllipticalArc.Center.X,
                                inventorEllipticalArc.Center.Y,
                                inventorEllipticalArc.Center.Z),
                            new Vector3(
                                inventorEllipticalArc.MajorAxis.X,
                                inventorEllipticalArc.MajorAxis.Y,
                                inventorEllipticalArc.MajorAxis.Z),
                            inventorEllipticalArc.MajorRadius,
                            new Vector3(
                                inventorEllipticalArc.MinorAxis.X,
                                inventorEllipticalArc.MinorAxis.Y,
                                inventorEllipticalArc.MinorAxis.Z),
                            inventorEllipticalArc.MinorRadius);

                    return new AC.Shared.Geometry.SolidModel.Edge(
                        vertexMap[inventorEdge.StartVertex],
                        vertexMap[inventorEdge.StopVertex],
                        ellipticalArc);

                case CurveTypeEnum.kLineCurve:
                case CurveTypeEnum.kLineSegmentCurve:
                    // These geometric classes determine (or characterize) line segments. 
                    //   LineCurve1d Class and LineCurve2d Class are the 1- and 2-dimensional counterparts 
                    //   of the LineCurve class, which is a 3-dimensional analytic curve defined by a 
                    //   line segment. 
                    //LineSegment2d -  are 2-dimensional curves defined by straight 
                    //   line segments, or lines with start and end points.
                    //LineSegment3d -  These are 3-dimensional curves defined by straight line segments, 
                    //   or lines with start and end points.
                    return new AC.Shared.Geometry.SolidModel.Edge(
                        vertexMap[inventorEdge.StartVertex],
                        vertexMap[inventorEdge.StopVertex]);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps standard Inventor property names to the CLR type used for their new attribute
        /// definition. Names are matched exactly and case-sensitively; any other name returns null,
        /// and the callers then fall back to string.
        /// </summary>
        private Type RetrieveDataType(string name)
        {
            Type type = null;
            switch (name)
            {
                case "Author":
                case "Comments":
                case "Keywords":
                case "Last Saved By":
                case "Revision Number":
                case "Subject":
                case "Title":
                    type = typeof(string);
                    break;

                case "Category":
                case "Company":
                case "Manager":
                    type = typeof(string);
                    break;

                case "Authority":
                case "Catalog Web Link":
                case "Categories":
                case "Checked By":
                case "Cost Center":
                case "Description":
                case "Designer":
                case "Document SubType Name":
                case "Engineer":
                case "Engr Approved By":
                case "Language":
                case "Manufacturer":
                case "Material":
                case "Mfg Approved By":
                case "Part Number":
                case "Project":
                case "Size Designation":
                case "Standard":
                case "Standard Revision":
                case "Standards Organization":
                case "Stock Number":
                case "Template Row":
                case "User Status":
                case "Vendor":
                case "Weld Material":
                    type = typeof(string);
                    break;

                case "Defer Updates":
                case "Parameterized Template":
                    type = typeof(bool);
                    break;

                // Double values for properties defined as Mass are divided by 1000 when read by
                // the attribute methods.
                case "Mass":
                    type = typeof(Mass);
                    break;

                // Resolves to System.DateTime through the alias at the top of the file.
                case "Creation Time":
                    type = typeof(DateTime);
                    break;
            }

            return type;
        }

        /// <summary>
        /// Registers the three Length-typed dimension definitions on the new model; it must run
        /// before any attribute reader, since those look the definitions up by these keys.
        /// </summary>
        private void CreateAttributeDefinitions()
        {
            mModel.AddAttributeDefinition(LengthAttributeKey, typeof(Length));
            mModel.AddAttributeDefinition(WidthAttributeKey, typeof(Length));
            mModel.AddAttributeDefinition(HeightAttributeKey, typeof(Length));
        }

        /// <summary>
        /// Reads the part's parameters named Length, Width and Height. Each value is multiplied by
        /// 10 to get millimeters from Inventor's internal centimeters and rounded to one decimal,
        /// e.g. 12.3456 gives 123.5. A missing parameter or a value that is not a double throws,
        /// and that dimension falls back to zero.
        /// </summary>
        private void GetComponentDimensions(PartComponentDefinition component,
                out Length length, out Length width, out Length height)
        {
            try
            {
                Parameter parameter = component.Parameters[LengthAttributeKey];
                // The out value starts from default(Length), and its Millimeters is then set from
                // the converted parameter value.
                length = default(Length);
                length.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                // Any failure in reading or converting the parameter sets zero, so every dimension
                // attribute always gets a value.
                length = (Length)0.0;
            }

            try
            {
                Parameter parameter = component.Parameters[WidthAttributeKey];
                width = default(Length);
                width.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                width = (Length)0.0;
            }

            try
            {
                Parameter parameter = component.Parameters[HeightAttributeKey];
                height = default(Length);
                height.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                height = (Length)0.0;
            }
        }

        /// <summary>
        /// Same conversion as the part overload, reading the assembly's own parameters; its results
        /// feed the assembly and bought-out attributes.
        /// </summary>
        private void GetComponentDimensions(AssemblyComponentDefinition component,
                out Length length, out Length width, out Length height)
        {
            try
            {
                Parameter parameter = component.Parameters[LengthAttributeKey];
                length = default(Length);
                length.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                length = (Length)0.0;
            }

            try
            {
                Parameter parameter = component.Parameters[WidthAttributeKey];
                width = default(Length);
                width.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                width = (Length)0.0;
            }

            try
            {
                Parameter parameter = component.Parameters[HeightAttributeKey];
                height = default(Length);
                height.Millimeters = Math.Round((double)parameter.Value * 10, 1, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                height = (Length)0.0;
            }
        }

        #endregion Custom Methods

        #region ApplicationAddInServer Members

        // identify the application with an ID string
        private static string AddInGuid(Type t)
        {
            string guid = string.Empty;
            try
            {
                // Reads the Guid attribute declared on the class and wraps its value in braces; if
                // the attribute is absent the indexing throws and the empty string is returned.
                object[] GuidArray = t.GetCustomAttributes(
                    typeof(GuidAttribute), false);

                GuidAttribute MyGuid = ((GuidAttribute)(GuidArray[0]));

                guid = "{" + MyGuid.Value + "}";
            }
            catch
            {
            }
            return guid;
        }

        /// <summary>
        /// Stores the application, builds the client id, creates the export button and subscribes
        /// to the interface reset events. The ribbon or classic controls are only added here when
        /// firstTime is set; after that, the reset handlers add them again when Inventor resets the
        /// interface.
        /// </summary>
        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)   //called by Inventor when it loads the AddIn
        {
            mInventorApplication = addInSiteObject.Application;
            mClientId = AddInGuid(this.GetType());

            // Internal name "BIMReviewExport" identifies the definition; it is registered as a
            // query-only command tied to this add-in's client id.
            mExportButton = mInventorApplication.CommandManager.ControlDefinitions.AddButtonDefinition(
                "Export", "BIMReviewExport", CommandTypesEnum.kQueryOnlyCmdType, mClientId,
                "Exports the active document to a StruWalker file", "Export to StruWalker");
            mExportButton.OnExecute += ExportButton_OnExecute;

            mToolEvents = mInventorApplication.UserInterfaceManager.UserInterfaceEvents;
            mToolEvents.OnResetCommandBars += ToolEvents_OnResetCommandBars;
            mToolEvents.OnResetEnvironments += ToolEvents_OnResetEnvironments;
            mToolEvents.OnResetRibbonInterface += ToolEvents_OnResetRibbonInterface;

            // The interface style decides where the button goes: ribbon panels for the ribbon
            // interface, the assembly command bar otherwise.
            if (firstTime)
            {
                if (mInventorApplication.UserInterfaceManager.InterfaceStyle == InterfaceStyleEnum.kRibbonInterface)
                {
                    this.CreateOrUpdateRibbonTools();
                }
                else
                {
                    this.CreateOrUpdateClassicTools();
                }
            }
        }

        /// <summary>
        /// Releases the COM references held for the button, events and application, then forces a
        /// collection so their wrappers are finalized before Inventor unloads the add-in.
        /// </summary>
        public void Deactivate()   //called by Inventor when the AddIn is unloaded
        {
            // destroy objects to release resources
            Marshal.ReleaseComObject(mExportButton);
            // Released after the button and before the application object the others came from.
            Marshal.ReleaseComObject(mToolEvents);
            Marshal.ReleaseComObject(mInventorApplication);

            this.mInventorApplication = null;

            // Run the garbage collector to make sure the
            // objects are released.
            GC.Collect();
            // Waits until finalizers run, so the released wrappers are actually freed before this
            // method returns.
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Intentionally empty; commands reach this add-in through the button's OnExecute handler.
        /// </summary>
        public void ExecuteCommand(int commandID) //not relevant for standard AddIns
        {
        }

        public object Automation
        {
            get
            {
                // Returning null means no automation object is offered to other callers.
                return null;
            }
        }

        #endregion ApplicationAddInServer Members

        #region Button Click Events

        #region Export Button Click Event

        /// <summary>
        /// Runs the whole export: new document and model, model name and identifier, rotation and
        /// dimension definitions, then traversal of the active assembly or part. Any other document
        /// type yields an empty model. The result is offered in a save dialog and written as XML
        /// only if the user confirms.
        /// </summary>
        private void ExportButton_OnExecute(NameValueMap Context)
        {
            mStruWalkerDocument =
                new StruWalkerDocument(StruWalkerMajorVersion.V12);

            mModel = new StruWalkerModel(StruWalkerModel.ModelSource.Inventor);
            // The model takes the document's display name without extension, e.g. "Frame.iam"
            // becomes "Frame".
            mModel.Name = System.IO.Path.GetFileNameWithoutExtension(
                mInventorApplication.ActiveDocument.DisplayName);
            // A new random identifier is made on each export, so exporting the same document twice
            // gives two different identifiers.
            mModel.Identifier = Guid.NewGuid().ToString();

            // Sets the rotation that takes the Y axis onto the Z axis for the whole model.
            mModel.ModelRotation = Vector3.YAxis.GetRotationTo(Vector3.ZAxis).GetRotationMatrix();

            this.CreateAttributeDefinitions();

            if (mInventorApplication.ActiveDocument is AssemblyDocument)
            {
                bool boughtOut = false;
                AssemblyDocument doc = (AssemblyDocument)
                    mInventorApplication.ActiveDocument;

                AssemblyComponentDefinition assemblyComponent = doc.ComponentDefinition;
                // The top-level document's attributes are read like any sub-assembly's, but the
                // top level is always traversed in full, whatever its bought-out flag says.
                AttributeCollection attributes = this.GetAssemblyAttributes(assemblyComponent, ref boughtOut);
                Assembly assembly = new Assembly(mModel);
                foreach (KeyValuePair<AttributeDefinition, object> attribute in attributes)
                {
                    assembly.Attributes[attribute.Key] = attribute.Value;
                }

                // Traversal starts at the top-level occurrences, with the new assembly as parent
                // for everything directly below it.
                this.TraverseAssembly(
                    assemblyComponent.Occurrences, assembly);

                if (assembly != null)
                {
                    mModel.AddAssembly(assembly);
                }
            }
            else if (mInventorApplication.ActiveDocument is PartDocument)
            {
                PartDocument doc = (PartDocument)
                    mInventorApplication.ActiveDocument;

                // A standalone part has no occurrence, so it is exported with identity placement,
                // opaque white color and no parent assembly.
                this.TraversePart(
                    doc.ComponentDefinition,
                    null, null, null);
            }

            // Added only after traversal, once every entity and assembly is in the model.
            mStruWalkerDocument.AddModel(mModel);

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Restricts the dialog to the .bswx extension, with StruWalker's own file caption.
                dialog.Filter = StruCadSystemStrings.StruWalkerFileCaption + " (*.bswx)|*.bswx";
				// Cancelling writes nothing; the built model stays in the fields until the next
				// export replaces it.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
                    // Writes the document as XML, with an empty set of additional serialised data.
                    mStruWalkerDocument.SerializeToFile(dialog.FileName, 
						StruWalkerDocument.FileFormat.XML, new AdditionalSerialisedData());
				}
			}
        }

        #endregion Export Button Click Event

        #region Tool Events

        // This method is called when the menu is reset
        private void ToolEvents_OnResetCommandBars(
            ObjectsEnumerator CommandBars, NameValueMap Context)
        {
            // Get the user interface manager.
            UserInterfaceManager userInterfaceManager = mInventorApplication.UserInterfaceManager;

            // Retrieve the assembly environment by name.
            Inventor.Environment assemblyEnvironment;
            // The assembly environment is looked up so its default command bar can be recognized
            // among the bars being reset.
            assemblyEnvironment = userInterfaceManager.Environments["AMxAssemblyEnvironment"];

            foreach (CommandBar oCmdBar in CommandBars)
            {
                // Only the assembly environment's default bar gets the button again, matching
                // where CreateOrUpdateClassicTools put it.
                if (oCmdBar == assemblyEnvironment.PanelBar.DefaultCommandBar)
                {
                    //add the export button to the default command bar for the AMx environment
                    oCmdBar.Controls.AddButton(mExportButton);
                }
            }
        }

        // This method is called when the environment is reset
        private void ToolEvents_OnResetEnvironments(ObjectsEnumerator Environments, NameValueMap Context)
        {
        }

        /// <summary>
        /// Rebuilds both BIMReview ribbon panels whenever Inventor resets the ribbon interface.
        /// </summary>
        private void ToolEvents_OnResetRibbonInterface(NameValueMap Context)
        {
			// This function (OnResetRibbonInterface) is available to set variables when the ribbon is initialized.
			this.CreateOrUpdateRibbonTools();
        }

        #endregion Tool Events

        #endregion Button Click Events
    }
}
