/*
 * Opaque 32-byte native struct, pointed to by FDrawMol's atom fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size=32), UnsafeValueType, NativeCppClass]
public struct Atype
{
	// Fields
	private long data;
}
