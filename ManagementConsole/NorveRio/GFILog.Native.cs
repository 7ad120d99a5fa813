/*
 * Declares the two native entry points of gfi_log.dll that GFILog uses: one starts a log and fills
 * phndl by reference, the other writes a text entry with a level and a type.
 */
using System;
using System.Runtime.InteropServices;

namespace NorveRio
{
    // The rest of GFILog (ReportCenterWebUI/NorveRio/GFILog.cs): the two native calls it makes.
    internal partial class GFILog
    {
        /// <summary>
        /// CharSet.Unicode passes the strings as UTF-16 to the wide-character entry points, and
        /// Cdecl makes the caller clean the stack.
        /// </summary>
        [DllImport("gfi_log.dll", EntryPoint = "gfilog_start_ex_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gfilog_start_ex_w(ref UIntPtr phndl, string strRequest, string strSource, int nLocking,
            string strCsvLogName, string strRegistryKey, int nOutputType, int nCsvLimit);

        [DllImport("gfi_log.dll", EntryPoint = "gfilog_log_w", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gfilog_log_w(uint hndl, uint nLevel, uint nType, IntPtr pReserved, uint nReserved,
            string strText, string strExtra);
    }
}
