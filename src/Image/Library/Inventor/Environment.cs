/*
 * Exposes one read-only member of an environment COM object: its PanelBar, fetched late-bound by
 * DispId and returned as an interface pointer wrapped for managed use.
 */
using System.Runtime.CompilerServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("4E27C06E-4D6A-4E53-9F84-32A0643623CF")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Environment
	{
		[global::System.Runtime.InteropServices.DispId(50363923)]
		PanelBar PanelBar
		{
			// No setter is declared, so assigning PanelBar does not compile.
			[global::System.Runtime.InteropServices.DispId(50363923)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
	}
}
