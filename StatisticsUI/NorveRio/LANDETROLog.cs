using System;

using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
namespace NorveRio
{
  internal partial class LANDETROLog
  {
    /*
       The essential process of integrating this code into an existing C# project is:
       1. Call InitializeLogging() or LogInfo() and this will initialize the logging using default values.
    */
    #region "LANDETROLog.dll mapping and constants"

    //--contants from landetro_log.h
    private const int        GFILOG_OUTPUT_NTEVENTS              = 1;
    /// <summary>
    /// Output type flags are powers of two, so they read as bits that could be combined, but only
    /// the CSV value is ever stored in m_nOutputType.
    /// </summary>
    private const int        GFILOG_OUTPUT_CSVFILE               = 2;
    private const int        GFILOG_OUTPUT_USERDEFINED           = 4;

    /// <summary>
    /// Entry types go to gfilog_AddLogEntry as its EntryType argument, and LogEntry compares
    /// against the error value to decide whether to dump the call stack.
    /// </summary>
    private const uint       GFILOG_TYPE_ERROR                   = 0;
    private const uint       GFILOG_TYPE_WARNING                 = 1;
    private const uint       GFILOG_TYPE_INFORMATION             = 2;

    /// <summary>
    /// Trace levels run from 0 (most severe) to 3 (most verbose), and call stack lines are written
    /// at level 2.
    /// </summary>
    private const int        GFILOG_LEVEL_0                      = 0;//highest level, fatal, "E" error
    private const int        GFILOG_LEVEL_1                      = 1; //default /or "W" warning
    private const int        GFILOG_LEVEL_2                      = 2; //function calls <=
    private const int        GFILOG_LEVEL_3                      = 3; //diagnostics <=
    private const uint       GFILOG_LEVEL_REFRESH                = 0xffffffff; //level to retrieve current log policy

    /// <summary>
    /// Locking modes are ordered by how wide the lock reaches, and this class defaults to the
    /// process-wide mode.
    /// </summary>
    private const int        GFILOG_LOCK_NONE                    = 0; //fastest write but can be corrupted on async writes, use only for single threaded applications
    private const int        GFILOG_LOCK_THREAD_SAFE             = 1; //pause other threads while logging is occuring, use for logging from a multi-threaded api/server.
    private const int        GFILOG_LOCK_PROCESS_SAFE            = 2; //wait for lock across process before writing.
    private const int        GFILOG_LOCK_NETWORK_SAFE            = 3; //wait for lock across network for logging single log by multi processes across network.

    //---- --------- ---------------------------------------------
    //---- variables
    //-----------------------------------------------------------------


    // gfilog_start_ex
    // gfilog_start_ex_w

    //the request will alway be the folling string.
    //it is easy to control the request for future expansion by adding the following requests.
    //void *parameter[]
    //     [0] %Source;
    //     [1] %Locking;
    //     [2] %CSV Log Name;
    //     [3] %CSV Log Dir;
    //     [4] %Event Source;   //name to use with NT Event Log.
    //     [5] %Trace Level;    //GFILOG_LEVEL_*
    //     [6] %Output Type;    //GFILOG_OUTPUT_*
    //     [7] %CSV Limit;      //default is 5MB (1024 records * 1024 KB)
    //     [8] %Product Major;  //--- v8 will return "8"
    //     [9] %Product Minor;  //--- v8.21 will return "21"
    //    [10] %Product Build;  //--- v8.21b36 will return "36"
    //    [11] %Product Stage;  //--- v8.21b36 will return "b @ "build"
    //    [12] %Product Service Pack;  //--- v8.21b36 sp1 will return "sp1"
    //    [13] %Product Registry Key;
    //    [14] %Product Directory;
    //    [15] %NT Event Log Dir  // where the csv logs should be saved... e.g "%system%\\event logs\\%product%\\"
    //    [16] %Disable Tags //disable showing the entryTags.
    private const string     RequestWithReg                      =
      "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
    /// <summary>
    /// Same layout as RequestWithReg but with the product directory in fourth place. Only
    /// RequestWithReg is passed to the native start call, so the arguments must follow its order.
    /// </summary>
    private const string     RequestWithDir                      =
      "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
    private const string     RequestSimple                       =
       "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

    //-----------------------------------------------------------------
    //----prefixes used in landetro_log_w
    private const int        PRODUCTNAME_EXTRASHORT              = 6;
    /// <summary>
    /// Branding string ids for the native library, used to build the log file name and registry
    /// key.
    /// </summary>
    private const int        PRODUCTNAME_MAJORVER                = 8;
    private const int        PRODUCTNAME_MINORVER                = 9;
    private const int        PRODUCT_REGISTRY_KEY                = 23; // location of HKLM key of the product.

