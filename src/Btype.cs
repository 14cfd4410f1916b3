/*
 * Opaque 32-byte native struct, pointed to by FDrawMol's bond fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=32)]
public struct Btype
{
	// Fields
	private long data;
}
