/*
 * Static wrappers that set up the shared logger on first use, with a fixed source and log name,
 * then forward error and info text to it.
 */
using NorveRio;

namespace HtmlExport
{
	/// <summary>
	/// A simple custom error manager that handles exceptions using LANDETROLogApi.
	/// </summary>
	public class ErrorManager
	{
		private static bool initialized = false;

		public static void LogError(string errorText)
		{
			if(!initialized) 
			{
				NorveRio.LANDETROLog.InitializeLogging("RPExportOP", "reporting");
				initialized = true;
			}
			
			NorveRio.LANDETROLog.LogError(errorText);

		}

		public static void  LogInfo(string infoText)
		{
			if(!initialized) 
			{
				NorveRio.LANDETROLog.InitializeLogging("RPExportOP", "reporting");
				initialized = true;
			}
			
			// Passing the text as the argument of "{0}" keeps any braces in it from being read as
			// format placeholders.
			NorveRio.LANDETROLog.LogInfo("{0}", infoText);					
		}

		public static void  LogInfo(string format, params object[] args)
		{
			LogInfo(string.Format(format, args));					
		}
	}

}
