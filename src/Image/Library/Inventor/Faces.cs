/*
 * Face collection that C# code walks with foreach, through an enumerator obtained from the COM
 * object.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("5DF86092-6B16-11D3-B794-0060B0F159EF")]
	[DefaultMember("Item")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Faces : global::System.Collections.IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM id for the enumerator; the custom marshaler wraps the
		/// returned IEnumVARIANT as an IEnumerator, and new hides IEnumerable.GetEnumerator so this
		/// marshaling applies.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(-4)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		new global::System.Collections.IEnumerator GetEnumerator();
	}
}
