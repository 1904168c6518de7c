/*
 * Names the two user interface styles as COM enum values.
 */
namespace Inventor
{
	[global::System.Runtime.InteropServices.TypeIdentifier("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.InterfaceStyleEnum")]
	[global::System.Runtime.InteropServices.Guid("FB1A5ACC-3359-4D0E-9F68-6F504DA82883")]
	public enum InterfaceStyleEnum
	{
		kRibbonInterface = 87809,
		/// <summary>
		/// Takes the next integer value, 87810.
		/// </summary>
		kClassicInterface
	}
}
