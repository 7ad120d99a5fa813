using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GarreNo;
using System.IO.Compression;

namespace GarreNo
{
	///<summary>
	///Log Message Type.
	///</summary>
	public enum LANDETROLogType {
		/// <summary>
		/// The numeric values index logTypeNames and are written as the log level column, so they
		/// must stay 0..2 and in the same order.
		/// </summary>
		gfilogError = 0,
		gfilogWarning = 1,
		gfilogInformation = 2,
    }

    /// <summary>
    /// This class defines methods to log informational messages to log files. 
    /// </summary>
    public class LANDETROLog
    {               
        /// <summary>
        /// Log file title. This appear as the header of the log file.
        /// </summary>
        const string LOG_FILE_TITLE = "Date, Time,  Milliseconds, Log Level,  Process ID,  Thread ID,  Event Type,  Source, Class, Method, Description\n\n";
        /// <summary>
        /// Set here but not read in this class.
        /// </summary>
        const string CrmiIniFile = "crmiini.xml";
        const int defaultBufferSize = 300;

        static FileStream fileStream = null;
        static StreamWriter listener = null;
        static string debugFolder = "";        

        /// <summary>
        /// Array of log types.
        /// </summary>
        static readonly string[] logTypeNames = { "error", "warning", "information" };

		/// <summary>
		/// Process ID of this process.
		/// </summary>
		static readonly int currentProcessId;
        
        /// <summary>
        /// Holds lines logged while debugging is off, up to 300 by default, so that they can be
        /// written when an error occurs.
        /// </summary>
        static StringBuffer buffer = new StringBuffer(defaultBufferSize);

        /// <summary>
        /// Max size of the file in bytes. 5 MBs = 5 * 1024 * 1024 = 5242880
        /// </summary>        
        static int maxFileSize = 5242880;

        /// <summary>
        /// Gets or sets the maximum length of the log file in bytes.
        /// </summary>
        public static int MaxFileSize
        {
            get { return maxFileSize; }
            set { maxFileSize = value; }
        }

        /// <summary>
        /// Maximum number of backup files kept.
        /// </summary>
        static int maxBackupFiles = 5;

        static string logFile = null;

        /// <summary>
        /// Gets or sets the name of the file where logging messages are saved.
        /// </summary>
        public static string LogFile
        {
            get
            {
                // The name is built once on first use and cached; setting LogFile after the static
                // constructor has run does not reopen the open stream.
                if (logFile == null)
                {                  
                    string myLogName = "Log.csv";

                    string myAssemblyLocation = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LANDETROLog)).Location);

