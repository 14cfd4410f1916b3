/*
 * Opaque 1552-byte native struct, with only its first eight bytes named.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=1552), UnsafeValueType]
internal struct BinMultiModel
{
	// Fields
	private long data;
}
