using System;

namespace Utils
{
    /// <summary>
    /// HelpLauncher launches the help depending on the help type.
    /// </summary>
    class HelpLauncher
    {
        /// <summary>
        /// Launches help.
        /// </summary>
        /// <param name="parent">The parent control of the help window.</param>
        /// <param name="helpTopicID">Help topic ID.</param>
        public static void Launch(System.Windows.Forms.Control parent, string helpTopicID)
        {
            try
            {
                // Retrieve topic properties.
                string sHelpType, sTopicFile;
                sHelpType = sTopicFile = "";
                CRMIMODULELib.HelpTopicsClass helpTopicsClass = new CRMIMODULELib.HelpTopicsClass();
                helpTopicsClass.GetTopicProperties(helpTopicID, out sHelpType, out sTopicFile);
                // A null or blank help type leaves no file or URL to open, so nothing is shown.
                if (null != sHelpType)
                {
                    sHelpType = sHelpType.Trim();
                    if ("" != sHelpType)
                    {
                        if (null != sTopicFile)
                        {
                            sTopicFile = sTopicFile.Trim();
                            if ("" != sTopicFile)
                            {
                                // Any help type other than exactly "http" (ordinal, case-sensitive
                                // compare) is passed to ShowHelp as the help file path; "http"
                                // opens the topic as a URL in the default browser.
                                if (0 != string.Compare("http", sHelpType))
                                {
                                    System.Windows.Forms.Help.ShowHelp(
                                        parent, sHelpType, sTopicFile);
                                }
                                else
                                {
                                    // HTTP.
                                    System.Diagnostics.Process.Start(sTopicFile);
                                }
                            }
                            else
                            {
                                // A blank topic opens the help file at its default page rather
                                // than doing nothing.
                                System.Windows.Forms.Help.ShowHelp(parent, sHelpType);
                            }
                        }
                        else
                            System.Windows.Forms.Help.ShowHelp(parent, sHelpType);
                    }
                }
            }
            catch (Exception e)
            {
                // Help failures, including the COM lookup, are only logged so the console keeps
                // running.
                NorveRio.LANDETROLog.LogError("Error {0}.", e.Message);
            }
        }
    }
}
