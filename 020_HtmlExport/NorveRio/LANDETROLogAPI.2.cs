using System;
using System.Runtime.InteropServices;

namespace NorveRio
{
	// The rest of 020's LANDETROLog (src/NorveRio/LANDETROLogAPI.cs): the two native calls it makes.
	// Its own copy, as the console's copy is internal and this one public.
	public partial class LANDETROLog
	{
		[DllImport("landetro_log.dll", EntryPoint = "gfilog_start_ex_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool gfilog_start_ex_w(ref UIntPtr phndl, string strRequest, string strSource, int nLocking,
			string strCsvLogName, string strRegistryKey, int nOutputType, int nCsvLimit);

		[DllImport("landetro_log.dll", EntryPoint = "gfilog_log_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool gfilog_log_w(uint hndl, uint nLevel, uint nType, IntPtr pReserved, uint nReserved,
			string strText, string strExtra);
	}
}
