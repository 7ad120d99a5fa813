/*
 * Provides static error, warning and information logging through the native landetro_log library
 * into a CSV log file. The static constructor fixes the source, the file name and the registry key
 * once, building them from branding strings or from built-in defaults when those strings are
 * empty. InitializeLogging can later replace the source and rebuild the file name under a lock.
 * Each LogInfo, LogWarning or LogError call formats its message and hands it to LogEntry. LogEntry
 * starts a native log session, writes one entry prefixed with the caller's class and method, adds
 * a call stack listing for errors, and stops the session again, so no handle is kept between
 * calls.
 */
using System;

using System.Runtime.InteropServices;
using System.IO;


namespace NorveRio
{
	internal partial class LANDETROLog
	{
		#region	function wrappers //ordered by modules
		[DllImport("landetro_log.dll", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
		static extern void gfilog_stop(uint hndl);
		[DllImport("landetro_log.dll", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Unicode)]
		static extern bool gfilog_AddLogEntry(uint phndl, uint EntryType, string strSource, string strMessage);
		#endregion

		#region constants to be used
		private const int GFILOG_OUTPUT_NTEVENTS	= 1;
		private const int GFILOG_OUTPUT_CSVFILE		= 2;
		private const int GFILOG_OUTPUT_USERDEFINED	= 4;

		/// <summary>
		/// LogEntry compares the level against this error value to decide whether to append the
		/// call stack listing.
		/// </summary>
		private const uint GFILOG_TYPE_ERROR       = 0x00000000;  // error event
		private const uint GFILOG_TYPE_WARNING     = 0x00000001;  // warning event
		private const uint GFILOG_TYPE_INFORMATION = 0x00000002;

		private const int GFILOG_LEVEL_0 = 0; 
		private const int GFILOG_LEVEL_1 = 1;
		private const int GFILOG_LEVEL_2 = 2;
		private const int GFILOG_LEVEL_3 = 3;

		private const uint GFILOG_LEVEL_REFRESH = 0xffffffff;


		private const int GFILOG_LOCK_NONE			= 0;
		private const int GFILOG_LOCK_THREAD_SAFE	= 1;
		private const int GFILOG_LOCK_PROCESS_SAFE	= 2;
		private const int GFILOG_LOCK_NETWORK_SAFE	= 3;

		// the request string
		private const string RequestWithReg	= "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
		private const string RequestWithDir = "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
		private const string RequestSimple	= "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";

		private const int PRODUCTNAME_EXTRASHORT = 6;
		private const int PRODUCTNAME_MAJORVER = 8;
		private const int PRODUCTNAME_MINORVER = 9;
		private const int PRODUCT_REGISTRY_KEY = 23;
		#endregion

		// input parameters from constructor
		private static string	m_strSource = null;
		/// <summary>
		/// Serializes InitializeLogging's updates of the source and the file name.
		/// </summary>
		private static readonly object	m_objLock = new object();
		private static int		m_nLocking = GFILOG_LOCK_PROCESS_SAFE;
		private static string	m_strLogFile = null;
		private static string	m_strRegistryKey = null;
		private static int		m_nOutputType = GFILOG_OUTPUT_CSVFILE;
		private static int		m_nLogFileLimit = 5242880;

		//internal static members
		//multiple instance of LANDETROLog, so many "m_strSource"s. Enough to have a property.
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
		/// Native overload that writes the branding string with the given ID into a buffer the
		/// caller allocates; the string-returning overload below handles allocation and freeing.
		/// </summary>
		[DllImport("apistrings.dll",CharSet=CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX );
		
		static LANDETROLog()
		{
			// Re-assigns the same defaults as the field initializers; the source is then cut from
			// the calling assembly's full name at the first comma, e.g. "MyApp, Version=..."
			// becomes "MyApp".
			m_strSource = null;
			m_nLocking = GFILOG_LOCK_PROCESS_SAFE;
			m_strLogFile = null;
			m_strRegistryKey = null;
			m_nOutputType = GFILOG_OUTPUT_CSVFILE;
			m_nLogFileLimit = 5242880;

			// generate the source identifier
			string LANDETROLogSource = System.Reflection.Assembly.GetCallingAssembly().GetName().ToString();

			// strip off any extra stuff
			LANDETROLogSource = LANDETROLogSource.Substring(0, LANDETROLogSource.IndexOf(","));

			// initialize source
			m_strSource = LANDETROLogSource;

			// get the product short name
			string strProduct	= LoadBrandingString(PRODUCTNAME_EXTRASHORT);
			string strMajorVer	= LoadBrandingString(PRODUCTNAME_MAJORVER);
			string strMinorVer;

			// The branded name is built only when both the product name and the major version are
			// non-empty, e.g. product "abc", major "9" and minor "2" give "abc_v92_MyApp.csv",
			// while minor "0" gives "abc_v9_MyApp.csv".
			if ((0 != strProduct.Length) &&
				(0 != strMajorVer.Length))
			{
				// build the log file name
				strMinorVer	= LoadBrandingString(PRODUCTNAME_MINORVER);
				if(strMinorVer != "0" )
				{
					strMajorVer += strMinorVer;
				}
				m_strLogFile = strProduct + "_v" + strMajorVer + "_" + LANDETROLogSource + ".csv";			
				// Only the branded name is lowercased here; the fallback below keeps the source's
				// case.
				m_strLogFile = m_strLogFile.ToLower();
			}
			else
			{
				m_strLogFile = "lanss_v9_" + LANDETROLogSource + ".csv";
			}

			// get registry key
			string	strRegKey =  LoadBrandingString(PRODUCT_REGISTRY_KEY);
			// An empty string from LoadBrandingString, including one returned after a failure,
			// selects the fixed default key.
			if (strRegKey.Length != 0)
			{
				m_strRegistryKey = "HKLM\\" + strRegKey;
			}
			else
			{
				m_strRegistryKey = "HKLM\\Software\\LANDETRO\\LNSS9";
			}
		}
		

		// this function allows the source and the file name to be changed AFTER the object is constructed
		// (this allows log file names to change based on the HOSTNAME)
		public static void InitializeLogging(string Source, string LogFile)  
		{
			// Both arguments are optional: a null or empty value leaves the current source or file
			// name unchanged.
			lock(m_objLock)
			{
				// next check for a different source from the one from the constructor, if assigned
				if ((null != Source) && (0 != Source.Length))
				{
					m_strSource = Source;
				}


				// set filename
				if ((null != LogFile) && (0 != LogFile.Length))
				{
					string strProduct = LoadBrandingString(PRODUCTNAME_EXTRASHORT);
					string strMajorVer = LoadBrandingString(PRODUCTNAME_MAJORVER);
					string strMinorVer;

					if ((0 != strProduct.Length) &
						(0 != strMajorVer.Length))
					{
						// build the log file name
						strMinorVer = LoadBrandingString(PRODUCTNAME_MINORVER);
						if(strMinorVer != "0" )
						{
							strMajorVer += strMinorVer;
						}
						// Here the file name is built from LogFile instead of the source.
						m_strLogFile = strProduct + "_v" + strMajorVer + "_" + LogFile + ".csv";
					}
					else
					{
						m_strLogFile = "lanss_v9_" + LogFile + ".csv";
					}
					// Unlike the static constructor, this also lowercases the fallback name, so
					// "HOST1" gives "lanss_v9_host1.csv".
					m_strLogFile = m_strLogFile.ToLower();
				}
			}
		}
		

		//Logging API supports 3 log levels:
		// Error,
		// Warning and
		// Info
		public static void LogInfo(string Message, params object[] Params)
		{
			// Message is a composite format string for string.Format, so literal braces in it must
			// be doubled; the warning and error methods format the same way.
			LogEntry(GFILOG_TYPE_INFORMATION, string.Format(Message, Params));
		}

		public static void LogWarning(string Message, params object[] Params)
		{
			LogEntry(GFILOG_TYPE_WARNING, string.Format(Message, Params));
		}

		public static void LogError(string Message, params object[] Params)
		{
			LogEntry(GFILOG_TYPE_ERROR, string.Format(Message, Params));
		}

		
		/// <summary>
		/// Does nothing unless both the source and the log file name are set.
		/// </summary>
		private static void LogEntry(uint p_nLogLevel, string p_strMessage)
		{
			if (( null != m_strSource ) && ( null != m_strLogFile ) )
			{
				UIntPtr intPtr = UIntPtr.Zero;
				// Reads the source once so that starting the session and adding the entry use the
				// same value even if Source is changed meanwhile.
				string strLocalSource = m_strSource;
				// The arguments after the handle follow the field order of RequestWithReg: source,
				// locking, log file name, registry key, output type and size limit. Nothing is
				// logged when this start call returns false.
				if (gfilog_start_ex_w(ref intPtr, RequestWithReg, strLocalSource, m_nLocking, m_strLogFile, m_strRegistryKey, m_nOutputType, m_nLogFileLimit) == true)
				{
					// Frame 2 skips LogEntry and the public wrapper that called it, so the prefix
					// names the method that asked to log, e.g. "MainForm.Load: message".
					System.Reflection.MethodBase methodBase = new System.Diagnostics.StackFrame(2).GetMethod();
					string strMessage = methodBase.ReflectedType.Name + "." + methodBase.Name + ": " + p_strMessage;
					// The handle comes back as a UIntPtr, but the entry, log and stop calls take a
					// uint.
					uint tempuintPtr = (uint)intPtr;
					gfilog_AddLogEntry(tempuintPtr, p_nLogLevel, strLocalSource, strMessage);

					// for errors, also log the call stack
					if (GFILOG_TYPE_ERROR == p_nLogLevel)
					{
						gfilog_log_w(tempuintPtr, GFILOG_LEVEL_2, 0, IntPtr.Zero, 0, "CALL STACK LISTING :", "");

						// Skips the same two frames, so the listing starts at the logging caller
						// and runs outward, one line per frame between the start and end markers.
						System.Diagnostics.StackTrace frm = new System.Diagnostics.StackTrace(2);
						System.Diagnostics.StackFrame[] arrTrace = frm.GetFrames();
						for (int nCount = 0; nCount < arrTrace.Length; nCount++) 
						{
							string strTemp = "";
							strTemp = arrTrace[nCount].GetMethod().ReflectedType.Name + "." + arrTrace[nCount].GetMethod().Name;
							gfilog_log_w(tempuintPtr, GFILOG_LEVEL_2, 0, IntPtr.Zero, 0, strTemp, "");
						}

						gfilog_log_w(tempuintPtr, GFILOG_LEVEL_2, 0, IntPtr.Zero, 0, "CALL STACK LISTING END.", "");
					}


					// Reached after every successful start, including after the error listing.
					gfilog_stop(tempuintPtr);
				}
			}
		}

		/// <summary>
		/// Returns the branding string for the ID, or an empty string if any step throws; callers
		/// treat an empty result as missing and fall back to defaults.
		/// </summary>
		private static string LoadBrandingString(int StringID)
		{
			try
			{
				IntPtr intPtr;
				int size = 1024;
				// 1024 UTF-16 characters need 2048 bytes, while the native call receives the
				// character count 1024.
				intPtr = Marshal.AllocHGlobal(size*2);
				LoadBrandingString(StringID, intPtr, size);
				// Reads up to the first null character in the buffer.
				string tmpStr = Marshal.PtrToStringUni(intPtr);
				Marshal.FreeHGlobal(intPtr);
				return tmpStr;
			}
			catch(System.Exception)
			{
				return "";
			}
		}
	}
}
