using System;
using System.Windows.Forms;
using CRMIMODULELib;
using NorveRio;

namespace Utils
{
    /// <summary>
    /// Class HelpLauncher.
    /// </summary>
    class HelpLauncher
    {
        /// <summary>
        /// Launch help for the helpTopicID
        /// </summary>
        /// <param name="parent">parent control of the specialized winform control</param>
        /// <param name="helpTopicID">The help topic id</param>
        /// <remarks> This method launches the help file associated with the specialized winform
        /// control and passes it the help topic in the form "HelpFile.chm::/pagename.htm". It also
        /// logs all expections arising out of the call.
        /// </remarks>
        public void Launch(Control parent, string helpTopicID)
        {
            try
            {
                string helpFileName = "";

                string helpTopic = "";

                // Looks up the file and page for the topic key; either can come back null or
                // blank.
                HelpTopicsClass objHelpTopics = new HelpTopicsClass();
                objHelpTopics.GetTopicProperties(
                    helpTopicID,
                    out helpFileName,
                    out helpTopic);

                // Help is shown only when a non-blank file name is returned; otherwise nothing
                // happens and nothing is logged.
                if( helpFileName != null)
                {
                    helpFileName = helpFileName.Trim();
                    if (helpFileName != "")
                    {
                        helpTopic= (helpTopic == null) ? "" : helpTopic.Trim();

                        // A blank topic opens the help file at its default page instead of a
                        // specific one.
                        if (helpTopic != "")
                        {
                            Help.ShowHelp(parent, helpFileName, helpTopic);
                        }
                        else
                        {
                            Help.ShowHelp(parent, helpFileName);
                        }                        
                    }                
                }
            }
            catch (Exception ex)
            {
                string err = "Error {0}.";
                // Every failure, including a failed lookup, is logged as an error with a call
                // stack and not rethrown, so the link click never raises.
                NorveRio.GFILog.LogError(err,ex.Message);
            }
        }
    }
}
