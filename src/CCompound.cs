/*
 * Opaque 42648-byte native struct, reached through the TDEResults.myComp pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=42648)]
public struct CCompound
{
	// Fields
	private long data;
}
