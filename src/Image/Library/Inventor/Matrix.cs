/*
 * Describes a matrix COM object whose one member copies its cells into a caller array.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("CB69F171-558E-11D3-B793-0060B0F159EF")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[DefaultMember("GetMatrixData")]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Matrix
	{
		/// <summary>
		/// DispId 0 and DefaultMember make this the default member; Cells goes in and out as a
		/// SAFEARRAY of doubles, so read it after the call.
		/// </summary>
		[DispId(0)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetMatrixData([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)] ref double[] Cells);
	}
}
