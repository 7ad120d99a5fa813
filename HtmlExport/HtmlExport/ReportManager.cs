/*
 * Gathers what an HTML export of a report needs from the plugin's XML files and a native library.
 * The connection string comes from the native call, and IsDbAccess tests it for a Jet provider;
 * GetQueryById uses that result to choose which query text to return. GetMainReportQuery goes from
 * the config file's tool entry, through its queryId, to the queries file. GetTopCount,
 * GetParametersValues and FormatSqlQuery read the same tool's filter/tabGeneral node in the data
 * file. Every method reloads its XML from disk on each call, and the file paths come from the
 * PluginFiles singleton.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Xml;
using System.Text;

namespace HtmlExport
{
    public class ReportManager
    {

        /// <summary>
        /// Invocation of external native function used to determine the SQL database parameters
        /// <summary>
        [DllImport("lnssinstsql.dll", EntryPoint = "TroubleShooterData")]
        public static extern bool TroubleShooterData( [MarshalAs(UnmanagedType.LPTStr)] string p_strValueName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder p_strValue);
        
        /// <summary>
        /// The string that helps in recognizing if the reporting environment is DB server or Access file
        /// <summary>
        private const string adoTypeRegExPattern = "Provider\\s*=\\s*Microsoft.Jet.";

        /// <summary>
        /// These bytes are decoded as ASCII in GetConnectionString and passed to the native call as
        /// the value name.
        /// </summary>
        private byte[] lnssInstSqlReqParam = {	0x39, 0x46, 0x31,
			    0x39, 0x39, 0x42, 0x43, 0x32, 0x2d, 0x46, 0x39, 0x34, 0x34, 0x2d,
			    0x31, 0x31, 0x44, 0x42, 0x2d, 0x42, 0x34, 0x43, 0x38, 0x2d, 0x42,
			    0x44, 0x46, 0x37, 0x35, 0x35, 0x44, 0x38, 0x39, 0x35, 0x39, 0x33,
			    0x4d, 0x61, 0x69, 0x6e, 0x44, 0x61, 0x74, 0x61, 0x62, 0x61, 0x73, 0x65 };

        /// <summary>
        /// Get connection string to data source
        /// <summary>
        public String GetConnectionString()
        {
            // ASCII decoding maps each byte to one character, so the value name has as many
            // characters as the array has bytes.
            ASCIIEncoding buff = new ASCIIEncoding();
            string lnssSqlReqParam = buff.GetString(lnssInstSqlReqParam);

            // The buffer's capacity and maximum are both 1024, so the native function can return
            // at most 1024 characters.
            StringBuilder readValue = new StringBuilder(1024, 1024);
            // The bool result is not checked; whatever the buffer holds afterwards is returned,
            // which is an empty string if nothing was written.
            TroubleShooterData(lnssSqlReqParam, readValue);
            return readValue.ToString();
        }

        /// <summary>
        /// Recognize if data is fetched from Database or access file
        /// <summary>
        public bool IsDbAccess()
        {
            // The match is case-sensitive and unanchored, so "Data Source=x;Provider =
            // Microsoft.Jet.OLEDB.4.0" matches, but a lowercase "provider=microsoft.jet" would
            // not. The native call is repeated on every use.
            Regex regExp = new Regex(adoTypeRegExPattern);
            if (regExp.IsMatch(this.GetConnectionString()))
                return true;
            return false;
        }

        /// <summary>
        /// Get rpt file path from reportId
        /// <summary>
        public String GetReportFileName(String reportId)
        {
            string query = "";

            // Returns "" when the config file is missing or when no tool has this id.
            if (System.IO.File.Exists(PluginFiles.GetInstance.PluginConfigFile))
            {
                query = String.Format("/Configuration/ToolsTree/tool[@id=\"{0}\"]", reportId);

                XmlDocument doc = new XmlDocument();
                doc.Load(PluginFiles.GetInstance.PluginConfigFile);
                XmlNode xmlNode = doc.SelectSingleNode(query);
                // The path is ReportsDirectory plus the tool's reportFile attribute, e.g.
                // ".../Reports/" + "a.rpt" gives ".../Reports/a.rpt".
                if (xmlNode != null)
                    return PluginFiles.GetInstance.ReportsDirectory + xmlNode.Attributes["reportFile"].Value;
            }
            return "";
        }

        /// <summary>
        /// Reads the Path value of the version key directly, without using PluginFiles.
        /// </summary>
        public static string GetRCPath()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\LANDETRO\\ReportCenter\\V3.5");
            return (string)key.GetValue("Path");
        }
        /// <summary>
        /// Get main report query string
        /// <summary>
        public String GetMainReportQuery(String reportId )
        {
            string query = "";

            if (System.IO.File.Exists(PluginFiles.GetInstance.PluginConfigFile))
            {
                query = String.Format("/Configuration/ToolsTree/tool[@id=\"{0}\"]", reportId);

                XmlDocument doc = new XmlDocument();
                doc.Load(PluginFiles.GetInstance.PluginConfigFile);
                XmlNode xmlNode = doc.SelectSingleNode(query);
                // The tool's queryId attribute is resolved against the queries file, where
                // GetQueryById picks between the SQL and Access text.
                return GetQueryById(PluginFiles.GetInstance.PluginQueriesFile, xmlNode.Attributes["queryId"].Value);
            }
            return "";
        }

        /// <summary>
        /// Get SQL Query or Access String
        /// <summary>
        public string GetQueryById(string queryFileName, string queryId)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(queryFileName);

            XmlNode xmlQueryNode = null;

            string query = String.Format("/Configuration/SqlQueries/SqlQuery[@id=\"{0}\"]", queryId);
            xmlQueryNode = doc.SelectSingleNode(query);
            // For a non-Jet connection, any attribute named sqlstring in any letter case is
            // returned, e.g. "SqlString". If there is none, or the connection is Jet, the exact
            // lowercase accessstring attribute is used instead.
            if (!IsDbAccess())
            {
                foreach (XmlAttribute xmlNodeAttr in xmlQueryNode.Attributes)
                {
                    if (xmlNodeAttr.Name.ToLower() == "sqlstring")
                        return xmlNodeAttr.Value;
                }
            }
            return xmlQueryNode.Attributes["accessstring"].Value;
        }

        /// <summary>
        /// Extract top count parameter from report data
        /// <summary>
        public String GetTopCount(String reportId)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(PluginFiles.GetInstance.PluginDataFile);
            // The data file locates tools by a toolId attribute, whereas the config file uses id;
            // the settings are read from the filter/tabGeneral child.
            XmlNode xmlReportNode = doc.SelectSingleNode(String.Format("/Configuration/Tools/tool[@toolId=\"{0}\"]", reportId));
            xmlReportNode = xmlReportNode.SelectSingleNode("filter/tabGeneral");
            foreach (XmlAttribute xmlNodeAttr in xmlReportNode.Attributes)
            {
                // The attribute name is compared exactly, so "TopCount" would not be found and ""
                // would be returned.
                if (xmlNodeAttr.Name.Equals("topCount"))
                    return xmlNodeAttr.Value;
            }
            return "";
        }

        /// <summary>
        /// Construct an array of pairs [tag, value] that are contained in FormatParams xml node
        /// <summary>
        public string[,] GetParametersValues(String reportId)
        {
            // Holds two-element string arrays as tag and value; the order of the Add calls is the
            // row order of the result.
            ArrayList parameteres = new ArrayList();

            //    Parameters included anyway into report data
            parameteres.Add(new String[] { "CP_RepTitle", "" });
            parameteres.Add(new String[] { "CP_RepDescription", "" });
            parameteres.Add(new String[] { "CP_RepFilters", "" });
            // Both dates are set to the current local time, formatted in the current culture.
            parameteres.Add(new String[] { "CP_DateFrom", DateTime.Now.ToString() });
            parameteres.Add(new String[] { "CP_DateTo", DateTime.Now.ToString() });
            parameteres.Add(new String[] { "CP_GeneratedBy", Environment.UserName });
            parameteres.Add(new String[] { "ShowCoverPage", "False" });
            parameteres.Add(new String[] { "CP_Sort", "" });
            parameteres.Add(new String[] { "CP_LastScan", "False" });

            //  Top count parameter
            String topCountValue = GetTopCount(reportId);
            // The presence of topCount switches the parameter on; the value passed is the stored
            // count.
            if (topCountValue.Trim().Length > 0)
            {
                // The value is trimmed as well, so " 10 " is passed as "10".
                parameteres.Add(new String[] { "Pm-TopCount", topCountValue.Trim() });
            }

            // parameters from plugin start
            parameteres.Add(new String[] { "IDS_CPHeader", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPHeader") });
            // Each label is looked up under module "ReportLabels"; GetString returns "" for an id
            // it cannot find. The first use of PluginStrings loads the strings file.
            parameteres.Add(new String[] { "IDS_CPReportTitle", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPReportTitle") });
            parameteres.Add(new String[] { "IDS_CPNoReportTitle", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPNoReportTitle") });
            parameteres.Add(new String[] { "IDS_CPReportDesc", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPReportDesc") });
            parameteres.Add(new String[] { "IDS_CPNoReportDesc", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPNoReportDesc") });
            parameteres.Add(new String[] { "IDS_CPGeneratedOn", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPGeneratedOn") });
            parameteres.Add(new String[] { "IDS_CPGeneratedBy", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPGeneratedBy") });
            parameteres.Add(new String[] { "IDS_CPNoGeneratedBy", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPNoGeneratedBy") });
            parameteres.Add(new String[] { "IDS_CPSortBy", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPSortBy") });
            parameteres.Add(new String[] { "IDS_CPDateFilter", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPDateFilter") });
            parameteres.Add(new String[] { "IDS_CPOtherFilters", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPOtherFilters") });
            parameteres.Add(new String[] { "IDS_CPNoOtherFilters", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPNoOtherFilters") });
            parameteres.Add(new String[] { "IDS_CPReviewedBy", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPReviewedBy") });
            parameteres.Add(new String[] { "IDS_CPReviewedDate", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPReviewedDate") });
            parameteres.Add(new String[] { "IDS_CPReviewedSig", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_CPReviewedSig") });
            parameteres.Add(new String[] { "IDS_ScanReference", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_ScanReference") });
            parameteres.Add(new String[] { "IDS_ScanDateTime", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_ScanDateTime") });
            parameteres.Add(new String[] { "IDS_NotAvailable", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_NotAvailable") });
            parameteres.Add(new String[] { "IDS_Copyright", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_Copyright") });
            parameteres.Add(new String[] { "IDS_ServPack", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_ServPack") });
            parameteres.Add(new String[] { "IDS_OperatingSystem", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_OperatingSystem") });
            parameteres.Add(new String[] { "IDS_PageNofM", PluginStrings.GetInstance.GetString("ReportLabels", "IDS_PageNofM") });

            //  Labels for columns in the report
            XmlDocument doc = new XmlDocument();
            // The data file is loaded again here, although GetTopCount has already read it for the
            // same tool.
            doc.Load(PluginFiles.GetInstance.PluginDataFile);
            XmlNode xmlLabelsNode = doc.SelectSingleNode(String.Format("/Configuration/Tools/tool[@toolId=\"{0}\"]", reportId));
            xmlLabelsNode = xmlLabelsNode.SelectSingleNode("filter/tabGeneral");

            foreach (XmlAttribute xmlNodeAttr in xmlLabelsNode.Attributes)
            {
                if (xmlNodeAttr.Name.ToLower() == "labels")
                {
                    // Only the first attribute named labels, in any letter case, is used.
                    // "ColA;ColB" adds rows for ColA and ColB with their looked-up texts, and a
                    // trailing ";" adds one more row whose tag is "".
                    String[] values = xmlNodeAttr.Value.Split(';');
                    if (values.Length <= 0) break;
                    foreach (String tag in values)
                        parameteres.Add(new String[] { tag, PluginStrings.GetInstance.GetString("ReportLabels", tag) });
                    break;
                }
            }

            //  Construct return array
            string[,] parameters = new string[parameteres.Count, 2];
            // Copies the list into an n×2 array, with the tag in column 0 and the value in column
            // 1. With a top count and two column labels this gives 9 + 1 + 22 + 2 = 34 rows.
            for (int i = 0; i < parameteres.Count; i++)
            {
                parameters[i, 0] = ((string[])parameteres[i])[0];
                parameters[i, 1] = ((string[])parameteres[i])[1];
            }

            return parameters;
        }       

        public string FormatSqlQuery(String reportId, string sqlQuery, string session)
        {
            //- Replace where condition
            string safeSession = session == null ? null : session.Replace("'", "''");
            // Single quotes in the session are doubled, so O'X becomes 'O''X' inside the literal,
            // and a null session formats as ''. [%wherecondition] gets a full WHERE clause, and
            // [%andcondition] gets a condition followed by AND, for queries that already have one.
            sqlQuery = sqlQuery.Replace("[%wherecondition]", String.Format(" WHERE [Scans].[Session]='{0}' ", safeSession));
            sqlQuery = sqlQuery.Replace("[%andcondition]", String.Format(" [Scans].[Session]='{0}' AND ", safeSession));

            //- Replace sort condition
            XmlDocument doc = new XmlDocument();
            doc.Load(PluginFiles.GetInstance.PluginDataFile);
            XmlNode xmlSortDataNode = doc.SelectSingleNode(String.Format("/Configuration/Tools/tool[@toolId=\"{0}\"]", reportId));
            xmlSortDataNode = xmlSortDataNode.SelectSingleNode("filter/tabGeneral");
            string sortDirection = "", selectedSortField = "", innerSortDirection = "", innerSelectedSortField = "";
            // Each attribute name is compared exactly; missing attributes leave their variable as
            // "".
            foreach (XmlAttribute xmlNodeAttr in xmlSortDataNode.Attributes)
            {
                if (xmlNodeAttr.Name.Equals("sortDirection"))
                    sortDirection = xmlNodeAttr.Value;
                else if (xmlNodeAttr.Name.Equals("selectedSortField"))
                    selectedSortField = xmlNodeAttr.Value;
                else if (xmlNodeAttr.Name.Equals("innerSortDirection"))
                    innerSortDirection = xmlNodeAttr.Value;
                else if (xmlNodeAttr.Name.Equals("innerSelectedSortField"))
                    innerSelectedSortField = xmlNodeAttr.Value;
            }
            // A blank sortDirection removes the placeholder and ignores any inner sort settings.
            if (sortDirection.Trim().Length == 0)
                sqlQuery = sqlQuery.Replace("[%sortcondition]", "");
            else
            {
                // Any direction other than "ascending", in any letter case, becomes DESC. Sort
                // field "Name" with "Ascending", and inner field "Date" with "descending", gives
                // "Name ASC , Date DESC ". The inserted text has no ORDER BY keyword, so the query
                // template has to supply it.
                string sqlSortCondition = selectedSortField + (sortDirection.ToLower().Equals("ascending") ? " ASC " : " DESC ");
                if (innerSortDirection.Trim().Length != 0)
                    sqlSortCondition += ", " + innerSelectedSortField + (innerSortDirection.ToLower().Equals("ascending") ? " ASC " : " DESC ");
                sqlQuery = sqlQuery.Replace("[%sortcondition]", sqlSortCondition);
            }

            // Writes the final query to any attached trace listeners before returning it.
            Trace.WriteLine(sqlQuery);
            return sqlQuery;
        }
        
    }
}
