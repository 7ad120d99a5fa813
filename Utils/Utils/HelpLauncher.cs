/*
 * Looks up a help topic's file name and keyword list through the help-topics COM object and opens
 * it. It shows the file at the keywords, shows the file alone when there are no keywords, or
 * starts the keyword string as a process when the file name is "http". Any error is logged instead
 * of thrown.
 */
using System;
using System.Windows.Forms;
using CRMIMODULELib;

namespace Utils
{
    internal class HelpLauncher
    {
        public static void Launch(Control parent, string helpTopicID)
        {
            try
            {
                string filename = "";
                string keywordlist = "";
                HelpTopicsClass cshTopics = new HelpTopicsClass();
                cshTopics.GetTopicProperties(
                    helpTopicID, out filename, out keywordlist);

                if (null != filename)
                {
                    filename = filename.Trim();
                    if ("" != filename)
                    {
                        keywordlist = (null == keywordlist) ? "" : keywordlist.Trim();
                        if ("" != keywordlist)
                        {
                            // Compare returns 0 only on an exact match, so only a file name of
                            // exactly "http" sends the keyword list to Process.Start.
                            if (0 != String.Compare("http", filename))
                                Help.ShowHelp(parent, filename, keywordlist);
                            else
                                System.Diagnostics.Process.Start(keywordlist);
                        }
                        else Help.ShowHelp(parent, filename);
                    }
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("Error {0}.", ex.Message);
            }
        }
    }
}
