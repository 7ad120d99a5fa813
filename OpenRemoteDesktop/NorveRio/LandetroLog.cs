using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;

namespace NorveRio
{
	/// <summary>
	/// Static helper that writes log entries through the native logging library.
	/// </summary>
	internal partial class LANDETROLog
	{
		/* Log Output types  - from LandetroLogPrimitives.h (can be OR'ed as needed) */
		const int GFILOG_OUTPUT_NTEVENTS	= 0x01;	/* Output as NT Events */
		const int GFILOG_OUTPUT_CSVFILE		= 0x02;	/* Output as CSV Format file */
		const int GFILOG_OUTPUT_USERDEFINED	= 0x04;	/* Output via user-ef. callback */

		/* Log Entry types - from LandetroLogPrimitives.h */
		const uint GFILOG_TYPE_ERROR		= 0;	/* Entry is an error message */
		const uint GFILOG_TYPE_WARNING		= 1;	/* Entry is a warning message */
		const uint GFILOG_TYPE_INFORMATION	= 2;	/* Entry is an information message */

		/* Log Level defines -- any level greater than 0 is enabled for logging - from LandetroLogPrimitives.h */
		const int GFILOG_LEVEL_0			= 0;	/* Items at this level are always logged */
		const int GFILOG_LEVEL_1			= 1;
		const int GFILOG_LEVEL_2			= 2;
		const int GFILOG_LEVEL_3			= 3;

		/// <summary>
		/// Equal to uint.MaxValue.
		/// </summary>
		const uint GFILOG_LEVEL_REFRESH		= 0xFFFFFFFF;	/* Refresh the logging level - from LandetroLogLevel.h */

		const int GFILOG_LOCK_NONE			= 0;	/* No locking - from LandetroLogPrimitives.h */
		const int GFILOG_LOCK_THREAD_SAFE	= 1;	/* Thread locked mechanism */
		const int GFILOG_LOCK_PROCESS_SAFE	= 2;	/* Process safe locking (but not network) - avoids network locking issues */
		const int GFILOG_LOCK_NETWORK_SAFE	= 3;	/* Network safe locking */
	
		/* Text Formation request strings */
		const string RequestWithReg			= "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
		const string RequestWithDir			= "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
		const string RequestSimple			= "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

		/* LANDETRO Branding Info */
		const int PRODUCTNAME_EXTRASHORT	= 6;
		const int PRODUCTNAME_MAJORVER		= 8;
		const int PRODUCTNAME_MINORVER		= 9;
		const int PRODUCT_REGISTRY_KEY		= 23;
		
		/// <summary>
		/// Private variables
		/// </summary>
		private static string m_strSource		= null;
		private static readonly object m_objLock	= new object();
		private static int m_nLocking			= GFILOG_LOCK_PROCESS_SAFE;
		private static string m_strLogFile		= null;
		private static string m_strRegistryKey	= null;
		private static int m_nOutputType		= GFILOG_OUTPUT_CSVFILE;		/* Sets logging type to the CSV format file */
		/// <summary>
		/// 5 * 1024 * 1024 = 5,242,880 bytes.
		/// </summary>
		private static int m_nLogFileLimit		= (5*1024*1024);				/* 5 MB of limit - Set this parameter if size of Log file needs to be restricted */

