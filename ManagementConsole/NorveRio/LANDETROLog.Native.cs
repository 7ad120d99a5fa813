using System;
using System.Runtime.InteropServices;

namespace NorveRio
{
  // The rest of LANDETROLog (022_StatisticsUI/src/NorveRio/LANDETROLog.cs, and 020's public one in
  // src/NorveRio/LANDETROLogAPI.cs for HtmlExport and configieui): the two native calls it makes.
  partial class LANDETROLog
  {
    [DllImport("landetro_log.dll", EntryPoint = "gfilog_start_ex_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool gfilog_start_ex_w(ref UIntPtr phndl, string strRequest, string strSource, int nLocking,
      string strCsvLogName, string strRegistryKey, int nOutputType, int nCsvLimit);

    [DllImport("landetro_log.dll", EntryPoint = "gfilog_log_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool gfilog_log_w(uint hndl, uint nLevel, uint nType, IntPtr pReserved, uint nReserved,
      string strText, string strExtra);
  }
}
