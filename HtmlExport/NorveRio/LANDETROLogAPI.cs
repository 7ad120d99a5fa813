using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NorveRio
{
	/// <summary>
	/// Summary description for LANDETROLog.
	/// </summary>
	public partial class LANDETROLog
	{
		#region Internal Constants
		//***	Define the OutputType properties
		private const int GFILOG_OUTPUT_NTEVENTS	= 0x00000001;
		private const int GFILOG_OUTPUT_CSVFILE		= 0x00000002;
		private const int GFILOG_OUTPUT_USERDEFINED	= 0x00000004;
		//***	Define the LogEntry Types
		private const uint GFILOG_TYPE_ERROR        = 0x00000000;      
		private const uint GFILOG_TYPE_WARNING      = 0x00000001;      
		private const uint GFILOG_TYPE_INFORMATION	= 0x00000002;     
		//***   Define the Logging Levels
		private const int GFILOG_LEVEL_0 = 0x00000000;
		private const int GFILOG_LEVEL_1 = 0x00000001;
		private const int GFILOG_LEVEL_2 = 0x00000002;
		private const int GFILOG_LEVEL_3 = 0x00000003;
		private const UInt32 GFILOG_LEVEL_REFRESH = 0xFFFFFFFF;
		//***	Define the Logging Locking properties
		private const int GFILOG_LOCK_NONE          = 0x00000000;	
		private const int GFILOG_LOCK_THREAD_SAFE   = 0x00000001;
		private const int GFILOG_LOCK_PROCESS_SAFE  = 0x00000002;
		private const int GFILOG_LOCK_NETWORK_SAFE	= 0x00000003;
		#endregion

		private const string RequestWithReg				= "%Source; %Locking; %CSV Log Name; %Product Registry;  %Output Type; %CSV Limit;";
		private const string RequestWithDir				= "%Source; %Locking; %CSV Log Name; %Product Directory; %Output Type; %CSV Limit;";
		private const string RequestSimple				= "%Source; %Locking; %CSV Log Name; %Output Type; %CSV Limit;";
		private const int PRODUCTNAME_EXTRASHORT		= 6;	//	* Extra Short Name of Product installed (Used for CSV Name)
		private const int PRODUCTNAME_MAJORVER		    = 8;	//	* Major Version of Product installed (Used for CSV Name)
		private const int PRODUCTNAME_MINORVER		    = 9;	//	* Minor Version of Product installed (Used for CSV Name)
		private const int PRODUCT_REGISTRY_KEY          = 23;   //  * Product Registry (HK???) Root Key Information

		#region Internal Variables
		private static string m_strSource;
		private static readonly object m_objLock = new object();
		private static int m_nLocking;
		private static string m_strLogFile;
		private static string m_strRegistryKey;
		private static int m_nOutputType;
		private static int m_nLogFileLimit;
		#endregion

		#region DllImports
		[DllImport("landetro_log.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern void gfilog_stop(System.UInt32 hndl);

		[DllImport("landetro_log.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool gfilog_AddLogEntry(UInt32 phndl, UInt32 EntryType, string strSource, string strMessage);

		[DllImport("apistrings.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int LoadBrandingString(int StringID, IntPtr BUFFER, int BUFFERMAX);

		#endregion

		public static string Source
		{
			set	{ m_strSource = value; }
			get { return m_strSource; }
		}

		// one time static initializer
		static LANDETROLog()
		{
			// Runs once before first use. The defaults are CSV output, process-wide locking and a
			// 5*1024*1024 = 5242880 byte limit.
			m_strSource = null;
			m_nLocking = GFILOG_LOCK_PROCESS_SAFE;
			m_strLogFile = null;
			m_strRegistryKey = null;
			m_nOutputType = GFILOG_OUTPUT_CSVFILE;
			m_nLogFileLimit	= 5*1024*1024;
			// The source defaults to the simple assembly name, which is the full name cut at the
			// first comma.
			string assemblyName = Assembly.GetCallingAssembly().GetName().ToString();
			assemblyName = assemblyName.Substring(0, assemblyName.IndexOf(","));
			m_strSource = assemblyName; //Reporting default

            
			// get the branding strings from the native library
			string strMajorVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);
			string strShortName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);

			// form up the name of the log file to use
			if ((0 != strShortName.Length) && (0 != strShortName.Length))
			{
				string strMinorVersion = LoadBrandingString(PRODUCTNAME_MINORVER);

				if ("0" != strMinorVersion)
				{
					strMajorVersion += strMinorVersion;
				}

				// For example, short name "abc", major "9" and minor "1" give
				// "abc_v91_<assembly>.csv", lowercased. A minor of "0" is left out.
				m_strLogFile = strShortName + "_v" + strMajorVersion + "_" + assemblyName + ".csv";
				m_strLogFile = m_strLogFile.ToLower();
			}
			else
			{
				// Used when the branding string is empty. This name is not lowercased, unlike the
				// other branch.
				m_strLogFile = "lnss_v9_" + assemblyName + ".csv";
			}

			// get the registry entry that's used to log to
			string strProductRegKey = LoadBrandingString(PRODUCT_REGISTRY_KEY);

			if (strProductRegKey.Length != 0)
			{
				// The registry path handed to the native logger needs the HKLM\ prefix.
				m_strRegistryKey = "HKLM\\" + strProductRegKey;
			}
			else
			{
				m_strRegistryKey = "HKLM\\Software\\LANDETRO\\LNSS9";
			}
		}

	    /// <summary>
	    /// Both arguments are optional: null or empty keeps the current value.
	    /// </summary>
	    public static void InitializeLogging(string Source, string LogFile)
        {
		    lock(m_objLock)
		    {
			    // if logging has been initialized before, set it up to log 
				// to a new location. Else, simply log to the new location
			    if ( (null != Source) && (0 != Source.Length) )
			    {
				    m_strSource = Source;
			    }
			
			    if ( (null != LogFile) && (0 != LogFile.Length) )
			    {
				    // configure the log file
				    string strMajorVersion = LoadBrandingString(PRODUCTNAME_MAJORVER);
				    string strShortName = LoadBrandingString(PRODUCTNAME_EXTRASHORT);

				    if ((0 != strShortName.Length) && (0 != strShortName.Length))
				    {
					    string strMinorVersion = LoadBrandingString(PRODUCTNAME_MINORVER);

					    if ("0" != strMinorVersion)
					    {
						    strMajorVersion += strMinorVersion;
					    }

					    // Unlike the static constructor, this branch builds the log name from
					    // LogFile, not from the assembly name.
					    m_strLogFile = strShortName + "_v" + strMajorVersion + "_" + LogFile + ".csv";
				    }
				    else
				    {
					    m_strLogFile = "lnss_v9_" + LogFile + ".csv";
				    }
				    m_strLogFile = m_strLogFile.ToLower();
			    }
		    }
        }

        #region Interface Methods
        /// <summary>
        /// Message is a composite format string, so literal braces must be doubled.
        /// </summary>
        public static void LogInfo(string Message, params object[] Params)
        {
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
		#endregion

		#region Internal Methods
		/// <summary>
		/// Opens and closes a native log handle for every entry. Nothing is logged when the source
		/// or file name is null, or when start fails.
		/// </summary>
		private static void LogEntry(UInt32 p_nLogLevel, string p_strMessage)
		{			
			if ( (null != m_strSource) && (null != m_strLogFile) )
			{
				// start listed 
				UIntPtr	logHandle = UIntPtr.Zero;
				string strSource = m_strSource;
				if (gfilog_start_ex_w(ref logHandle, RequestWithReg, strSource, m_nLocking, m_strLogFile, m_strRegistryKey, m_nOutputType, m_nLogFileLimit))
				{
					// do the logging if the log level passed in <= the permitted log level
					StackFrame sfrm = new StackFrame(2);	// get the 3rd frame, since we call this routine twice
					MethodBase mrs  = sfrm.GetMethod();
					string strMessage = mrs.ReflectedType.Name + "." + mrs.Name + ": " + p_strMessage;
			
					gfilog_AddLogEntry(logHandle.ToUInt32(), p_nLogLevel, strSource, strMessage);

					if (GFILOG_TYPE_ERROR == p_nLogLevel)
					{
						gfilog_log_w(logHandle.ToUInt32(), GFILOG_LEVEL_2, 0, IntPtr.Zero, 0, "CALL STACK LISTING :", "");	
					
						StackTrace callTree = new StackTrace(2);
					}
					
					// stop listed
					gfilog_stop(logHandle.ToUInt32());
				}
			}
		}

		/// <summary>
		/// Returns "" on any failure. The 512*4 = 2048-byte buffer holds 1024 UTF-16 characters,
		/// the count passed as BUFFERMAX.
		/// </summary>
		private static string LoadBrandingString(int StringID)
		{
			try
			{
				// get the requested branding string
				IntPtr buffer = Marshal.AllocHGlobal(512 * 4);

				LoadBrandingString(StringID, buffer, 1024);
			
				string strOut = Marshal.PtrToStringUni(buffer);
				Marshal.FreeHGlobal(buffer);
				return strOut;
			}
			catch (Exception)
			{
			}
			return "";
		}
		#endregion
	}
}
