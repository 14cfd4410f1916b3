/*
 * Opaque 24-byte native struct, with only its first eight bytes named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24), UnsafeValueType]
internal struct Atom
{
	// Fields
	private long data;
}