                    string modLogFolder = myAssemblyLocation + "/DebugLogs";
                    try
                    {
                        // debugFolder is filled from the registry by LoadDebugInfo, so the
                        // registry LogDir overrides the folder beside the assembly.
                        if (debugFolder.Length > 0)
                        {
                            modLogFolder = debugFolder;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        //if we can get this information from the branding layer
                        string appName = LsapiDotnet.BrandingLsapi.LoadBrandingString(6);
                        string appVersion = LsapiDotnet.BrandingLsapi.LoadBrandingString(8);
                        if ("" != appName && "" != appVersion)
                        {
                            string buildNumber = LsapiDotnet.BrandingLsapi.LoadBrandingString(9);
                            // A build number of "0" is left out of the version in the file name.
                            if ("0" != buildNumber)
                            {
                                appVersion += buildNumber;
                            }
                            myLogName = appName + "_v" + appVersion + "_" + Process.GetCurrentProcess().MainModule.ModuleName;
                        }
                        else
                        {
                            // Used when the branding strings come back empty.
                            myLogName = "lnss" + "_v9_" + Process.GetCurrentProcess().MainModule.ModuleName;
                        }

                        // Strips ".exe" from the module name; IndexOf returns -1 when it is
                        // missing, Remove then throws, and the catch keeps whatever name was built
                        // so far.
                        myLogName = myLogName.Remove(myLogName.IndexOf(".exe"), 4);
                    }
                    catch
                    {
                    }
                    // The name is lower-cased so that the same process always maps to the same file
                    // name regardless of casing; the folder keeps its case.
                    logFile = modLogFolder + "/" + myLogName.ToLower() + ".csv";
                }
                return logFile;
            }
            set
            {
                logFile = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the number of backup files to keep.
        /// </summary>
        public int MaxBackupFiles
        {
            get { return maxBackupFiles; }
            set { maxBackupFiles = value; }
        }
        /// <summary>
        /// Is debug logging enabled.
        /// </summary>
        static bool isDebugEnabled = true;

        /// <summary>
        /// Gets or sets whether debuggin is enabled or not.
        /// </summary>
        public static bool IsDebugEnabled
        {
            get
            {
                return isDebugEnabled;
            }
            set
            {
                isDebugEnabled = value;
            }
        }

        /// <summary>
        /// Whether program calling the <see cref="LANDETROLog.LogEntry"/> should log error messages with call stack listing.
        /// </summary>
        static bool logStackTraceOnErrors = true;

        /// <summary>
        /// Gets or sets whether log call stacks on error logs.
        /// </summary>
        public static bool LogStackTraceOnErrors
        {
            get
            {
                return logStackTraceOnErrors;
            }
            set
            {
                logStackTraceOnErrors = value;
            }
        }

        
        /// <summary>
        /// Gets or sets whether the logging library will buffer logs when debuggin is disabled. Default is true.
        /// </summary>
        static bool useBufferWhenDebugIsDisabled = true;

        public static bool UseBufferWhenDebugIsDisabled
        {
            get { return useBufferWhenDebugIsDisabled; }
            set { useBufferWhenDebugIsDisabled = value; }
        }
       
        /// <summary>
        /// Gets or sets the number of logs to keep in the buffer.
        /// </summary>
        public static int BufferSize
        {
            get
            {
                return buffer.BufferSize;
            }
            set
            {                
                lock (buffer)
                {
                    buffer.BufferSize = value;
                }
            }
        }
        
        #region constructor

        /// <summary>
        /// Order matters: LoadDebugInfo sets debugFolder, which LogFile reads when
        /// InitializeLogFile builds the path.
        /// </summary>
        static LANDETROLog()
        {
            LoadDebugInfo();

            currentProcessId = Process.GetCurrentProcess().Id;           

            InitializeLogFile();
        }


        /// <summary>
        /// Initializes the log file.
        /// </summary>
        static void InitializeLogFile()
        {
            try
            {
                // The CSV header is written only when a new file is created; appending to an
                // existing file does not repeat it.
                if (!File.Exists(LANDETROLog.LogFile))
                {
                    fileStream = new FileStream(LogFile, FileMode.CreateNew);
                    listener = new StreamWriter(fileStream);                    
                    listener.AutoFlush = true;
                    listener.Write(LOG_FILE_TITLE);
                }
                else
                {
                    fileStream = new FileStream(LogFile, FileMode.Append);
                    listener = new StreamWriter(fileStream);
                    listener.AutoFlush = true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Module: " + Process.GetCurrentProcess().MainModule.ModuleName + " Exception " + ex.Message);
                // On failure listener stays null, so later writes throw inside LogEntryEx and fall
                // back to Trace output.
                listener = null;
            }     
        }

        #region Obsolete code

        /// <summary>
        /// Not used. This method is not used.
        /// </summary>
        public static void InitializeLogging()
        {            
        }

        #endregion

        /// <summary>
        /// Loads debug information from Registry.
        /// </summary>
        static void LoadDebugInfo()
        {
            int debugValue = 0;            
            string myAssemblyLocation = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LANDETROLog)).Location);            
            debugFolder = myAssemblyLocation + "/DebugLogs";   //some reasonable default value

