/*
 * Writes log entries through the native gfi_log.dll and prefixes each message with the name of the
 * calling method. The static constructor and InitializeLogging fill the shared static settings:
 * the source name, the CSV log file name and the registry key. They read product name and version
 * strings from apistrings.dll and fall back to fixed names when those come back empty. LogInfo,
 * LogWarning and LogError format the text and hand it to LogEntry. LogEntry opens a session, adds
 * the entry and, for errors, also writes the call stack one frame per line before stopping the
 * session.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;

namespace NorveRio
{
    partial class GFILog
    {
        /// <summary>
        /// Output targets are separate bits (1, 2, 4), so they can be combined; m_nOutputType
        /// defaults to CSV file output only.
        /// </summary>
        private const int GFILOG_OUTPUT_NTEVENTS = 1;
        private const int GFILOG_OUTPUT_CSVFILE = 2;
        private const int GFILOG_OUTPUT_USERDEFINED = 4;

        /// <summary>
        /// Entry types passed to gfilog_AddLogEntry and gfilog_log_w; error is zero, and LogEntry
        /// compares against it to decide whether to append the call stack.
        /// </summary>
        private const uint GFILOG_TYPE_ERROR = 0x00000000;
        private const uint GFILOG_TYPE_WARNING = 0x00000001;
        private const uint GFILOG_TYPE_INFORMATION = 0x00000002;

        private const int GFILOG_LEVEL_0 = 0;
        private const int GFILOG_LEVEL_1 = 1;
        private const int GFILOG_LEVEL_2 = 2;
        private const int GFILOG_LEVEL_3 = 3;
        private const uint GFILOG_LEVEL_REFRESH = 0xFFFFFFFF;
 
        /// <summary>
        /// m_nLocking defaults to the process-safe mode, value 2.
        /// </summary>
        private const int GFILOG_LOCK_NONE = 0;       // NO LOCK. FASTEST: CALLER MUST IMPLEMENT CONCURRENCY CONTROL.
        private const int GFILOG_LOCK_THREAD_SAFE = 1;// THREAD SAFE, PROCESS UNSAFE.
        private const int GFILOG_LOCK_PROCESS_SAFE = 2;// THREAD SAFE, PROCESS SAFE (SAME MACHINE)
        private const int GFILOG_LOCK_NETWORK_SAFE = 3;	// THREAD SAFE, PROCESS SAFE, NETWORK SAFE. SLOWEST.

        /// <summary>
        /// LogEntry uses RequestWithReg, whose six fields line up in order with the arguments that
        /// follow it in the gfilog_start_ex_w call: source, locking, log name, registry key, output
        /// type and size limit.
        /// </summary>
        private const string RequestWithReg = "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
        private const string RequestWithDir = "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
        private const string RequestSimple = "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

		// Method used to load GFILog DLL entry points
        [DllImport("gfi_log.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern void gfilog_stop(UInt32 hndl);

        /// <summary>
        /// Adds one entry to the session identified by the handle that gfilog_start_ex_w filled in;
        /// LogEntry ignores the bool result.
        /// </summary>
        [DllImport("gfi_log.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool gfilog_AddLogEntry(UInt32 phndl, UInt32 EntryType, string strSource, string strMessage);

        /// <summary>
        /// The managed wrapper passes 1024 as BUFFERMAX over a 2048-byte buffer, room for 1024
        /// UTF-16 characters.
        /// </summary>
        [DllImport("apistrings.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX);
        
        // ProductName Related StringID
        private const int PRODUCTNAME_EXTRASHORT = 6;
        /// <summary>
        /// String IDs for LoadBrandingString: the short name and the major and minor versions build
        /// the log file name, and the registry ID builds m_strRegistryKey.
        /// </summary>
        private const int PRODUCTNAME_MAJORVER = 8;
        private const int PRODUCTNAME_MINORVER = 9;
        private const int PRODUCT_REGISTRY_KEY = 23;

        /// <summary>
        /// Shared settings read by every LogEntry call; the static constructor sets them, and
        /// InitializeLogging or the Source setter may replace them later.
        /// </summary>
        private static string m_strSource = null;
        /// <summary>
        /// Guards the updates made in InitializeLogging.
        /// </summary>
        private static readonly object m_objLock = new object();
        private static int m_nLocking = GFILOG_LOCK_PROCESS_SAFE;
        private static string m_strLogFile = null;
        private static string m_strRegistryKey = null;
        private static int m_nOutputType = GFILOG_OUTPUT_CSVFILE;
        /// <summary>
        /// 5 × 1024 × 1024 = 5242880 bytes, passed as the CSV size limit.
        /// </summary>
        private static int m_nLogFileLimit = 5242880; //5 Mb

        /// <summary>
        /// Name written as the source of each entry; setting it to null makes LogEntry write
        /// nothing.
        /// </summary>
        public static string Source
        {
            get
            {
                return m_strSource;
            }
            set
            {
                m_strSource = value;
            }
        }

        /// <summary>
        /// Runs once, before GFILog is first used, and gives every setting a value so logging works
        /// even if InitializeLogging is never called.
        /// </summary>
        static GFILog()
        {
            // set the Source if it's not specified
            String strAssemblyName = Assembly.GetCallingAssembly().GetName().ToString();
            // A full assembly name such as "Name, Version=..." is cut at the first comma, leaving
            // "Name" as the default source.
            strAssemblyName = strAssemblyName.Substring(0, strAssemblyName.IndexOf(","));

            m_strSource = strAssemblyName;


            string strProductNameEXTRASHORT = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
            string strProductNameMAJORVER = LoadBrandingString(PRODUCTNAME_MAJORVER);
            string strProductNameMINORVER;
            string strProductNameREGISTRY;

            // Both strings must be non-empty; when apistrings.dll cannot be called, the wrapper
            // returns empty strings and the fixed fallback name is used.
            if ((0 != strProductNameEXTRASHORT.Length) &&
                (0 != strProductNameMAJORVER.Length))
            {
                strProductNameMINORVER = LoadBrandingString(PRODUCTNAME_MINORVER);
                // Compares string values: a minor version of "0" is dropped and any other value is
                // appended to the major version with no separator. So short name "ABC", major "9"
                // and minor "5" give "abc_v95_name.csv" after lowercasing, and minor "0" gives
                // "abc_v9_name.csv".
                if ("0" != strProductNameMINORVER)
                {
                    strProductNameMAJORVER += strProductNameMINORVER;
                }
                m_strLogFile = strProductNameEXTRASHORT + "_v" + strProductNameMAJORVER + "_" + strAssemblyName + ".csv";
                m_strLogFile = m_strLogFile.ToLower();
            }
            else
            {
                //Product Version not available
                m_strLogFile = "lanss_v9_"+ strAssemblyName +".csv";
            }

            // The branding key is prefixed with HKLM\\ and later handed to gfilog_start_ex_w as
            // the product registry setting; an empty string falls back to a fixed key.
            strProductNameREGISTRY = LoadBrandingString(PRODUCT_REGISTRY_KEY);
            if (strProductNameREGISTRY.Length != 0)
            {
                m_strRegistryKey = "HKLM\\" + strProductNameREGISTRY;
            }
            else
            {
                m_strRegistryKey = "HKLM\\Software\\GFI\\LNSS9";
            }
        }

        /// <summary>
        /// Null or empty arguments leave the current setting unchanged. A non-empty LogFile
        /// replaces the assembly-name part of the file name but keeps the same branding prefix, so
        /// ("MyApp", "reporting") with short name "ABC" and version 9 gives "abc_v9_reporting.csv".
        /// </summary>
        public static void InitializeLogging(String Source, String LogFile)
        {
            lock (m_objLock)
            {
                if ( (null != Source) && (0 != Source.Length) )
                {
                    m_strSource = Source;
                }

                if ((null != LogFile) && (0 != LogFile.Length))
                {
                    string strProductNameEXTRASHORT = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
                    string strProductNameMAJORVER = LoadBrandingString(PRODUCTNAME_MAJORVER);
                    string strProductNameMINORVER;

                    if ((0 != strProductNameEXTRASHORT.Length) &&
                        (0 != strProductNameMAJORVER.Length))
                    {
                        strProductNameMINORVER = LoadBrandingString(PRODUCTNAME_MINORVER);
                        if ("0" != strProductNameMINORVER)
                        {
                            strProductNameMAJORVER += strProductNameMINORVER;
                        }
                        m_strLogFile = strProductNameEXTRASHORT + "_v" + strProductNameMAJORVER + "_" + LogFile + ".csv";
                    }
                    else
                    {
                        //Product Version not available
                        m_strLogFile = "lanss_v9_" + LogFile + ".csv";
                    }
                    // Lowercasing covers both branches here, so the file name never depends on the
                    // case of the caller's LogFile.
                    m_strLogFile = m_strLogFile.ToLower();
                }
            }
        }

        /// <summary>
        /// Message is always treated as a composite format string, even with no Params, so a lone
        /// brace in the text makes String.Format throw before anything is logged.
        /// </summary>
        public static void LogInfo(String Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_INFORMATION, String.Format(Message, Params));
        }

        public static void LogWarning(String Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_WARNING, String.Format(Message, Params));
        }

        public static void LogError(String Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_ERROR, String.Format(Message, Params));
        }

        /// <summary>
        /// Opens a new session for every entry and stops it at the end, so no handle is kept
        /// between calls. Nothing is written when the source or file name is null, or when
        /// gfilog_start_ex_w returns false.
        /// </summary>
        private static void LogEntry(uint p_nLogLevel, String p_strMessage)
        {
            if ((null != m_strSource) && (null != m_strLogFile))
            {
                UIntPtr l_hGfiLog = System.UIntPtr.Zero;
                string l_strSource = m_strSource;

                // Start logging session (or attach if it existed already)
                bool bRes = gfilog_start_ex_w(ref l_hGfiLog, RequestWithReg, l_strSource, m_nLocking, m_strLogFile, m_strRegistryKey, m_nOutputType, m_nLogFileLimit);

                if (bRes == true)
                {
                    // Frame 0 is LogEntry and frame 1 is LogInfo, LogWarning or LogError, so frame
                    // 2 is the method that called the public logging method. Its class and name
                    // prefix the message, as in "MainForm.CheckIfExist: ...".
                    MethodBase mb = (new StackFrame(2)).GetMethod();

                    // Format Log message with current Method name
                    string strLogEntry = mb.ReflectedType.Name + "." + mb.Name + ": " + p_strMessage;

                    // Add entry in Log session
                    gfilog_AddLogEntry(l_hGfiLog.ToUInt32(), p_nLogLevel, l_strSource, strLogEntry);

                    // Log callstack if it's an error message
                    if (p_nLogLevel == GFILOG_TYPE_ERROR)
                    {
                        // Log Callstack
                        gfilog_log_w(l_hGfiLog.ToUInt32(), GFILOG_TYPE_INFORMATION, 0, IntPtr.Zero, 0, "CALL STACK LISTING :", "");

                        // StackTrace(2) skips the same two frames, so the listing starts at the
                        // logging caller and runs outward to the outermost frame.
                        StackTrace st = new StackTrace(2);

                        if (null != st)
                        {
                            StackFrame[] aSF = st.GetFrames();
                            string strFormattedLine;
                            
                            // Each frame becomes one information entry of the form Class.Method,
                            // written between the start and end marker lines.
                            foreach(StackFrame sf in aSF)
                            {
                                strFormattedLine = "";
                                strFormattedLine = sf.GetMethod().ReflectedType.Name + "." + sf.GetMethod().Name;
                                gfilog_log_w(l_hGfiLog.ToUInt32(), GFILOG_TYPE_INFORMATION, 0, IntPtr.Zero, 0, strFormattedLine, "");
                            }

                            gfilog_log_w(l_hGfiLog.ToUInt32(), GFILOG_TYPE_INFORMATION, 0, IntPtr.Zero, 0, "CALL STACK LISTING END.", "");
                    
                        }
                    }

                    // Close Log Session
                    gfilog_stop(l_hGfiLog.ToUInt32());
                }
            }
        }

        /// <summary>
        /// Returns the branding string, or an empty string when the native call throws, for example
        /// when apistrings.dll cannot be loaded; callers treat an empty result as "not available".
        /// </summary>
        private static String LoadBrandingString(int StringID)
        {
            int BUFFERMAX = 1024;
            IntPtr BUFFER = IntPtr.Zero;

            try
            {
                BUFFER = Marshal.AllocHGlobal(2 * BUFFERMAX);

                LoadBrandingString(StringID, BUFFER, BUFFERMAX);
                // Reads up to the first null character; the native call's return value is not
                // used.
                string strReturnString = Marshal.PtrToStringUni(BUFFER);
                Marshal.FreeHGlobal(BUFFER);

                return strReturnString;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                return "";
            }
        }
    }
}
