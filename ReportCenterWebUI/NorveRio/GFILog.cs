using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NorveRio
{
    /*****************************************
     * Class GFILog
     * This class manages the interactions 
     *	with gfilog.dll
     * */
    internal partial class GFILog
    {
        //*------------ Constants ---------------*
        //Log method Constants.
	    private const int  GFILOG_OUTPUT_NTEVENTS	= 1;
	    private const int  GFILOG_OUTPUT_CSVFILE	= 2;
	    private const int  GFILOG_OUTPUT_USERDEFINED = 4;

        //Log Message Entry Type.
        private const uint GFILOG_TYPE_ERROR		= 0;
	    private const uint GFILOG_TYPE_WARNING		= 1;
	    private const uint GFILOG_TYPE_INFORMATION	= 2;

        //Log Level	
	    private const int  GFILOG_LEVEL_0		= 0;	//Minimum log level.
	    private const int  GFILOG_LEVEL_1		= 1;	//intermediate log level.
	    private const int  GFILOG_LEVEL_2		= 2;	//Maximum log level.
	    private const int  GFILOG_LEVEL_3		= 3;	//Last Maximum Log Level.
	    private const uint GFILOG_LEVEL_REFRESH = 0xffffffff; //Refresh the current Log Level.

        // Process synchronization type.
	    private const int GFILOG_LOCK_NONE			= 0;	// Non-protected process
	    private const int GFILOG_LOCK_THREAD_SAFE	= 1;	// Protect the process against multi-threading
	    private const int GFILOG_LOCK_PROCESS_SAFE	= 2;	// Protect the process against multi-processes and threading
	    private const int GFILOG_LOCK_NETWORK_SAFE	= 3;	// Protect the process against multi-processes and threading and multi-network operations

        // GFILOG initialization parameters request.
	    private const string RequestWithReg =		
		    "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";

	    private const string RequestWithDir =		
		    "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";

	    private const string RequestSimple =		
		    "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

        // String load constants.
	    private const int PRODUCTNAME_EXTRASHORT	= 6	;
	    private const int PRODUCTNAME_MAJORVER		= 8	;
	    private const int PRODUCTNAME_MINORVER		= 9	;

	    private const int PRODUCT_REGISTRY_KEY		= 23;

        //*------------ Methods Definitions ---------------*
        [DllImport("gfi_log.dll", EntryPoint = "gfilog_stop", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private	static	extern	void	gfilog_stop(uint hndl);
        
        [DllImport("gfi_log.dll", EntryPoint = "gfilog_AddLogEntry", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private	static	extern	bool	gfilog_AddLogEntry(uint phndl, uint EntryType, string strSource, string strMessage );
        
        [DllImport("apistrings.dll", EntryPoint = "LoadBrandingString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX);

        //*------------ Attributes ---------------*
        // Log entry parameters.
        private static string m_strSource = null;
        private static readonly object m_objLock = new object();
        private static int m_nLocking = GFILOG_LOCK_PROCESS_SAFE;
        //Log file parameters.
        private static string m_strLogFile = null;

        // SoftPack parameters.
        private static string m_strRegistryKey = null;
        /// <summary>
        /// CSV file only, with no event log output; values are bit flags and can be combined.
        /// </summary>
        private static int m_nOutputType = GFILOG_OUTPUT_CSVFILE; // Do not print events in NT Logbook.
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes, the size limit passed for the CSV file.
        /// </summary>
        private static int m_nLogFileLimit = 5*1024*1024; // 5Mb the limit of the CSV File.

        /*******************************************************
        * Property Source, the source name written with each entry.
        */
        public static string Source
        {
            get { return m_strSource; }
            set { m_strSource = value; }
        }

        /*******************************************************
        * Method Logfile, this is the constructor that is called 
        * when the class is created.
        */
        static GFILog()
        {
            //Set the source to the source of call.
            String tmpSource = System.Reflection.Assembly.GetCallingAssembly().GetName().ToString();
            // The assembly full name reads like "Name, Version=..., Culture=...", so the text
            // before the first comma is the simple name. With no comma, IndexOf returns -1 and
            // Substring throws.
            tmpSource = tmpSource.Substring( 0, tmpSource.IndexOf(",") );

            m_strSource = tmpSource;

            //Create the default logfile name.
            String productName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
            String productMajorVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

            if( productName.Length != 0 && productName.Length != 0 )
            {
                String productMinorVersion = LoadBrandingString(PRODUCTNAME_MINORVER);
                // The minor version is appended straight onto the major one unless it is "0"; for
                // example, major "9" and minor "5" give "_v95_", while major "9" and minor "0"
                // give "_v9_".
                if( productMinorVersion != "0" )
                    productMajorVersion += productMinorVersion;

                // Gives names of the form productname_vMAJORMINOR_source.csv, lowered below.
                m_strLogFile = productName + "_v" 
                    + productMajorVersion + "_"
                    + tmpSource + ".csv";

                // CSV log file name must be lowered.
                m_strLogFile = m_strLogFile.ToLower();
            }
            else
                m_strLogFile = "lanss_v9_" + tmpSource + ".csv";

            // ProductRegistry.
            String productRegKey = LoadBrandingString(PRODUCT_REGISTRY_KEY);

            // An empty branding string falls back to the built-in registry path, which is always
            // prefixed with HKLM.
            if( productRegKey.Length != 0 )
                m_strRegistryKey = "HKLM\\" + productRegKey;
            else
                m_strRegistryKey = "HKLM\\Software\\GFI\\LNSS9";
        }// Constructor LogFile()

        /****************
        * Method InitializeLogging
        * This method is called by the derived class to initialize the logging
        * it is in general called in the constructor.
        */
        public static void InitializeLogging(String Source, String LogFile)
        {
            lock(m_objLock)
            {
                // A null or empty argument keeps the current value, so either name can be changed
                // on its own.
                if( null != Source && 0 != Source.Length )
                    m_strSource = Source;

                if( null != LogFile && 0 != LogFile.Length )
                {
                    // Add the product name and the product version to it.
                    String productName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
                    String productMajorVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);

                    // Same naming rule as the static constructor, with LogFile in place of the
                    // assembly name.
                    if( productName.Length != 0 && productName.Length != 0 )
                    {
                        String productMinorVersion = LoadBrandingString(PRODUCTNAME_MINORVER);
                        if( productMinorVersion != "0" )
                            productMajorVersion += productMinorVersion;

                        m_strLogFile = productName + "_v" 
                            + productMajorVersion + "_"
                            + LogFile + ".csv";
                    }
                    else
                        m_strLogFile = "lanss_v9_" + LogFile + ".csv";

                    // CSV log file name must be lowered.
                    m_strLogFile = m_strLogFile.ToLower();
                }
            }
        }// InitializeLogging()

        /******************************
        * Method LogInfo
        * */
        public static void LogInfo(String Message, params object[] Params)
        {
            // Message is a composite format string; braces in it that are not placeholders make
            // String.Format throw.
            LogEntry(GFILOG_TYPE_INFORMATION, String.Format(Message, Params));
        }// LogInfo()

        /******************************
        * Method LogWarning
        * */
        public static void LogWarning(String Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_WARNING, String.Format(Message, Params));
        }// LogWarning()

        /******************************
        * Method LogError
        * */
        public static void LogError(String Message, params object[] Params)
        {
            LogEntry(GFILOG_TYPE_ERROR, String.Format(Message, Params));
        }// LogError()

        /******************************
        * Method LogEntry
        * */
        private static void LogEntry(uint p_nLogLevel, String p_strMessage)
        {
            // Nothing is written until both names are set; the static constructor always sets
            // both, so this only skips an entry when Source has been set to null.
            if(null != m_strSource && null != m_strLogFile)
            {
                // A new session is started and stopped for every entry, so nothing is held open
                // between calls.
                UIntPtr gfiHndl = UIntPtr.Zero;

                String source = m_strSource;

                // Start log session with the following parameters.
                if ( gfilog_start_ex_w(
                        ref	gfiHndl
                    ,   RequestWithReg					 
			        ,	source					 
			        ,	m_nLocking
			        ,	m_strLogFile					 
			        ,	m_strRegistryKey			
			        ,	m_nOutputType					
			        ,	m_nLogFileLimit
			        ) )
		        {
                    // Frame 2 skips LogEntry and the public LogInfo, LogWarning or LogError
                    // wrapper, so the name recorded is that of the method that called the wrapper.
                    // Calling LogEntry from any other depth would name the wrong method.
                    System.Reflection.MethodBase caller = new System.Diagnostics.StackFrame(2).GetMethod();
		            String tmpMessage = caller.ReflectedType.Name + "." + caller.Name + ": " + p_strMessage;

			        // Set the specific information.
                    gfilog_AddLogEntry( 
                            gfiHndl.ToUInt32(),
                            p_nLogLevel,
                            source,
                            tmpMessage);
                    
                    // Only errors get a call stack, written as a header line, one line per frame
                    // and an end line, all in the same session before it is stopped.
                    if( p_nLogLevel == GFILOG_TYPE_ERROR)  // Listof calls stack.
                    {
					    gfilog_log_w( gfiHndl.ToUInt32(),
						    (uint)(2),// INFORMATION LEVEL (LOG_ALWAYS) 
						    (uint)(0), // ENRESUORCE
						    IntPtr.Zero,	
						    (uint)0,
						    @"CALL STACK LISTING :",
						    "");
					    // Log the stack.
						System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace( 2 );
						// The listing also starts at frame 2, so it begins with the caller of the
						// public wrapper and leaves out the logging methods themselves.
						System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();
						foreach (System.Diagnostics.StackFrame stackFrame in stackFrames)
						{
							String strMethodLogged = "";
								strMethodLogged = stackFrame.GetMethod().ReflectedType.Name+
                                    "."+stackFrame.GetMethod().Name;


							// Add the ENTRY.
							gfilog_log_w(
								gfiHndl.ToUInt32(),
									(uint)(2),// INFORMATION LEVEL (LOG_ALWAYS) 
									(uint)(0), // ENRESUORCE
									IntPtr.Zero,
									(uint)0,
									strMethodLogged,
									"");
						}// FOR Stack Loop.
					    gfilog_log_w( gfiHndl.ToUInt32(),
						    (uint)(2),// INFORMATION LEVEL (LOG_ALWAYS) 
						    (uint)(0), // ENRESUORCE
						    IntPtr.Zero,
						    (uint)0,
						    @"CALL STACK LISTING END.",
						    "");
                    }

			        // End logsession
			        gfilog_stop(gfiHndl.ToUInt32());
                }// IF 	gfilog_start...
            }// IF strings L0g defined.
        }// LogEntry()

        /********************
         * Method LoadBrandingString
         * This method returns a branded string, we need this, because we cannot set the
         * project setting to use unsafe code to access pinned memory as defined in the
         * instructions in MSDN KB286181 as this will stop us from being able to include 
         * this dll through a web service, we are using the solution that also is presented
         * by the KB.
         */
        private static String LoadBrandingString(int StringID)
        {
            try
            {
                // 2048 bytes is 1024 UTF-16 characters, which matches the 1024 passed as the
                // buffer limit.
                IntPtr strHandle = Marshal.AllocHGlobal(2*1024);

                LoadBrandingString(StringID, strHandle, 1024);

                // Reads up to the first null character, so the result is only correct if the
                // native call terminates the string inside the buffer.
                String result = Marshal.PtrToStringUni( strHandle );

                // If the native call or the read throws, this free is skipped and the catch
                // returns an empty string; callers treat empty as "not branded" and use the
                // fallback names.
                Marshal.FreeHGlobal(strHandle);

                return result;
            }
            catch( Exception )
            {
                return "";
            }
        }// LoadBrandingString()
    }// GFILog class.
}
