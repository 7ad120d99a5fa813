/*
 * Opens help for a topic ID: a HelpTopics lookup returns a help file and a topic path, which are
 * trimmed and then passed to Windows Forms help, or the path is started as a process when the help
 * file reads "http".
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Utils
{
	internal class HelpLauncher
	{
		public static void Launch( Control parent,  string helpTopicID)
		{
			try
			{
			    string helpFile;
                string topicPath;

                CRMIMODULELib.HelpTopics helpClass = new CRMIMODULELib.HelpTopicsClass();
                helpClass.GetTopicProperties( helpTopicID, out helpFile, out topicPath );

                // A null or blank help file makes the method do nothing, and nothing is logged.
                if (helpFile != null)
                {
                    helpFile = helpFile.Trim();
                    if (helpFile != String.Empty)
                    {
                        // A null or blank topic path opens the help file at its default page.
                        if (topicPath != null)
                        {
                            topicPath = topicPath.Trim();
                            if (topicPath != String.Empty)
                            {
                                //a help file of "http" means topicPath is an Url
                                if (String.Compare("http", helpFile, true) != 0)
                                    Help.ShowHelp( parent, helpFile, topicPath );
                                else
                                    Process.Start(topicPath);
                            }
                            else
                                Help.ShowHelp( parent, helpFile );
                        }
                        else
                            Help.ShowHelp( parent, helpFile );
                    }
                }
			}
			catch( Exception err )
			{
				// Failures from the lookup or from showing help are only logged, so the caller
				// never sees an exception.
				NorveRio.LANDETROLog.LogError("Error {0}.", err.Message );
			}
		}
	}
}
