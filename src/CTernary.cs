using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque block matching the native type, whose size is not known here; use it only through
/// pointers.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential), UnsafeValueType]
public struct CTernary
{
	// Fields
	private long data;
}
