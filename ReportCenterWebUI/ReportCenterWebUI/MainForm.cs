/*
 * Page that hosts the designer-built browser and help link; its constructor sets the logging
 * source and log file, and clicking the link opens this page's help topic.
 */
using System.Windows.Forms;

using System.Resources;

using Microsoft.Win32;

using GfiAppFramework;

namespace ReportCenterWebUI
{
    [Page]
    public partial class MainForm : GfiAppFramework.UI.PageControl
    {
        /// <summary>
        /// Help topic key that the launcher resolves into a help file and page.
        /// </summary>
        private const string IDS_Reporting_TopicID = "Reporting_TopicID";

        public MainForm()
        {
            InitializeComponent();

            // Later log entries use this source and a lowercased CSV file name built from branding
            // strings and "reporting".
            NorveRio.GFILog.InitializeLogging(@"ReportCenterWebUI", "reporting");
        }

        private void actionLblAboutReportCenter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, IDS_Reporting_TopicID);
        }
    }
}
