using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;

namespace NorveRio
{
    internal partial class GFILog
    {

        [DllImport("gfi_log.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "gfilog_stop", CharSet = CharSet.Unicode)]
        private static extern void gfilog_stop(UInt32 hndl);

        [DllImport("gfi_log.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "gfilog_AddLogEntry", CharSet = CharSet.Unicode)]
        private static extern Boolean gfilog_AddLogEntry(UInt32 phndl, UInt32 EntryType, String strSource, String strMessage);


        //----------------------------
        // I mported methods
        //----------------------------
        [DllImport("apistrings.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadBrandingString", CharSet = CharSet.Unicode)]
        private static extern int LoadBrandingString(int StringID, System.IntPtr BUFFER, int BUFFERMAX);


        //----------------------------
        // Members
        //----------------------------

        //--------------------------------------------------------------
        // Values copied/adapted from the original gfi_log.h
        // Logging levels
        //--------------------------------------------------------------
        private const int GFILOG_OUTPUT_NTEVENTS = 0x0001;
        private const int GFILOG_OUTPUT_CSVFILE = 0x0002;
        private const int GFILOG_OUTPUT_USERDEFINED = 0x0004;

        // gfilog_AddLogEntry
        private const UInt32 GFILOG_TYPE_ERROR = 0x00000000;
        private const UInt32 GFILOG_TYPE_WARNING = 0x00000001;
        /// <summary>
        /// Error is zero, and LogEntry compares against it to decide whether to append the call
        /// stack.
        /// </summary>
        private const UInt32 GFILOG_TYPE_INFORMATION = 0x00000002;

        // gfilog_log_indx
        private const int GFILOG_LEVEL_0 = 0;
        private const int GFILOG_LEVEL_1 = 1;
        private const int GFILOG_LEVEL_2 = 2;
        private const int GFILOG_LEVEL_3 = 3;

        // gfilog_refresh_settings
        private const UInt32 GFILOG_LEVEL_REFRESH = 0xFFFFFFFF;

        // Locking mode
        private const int GFILOG_LOCK_NONE = 0;
        private const int GFILOG_LOCK_THREAD_SAFE = 1;
        private const int GFILOG_LOCK_PROCESS_SAFE = 2;
        private const int GFILOG_LOCK_NETWORK_SAFE = 3;

        // polling request order
        private const String RequestWithReg = "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
        private const String RequestWithDir = "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
        private const String RequestSimple = "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

        // Brand string IDs
        private const Int32 PRODUCTNAME_EXTRASHORT = 6;
        private const Int32 PRODUCTNAME_MAJORVER = 8;
        private const Int32 PRODUCTNAME_MINORVER = 9;
        private const Int32 PRODUCT_REGISTRY_KEY = 23;



        //--------------------------------------------------------------
        // General settings parameters
        //--------------------------------------------------------------
        // By default, the Source is the name of the running process (assembly name without ".exe")
        static private String m_strSource = null;

        // Lock object guarding the logging settings
        static private readonly Object m_objLock = new Object();

        // File locking mode : process version
        static private int m_nLocking = GFILOG_LOCK_PROCESS_SAFE;

        // Log file name : by default it is lanss_v9_<AssemblyName>
        static private String m_strLogFile = null;

        // Registry key to poll for settings
        static private String m_strRegistryKey = null;

        // Output mode : csv
        static private int m_nOutputType = GFILOG_OUTPUT_CSVFILE;

        // Maximum size of the csv file
        static private int m_nLogFileLimit = 5242880;   // 5MB

        // Source accessor
        static public String Source
        {
            // A null Source makes LogEntry skip every entry.
            set { m_strSource = value; }
            get { return m_strSource; }
        }



        //--------------------------------------------------------------
        //  GFILog default constructor
        // Called to initialize settings at the first call
        //--------------------------------------------------------------
        static GFILog()
        {
            // get the current assembly name and 
            String AssemblyName = Assembly.GetCallingAssembly().GetName().ToString();
            AssemblyName = AssemblyName.Substring(0, AssemblyName.IndexOf(","));
            m_strSource = AssemblyName;

            // Build the associated csv file name
            // LiveSecurity lanss_v9_LANSS9PE.csv
            String AppName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
            String strVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

            // Both brand strings must be non-empty for the branded name. LoadBrandingString
            // returns an empty string on failure, which selects the fallback.
            if ((AppName.Length > 0) && (strVersion.Length > 0))
            {
                String strMinorVer = LoadBrandingString(PRODUCTNAME_MINORVER);
                // The minor version is appended with no separator and skipped only when it is "0".
                // App "abc", major "9", minor "1" and assembly "Tool" give "abc_v91_tool.csv";
                // minor "0" gives "abc_v9_tool.csv".
                if ((strMinorVer != "0"))
                    strVersion += strMinorVer;

                m_strLogFile = AppName + "_v" + strVersion + "_" + AssemblyName + ".csv";
                // Only the branded name is lowercased here; the fallback below keeps the assembly
                // name's case.
                m_strLogFile = m_strLogFile.ToLower();
            }

            else
            {
                m_strLogFile = "lanss_v9_" + AssemblyName + ".csv";
            }

            // Poll the registry key
            String strRegKeyValue = LoadBrandingString(PRODUCT_REGISTRY_KEY);
            // The brand key is taken as relative to HKLM and gets the hive prefix.
            if (strRegKeyValue.Length > 0)
                m_strRegistryKey = "HKLM\\" + strRegKeyValue;
            else
                m_strRegistryKey = "HKLM\\Software\\GFI\\LNSS9";
        }


        //--------------------------------------------------------------
        // Resets the current source, and sets the default log file name
        //--------------------------------------------------------------
        static public void InitializeLogging(String Source, String LogFile)
        {
            // Locks
            lock (m_objLock)
            {
                // set the Source
                if ((null != Source) && (0 != Source.Length))
                    m_strSource = Source;

                // set the Log File
                if ((null != LogFile) && (0 != LogFile.Length))
                {
                    // Same naming rule as the static constructor, with LogFile in place of the
                    // assembly name, and here both branches are lowercased. A null or empty
                    // argument leaves the current name unchanged.
                    String AppName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
                    String strVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

                    if ((AppName.Length > 0) && (strVersion.Length > 0))
                    {
                        String strMinorVer = LoadBrandingString(PRODUCTNAME_MINORVER);
                        if ((strMinorVer != "0"))
                            strVersion += strMinorVer;

                        m_strLogFile = AppName + "_v" + strVersion + "_" + LogFile + ".csv";
                    }
                    else
                    {
                        m_strLogFile = "lanss_v9_" + LogFile + ".csv";
                    }
                    m_strLogFile = m_strLogFile.ToLower();
                }
            }
        }


        //--------------------------------------------------------------
        // Adds a log entry as an info
        //--------------------------------------------------------------
        static public void LogInfo(string Message, params object[] Params)
        {
            // String.Format treats braces in Message as placeholders, so literal braces must be
            // doubled, and a placeholder beyond the given Params throws FormatException.
            LogEntry(GFILOG_TYPE_INFORMATION, String.Format(Message, Params));
        }


        //--------------------------------------------------------------
        // Adds a log entry as a warning
        //--------------------------------------------------------------
        static public void LogWarning(string Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_WARNING, String.Format(Message, Params));
        }


        //--------------------------------------------------------------
        // Adds a log entry as an error
        //--------------------------------------------------------------
        static public void LogError(string Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_ERROR, String.Format(Message, Params));
        }


        //--------------------------------------------------------------
        // Logs a log entry
        // Formatted as a log entry : Assembly name+file+messgae
        //--------------------------------------------------------------
        static private void LogEntry(UInt32 p_nLogLevel, String p_strMessage)
        {
            // Entries are dropped silently while either value is null.
            if ((null != m_strSource) && (null != m_strLogFile))
            {
                // A handle is started and stopped for every entry, so nothing stays open between
                // calls.
                UIntPtr hndl = System.UIntPtr.Zero;

                // uses the hard coded parameters below
                if (gfilog_start_ex_w(ref hndl, GFILog.RequestWithReg, m_strSource, m_nLocking, m_strLogFile, m_strRegistryKey, m_nOutputType, m_nLogFileLimit))
                {
                    // prints the calling stack as a message
                    MethodBase methodBase = new StackFrame(2).GetMethod();
                    // Frame 2 skips LogEntry and the LogInfo/LogWarning/LogError wrapper, so the
                    // prefix names their caller, as in "Type.Method: message". Another wrapper
                    // layer in between would shift this.
                    String strLogEntry = methodBase.ReflectedType.Name + "." + methodBase.Name + ": " + p_strMessage;

                    // Add the message in the LNSS file
                    gfilog_AddLogEntry(hndl.ToUInt32(), p_nLogLevel, m_strSource, strLogEntry);

                    // if error, prints the call stack in the gfilog
                    if (p_nLogLevel == GFILOG_TYPE_ERROR)
                    {
                        // The stack listing goes only to the CSV output, one line per frame,
                        // bracketed by start and end markers.
                        gfilog_log_w(hndl.ToUInt32(), GFILOG_OUTPUT_CSVFILE, GFILOG_LEVEL_0, System.IntPtr.Zero, 0, "CALL STACK LISTING :", "");

                        // Skips the same two frames, so the listing starts at the method that
                        // called the logging wrapper.
                        StackTrace t = new StackTrace(2);
                        StackFrame[] frames = t.GetFrames();
                        for (int i = 0; i < frames.Length; i++)
                        {
                            String strLevel = "";
                            strLevel = frames[i].GetMethod().ReflectedType.Name + "." + frames[i].GetMethod().Name;

                            gfilog_log_w(hndl.ToUInt32(), GFILOG_OUTPUT_CSVFILE, GFILOG_LEVEL_0, System.IntPtr.Zero, 0, strLevel, "");
                        }

                        // end of log entries
                        gfilog_log_w(hndl.ToUInt32(), GFILOG_OUTPUT_CSVFILE, GFILOG_LEVEL_0, System.IntPtr.Zero, 0, "CALL STACK LISTING END.", "");
                    }

                    // close the log handle otherwise we get a memory leak
                    gfilog_stop(hndl.ToUInt32());
                }
            }
        }



        //--------------------------------------------------------------
        // Gets value from settings store using its ID
        //--------------------------------------------------------------
        static private string LoadBrandingString(int StringID)
        {
            try
            {
                // 2048 bytes hold 1024 UTF-16 characters, the count passed as the limit.
                System.IntPtr ptr = Marshal.AllocHGlobal(1024 * 2);
                LoadBrandingString(StringID, ptr, 1024);
                // Reads up to the first null character written by the native call.
                string sResult = Marshal.PtrToStringUni(ptr);
                Marshal.FreeHGlobal(ptr);
                return sResult;
            }
            catch (System.Exception)
            {
                // Any failure, such as the native DLL not loading, yields an empty string, which
                // callers treat as a missing brand value.
                return "";
            }
        }

        //--------------------------------------------------------------
    }
}
