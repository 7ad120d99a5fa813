/*
 * Works out where one report plugin's XML files and report folder live, from the local machine
 * registry, and exposes the paths through read-only properties. One shared instance is created on
 * the first GetInstance read, so the registry is read once and the same paths are used for the
 * rest of the process. If no report pack matches, every path stays an empty string.
 */
using System;
using Microsoft.Win32;

namespace HtmlExport
{
    public class PluginFiles
    {
        /// <summary>
        /// Each path stays "" unless the constructor finds a matching report pack with a non-blank
        /// Path value.
        /// </summary>
        private string pluginConfigFile = "";
        private string pluginQueriesFile = "";
        private string pluginDataFile = "";
        private string pluginStringsFile = "";
        private string reportsDirectory = "";
        /// <summary>
        /// Retrieve each file using these properties
        /// <summary> 
        /// 
        public string PluginConfigFile
        {
            get
            {
                return pluginConfigFile;
            }
        }
        public string PluginQueriesFile
        {
            get
            {
                return pluginQueriesFile;
            }
        }
        public string PluginDataFile
        {
            get
            {
                return pluginDataFile;
            }
        }
        public string PluginStringsFile
        {
            get
            {
                return pluginStringsFile;
            }
        }
        public string ReportsDirectory
        {
            get
            {
                return reportsDirectory;
            }
        }
        /// <summary>
        /// Use this method to retrieve an instance of the plugin strings 
        /// Read from the registry the path for the location of the plugin files...
        /// <summary>
        private static PluginFiles pluginFiles = null;
        /// <summary>
        /// Lazily creates the single instance on the first read; later reads return that same
        /// object.
        /// </summary>
        public static PluginFiles GetInstance
        {
            get 
            {
                if (pluginFiles == null)
                {
                    pluginFiles = new PluginFiles();
                }
                return pluginFiles; 
             }
        }

        protected PluginFiles()
        {
            //PluginFiles is a singleton
            String rptDir = "";
            RegistryKey packs = Registry.LocalMachine.OpenSubKey("SOFTWARE\\LANDETRO\\ReportCenter\\V3.5\\ReportPacks");

            // Scans report pack subkeys in the order GetSubKeyNames returns them and stops at the
            // first whose PluginId equals the fixed id.
            foreach (String st in packs.GetSubKeyNames())
            {
                if ("mainPluginLNSS9Id".Equals(packs.OpenSubKey(st).GetValue("PluginId")))
                {
                    rptDir = packs.OpenSubKey(st).GetValue("Path") as string;
                    break;
                }
            }
            // Paths are built by plain concatenation, so the registry Path must end with a
            // separator, e.g. "X:\Pack\" gives "X:\Pack\Data/pluginConfig.xml".
            if (rptDir.Trim().Length > 0)
            {
                pluginConfigFile = rptDir + @"Data/pluginConfig.xml";
                pluginQueriesFile = rptDir + @"Data/pluginQueries.xml";
                pluginDataFile = rptDir + @"Data/pluginData.xml";
                pluginStringsFile = rptDir + @"Data/pluginStrings.xml";
                reportsDirectory = rptDir + "Reports" + @"/";
            }
        }
    }
}
