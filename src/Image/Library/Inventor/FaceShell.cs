/*
 * Describes a shell of faces, giving its object type and its Faces collection, which callers walk
 * with foreach to reach the individual faces.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("5DF8608A-6B16-11D3-B794-0060B0F159EF")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[DefaultMember("Type")]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface FaceShell
	{
		/// <summary>
		/// DefaultMember and DispId 0 both mark Type as the default member, so late-bound callers
		/// reading the shell's value get its Type.
		/// </summary>
		[DispId(0)]
		ObjectTypeEnum Type
		{
			[global::System.Runtime.InteropServices.DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		[global::System.Runtime.InteropServices.DispId(67119153)]
		Faces Faces
		{
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
			[DispId(67119153)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}
	}
}