            try
            {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LsapiDotnet.BrandingLsapi.LoadBrandingString(23) + @"\Config" );
                if (key != null)
                {
                    object val = key.GetValue("Debug");
                    if (val != null)
                        debugValue = (int)val;

                    // Values are read from HKLM under the branded key's Config subkey; any error
                    // here leaves debugging off and the default folder in place.
                    val = key.GetValue("LogDir").ToString();

                    if (val != null)
                        debugFolder = val.ToString();

                }
            }
            catch (Exception)
            {
            }
            // Only a Debug value of exactly 1 turns debugging on; a missing key or any other value
            // turns it off.
            isDebugEnabled = (debugValue == 1) ? true : false;
        }     

        #endregion       

        #region Public Functions

        /// <summary>
        /// Logs an entry to the log file.
        /// </summary>
        /// <param name="logType">Log type. Acceptable values are 
        /// <list type="bullet">
        /// <item><description><see cref="LANDETROLogType.gfilogError"/>Log message is an error message.</description></item>
        /// <item><description><see cref="LANDETROLogType.gfilogInformation"/>Log message is an informational message.</description></item>
        /// <item><description><see cref="LANDETROLogType.gfilogWarning"/>Log message is a warning message.</description></item>
        /// </list>
        /// </param>
        /// <param name="message">The message to be logged.</param>
        /// <param name="param">Additional parameters need to log this message.</param>
        public static void LogEntry(LANDETROLogType logType, string message, params object[] param)
        {
            
            // With debugging off, non-error entries are only buffered or dropped, never written to
            // the file.
            if ( !isDebugEnabled && logType != LANDETROLogType.gfilogError )
            {
                if( useBufferWhenDebugIsDisabled )
                    AddLineToBuffer(logType, string.Format(message, param));
                return;
            }

            // Before an error is written, the buffered lines are flushed first so they appear in
            // the file ahead of it.
            if (!isDebugEnabled && useBufferWhenDebugIsDisabled)
            {
                FlushBuffer();
            }


            // string.Format throws on a malformed message or too few arguments; this call is not
            // inside a try.
            LogEntryEx(logType, string.Format(message, param));
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="param">Additional parameters to log this error.</param>
        public static void LogError(string message, params object[] param)
        {
            // Errors are always written; with debugging off the buffered context goes out before
            // them.
            if (!isDebugEnabled && useBufferWhenDebugIsDisabled)
            {
                FlushBuffer();
            }

            LogEntryEx(LANDETROLogType.gfilogError, string.Format(message, param));
        }

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="param">Additional parameters to log this warning.</param>
        public static void LogWarning(string message, params object[] param)
        {            
            if (!isDebugEnabled)
            {
                if (useBufferWhenDebugIsDisabled)
                    AddLineToBuffer(LANDETROLogType.gfilogWarning, string.Format(message, param));
                return;
            }

            LogEntryEx(LANDETROLogType.gfilogWarning, string.Format(message, param));
        }

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="param">Additional parameters to log this information.</param>
        public static void LogInfo(string message, params object[] param)
        {
            if (!isDebugEnabled)
            {
                if (useBufferWhenDebugIsDisabled)
                    AddLineToBuffer(LANDETROLogType.gfilogInformation, string.Format(message, param));
                return;
            }

            LogEntryEx(LANDETROLogType.gfilogInformation, string.Format(message, param));
        }
        #endregion       

        #region Private Functions        
        /// <summary>
        /// Log an entry to the log file.
        /// </summary>
        /// <param name="logType">The tyep of log</param>
        /// <param name="message">The message to be logged.</param>
        private static void LogEntryEx(LANDETROLogType logType, string message)
        {
            try
            {
                // The size is checked before the write, so a file can end up larger than
                // MaxFileSize by one entry.
                if (fileStream.Length > MaxFileSize)
                {
                    BackupLogFile();
                }

                lock (listener)
                {
                    // Frame 2 skips LogEntryEx and the public Log method, so it names the caller
                    // of that public method; the class and method columns depend on this call
                    // depth.
                    System.Reflection.MethodBase method =
                            new StackFrame(2).GetMethod();

                    string assemName = method.ReflectedType.Assembly.FullName;
                    // Keeps only the simple assembly name, the part of the full name before the
                    // first comma.
                    assemName = assemName.Substring(0, assemName.IndexOf(","));

                    // Columns must match LOG_FILE_TITLE; {2, 3} right-aligns the milliseconds in 3
                    // characters, and the process and thread ids are written in hex.
                    listener.WriteLine("{0}, {1}, {2, 3}, {3}, {4:x}, {5:x}, {6,11}, {7}, {8}, {9}, {10}",
                                        DateTime.Now.ToString("yyyy-MM-dd"),
                                        DateTime.Now.ToString("HH:mm:ss"),
                                        DateTime.Now.Millisecond,
                                        (int)logType,
                                        currentProcessId,
                                        AppDomain.GetCurrentThreadId(),
                                        logTypeNames[(int)logType],
                                        assemName,
                                        method.ReflectedType.Name,
                                        method.Name,
                                        message);

                    if (logType == LANDETROLogType.gfilogError && LANDETROLog.LogStackTraceOnErrors)
                    {
                        //-- This would show more information about what caused that error.                                        
                        StackTrace st = new StackTrace(2);
                        listener.WriteLine("Call Stack listing:");
                        //-- Log the error message
                        string errorMessage = st.ToString();
                        listener.Write(errorMessage);
                    }
                }

            }
            catch
            {
                // Any failure, including a null stream or listener, sends the message to Trace
                // instead of throwing to the caller.
                Trace.WriteLine(message);
            }
        }

        /// <summary>
        /// Checks to see if the log file needs to be backed up.
        /// </summary>
        private static void BackupLogFile()
        {
            try
            {
                lock (listener)
                {           
                    FileInfo info = new FileInfo(LogFile);                    

                    // The size is checked again on the file on disk while holding the lock, so a
                    // second caller waiting on the lock does not back up a file that was just
                    // rotated.
                    if (info.Length > MaxFileSize)
                    {
                        // Handles are closed first so the file can be read for compression and
                        // then deleted.
                        Uninitialize();
                        string destFile = GetNextBackupFile();
                        if (destFile.Length > 0)
                        {                            
                            ZipFile(LogFile, destFile);
                        }                        

                        // The log is deleted even when no backup name was found or compression
                        // failed, so those lines are lost.
                        File.Delete(LogFile);                        
                        // The new file gets a fresh header; the lock is still held on the old
                        // listener object, which has been replaced by now.
                        InitializeLogFile();
                    }                   
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Zips the file into a gzip file.
        /// </summary>
        /// <param name="source">The source file to be zipped.</param>
        /// <param name="destination">The name for the new file.</param>
        static void ZipFile(string source, string destination)
        {
            try
            {
                byte[] toCompress;
                FileStream readFile = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
                toCompress = new byte[readFile.Length];
                readFile.Read(toCompress, 0, toCompress.Length);

                FileStream writeFile;
                // An existing backup is appended to as another gzip member, so a .bak.gz can hold
                // several compressed logs one after another.
                if (File.Exists(destination))
                {
                    writeFile = new FileStream(destination, FileMode.Append, FileAccess.Write);
                }
                else
                {
                    writeFile = new FileStream(destination, FileMode.Create, FileAccess.Write);
                }
                // leaveOpen is true, so writeFile is closed on its own after the gzip stream is
                // closed.
                GZipStream compressedZipStream = new GZipStream(writeFile, CompressionMode.Compress, true);
                compressedZipStream.Write(toCompress, 0, toCompress.Length);

                readFile.Close();
                compressedZipStream.Close();
                writeFile.Close();
            }
            catch
            {
                try
                {
                    // If compression fails, the raw log is copied under the .gz name without
                    // compression.
                    File.Copy(source, destination, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets the next backup file name. It takes inot consideration <see cref="LANDETROLog.MaxFileSize"/> and <see cref="LANDETROLog.MaxBackupFiles"/>.
        /// </summary>
        /// <returns>The name of the next backup file.</returns>
        static string GetNextBackupFile()
        {
            string fileName = "";
            string logPath = Path.GetDirectoryName(LANDETROLog.LogFile);
            string logFileName = Path.GetFileNameWithoutExtension(LANDETROLog.LogFile);


            DateTime mostRecent = DateTime.MinValue;
            int mostRecentIdx = -1;
            for (int i = 1; i <= maxBackupFiles; i++)
            {
                string fileAt = string.Format("{0}/{1}_{2}.bak.gz", logPath, logFileName, i);

                if (File.Exists(fileAt))
                {
                    FileInfo info = new FileInfo(fileAt);
                    // Backups are filled in order 1..maxBackupFiles; the first one that is missing
                    // or still smaller than MaxFileSize is used.
                    if (info.Length < MaxFileSize)
                    {
                        fileName = fileAt;
                        mostRecentIdx = -1;
                        break;
                    }
                    else if (info.LastWriteTimeUtc > mostRecent)
                    {

                        mostRecentIdx = i;
                        mostRecent = info.LastWriteTimeUtc;
                    }
                }
                else
                {
                    fileName = fileAt;
                    mostRecentIdx = -1;
                    break;
                }
            }

            if (mostRecentIdx != -1)
            {
                // Wraps around: with 5 backups, if _5 is newest then _1 is deleted and reused.
                if (mostRecentIdx + 1 > maxBackupFiles)
                {
                    mostRecentIdx = 1;                                        
                }
                else
                {
                    mostRecentIdx++;
                }

                string deleteFile = string.Format("{0}/{1}_{2}.bak.gz", logPath, logFileName, mostRecentIdx);
                try
                {
                    // Deleting first means the next write starts a new gzip file instead of
                    // appending to a full one.
                    File.Delete(deleteFile);
                }
                catch
                {
                }

                fileName = deleteFile;               
            }

            return fileName;
        }

        /// <summary>
        /// Uninitializes the file handles.
        /// </summary>
        private static void Uninitialize()
        {
            //-- Close the listener
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }

            //-- Close the filestream
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream = null;
            }
        }

        /// <summary>
        /// Adds a CSV entry to the buffer.
        /// </summary>
        /// <param name="logType">The type of log.</param>
        /// <param name="message">The message to be buffered.</param>
        private static void AddLineToBuffer(LANDETROLogType logType, string message)
        {
            lock (buffer)
            {
                // Same columns as LogEntryEx, but source, class and method are left blank because
                // the caller is not looked up here.
                buffer.AddString(string.Format("{0}, {1}, {2, 3}, {3}, {4:x}, {5:x}, {6,11}, {7}, {8}, {9}, {10}",
                                    DateTime.Now.ToString("yyyy-MM-dd"),
                                    DateTime.Now.ToString("HH:mm:ss"),
                                    DateTime.Now.Millisecond,
                                    (int)logType,
                                    currentProcessId,
                                    AppDomain.GetCurrentThreadId(),
                                    logTypeNames[(int)logType],
                                    " ",
                                    " ",
                                    " ",
                                    message));
            }
        }

        /// <summary>
        /// Flushes the buffer.
        /// </summary>
        private static void FlushBuffer()
        {           
            try
            {
                string bufferString = "";
                // GetBuffer also empties the buffer, so a second flush writes nothing new.
                lock (buffer)
                {
                    bufferString = buffer.GetBuffer();                
                }

                if (bufferString.Length > 0)
                {
                    if (fileStream.Length > MaxFileSize)
                    {
                        BackupLogFile();
                    }

                    lock (listener)
                    {
                        // WriteLine adds one more newline after the last buffered line, leaving a
                        // blank line.
                        listener.WriteLine(bufferString);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
