/*
 * Opens help for a topic ID. HelpTopicsClass resolves the ID into a help file and a topic or URL.
 * The result is shown through WinForms Help, or started as a process when the file value is
 * "http". Any exception is logged through LANDETROLog.LogError instead of reaching the caller.
 */
using System;
using System.Windows.Forms;
using CRMIMODULELib;
using NorveRio;

namespace Utils
{
	internal class HelpLauncher
	{
		public static void Launch(Control parent, string helpTopicID)
		{
			try
			{
				string helpCHMFile = "";
				string sHelpTopicOrURLToOpen = "";
				CRMIMODULELib.IHelpTopics helpTopicsClass = new CRMIMODULELib.HelpTopicsClass();
				
				helpTopicsClass.GetTopicProperties(helpTopicID, out helpCHMFile, out sHelpTopicOrURLToOpen);
				// A null or blank help file shows nothing.
				if (helpCHMFile != null)
				{
					helpCHMFile = helpCHMFile.Trim();
					if ( helpCHMFile != "" )
					{
						if ( sHelpTopicOrURLToOpen != null)
						{
							sHelpTopicOrURLToOpen = sHelpTopicOrURLToOpen.Trim();
							if ( sHelpTopicOrURLToOpen != "")
							{
								{
									// The comparison ignores case, so "HTTP" also sends the URL to
									// Process.Start.
									if (0 != String.Compare("http", helpCHMFile, true) )
										Help.ShowHelp(parent, helpCHMFile, sHelpTopicOrURLToOpen);
									else
										System.Diagnostics.Process.Start( sHelpTopicOrURLToOpen );
								}
							}
							else
							{
								// With a blank topic, the help file opens at its default page.
								Help.ShowHelp(parent, helpCHMFile);
							}
						}
						else
							Help.ShowHelp(parent, helpCHMFile);
					}
				}
			}
			catch(System.Exception e)
			{
				LANDETROLog.LogError("Error {0}.", e.Message);
			}
		}
	}
}
