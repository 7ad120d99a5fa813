/*
 * Entry point of the management console. It builds the ShellForm from this assembly, the
 * page-id-to-class table and the section ids, then sets up the yellow bar. If the scanner option
 * asks for it, it queues the quick-start dialog. Finally it selects the first section and runs the
 * message loop. Several ids map to the same class, so they share one page type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using GfiAppFramework;

namespace ManagementConsole
{
    public static class Program
    {
        /// <summary>
        /// Page table: page id -> page class in this assembly. Ids whose class is not in the build
        /// give no page (an empty area).
        /// </summary>
        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            { "idAnalyzeUI", "AnalyzeUI.MainPage" },
            { "idRemediate", "cproxy.CompositeProxy" },
            { "idConfiguration", "cproxy.CompositeProxy" },
            { "idTools", "cproxy.CompositeProxy" },
            { "idGeneral", "cproxy.CompositeProxy" },
            { "ExecutiveReport_NetworkVulnerabilitySummary", "ExecutiveReportsUI.MainForm" },
            { "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel", "ExecutiveReportsUI.MainForm" },
            { "ExecutiveReport_NetworkPatchingStatus", "ExecutiveReportsUI.MainForm" },
            { "ExecutiveReport_SoftwareAudit", "ExecutiveReportsUI.MainForm" },
            { "ExecutiveReport_OperatingSystemAndServicePackDistribution", "ExecutiveReportsUI.MainForm" },
            { "idReportPackUI", "ReportPackUI.MainForm" },
            { "idReportCenterWebUI", "ReportCenterWebUI.MainForm" },
            { "idRemoteDesktopConnections", "OpenRemoteDesktop.UpdatesHistory" },
            { "idAppsInventory", "AppsInventory.CAppApproval" },
            { "idAutoUninstallValidation", "RemediationApplications.CAppApproval" },
            { "idRemediationDeployment", "RemediationDeployment.CPatchApproval" },
            { "idScanProfiles", "scanprofproxy.ScanProfilesProxy" },
            { "idScanProfiles_Complete", "scanprofproxy.ScanProfilesProxy" },
            { "idScanProfiles_Vulnerability", "scanprofproxy.ScanProfilesProxy" },
            { "idScanProfiles_NSAudit", "scanprofproxy.ScanProfilesProxy" },
            { "idOperationsDeploy", "OperationsDeploys.SchedDeploys" },
            { "idSecurityScanner", "SecurityScannerUI.ScanResultsPage" },
        };

        /// <summary>
        /// The order matters: Main opens on the first entry, "idAnalyzeUI". Every id here is also a
        /// key in Pages.
        /// </summary>
        static readonly string[] Sections =
        {
            "idAnalyzeUI", "idRemediate", "idConfiguration", "idTools", "idGeneral", "idOperationsDeploy"
        };

        /// <summary>The shell, built with the page table of this assembly.</summary>
        public static ShellForm CreateShell()
        {
            return new ShellForm(Assembly.GetExecutingAssembly(), Pages, Sections);
        }

        /// <summary>
        /// Windows Forms and the COM objects used below need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles must be enabled before any control is created.
            Application.EnableVisualStyles();
            ShellForm shell = CreateShell();

            YellowBarUtils.YellowBar.Initialize(shell, shell);
            string showQuickStart = "";
            // The option is read into showQuickStart by reference; if it is left empty, the dialog
            // is not shown.
            new CRMIMODULELib.ScannerConfigClass().GetOption("NewScanAtStartup", ref showQuickStart);
            if (showQuickStart == "1")
                shell.Shown += delegate { new QuickStartDialog.DQuickStart { Framework = shell }.ShowDialog(shell); };

            // The section is selected before Run, so the shell opens showing it.
            shell.SelectSection(Sections[0]);
            Application.Run(shell);
        }
    }
}
