/*
 * Waits on a named pipe for a small message from another process and raises Changed on the UI
 * thread when that message reports a database change. Listen loops on its calling thread: create
 * the pipe, block until a client connects, read one PipeRecord and act on its second field. It
 * then flushes, disconnects and closes the pipe before starting over with a fresh one. The Control
 * passed to the constructor is used only to marshal Changed through Invoke. Listen blocks
 * indefinitely, so it needs a thread of its own; it returns only when creating or reading the pipe
 * fails.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using NorveRio;
using System.Windows.Forms;

namespace StatisticsUI
{
    public class DbContentChangedPipe
    {
        #region CSHARP STRUCTURES
        /// <summary>
        /// Wire format of one message: two 32-bit ints, 8 bytes in all, with param1 first. Only
        /// param2 is inspected, and a value of 1 means the database changed.
        /// </summary>
        private struct PipeRecord
        {
            public int param1;
            public int param2;
        }
        #endregion

        #region VARIABLES
        /// <summary>
        /// DUPLEX has the same value as PIPE_ACCESS_DUPLEX and is the one passed as the open mode.
        /// </summary>
        public const UInt32 DUPLEX = 0x00000003;
        public const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
        public const UInt32 PIPE_TYPE_MESSAGE = 0x00000004;
        public const UInt32 PIPE_READMODE_MESSAGE = 0x00000002;
        public const UInt32 PIPE_ACCESS_DUPLEX = 0x00000003;
        public const UInt32 PIPE_UNLIMITED_INSTANCES = 255;
        public const UInt32 BUFFER_SIZE = 4096;

        /// <summary>
        /// Format pattern that the constructor fills with three branding strings. The leading part
        /// places the pipe in the local machine's pipe namespace. As a readonly field it can be
        /// replaced only in the constructor.
        /// </summary>
        private readonly string PIPE_NAME = "\\\\.\\pipe\\{0}_{1}.{2}_monitor_scan";
        #endregion

        #region Win32
        /// <summary>
        /// SetLastError lets the log lines read Marshal.GetLastWin32Error after a failed call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateNamedPipe(string pipeName, UInt32 dwOpenMode, UInt32 dwPipeMode,
           UInt32 nMaxInstances, UInt32 nOutBufferSize, UInt32 nInBufferSize, UInt32 nDefaultTimeOut, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int ConnectNamedPipe(SafeFileHandle hNamedPipe, IntPtr lpOverlapped);

        /// <summary>
        /// This signature takes a raw IntPtr, so callers pass DangerousGetHandle. The bytes-read
        /// count comes back in a 4-byte array, and a zero overlapped argument makes the read
        /// synchronous.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFile
           (
               IntPtr hFile,
               Byte[] lpBuffer,
               UInt32 nNumberOfBytesToRead,
               Byte[] lpNumberOfBytesRead,
               UInt32 lpOverlapped
           );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile
           (
               SafeFileHandle hFile,
               Byte[] lpBuffer,
               UInt32 nNumberOfBytesToWrite,
               Byte[] lpNumberOfBytesWritten,
               UInt32 lpOverlapped
           );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DisconnectNamedPipe(SafeFileHandle hNamedPipe);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(SafeFileHandle hNamedPipe);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FlushFileBuffers(SafeFileHandle hNamedPipe);
        #endregion

        /// <summary>
        /// Database changed callback
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Invoke runs Changed handlers on this control's thread, which requires the control's
        /// window handle to exist.
        /// </summary>
        Control controlThread;

        #region CONSTRUCTORS
        /// <summary>
        /// Sole constructor
        /// </summary>
        /// <param name="controlThread">Control pointer that we can use to fire events on thread of this control</param>
        public DbContentChangedPipe(Control controlThread)
        {
            // The three branding strings fill {0}, {1} and {2} in that order, so the pipe name is
            // fixed when the object is constructed.
            PIPE_NAME = string.Format(PIPE_NAME, LsapiDotnet.BrandingLsapi.LoadBrandingString(6), LsapiDotnet.BrandingLsapi.LoadBrandingString(8), LsapiDotnet.BrandingLsapi.LoadBrandingString(9));

            this.controlThread = controlThread;
        }
        #endregion
        #region INSTANCE METHODS
        /// <summary>
        /// Infinite loop waiting for clients to connect to our pipe
        /// </summary>
        public void Listen()
        {
            GFILog.LogInfo("Starting the pipe listening thread.");
            bool running                    = false;
            SafeFileHandle hNamedPipe       = null;
            Byte[] lpBuffer, baNumBytesRead;
            int hr                          = 0;
            int numBytes                    = 0;

            while (true)
            {
                if (!running)
                {
                    GFILog.LogInfo("Creating pipe " + PIPE_NAME);
                    // Message type and message read mode keep each client write as one unit. Both
                    // buffer-size arguments are 1 byte and the default timeout is 500 ms.
                    hNamedPipe = DbContentChangedPipe.CreateNamedPipe(PIPE_NAME, DUPLEX, PIPE_TYPE_MESSAGE | PIPE_READMODE_MESSAGE, PIPE_UNLIMITED_INSTANCES, 1, 1, 500, IntPtr.Zero);
                    running = true;

                    if (hNamedPipe.IsInvalid)
                    {
                        GFILog.LogError("Could not create the monitor Pipe. Last Win32 error : " + Marshal.GetLastWin32Error());
                        running = false;
                        return;
                    }

                    // hr is never 1 here, since a failed connect leaves it unequal to 1 and a
                    // handled message resets it to 0, so the connect always runs.
                    if(running && (hr != 1))
                    {
                        GFILog.LogInfo("Connecting to pipe " + PIPE_NAME);
                        hr = DbContentChangedPipe.ConnectNamedPipe(hNamedPipe, IntPtr.Zero);
                    }

                    // ConnectNamedPipe blocks until a client opens the pipe and counts as success
                    // only when it returns 1. On failure the handle is closed and the loop retries
                    // with a new pipe.
                    if (hr != 1)
                    {
                        GFILog.LogError("Could not Connect to monitor Pipe. Last Win32 error : " + Marshal.GetLastWin32Error());
                        DbContentChangedPipe.CloseHandle(hNamedPipe);
                        // Marking the SafeFileHandle invalid after the manual CloseHandle stops it
                        // from closing the same raw handle again when it is released.
                        hNamedPipe.SetHandleAsInvalid();
                        running = false;
                        continue;
                    }

                    // numBytes is 8, the size of PipeRecord, so exactly one record is requested.
                    numBytes        = Marshal.SizeOf(typeof(PipeRecord));
                    lpBuffer        = new Byte[numBytes];
                    baNumBytesRead  = new Byte[4];

                    if (!DbContentChangedPipe.ReadFile(hNamedPipe.DangerousGetHandle(), lpBuffer, (UInt32)numBytes, baNumBytesRead, 0))
                    {
                        GFILog.LogError("Could not read from pipe. Last Win32 error : " + Marshal.GetLastWin32Error());
                        return;
                    }
                    GFILog.LogInfo("Succesfully read from pipe " + PIPE_NAME);

                    // The bytes are copied to unmanaged memory so that PtrToStructure can read
                    // them as a PipeRecord, and the memory is freed right after.
                    IntPtr ptrBuf    = Marshal.AllocHGlobal(numBytes);
                    Marshal.Copy(lpBuffer, 0, ptrBuf, numBytes);
                    PipeRecord pr    = (PipeRecord)Marshal.PtrToStructure(ptrBuf, typeof(PipeRecord));
                    Marshal.FreeHGlobal(ptrBuf);

                    if (pr.param2 == 1)
                    {
                        GFILog.LogInfo("Pipe message received. The database has changed.");
                        // Notify the listeners if any
                        if (Changed != null)
                        {
                            // Invoke waits until the handlers finish, and the client stays
                            // connected meanwhile. Nothing in Listen catches, so an exception from
                            // a handler or from Invoke ends Listen.
                            this.controlThread.Invoke(this.Changed, this, new EventArgs());
                        }
                    }
                    else
                    {
                        GFILog.LogInfo("Pipe message received. The database has not changed.");
                        // Any other param2 value sends the same 8 bytes back to the client.
                        DbContentChangedPipe.WriteFile(hNamedPipe, lpBuffer, (UInt32)numBytes, baNumBytesRead, 0);
                    }

                    // Flushing waits until the client has read what was written, before the pipe
                    // is disconnected.
                    DbContentChangedPipe.FlushFileBuffers(hNamedPipe);
                    GFILog.LogInfo("Pipe flushed");
                    DbContentChangedPipe.DisconnectNamedPipe(hNamedPipe);
                    GFILog.LogInfo("Pipe disconnected");
                    DbContentChangedPipe.CloseHandle(hNamedPipe);
                    hNamedPipe.SetHandleAsInvalid();
                    GFILog.LogInfo("Pipe handle closed");

                    // Resetting both flags makes the next pass create a new pipe instance and
                    // connect afresh.
                    running = false;
                    hr = 0;
                }
            }
        }
        #endregion
    }
}
