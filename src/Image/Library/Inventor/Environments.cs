/*
 * Indexable collection of Environment objects that can also be walked with foreach through
 * IEnumerable.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("D23D422B-C248-4EA4-98AF-9E6390C99964")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Environments : global::System.Collections.IEnumerable
	{
		/// <summary>
		/// DispId 0 is the COM default member, so this indexer is the collection's item call; Index
		/// goes out as a VARIANT built from the boxed value.
		/// </summary>
		[DispId(0)]
		Environment this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
	}
}
