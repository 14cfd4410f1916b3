/*
 * Opaque 72-byte native struct, with only its first eight bytes named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=72), UnsafeValueType]
internal struct CAtom
{
	// Fields
	private long data;
}
