/*
 * Opaque 232-byte native struct, with only its first eight bytes named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=232)]
internal struct CDataPoint
{
	// Fields
	private long data;
}
