/*
 * Looks up a help topic through a COM service, then shows a help file, a topic inside it, or a web
 * address; failures are logged, not thrown.
 */
namespace Utils
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
	using CRMIMODULELib;
	using NorveRio;

	internal class HelpLauncher
	{
		public static void Launch(Control parent, string helpTopicID)
		{
			try
			{
				string filePath = "";
				string url = "";

				// gets the path from the com object 
				HelpTopicsClass helpSrv = new HelpTopicsClass();
				helpSrv.GetTopicProperties(helpTopicID, out filePath, out url);

				// process the results and shows the file or the url !
				if(filePath != null)
				{
					filePath = filePath.Trim();
					if(filePath != "")
					{
						if(url != null)
						{
							url = url.Trim();
							if(url != "")
							{
								// A file path of exactly "http" marks the url as a web address
								// opened by the shell; any other path shows the url inside that
								// help file.
								if(0 != String.Compare("http", filePath))
								{
									Help.ShowHelp(parent, filePath, url);
								}
								else
								{
									Process.Start(url);
								}
							}
							else
							{
								Help.ShowHelp(parent, filePath);
							}
						}
						else
							Help.ShowHelp(parent, filePath);
					}
				}
			}
			catch(Exception ex)
			{
				// Callers never see an exception.
				LANDETROLog.LogError("Error {0}.", ex.Message);
			}
		}
	}
}
