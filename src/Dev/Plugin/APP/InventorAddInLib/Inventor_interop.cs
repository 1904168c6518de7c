/*
 * Declares typed .NET views of a host application's COM automation objects. Add-in code can use
 * them to go from a part document to its component definition, parameters, surface bodies and
 * property sets, to read render styles and point and plane geometry, and to go from ribbons down
 * to panels. Every interface is a dispatch-only ComImport, so the runtime routes each call through
 * IDispatch by the member's DispId, not by slot order. Several collections expose DISPID_NEWENUM
 * enumerators converted to IEnumerator for foreach. No state is held here; each object is a
 * runtime-callable wrapper over a host object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Drawing;
using System.Collections;

namespace Inventor
{
	#region enumerations
	/// <summary>
	/// Values cross to and from the host as plain integers, so each constant must equal the host's
	/// own number; the five run consecutively from 37121 to 37125, and renaming a member does not
	/// change what it maps to.
	/// </summary>
	[Guid("d44f632a-d751-4df6-87d9-c0b6df38bb56"), TypeLibType(16)]
	public enum StyleSourceTypeEnum
	{
		kPartRenderStyle = 37121,
		kFeatureRenderStyle = 37122,
		kOverrideRenderStyle = 37123,
		kWeldBeadRenderStyle = 37124,
		kBodyRenderStyle = 37125
	}
	#endregion

	/// <summary>
	/// TypeLibType(4160) is FDispatchable (4096) plus FDual (64), the flag set shared by the
	/// single-object interfaces here.
	/// </summary>
	[ComImport, Guid("d480b516-e785-4cee-b43c-fd4e3b6055f4"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface RenderStyle
	{
		/// <summary>
		/// The property's DispId and those on its get and set carry the same value; because calls
		/// go through IDispatch, changing any one makes that accessor invoke a different host
		/// member.
		/// </summary>
		[DispId(50359305)]
		double Opacity
		{
			[DispId(50359305), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(50359305), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Each colour channel comes back through its own out byte, so every value lies in 0 to
		/// 255; callers combine them themselves, for example with Color.FromArgb(Red, Green, Blue).
		/// </summary>
		[DispId(50359297), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetDiffuseColor(out byte Red, out byte Green, out byte Blue);
	}

	/// <summary>
	/// Only enumeration is declared, so items come back as object and need a cast to whatever
	/// interface the caller expects.
	/// </summary>
	[ComImport, Guid("a94dcf5e-90e9-4f60-bb55-f65b4618ecd5"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
    public interface ObjectsEnumerator : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator so foreach works, and TypeLibFunc(65) is FRestricted
        /// (1) plus FHidden (64). The new modifier hides IEnumerable.GetEnumerator, so calls
        /// through this interface type use the marshalled version.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(65)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie = "")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// DefaultMember("Type") pairs with DispId(0) on Type, so late-bound code that reads the
    /// object's default value gets its type code.
    /// </summary>
    [ComImport, Guid("44e517bc-d882-4afe-a300-b3dac6b8db58"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Type")]
    public interface Parameter
    {
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Value crosses as a VARIANT (UnmanagedType.Struct), so the getter returns a boxed object
        /// whose runtime type depends on what the host stores, and the setter boxes whatever .NET
        /// value is assigned.
        /// </summary>
        [DispId(50346772)]
        object Value
        {
            [DispId(50346772), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(50346772), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// TypeLibType(4240) is FDispatchable (4096), FNonExtensible (128) and FHidden (16), the same
    /// value as on the other collection interfaces except ObjectsEnumerator; only the indexer is
    /// declared, so lookups need a known key.
    /// </summary>
    [ComImport, Guid("528c9a32-4173-420a-ad05-b6fbf8382212"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Parameters : IEnumerable
    {
        /// <summary>
        /// Index is marshalled as a VARIANT, so an int or a string can be boxed into it; the host
        /// decides how the key is read.
        /// </summary>
        [DispId(0)]
        Parameter this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Links a part to its solid and surface bodies, its parameters and its owning document.
    /// </summary>
    [ComImport, Guid("da33f1a3-7c3f-11d3-b794-0060b0f159ef"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PartComponentDefinition
    {
        [DispId(67113265)]
        SurfaceBodies SurfaceBodies
        {
            [DispId(67113265), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returned as an IDispatch-marshalled object, so callers cast it, for example to
        /// PartDocument; the cast queries the COM object for that interface and throws
        /// InvalidCastException if it is not supported.
        /// </summary>
        [DispId(67113270)]
        object Document
        {
            [DispId(67113270), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(83886594)]
        Parameters Parameters
        {
            [DispId(83886594), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Leads to the part's geometry and parameters through ComponentDefinition, and to its document
    /// metadata through PropertySets.
    /// </summary>
    [ComImport, Guid("29f0d463-c114-11d2-b77f-0060b0f159ef"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Type")]
    public interface PartDocument
    {
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(50332191)]
        PropertySets PropertySets
        {
            [DispId(50332191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(83886338)]
        PartComponentDefinition ComponentDefinition
        {
            [DispId(83886338), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// DefaultMember("GetPlaneData") matches DispId(0), which makes the data getter the plane's
    /// default member.
    /// </summary>
    [ComImport, Guid("cb69f17a-558e-11d3-b793-0060b0f159ef"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("GetPlaneData")]
    public interface Plane
    {
        /// <summary>
        /// Both arrays are SAFEARRAYs of VT_R8 passed by ref with In and Out, so the host may hand
        /// back a different array object; read the results from the variables after the call, not
        /// from a reference copied before it.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPlaneData([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] RootPoint, [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] Normal);

        /// <summary>
        /// Normal and RootPoint are settable as well as readable, so assigning a UnitVector or
        /// Point passes that COM object's interface to the host.
        /// </summary>
        [DispId(67112244)]
        UnitVector Normal
        {
            [DispId(67112244), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(67112244), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(67112243)]
        Point RootPoint
        {
            [DispId(67112243), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(67112243), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    [ComImport, Guid("cb69f172-558e-11d3-b793-0060b0f159ef"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("GetPointData")]
    public interface Point
    {
        /// <summary>
        /// Same in-and-out SAFEARRAY contract as Plane.GetPlaneData, with Coords filled with
        /// doubles.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPointData([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] Coords);

        /// <summary>
        /// X, Y and Z each read or write one coordinate through a separate IDispatch call, so
        /// setting all three costs three round trips to the host.
        /// </summary>
        [DispId(67111219)]
        double X
        {
            [DispId(67111219), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(67111219), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(67111220)]
        double Y
        {
            [DispId(67111220), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(67111220), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(67111221)]
        double Z
        {
            [DispId(67111221), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(67111221), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// Takes a Vector interface object, so the offset must already exist as a host-side object
        /// rather than as plain numbers.
        /// </summary>
        [DispId(67111223), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void TranslateBy([In, MarshalAs(UnmanagedType.Interface)] Vector Vector);
    }

    /// <summary>
    /// Name is read-only; Value reads and writes as a VARIANT in the same way as Parameter.Value.
    /// </summary>
    [ComImport, Guid("73f35cc9-ed6e-11d2-b785-0060b0f159ef"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Property
	{
		[DispId(50339074)]
		string Name
		{
			[DispId(50339074), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(50339075)]
		object Value
		{
			[DispId(50339075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(50339075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	/// <summary>
	/// Consumed by foreach through the same DISPID_NEWENUM marshalling as ObjectsEnumerator; items
	/// arrive as object and are cast to the expected interface, such as PropertySet.
	/// </summary>
	[ComImport, Guid("73f35cc8-ed6e-11d2-b785-0060b0f159ef"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
	public interface PropertySets : IEnumerable
	{
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(65)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie = "")]
		new IEnumerator GetEnumerator();
	}

	[ComImport, Guid("73f35cc7-ed6e-11d2-b785-0060b0f159ef"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
	public interface PropertySet : IEnumerable
	{
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(65)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie = "")]
		new IEnumerator GetEnumerator();
	}

	/// <summary>
	/// Ribbon navigation runs from the Ribbons indexer to a Ribbon, through RibbonTabs and its
	/// indexer to a RibbonTab, then to RibbonPanels, where Add creates a panel that exposes
	/// CommandControls.
	/// </summary>
	[ComImport, Guid("4aa83b95-08f8-4415-9397-4bb5e8103290"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Ribbons : IEnumerable
	{
		[DispId(0)]
		Ribbon this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("3ab23287-16a5-4b3b-964b-00c27869cd23"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Ribbon
	{
		[DispId(50424323)]
		RibbonTabs RibbonTabs
		{
			[DispId(50424323), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("1ce97d79-6535-4d0f-9a51-57734766bedc"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface RibbonTabs : IEnumerable
	{
		[DispId(0)]
		RibbonTab this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("734fdacc-45fd-487a-ac60-02ce0522ff00"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface RibbonTab
	{
		[DispId(50424835)]
		RibbonPanels RibbonPanels
		{
			[DispId(50424835), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("7693ed6c-807e-443a-a3c0-a63010e5625a"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
	public interface RibbonPanels : IEnumerable
	{
		/// <summary>
		/// The last two parameters are Optional with defaults, so C# callers may omit them and an
		/// empty string and false are sent in their place; DisplayName, InternalName and ClientId
		/// have no defaults and must always be given.
		/// </summary>
		[DispId(50425089), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RibbonPanel Add([In, MarshalAs(UnmanagedType.BStr)] string DisplayName, [In, MarshalAs(UnmanagedType.BStr)] string InternalName, [In, MarshalAs(UnmanagedType.BStr)] string ClientId, [In, MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("")] string TargetPanelInternalName, [In, Optional, DefaultParameterValue(false)] bool InsertBeforeTargetPanel);
	}

	[ComImport, Guid("916efe1c-6493-4712-92d7-cd789914321a"), TypeLibType(4160), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface RibbonPanel
	{
		[DispId(50425347)]
		CommandControls CommandControls
		{
			[DispId(50425347), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// Enumerated rather than indexed; each item arrives as object and must be cast to the body
	/// interface the caller expects.
	/// </summary>
	[ComImport, Guid("5df860ae-6b16-11d3-b794-0060b0f159ef"), TypeLibType(4240), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
	public interface SurfaceBodies : IEnumerable
	{
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(65)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie = "")]
		new IEnumerator GetEnumerator();
	}
}
