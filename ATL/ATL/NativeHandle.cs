/*
 * Wraps a four-byte native handle; copying and releasing both pass raw pointers straight to
 * Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
	[DebugInfoInPDB]
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeHandle
	{
		[SpecialName]
		public unsafe static void Copy(NativeHandle* s, NativeHandle* t)
		{
			// The pointers are passed in their given order, s first and t second.
			Module1.CopyHandle(s, t);
		}

		[SpecialName]
		public unsafe static void Release(NativeHandle* s)
		{
			Module1.ReleaseHandle(s);
		}
	}
}
