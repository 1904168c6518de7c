/*
 * Describes an elliptical arc COM object for late-bound calls: a center point, two unit axis
 * directions and two radii, each readable and writable. The runtime implements every member,
 * forwarding it through IDispatch::Invoke by its DispId, so the DispId rather than the declaration
 * order picks the remote member.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	/// <summary>
	/// ComImport with TypeIdentifier lets the runtime treat this interface as equivalent to any
	/// other declaration carrying the same GUID, so its values can pass between assemblies.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("C1066E40-4E2F-45C2-A5AB-E2B4D1B84A1E")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface EllipticalArc
	{
		[global::System.Runtime.InteropServices.DispId(67130371)]
		Point Center
		{
			// Getter and setter share one DispId; IDispatch tells them apart by its property-get
			// and property-put flags, not by separate ids.
			[global::System.Runtime.InteropServices.DispId(67130371)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			// The Point goes in one way as an interface pointer, and nothing is marshalled back to
			// the caller.
			[param: global::System.Runtime.InteropServices.In]
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[DispId(67130371)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}

		[global::System.Runtime.InteropServices.DispId(67130372)]
		UnitVector MajorAxis
		{
			[global::System.Runtime.InteropServices.DispId(67130372)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			// Both axes are typed UnitVector, so a caller must supply a UnitVector object here,
			// not some other vector type.
			[param: global::System.Runtime.InteropServices.In]
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[DispId(67130372)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}

		[global::System.Runtime.InteropServices.DispId(67130373)]
		UnitVector MinorAxis
		{
			[global::System.Runtime.InteropServices.DispId(67130373)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			[param: global::System.Runtime.InteropServices.In]
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[DispId(67130373)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}

		[global::System.Runtime.InteropServices.DispId(67130374)]
		double MajorRadius
		{
			// The radii are plain doubles, which marshal as VT_R8 without any MarshalAs attribute.
			[global::System.Runtime.InteropServices.DispId(67130374)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			[global::System.Runtime.InteropServices.DispId(67130374)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}

		[global::System.Runtime.InteropServices.DispId(67130375)]
		double MinorRadius
		{
			[global::System.Runtime.InteropServices.DispId(67130375)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			[global::System.Runtime.InteropServices.DispId(67130375)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			set;
		}
	}
}
