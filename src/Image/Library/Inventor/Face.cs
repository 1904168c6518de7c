/*
 * Describes a face of a solid body for late-bound calls: its object type, edge loops, whether its
 * parameterization is reversed, its surface kind and three ways to reach its surface. SurfaceType
 * tells the caller which geometry interface to cast the object results of the Surface indexer and
 * of Geometry to, while Evaluator comes back already typed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("5DF8608B-6B16-11D3-B794-0060B0F159EF")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Face
	{
		/// <summary>
		/// DispId 0 makes Type the default value member of the COM object.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(0)]
		ObjectTypeEnum Type
		{
			[global::System.Runtime.InteropServices.DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		[global::System.Runtime.InteropServices.DispId(67119409)]
		EdgeLoops EdgeLoops
		{
			[global::System.Runtime.InteropServices.DispId(67119409)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(67119414)]
		bool IsParamReversed
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(67119414)]
			get;
		}

		[DispId(67119415)]
		SurfaceTypeEnum SurfaceType
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(67119415)]
			get;
		}

		/// <summary>
		/// IndexerName only renames the indexer for other .NET languages; C# callers write
		/// face[type], and the call still goes out by its DispId.
		/// </summary>
		[IndexerName("Surface")]
		[DispId(67119416)]
		object this[[In] SurfaceTypeEnum Type]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(67119416)]
			get;
		}

		[DispId(67119422)]
		object Geometry
		{
			// Returned as an IDispatch-wrapped object, so a cast to the wrong interface fails at
			// runtime with InvalidCastException.
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(67119422)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(67119418)]
		SurfaceEvaluator Evaluator
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(67119418)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
	}
}
