using System;
using System.Runtime.InteropServices;

namespace scanprofproxy
{
	/// <summary>
	/// Message sent to the scanner's main pipe: nSignal tells what changed.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TNamedPipeBuffer
	{
		public int nSignal;
	}
}