    //-----------------------------------------------------------------
    //---variable required for logging.
    private static string    m_strSource                         = null;                     //applicaiton log source name
    private static readonly object m_objLock                     = new object();             //guards the logging settings.
    /// <summary>
    /// These defaults are set again in the static constructor, so a change here has to be made
    /// there as well.
    /// </summary>
    private static int       m_nLocking                          = GFILOG_LOCK_PROCESS_SAFE; //use cross process locking.;
    private static string    m_strLogFile                        = null;                         //will be read at init.
    private static string    m_strRegistryKey                    = null;                         //will be read at init.
    private static int       m_nOutputType                       = GFILOG_OUTPUT_CSVFILE;    //only CSV logging
    /// <summary>
    /// Worked value: 1024 * 1024 * 5 = 5,242,880, passed as the CSV size limit.
    /// </summary>
    private static int       m_nLogFileLimit                     = 1024 * 1024 * 5; //5MB


    //================================================================================
    //=== use extern "dll", in order to call dll without regular DLL import requirement
    //===---------------------------------------------------------------
    //=== this is how to destroy logger (clean up) and free memory/shutdown memoery maps etc...
    [DllImport("landetro_log.dll", EntryPoint = "gfilog_stop", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern void gfilog_stop(uint hndl);
    //===---------------------------------------------------------------
    //===
    [DllImport("landetro_log.dll", EntryPoint = "gfilog_AddLogEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern bool gfilog_AddLogEntry(uint phndl, uint EntryType, string strSource, string strMessage);
    /// <summary>
    /// Fills a caller-supplied buffer whose size is counted in characters. The wrapper below
    /// allocates 1024 * 2 bytes to hold 1024 UTF-16 characters.
    /// </summary>
    [DllImport("apistrings.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
    private static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX);

    #endregion
    #region "Properties/Methods"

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
    /// Runs once, before first use, and builds the source name, the log file name and the registry
    /// key from the branding library, with built-in fallbacks.
    /// </summary>
    static LANDETROLog()
    {
      m_strSource = null;                                                  //no default;
      m_nLocking = GFILOG_LOCK_PROCESS_SAFE;                                 //use cross process locking.
      m_strLogFile = null;                                                  //will be read at init.
      m_strRegistryKey = null;                                               //will be read at init.
      m_nOutputType = GFILOG_OUTPUT_CSVFILE;                              //only CSV logging
      m_nLogFileLimit = 1024 * 1024 * 5;                                 //5MB

      //derive from CallingAssembly, path = executable name, without the .exe
      string strAppName = System.Reflection.Assembly.GetCallingAssembly().GetName().ToString();

      // Get rid of everything after the comma
      strAppName = strAppName.Substring(0, strAppName.IndexOf(","));
      m_strSource = strAppName;

      //v9 method
      string strProduct = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
      string strVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

      // Only the product string's length decides this branch, so an empty version string still
      // produces a name such as "prod_v_app.csv".
      if ((0 != strProduct.Length) && (0 != strProduct.Length))
      {
        string strRevision = LoadBrandingString(PRODUCTNAME_MINORVER);
        // A minor version of "0" is left out, so major "9" with minor "0" gives "_v9_", while
        // minor "21" gives "_v921_".
        if ("0" != strRevision)
        {
          strVersion += strRevision;
        }
        // Example: product "LNS", major "9", minor "5", app "Scanner" gives "lns_v95_scanner.csv".
        m_strLogFile = strProduct + "_v" + strVersion + "_" + strAppName + ".csv";
        m_strLogFile = m_strLogFile.ToLower();
      }
      else
      {
        // Used when branding cannot be read. LoadBrandingString returns an empty string rather
        // than throwing, so this path is reached without an exception.
        m_strLogFile = ("lanss_v9_" + strAppName + ".csv");
      }

      //get product registry key from resources.
      string strRegKey = LoadBrandingString(PRODUCT_REGISTRY_KEY);
      if (strRegKey.Length != 0)
      {

        // The registry key is stored with an "HKLM\\" prefix and is passed in the fourth position
        // of RequestWithReg.
        m_strRegistryKey = ("HKLM\\" + strRegKey);
      }
      else
      {
        //set default to LNSS Key
        m_strRegistryKey = ("HKLM\\Software\\LANDETRO\\LNSS9");
      }

    }

    /// <summary>This is the default way to initialize logging.  or settings can be changed and logging can be uninitialized if needed</summary>
    /// <param name="Source">Updates the static Source name. e.g. namespace.Object.function</param>
    /// <param name="LogFile">Updates the static name for the CSV log file - DO NOT ADD extensions - just a name.</param>
    public static void InitializeLogging(string Source, string LogFile)
    {

      lock (m_objLock)
      {

        // A null or empty argument keeps the current value, so either setting can be changed on
        // its own.
        if ((null != Source) && (0 != Source.Length))
        {
          m_strSource = Source;  //application log source name
        }

        if ((null != LogFile) && (0 != LogFile.Length))
        {
          string strProduct = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
          string strVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

          // Same naming rule as the static constructor, with the caller's name in place of the
          // assembly name.
          if (!(0 == strProduct.Length) && !(0 == strProduct.Length))
          {
            string strRevision = LoadBrandingString(PRODUCTNAME_MINORVER);
            if ("0" != strRevision)
            {
              strVersion += strRevision;
            }
            m_strLogFile = strProduct + "_v" + strVersion + "_" + LogFile + ".csv";

          }
          else
          {
            m_strLogFile = ("lanss_v9_" + LogFile + ".csv");

          }
          // Lower-cased so that every call produces the same file name whatever case the caller
          // used.
          m_strLogFile = m_strLogFile.ToLower();//file name is case sensitive.
        }

        //-- don't need log to get the task done, other than if we think a log is required,
        //-- within this function
      }

    }

    /// <summary>Log using an information type log. = GFILOG_TYPE_INFORMATION</summary>
    /// <param name="Message">Formatted using "{0} " style notation. as in Console.WriteLine(....);</param>
    public static void LogInfo(string Message, params Object[] Params)
    {
      // string.Format throws on a malformed format string or a missing argument, before anything
      // is written.
      LogEntry(GFILOG_TYPE_INFORMATION, string.Format(Message, Params));

    }

    /// <summary>Log using an warning type log. = GFILOG_TYPE_WARNING</summary>
    /// <param name="Message">Formatted using "{0} " style notation. as in Console.WriteLine(....);</param>
    public static void LogWarning(string Message, params Object[] Params)
    {
      LogEntry(GFILOG_TYPE_WARNING, string.Format(Message, Params));


    }


    /// <summary>Log using an error type log. = GFILOG_TYPE_ERROR </summary>
    /// <param name="Message">Formatted using "{0} " style notation. as in Console.WriteLine(....);</param>
    public static void LogError(string Message, params Object[] Params)
    {
      LogEntry(GFILOG_TYPE_ERROR, string.Format(Message, Params));

    }



    /// <summary>This is the default way to log an error message and reads the static
    /// Source directory and Logfile name for writing to.  Error level 0 or 1 added... </summary>
    /// <param name="p_strMessage">The error message to log.</param>
    private static void LogEntry(uint p_nLogLevel, string p_strMessage)
    {
      // Both values are normally set by the static constructor, so this return only happens once
      // something has set them to null.
      if ((null == m_strSource) || (null == m_strLogFile))
      {
        return; // if log files don't exist (not initialized) don't start logging!
      }

      UIntPtr uiHdl = UIntPtr.Zero;
      string strAppName = m_strSource;
      // A handle is opened and closed for every entry, so nothing stays open between calls, at the
      // cost of one native start and stop per message.
      if (gfilog_start_ex_w(ref uiHdl, RequestWithReg,
        strAppName, m_nLocking, m_strLogFile, m_strRegistryKey,
        m_nOutputType, m_nLogFileLimit))
      {
        //----------------------------------------
        StackFrame CurrFrame = new StackFrame(2);
        MethodBase CurrMethod = CurrFrame.GetMethod();
        // ReflectedType is null for methods with no declaring type, such as dynamic methods, which
        // would throw here.
        string MethodName = CurrMethod.ReflectedType.Name + "." + CurrMethod.Name;
        string strScreen = MethodName + ": " + p_strMessage;

        //---- file logging (fast)
        gfilog_AddLogEntry(uiHdl.ToUInt32(), p_nLogLevel, strAppName, strScreen);

        //* Expensive and seldom needed, Show the calling hierarchy.
        if (p_nLogLevel == GFILOG_TYPE_ERROR)
        {
          // Only error entries get the expensive call stack dump, framed by start and end marker
          // lines.
          gfilog_log_w(uiHdl.ToUInt32(), GFILOG_LEVEL_2, GFILOG_TYPE_ERROR, (IntPtr)0, 0,
            "CALL STACK LISTING :", "");

          //-------------------- call stack tracking.
          StackTrace st = new StackTrace(2);
          StackFrame[] saFrames = st.GetFrames();
          foreach (StackFrame CallFrame in saFrames)
          {
            string strFrame = "";
            strFrame = CallFrame.GetMethod().ReflectedType.Name + "." + CallFrame.GetMethod().Name;
            gfilog_log_w(uiHdl.ToUInt32(), GFILOG_LEVEL_2, GFILOG_TYPE_ERROR, (IntPtr)0, 0,
                  strFrame, "");

          }//'for each callframe in calledby tree
          gfilog_log_w(uiHdl.ToUInt32(), GFILOG_LEVEL_2, GFILOG_TYPE_ERROR, (IntPtr)0, 0,
            "CALL STACK LISTING END.", "");
        }


        // Runs only when the start call succeeded, so a failed start never leads to stop on a
        // handle that was not opened.
        gfilog_stop(uiHdl.ToUInt32()); //closes the log
      }
    }


    /// <summary>Reads a branding string with the given id from the branding library,
    /// returns an empty string if it cannot be read.</summary>
    private static string LoadBrandingString(int StringID)
    {
      try
      {
        System.IntPtr ptrString;
        // 1024 characters * 2 bytes per UTF-16 character = 2048 bytes.
        ptrString = Marshal.AllocHGlobal(1024 * 2);
        LoadBrandingString(StringID, ptrString, 1024);
        string resultStr = Marshal.PtrToStringUni(ptrString);
        // An exception thrown by the native call skips this line, so the buffer is not freed on
        // that path.
        Marshal.FreeHGlobal(ptrString);
        return resultStr;
      }
      catch (Exception)
      {
        return "";
      }

    }
    #endregion
  }

}
