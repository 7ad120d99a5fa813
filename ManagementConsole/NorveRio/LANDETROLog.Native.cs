using System;
using System.Runtime.InteropServices;

namespace NorveRio
{
  // The rest of LANDETROLog (StatisticsUI/NorveRio/LANDETROLog.cs, and the public one in
  // HtmlExport/NorveRio/LANDETROLogAPI.cs for HtmlExport and configieui): the two native calls it makes.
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