		/* Declaration to invoke the methods defined in the landetro_log.dll  */		
		[DllImport("landetro_log.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		static extern void gfilog_stop(uint hndl);								/* closes a log session.*/
		[DllImport("landetro_log.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		static extern bool gfilog_AddLogEntry(uint phndl, uint EntryType, String strSource, String  strMessage);	/* Adds a log entry */

		/* Declaration to invoke the methods defined in the apistrings.dll  */	
		[DllImport("apistrings.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX);

		/// <summary>
		/// Static constructor for the logging utility which initializes the logging
		/// paramaters
		/// </summary>
		static LANDETROLog()
		{
				/* Obtain the name of the current executing calling assembly, strip off unwanted attributes such as 'version' and 'key' and assign it to a source*/
			string sourceAssemblyName = Assembly.GetCallingAssembly().GetName().ToString();
			sourceAssemblyName = sourceAssemblyName.Substring(0,sourceAssemblyName.IndexOf(","));
			m_strSource = sourceAssemblyName;  /* sets the log source the name of the assembly */

				/* below generates a unique log file name based on the branding strings */
			string strCompanyNameShort   = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
			string strCompanyVersion	 = LoadBrandingString(PRODUCTNAME_MAJORVER);  

				/* Sets the file name for the log file */
			if ((0 != strCompanyNameShort.Length) & (0 != strCompanyVersion.Length))
			{
				string strCompanyVersionMinor = LoadBrandingString(PRODUCTNAME_MINORVER);
				// A minor version of "0" is dropped, so short name "abc", major "9" and minor "1"
				// give "abc_v91_myapp.csv", while minor "0" gives "abc_v9_myapp.csv".
				if ("0" != strCompanyVersionMinor)
				{
					strCompanyVersion = strCompanyVersion + strCompanyVersionMinor;
				}

				/* build the name of the log using the format lanss_v-version_exename.csv - name is stripped from the .exe of the calling process */
				m_strLogFile = strCompanyNameShort + "_v" + strCompanyVersion + "_" + sourceAssemblyName + ".csv";
				m_strLogFile = m_strLogFile.ToLower();	/* add to lower case - log service expects it */
			}
			else
			{
				// Used when either branding string comes back empty, which includes the case where
				// the branding DLL cannot be loaded.
				m_strLogFile = "lanss_v9_" + sourceAssemblyName + ".csv"; /* this is incase the branding string can't be found then just default to something common! */
			}	

				/* sets the registry key where logging utility will write the log file */
			string strRegKey = LoadBrandingString(PRODUCT_REGISTRY_KEY);
			if (strRegKey.Length != 0)
			{
				// The branding value is taken as a path under HKLM, so it must not carry its own
				// hive prefix.
				m_strRegistryKey = "HKLM\\" + strRegKey;
			}
			else
			{
				m_strRegistryKey = "HKLM\\Software\\LANDETRO\\LNSS9";	/* this is the default if no branding strings are found! */
			}
		}

		/// <summary>
		/// Initializes the logging for the class
		/// </summary>
		/// <param name="Source">The message source to log</param>
		/// <param name="LogFile">the log file name MINUS the '.csv' eg, download_pro_...., not download_pro_....csv</param>
		public static void InitializeLogging(string Source, string LogFile)
		{
			// Ensure that changing members don't create havoc
			lock(m_objLock)
			{
					/* if source is different to the default set then replace it with the spefied new source */
				if ((null != Source) && (0 != Source.Length))
				{
					// Null or empty arguments keep the current source and file name, so either one
					// can be changed on its own.
					m_strSource = Source;
				}

					/* if log file is different to the default set then replace it with the spefied new log file */
				if ((null != LogFile) && (0 != LogFile.Length))
				{
					/* below generates a unique log file name based on the branding strings */
					string strCompanyNameShort   = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
					string strCompanyVersion	 = LoadBrandingString(PRODUCTNAME_MAJORVER);  

					/* Sets the file name for the log file */
					if ((0 != strCompanyNameShort.Length) & (0 != strCompanyVersion.Length))
					{
						string strCompanyVersionMinor = LoadBrandingString(PRODUCTNAME_MINORVER);
						if ("0" != strCompanyVersionMinor)
						{
							strCompanyVersion = strCompanyVersion + strCompanyVersionMinor;
						}

						/* build the name of the log using the format lanss_v-version_exename.csv - name is stripped from the .exe of the calling process */
						m_strLogFile = strCompanyNameShort + "_v" + strCompanyVersion + "_" + LogFile + ".csv";
					}
					else
					{
						// ".csv" is appended in both branches, so a name that already ends in
						// ".csv" ends up as "name.csv.csv".
						m_strLogFile = "lanss_v9_" + LogFile + ".csv";
					}	

					// Unlike the static constructor, this lowercases the fallback name as well.
					m_strLogFile = m_strLogFile.ToLower();	/* add to lower case - log service expects it */
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the source to log
		/// </summary>
		public static string Source
		{
			get
			{
				return m_strSource;
			}
			set
			{
				// LogEntry writes nothing while the source is null, so setting null here silently
				// stops all logging.
				m_strSource = value;
			}
		}

		/// <summary>
		/// Logs an information message
		/// </summary>
		/// <param name="Message">The formatted message string</param>
		/// <param name="Params">The additional parameters</param>
		public static void LogInfo(string Message, params object[] Params)
		{	
			// Message is a composite format string, so literal braces must be doubled, and a
			// placeholder with no matching parameter throws FormatException before anything is
			// logged.
			LogEntry(GFILOG_TYPE_INFORMATION, string.Format(Message, Params));
		}

		/// <summary>
		/// Logs a warning message
		/// </summary>
		/// <param name="Message">The formatted message string</param>
		/// <param name="Params">The additional parameters</param>
		public static void LogWarning(string Message, params object[] Params)
		{
			LogEntry(GFILOG_TYPE_WARNING, string.Format(Message, Params));
		}

		/// <summary>
		/// Logs an error message
		/// </summary>
		/// <param name="Message">The formatted message string</param>
		/// <param name="Params">The additional parameters</param>
		public static void LogError(string Message, params object[] Params)
		{
			LogEntry(GFILOG_TYPE_ERROR, string.Format(Message, Params));
		}

		/// <summary>
		/// Logging function which has all the logic to initialize and log an entry
		/// </summary>
		/// <param name="p_nLogLevel">The log level to use for the entry</param>
		/// <param name="p_strMessage">The message to log</param>
		private static void LogEntry(uint p_nLogLevel, string p_strMessage)
		{
				/* check that the monitor was initialised before trying to log */
			if ((null != m_strSource) && (null != m_strLogFile))
			{			
				// Each entry opens and stops its own session, so no handle stays open between
				// calls.
				System.UIntPtr hndl = new System.UIntPtr();
				// The local copy keeps the start call and the entry on the same source even if
				// Source is reassigned meanwhile.
				string strSource = m_strSource;     /* used to get the logging level as a const */

					/* start a new log session - must ensure it is stopped before this method exits */
				if (gfilog_start_ex_w(out hndl, RequestWithReg, strSource, m_nLocking, m_strLogFile, m_strRegistryKey, m_nOutputType, m_nLogFileLimit))
				{
					/* The method calling the log entry */
					MethodBase m = new StackFrame(2).GetMethod();		/* gets the callers method name and class name for the log info - 0-2 very important here for correct information */
					// Frame 2 skips LogEntry and the LogInfo, LogWarning or LogError wrapper, so
					// the entry is named after the method that logged, as "Class.Method: message".
					// Adding another wrapper layer would shift this by one.
					string msg = "";									/* message to log */
				
						/* Construct the message string from the class type and message */
					msg = m.ReflectedType.Name + "." + m.Name + ": " + p_strMessage;
					
						/* log the info */
					gfilog_AddLogEntry(hndl.ToUInt32(), p_nLogLevel, strSource, msg);
				
						/* if an error was logged then also output a stack trace to show the progression through the library */
					if (p_nLogLevel == 0)
					{
						gfilog_log_w(hndl.ToUInt32(), 2, 0, System.IntPtr.Zero, 0, "CALL STACK LISTING :", "");
						// Skips the same two frames as above, so the listing starts at the logging
						// method.
						StackTrace stackTrace = new StackTrace(2);
						
						StackFrame[] stackFrames = stackTrace.GetFrames() ;
						foreach (StackFrame stackFrame in stackFrames)
						{
							string strFunction = "";
							strFunction = stackFrame.GetMethod().ReflectedType.Name + "." + stackFrame.GetMethod().Name;
							gfilog_log_w(hndl.ToUInt32(), 2, 0, System.IntPtr.Zero, 0, strFunction, "");
						}
						gfilog_log_w(hndl.ToUInt32(), 2, 0, System.IntPtr.Zero, 0, "CALL STACK LISTING END.", "");
					}

						/* stop logging session - will not log any more entries with the current handle */
					gfilog_stop(hndl.ToUInt32());
				}
			}
		}

		/// <summary>
		/// Gets a branding string from the DLL
		/// </summary>
		/// <param name="StringID">The string IS to get</param>
		static string LoadBrandingString(int StringID)
		{
			try
			{
				IntPtr p = Marshal.AllocHGlobal(2048);
				// The 1024 limit is in characters, and 1024 UTF-16 characters fill the 2048 bytes
				// allocated above.
				LoadBrandingString(StringID, p, 1024);
				string returnString = Marshal.PtrToStringUni(p);
				Marshal.FreeHGlobal(p);

				return returnString;
			}
			catch(Exception)
			{
				// Any failure, such as the DLL not loading, returns an empty string so callers
				// fall back to their defaults.
				return "";
			}
		}
	}
}
