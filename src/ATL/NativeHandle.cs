/*
 * An 8-byte native handle whose Assign and Release take raw pointers and pass them straight to
 * Module1.AssignHandle and Module1.ReleaseHandle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct NativeHandle
	{
		// Fields
		private long data;

		// Methods
		[SpecialName]
		public static unsafe void Assign(NativeHandle* target, NativeHandle* source)
		{
			Module1.AssignHandle(target, source);
		}

		[SpecialName]
		public static unsafe void Release(NativeHandle* handle)
		{
			Module1.ReleaseHandle(handle);
		}
	}
}
