using System;
using System.Xml;

namespace HtmlExport
{
    /// <summary>
    /// Make this class singleton
    /// </summary>
    public class PluginStrings
    {

        /// <summary>
        /// Use this method to retrieve an instance of the plugin strings 
        /// <summary>
        private static PluginStrings pluginStrings;
        public static PluginStrings GetInstance
        {
            get
            {
                if (pluginStrings == null)
                {
                    // The first access loads the strings file, so a missing or malformed file
                    // makes every later label lookup throw here.
                    pluginStrings = new PluginStrings();
                }
                return pluginStrings;
            }
        }

        /// <summary> 
        /// Open the xmlDocument with pluginStringsFile from PluginFiles
        /// <summary>
        private XmlDocument xmlDocument;
        protected PluginStrings()
        {
            //constructor will open the pluginStrings File 
            this.xmlDocument = new XmlDocument();
            this.xmlDocument.Load(PluginFiles.GetInstance.PluginStringsFile);
            
        }

        /// <summary>
        /// Returns the string requested from the Plugin Strings file
        /// </summary>
        /// <param name="module"></param>
        /// <param name="id"></param>
        /// <returns>string</returns>
        public string GetString(String module, String id)
        {
            // Module and id go into the XPath without escaping, so a double quote in either breaks
            // the expression.
            XmlNode xmlNode = this.xmlDocument.SelectSingleNode(
                            String.Format("/modulestrings/module[@id=\"{0}\"]/string[@id=\"{1}\"]", module, id));          
            // A missing label yields an empty string rather than null, so report parameters always
            // get a value.
            return xmlNode != null ? xmlNode.InnerText : "";
        }

    }
}
