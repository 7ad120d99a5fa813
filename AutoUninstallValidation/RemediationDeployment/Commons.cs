namespace RemediationDeployment
{
    using System;
    using System.Runtime.InteropServices;

    public class Commons
    {
        /// <summary>
        /// Opens the native bulletin dialog for a patch of the given catalog file.
        /// </summary>
        [DllImport("commondlg.dll", CharSet = CharSet.Unicode)]
        public static extern void DisplayPatchInfoExNoOwner(string strQNumber, string strTitle, string strCatalogFile);

        /// <summary>
        /// These indexes must match the image order in imageListMain: low, medium and high
        /// severity, up arrow, down arrow, unchecked, checked, then intermediate.
        /// </summary>
        public static readonly int IIND_LOW = 0;
        public static readonly int IIND_MODERATE = 1;
        public static readonly int IIND_CRITICAL = 2;
        public static readonly int IIND_ASCENDING = 3;
        public static readonly int IIND_DESCENDING = 4;
        public static readonly int IIND_UNCHECKED = 5;
        public static readonly int IIND_CHECKED = 6;

        /// <summary>
        /// Severity texts as the catalog stores them.
        /// </summary>
        public static readonly string OSVRT_CRITICAL = "Critical";
        public static readonly string OSVRT_HIGH = "High";
        public static readonly string OSVRT_IMPORTANT = "Important";
        public static readonly string OSVRT_MISSING = "Missing";
        public static readonly string OSVRT_MODERATE = "Moderate";

        /// <summary>
        /// Severity ranks used for sorting; a higher value is a higher severity.
        /// </summary>
        public static readonly int QSEVERITY_CRITICAL = 4;
        public static readonly int QSEVERITY_IMPORTANT = 3;
        public static readonly int QSEVERITY_MISSING = 2;
        public static readonly int QSEVERITY_MODERATE = 1;
        public static readonly int QSEVERITY_LOW = 0;

        /// <summary>
        /// Catalog queries. [ServicePack] is 1 for service packs and 0 for patches.
        /// </summary>
        public static readonly string PATCH_AND_SP_QUERY = "SELECT [BID], [Severity], [QNumber], [DatePosted], [Title], [supersedindex] FROM [Patches]";
        public static readonly string PATCH_QUERY = PATCH_AND_SP_QUERY + " WHERE [ServicePack] = 0";
        public static readonly string SP_QUERY = PATCH_AND_SP_QUERY + " WHERE [ServicePack] = 1";

        // module name
        public static readonly string MODULE_NAME = "RemediationDeployment";
        public static readonly string MODULE_ID = "idRemediationDeployment";

        /// <summary>
        /// {0} is the caller module name and {1} is the target module ID.
        /// </summary>
        public static readonly string MOD_COMM_XML = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"Select\" broadcast=\"0\"></call></module>";

        /// <summary>
        /// {0} is the caller module name, {1} the target module ID, {2} the method and {3} extra
        /// content of the call element.
        /// </summary>
        public static readonly string MOD_COMM_XML_MC = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"{2}\" broadcast=\"0\">{3}</call></module>";

        public static string GetApprovalString(bool bApproval)
        {
            if (bApproval)
            {
                return RemediationDeployment.Properties.Resources.IDS_Approved;
            }
            return RemediationDeployment.Properties.Resources.IDS_NotApproved;
        }
    }

    public class Utils
    {
        public static readonly string DialogCaption = "Patch Auto-Deployment";
    }

    public class TPatchItem
    {
        public string bid;
        public string severityString;
        public int severity;
        public int iind;
        public string qNumber;
        public string datePosted;
        public string title;
        public string superSedIndex;
        public bool approved;
    }

    public class TLanguagesSupported
    {
        public string language;
        public string fileName;
    }

    /// <summary>
    /// Column order of the scheduled scans list.
    /// </summary>
    public enum SSColumnsIndices
    {
        Target = 0,
        Profile = 1,
        Deploys = 2,
        Description = 3
    }

    /// <summary>
    /// Image order of imageListSS.
    /// </summary>
    public enum ImageIndices
    {
        ssenabled = 0,
        ssdisabled = 1,
        upArrow = 3,
        downArrow = 4
    }
}
