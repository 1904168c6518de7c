/*
 * Describes a line for late-bound calls: GetLineData reads its root point and direction into
 * caller arrays, and an indexer tests it against another line for colinearity within a tolerance.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("CB69F178-558E-11D3-B793-0060B0F159EF")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Line
	{
		/// <summary>
		/// Both arrays travel in and out as SAFEARRAYs of doubles, so the caller passes them by ref
		/// and reads the results from those references after the call.
		/// </summary>
		[DispId(0)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetLineData([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] RootPoint, [In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] Direction);

		/// <summary>
		/// Tolerance is optional, and omitting it passes 0.0.
		/// </summary>
		[IndexerName("IsColinearTo")]
		[global::System.Runtime.InteropServices.DispId(67111990)]
		bool this[[In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Line, [global::System.Runtime.InteropServices.In] double Tolerance = 0.0]
		{
			[global::System.Runtime.InteropServices.DispId(67111990)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
	}
}
