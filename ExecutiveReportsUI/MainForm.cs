/*
 * Hosts a browser page that shows an executive report for the latest security scan. The report is
 * generated in the background from a report-pack name chosen from the page's ID. Scan
 * notifications arrive through OnRequest as XML, and a finished scan's session ID is stored in
 * upToDateSessionID. While the page is the current view (isReallyVisible, kept by OnSelect and
 * OnLeave), GenerateReportPackReport shows a loading template and starts
 * backgroundWorkerGenerateReport; DoWork builds the report off the UI thread, and
 * RunWorkerCompleted navigates to its location and restarts generation if a newer session arrived
 * meanwhile. sessionIDOfTheDisplayedReport records the session shown or being generated, so the
 * same scan is not generated twice, and disposal deletes the "Rpexportop" directories under the
 * system temp path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CommonUtils.HeaderPanel;
using Utils;
using System.IO;
using NorveRio;
using Microsoft.Win32;
using System.Diagnostics;
using System.Xml;
using GfiAppFramework;
using GfiAppFramework.UI;

namespace ExecutiveReportsUI
{
    [PageAttribute]
	/// <summary>Summary description for MainForm.</summary>
	public class MainForm : GfiAppFramework.UI.PageControl
	{
        #region ============================== CONSTANTS =================================================================

        /// <summary>
        /// Both template paths are joined to the data directory with a forward slash and passed to
        /// NavigateToUrl, which needs an absolute path for the Uri constructor; this one is shown
        /// while a report is being generated.
        /// </summary>
        private const string IDS_Teplate_Loading_RelativePath = @"Templates/template_loadingreport.xml"; //template file of the temporary page
        /// <summary>
        /// Start page shown by the constructor before any report exists.
        /// </summary>
        private const string IDS_Teplate_StartPage_RelativePath = @"Templates/template_executivereports_startpage.xml"; //template file of the temporary page
        
        /// <summary>
        /// OnRequest calls OnShow only when the method equals this value and the sender equals
        /// IDS_AnalizeUI_ModuleID; both comparisons are exact and case-sensitive.
        /// </summary>
        private const string IDS_Request_Method_OnShow = @"OnShow";
        private const string IDS_AnalizeUI_ModuleID = @"idAnalyzeUI";

		#endregion ============================== END CONSTANTS =============================================================

        #region ============================== DELEGATES =================================================================

        /// <summary>
        /// Thread finished notifications delegate
        /// </summary>
        /// <param name="reportLocation"></param>
        public delegate void ExecutiveReportFinishedGenerating(string reportLocation);

        #endregion ============================== END DELEGATES =============================================================


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
		private CommonUtils.HeaderPanel.HeaderPanel headerPanel1;
        private GfiAppFramework.UI.ActionsNavigationPanel actnavCommonTasks;
        private GfiAppFramework.UI.ActionLinkLabel actionLinkLabelLaunchReportPack;
        private GfiAppFramework.UI.ActionLinkLabel actionLinkLabelSaveReport;
        private GfiAppFramework.UI.ActionLinkLabel actionLinkLabelPrintReport;
        /// <summary>
        /// Shows the start page, the loading template or a generated report; its own save and print
        /// dialogs back the Save and Print action links.
        /// </summary>
        private WebBrowser webBrowserControl;
        /// <summary>
        /// Runs one report generation at a time; its DoWork and RunWorkerCompleted handlers are
        /// attached by InitializeBackgoundWorker rather than in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerGenerateReport;
        /// <summary>
        /// The scan id or zero for the current displayed report (scan)
        /// </summary>
        private int sessionIDOfTheDisplayedReport;
        /// <summary>
        /// The scan id or zero for the last scan
        /// </summary>
        private int upToDateSessionID;
        /// <summary>
        /// The form is in the current View
        /// </summary>
        private bool isReallyVisible;

		#region Thread finished notification function
        /// <summary>
        /// Thread finished notification function
        /// </summary>
        /// <param name="reportLocation"></param>
        public ExecutiveReportFinishedGenerating ExecutiveReportFinishedGeneratingDelegate;
		#endregion Thread finished notification function

		#region ============================== CONSTRUCTORS/INITIALIZER/DISPOSE ============================================

        #region Dispose

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Remove all temporary dirs
            RemoveTemporaryDirs();

            // The temporary directories are removed above on every call, including one with
            // disposing false; only the designer components depend on disposing being true.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Dispose


        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.headerPanel1 = new CommonUtils.HeaderPanel.HeaderPanel();
            this.actnavCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.actionLinkLabelSaveReport = new GfiAppFramework.UI.ActionLinkLabel();
            this.actionLinkLabelPrintReport = new GfiAppFramework.UI.ActionLinkLabel();
            this.actionLinkLabelLaunchReportPack = new GfiAppFramework.UI.ActionLinkLabel();
            this.webBrowserControl = new System.Windows.Forms.WebBrowser();
            this.backgroundWorkerGenerateReport = new System.ComponentModel.BackgroundWorker();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.Add(this.actnavCommonTasks);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.actnavCommonTasks, 0);
            // 
            // panelPageContent
            // 
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPageContent.Controls.Add(this.webBrowserControl);
            // 
            // panelPlaceHolder
            // 
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "xplore.ico");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "Xplore_smallico_fixed.ico");
            this.imageList.Images.SetKeyName(15, "LanguardReportPack.ico");
            // 
            // headerPanel1
            // 
            resources.ApplyResources(this.headerPanel1, "headerPanel1");
            this.headerPanel1.Name = "headerPanel1";
            // 
            // actnavCommonTasks
            // 
            this.actnavCommonTasks.ActionsList.Add(this.actionLinkLabelSaveReport);
            this.actnavCommonTasks.ActionsList.Add(this.actionLinkLabelPrintReport);
            this.actnavCommonTasks.ActionsList.Add(this.actionLinkLabelLaunchReportPack);
            this.actnavCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.actnavCommonTasks, "actnavCommonTasks");
            this.actnavCommonTasks.Name = "actnavCommonTasks";
            // 
            // actionLinkLabelSaveReport
            // 
            resources.ApplyResources(this.actionLinkLabelSaveReport, "actionLinkLabelSaveReport");
            this.actionLinkLabelSaveReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelSaveReport.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelSaveReport.Name = "actionLinkLabelSaveReport";
            this.actionLinkLabelSaveReport.StartsGroup = false;
            this.actionLinkLabelSaveReport.TabStop = true;
            this.actionLinkLabelSaveReport.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelSaveReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelSaveReport_LinkClicked);
            // 
            // actionLinkLabelPrintReport
            // 
            resources.ApplyResources(this.actionLinkLabelPrintReport, "actionLinkLabelPrintReport");
            this.actionLinkLabelPrintReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelPrintReport.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelPrintReport.Name = "actionLinkLabelPrintReport";
            this.actionLinkLabelPrintReport.StartsGroup = false;
            this.actionLinkLabelPrintReport.TabStop = true;
            this.actionLinkLabelPrintReport.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelPrintReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelPrintReport_LinkClicked);
            // 
            // actionLinkLabelLaunchReportPack
            // 
            resources.ApplyResources(this.actionLinkLabelLaunchReportPack, "actionLinkLabelLaunchReportPack");
            this.actionLinkLabelLaunchReportPack.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelLaunchReportPack.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelLaunchReportPack.Name = "actionLinkLabelLaunchReportPack";
            this.actionLinkLabelLaunchReportPack.StartsGroup = false;
            this.actionLinkLabelLaunchReportPack.TabStop = true;
            this.actionLinkLabelLaunchReportPack.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelLaunchReportPack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelLaunchReportPack_LinkClicked);
            // 
            // webBrowserControl
            // 
            resources.ApplyResources(this.webBrowserControl, "webBrowserControl");
            this.webBrowserControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserControl.Name = "webBrowserControl";
            // 
            // MainForm
            // 
            this.Controls.Add(this.headerPanel1);
            this.Name = "MainForm";
            resources.ApplyResources(this, "$this");
            this.SplitterPosition = 269;
            this.Controls.SetChildIndex(this.headerPanel1, 0);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        #region public void NavigateToUrl(string url)

        /// <summary>
        /// Navigates to given url
        /// </summary>
        /// <param name="url"></param>
        public void NavigateToUrl(string url)
        {
            // A relative or malformed string makes the Uri constructor throw; the exception is
            // logged and the browser and both links keep their previous state.
            try
            {
                Uri urlToNavigate = new Uri(url);
                webBrowserControl.Url = urlToNavigate;

                // Save and Print are enabled only for locations containing the "Rpexportop"
                // marker, the same prefix RemoveTemporaryDirs deletes under the temp path, so
                // navigating back to a template disables both links again.
                if (url.Contains("Rpexportop"))
                {
                    this.actionLinkLabelPrintReport.Enabled = true;
                    this.actionLinkLabelSaveReport.Enabled = true;
                }
                else
                {
                    this.actionLinkLabelPrintReport.Enabled = false;
                    this.actionLinkLabelSaveReport.Enabled = false;                                    
                }
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("Could not create or navigate to url {0}. Error {1}.", url, Ex.Message);
            }

            LANDETROLog.LogInfo("<<");
        }
        #endregion public void NavigateToUrl(string url)

		#region public void ExecutiveReportFinishedGeneratingMethod(string reportLocation)
		/// <summary>
		/// This function is used for notification that the report generator
		/// has finished generating the report
		/// </summary>
		/// <param name="reportLocation"></param>
		public void ExecutiveReportFinishedGeneratingMethod(string reportLocation)
		{
			// Touches the WebBrowser through NavigateToUrl, so it has to run on the UI thread like
			// any other Windows Forms control access.
			NavigateToUrl(reportLocation);
		}
		#endregion public void ExecutiveReportFinishedGeneratingMethod(string reportLocation)

        #region private string GenerateReport(int scanSessionID, BackgroundWorker worker, DoWorkEventArgs e)

        /// <summary>
        /// Generates the report for the given scan and returns its location
        /// </summary>
        /// <param name="scanSessionID"></param>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GenerateReport(int scanSessionID, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Stays empty when cancellation is pending; setting e.Cancel then makes the completion
            // handler see Cancelled instead of navigating.
            string destinationUrl = "";

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                // Runs on the worker thread. The report name comes from this page's ID, e.g.
                // "ExecutiveReport_NetworkPatchingStatus" gives
                // "repPlugInLNSS9[E03]_NetworkPatchingStatus", and ThreadStart's return value
                // becomes e.Result for RunWorkerCompleted.
                GenerateReportThread executiveReportThread = new GenerateReportThread(this);
                executiveReportThread.ScanSessionID = scanSessionID;
                executiveReportThread.ReportID = GetReportNameFromReportID(this.ID);
                executiveReportThread.DataDir = Utils.GetDataDir.Get();
                destinationUrl = executiveReportThread.ThreadStart();
            }

            return destinationUrl;
        }

        #endregion private string GenerateReport(int scanSessionID, BackgroundWorker worker, DoWorkEventArgs e)

        #region private void backgroundWorkerGenerateReport_DoWork(object sender, DoWorkEventArgs e)

        /// <summary>
        /// Runs on a thread-pool thread; the session ID given to RunWorkerAsync arrives boxed in
        /// e.Argument and must be an int for the cast to succeed.
        /// </summary>
        private void backgroundWorkerGenerateReport_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;
            // Assign the result of the computation to the Result property of the DoWorkEventArgs
            // object. This will be available to the RunWorkerCompleted eventhandler.
            e.Result = GenerateReport((int)e.Argument, worker, e);
        }

        #region private void backgroundWorkerGenerateReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        /// <summary>
        /// This event handler deals with the results of the
        /// background operation
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerGenerateReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the thread that started the worker, so the browser can be touched here. On
            // error or cancellation the browser keeps the loading template while
            // sessionIDOfTheDisplayedReport still holds the session that was being generated.
            if (e.Error != null)
            {
                LANDETROLog.LogError("Background worker thread 'Export HTML from ReportPack' returned error {0}.", e.Error.Message);
            }
            else if (e.Cancelled)
            {
            }
            else
            {
                // e.Result is read only on success, because reading it after an error rethrows the
                // worker's exception.
                NavigateToUrl(e.Result.ToString());
            }              

            // Catches scans that finished during generation. Example: session 5 is generating when
            // session 6 arrives; the GenerateReportPackReport call for 6 fails because the worker
            // is busy and restores the displayed ID to 5, so here 6 differs from 5 and generation
            // of 6 starts now that the worker is free.
            if (isReallyVisible && 0 != upToDateSessionID && upToDateSessionID != this.sessionIDOfTheDisplayedReport)
            {
                GenerateReportPackReport(upToDateSessionID);
            }
        }

        #endregion private void backgroundWorkerGenerateReport_RunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)

        #endregion private void backgroundWorkerGenerateReport_DoWork(object sender, DoWorkEventArgs e)

        #region private void InitializeBackgoundWorker()
        /// <summary>
        /// Creates and initializes the background worker and holds a reference to it during the lifetime of the application
        /// </summary>
        private void InitializeBackgoundWorker()
        {
            try
            {
                // Attached once, from the constructor; attaching again would run each generation
                // and navigation twice.
                backgroundWorkerGenerateReport.DoWork += new DoWorkEventHandler(backgroundWorkerGenerateReport_DoWork);
                backgroundWorkerGenerateReport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerGenerateReport_RunWorkerCompleted);
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("Error {0}.", Ex.Message);
            }
        }
        #endregion private void InitializeBackgoundWorker()

        #region public MainForm()

        /// <summary>Constructor</summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Logging is set up before the first NavigateToUrl so that a failure to open the start
            // page can be logged.
            LANDETROLog.InitializeLogging("ExecutiveReportsUI", "reporting");

            string templateFileLocation = "";
            // With a data directory such as C:\Data this yields
            // "C:\Data/Templates/template_executivereports_startpage.xml", which Uri accepts as a
            // file path.
            templateFileLocation = string.Format("{0}/{1}", GetDataDir.Get(), IDS_Teplate_StartPage_RelativePath);
            NavigateToUrl(templateFileLocation);

            //Callback for Future Thread Result
            ExecutiveReportFinishedGeneratingDelegate = new ExecutiveReportFinishedGenerating(ExecutiveReportFinishedGeneratingMethod);

            // Must follow InitializeComponent, which creates the worker whose events are wired
            // here.
            InitializeBackgoundWorker();


        }
        #endregion public MainForm()

		#endregion

        #region private  string GetReportNameFromReportID(string reportID)
        /// <summary>
        /// Translates the Report ID to psasable name as parameter to GenerateRepoortPack function
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns></returns>
        private string GetReportNameFromReportID(string reportID)
        {
            string result = "";

            try
            {
                // Only these five page IDs have reports; any other ID, or null, leaves the result
                // empty, which GenerateReportPackReport treats as nothing to generate.
                switch (reportID)
                {
                    case "ExecutiveReport_NetworkVulnerabilitySummary":
                        result = "repPlugInLNSS9[E01]_NetworkVulnerability_Summary";
                        break;
                    case "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel":
                        result = "repPlugInLNSS9[TOP05]_VulnerableHostsByVulnLevel";
                        break;
                    case "ExecutiveReport_NetworkPatchingStatus":
                        result = "repPlugInLNSS9[E03]_NetworkPatchingStatus";
                        break;
                    case "ExecutiveReport_SoftwareAudit":
                        result = "repPlugInLNSS9[E04]_SoftwareAudit";
                        break;
                    case "ExecutiveReport_OperatingSystemAndServicePackDistribution":
                        result = "repPlugInLNSS9[S03]_OS+SP_Distribution_OSbreakdown";
                        break;
                }
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("Error {0}.", Ex.Message);
            }

            return result;
        }
        #endregion private  string GetReportNameFromReportID(string reportID)

        /// <summary>
        /// Marks this page as the current view
        /// </summary>
        public override void OnSelect()
        {
            isReallyVisible = true;
        }

        /// <summary>
        /// Marks this page as no longer the current view
        /// </summary>
        public override void OnLeave()
        {
            isReallyVisible = false;
        }

        #region private void GenerateReportPackReport(int scanSessionID)
        /// <summary>
        /// Generates the report for the given scan if it is not the one already displayed
        /// </summary>
        /// <param name="scanSessionID">scan id</param>
        private void GenerateReportPackReport(int scanSessionID)
        {
            try
            {
                // Equal IDs mean the session is already shown or being generated, so nothing is
                // started.
                if (scanSessionID != this.sessionIDOfTheDisplayedReport)
                {
                    int previousSessionID = sessionIDOfTheDisplayedReport;
                    // Set before generation starts so a repeated request for the same session
                    // during generation is ignored.
                    sessionIDOfTheDisplayedReport = scanSessionID;

                    string ExecutiveReportToRegenerate = "";

                    // Try get the report name from the ID
                    ExecutiveReportToRegenerate = GetReportNameFromReportID(ID);

                    // Pages whose ID maps to no report keep the new session ID recorded but never
                    // leave their current content.
                    if (ExecutiveReportToRegenerate != "")
                    {  
                        // If the worker is still busy, RunWorkerAsync throws, this returns false
                        // and the previous ID is restored, letting the completion handler's check
                        // pick the session up afterwards.
                        if (!GenerateAndLoadReportFromReportPack(scanSessionID))
                        {
                            sessionIDOfTheDisplayedReport = previousSessionID;
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("GenerateReportPackReport Error {0}.", Ex.Message);
            }
        }
        #endregion

        #region private bool GenerateAndLoadReportFromReportPack(int scanSessionID)
        /// <summary>
        /// Generates and loads new Report from given Scan Session ID (zero is ok) using Static method GenerateReportPackReport
        /// </summary>
        /// <param name="scanSessionID"></param>
        /// <returns></returns>
        private bool GenerateAndLoadReportFromReportPack(int scanSessionID)
        {
            LANDETROLog.LogInfo("{0}>>", scanSessionID);
            bool result = false;

            try
            {
                string templateFileLocation = "";
                // The loading template replaces the current report, which also disables Save and
                // Print until the new report is navigated to.
                templateFileLocation = string.Format("{0}/{1}", GetDataDir.Get(), IDS_Teplate_Loading_RelativePath);
                NavigateToUrl(templateFileLocation);

                //RunWorkerAsync will begin execution of the background operation that is defined in the DoWork event handler
                //Parameters can be passed using RunWorkerAsync
                //event handler then retrieves the parameter from the DoWorkEventArgs.Argument property.

                this.backgroundWorkerGenerateReport.RunWorkerAsync(scanSessionID);
                // True only means the background run was started, not that the report was
                // produced.
                result = true;
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("Error {0}.", Ex.Message);
            }

            LANDETROLog.LogInfo("{0}<<", scanSessionID);
            return result;
        }
        #endregion

        #region private int GetCurrentScanSessionID()
        /// <summary>
        /// Requests the state of the last scan from the security scanner
        /// </summary>
        /// <returns></returns>
        private int GetCurrentScanSessionID()
        {
            LANDETROLog.LogInfo(">>");
            int result = 0;

            try
            {
                string requestStatusXML = "";

                      
                // The page ID fills both the module name and the caller attribute of the STATE
                // call sent to idSecurityScanner, with run_in_background set to 1.
                requestStatusXML = string.Format(@"<module name='{0}'><call module='SecurityScannerUI' caller='{0}' run_in_background='1' method='STATE'></call></module>",
                    ID);

                //This is a special type of request for SecurityScannerUI module, giving called "STATE'
                //Caller=ID is the current UI, This address is the returned from xsl templates. why we need caller
                //run in background - this is needed to protect us from double reference
                Framework.SendRequest(this.ID, @"idSecurityScanner", "", false, requestStatusXML);

            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("GetCurrentScanSessionID Error {0}.", Ex.Message);
            }

            LANDETROLog.LogInfo("<<");
            // Always 0 here: the method sends the request but reads no reply, and OnShow ignores
            // the return value.
            return result;
        }
        #endregion

        #region private string GetXmlFromRequestObjectArray(object[] list)
        /// <summary>
        /// Gets Request XML as param in object array. Sample:
        ///  call module='SecurityScanner' method='SCANSTATE' caller='IDS_Analyze'
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private string GetXmlFromRequestObjectArray(object[] list)
        {
            string result = "";

			// Null, empty or null-first-element lists give an empty string; a first element that
			// is not a string makes the cast throw InvalidCastException.
			if (list != null && list.GetLength(0) > 0)
			{
				object param = list[0];

				if (param != null)
					result = (string)param;
			}

            return result;
        }

        #endregion

        /// <summary>
        /// Checks whether the source file exists
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        private void CreateHtmlFile(string sourceFile, string destinationFile, string titleText, string paragraphText)
        {
            bool isExists = File.Exists(sourceFile);
        }

        #region private void OnShow() 
        /// <summary>
        /// OnShow function
        /// </summary>
        private void OnShow()
        {
            try
            {
                // A finished scan newer than the one shown is generated first; otherwise, if
                // nothing has been shown yet (ID still 0), the scanner is asked for its state
                // instead.
                if ((0 != upToDateSessionID) && (upToDateSessionID != this.sessionIDOfTheDisplayedReport))
                {
                    GenerateReportPackReport(upToDateSessionID);
                }
                else if (0 == sessionIDOfTheDisplayedReport)//or backend problem. get the report from the Scan
                {
                    GetCurrentScanSessionID();
                }
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogInfo("Error {0}.", Ex.Message);
            }
        }
        #endregion private void OnShow() 


        #region public override object OnRequest(string senderId, string method, params object[] list)
        /// <summary>
        /// Cross UI communication
        /// </summary>
        /// <param name="senderId"></param>
        /// <param name="method"></param>
        /// <param name="list"></param>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // This check does not return, so the same call is also inspected as a broadcast below.
            if (IDS_AnalizeUI_ModuleID == senderId && IDS_Request_Method_OnShow == method)
            {
                OnShow();
            }

            // The request XML is expected as the first element of the parameter list; an empty
            // result skips broadcast handling.
            string requestXML = GetXmlFromRequestObjectArray(list);

            if ("BroadcastFromDelphiPlugin" == method && "" != requestXML)
            {
                try
                {
                    bool scanPatricipated = false;
                    XmlDataDocument xmlDocument = new XmlDataDocument();
                    xmlDocument.LoadXml(requestXML);

                    //<module name="SecurityScannerUI">
                    //    <call module="currentUI" method="BroadcastFromDelphiPlugin">
                    //        <params>
                    //            <param name="ScanStarted" value="0"/> //0 -finished {in this case we take a Param value = SessionID}, 1- scanStarted, -1 error
                    //            <param name="SessionID" value="1"/>
                    //        </params>
                    //    </call>
                    //</module>
                  
                    XmlNode node = xmlDocument.SelectSingleNode("module[@name='SecurityScannerUI']/call/params/param[@name='ScanStarted']");

                    // ScanStarted is "1" when a scan begins, "0" when it has finished or been
                    // loaded and "-1" on error; a missing param node or value attribute throws
                    // NullReferenceException, which is caught and logged below.
                    if ("1" == node.Attributes.GetNamedItem("value").Value)
                    {
                        //At the begining of the scan, nothing to do. Continue to the end.
                        LANDETROLog.LogInfo("OnRequest Security scan was started.");
                    }
                    else if ("0" == node.Attributes.GetNamedItem("value").Value)
                    {
                        //It is a final message. Request the SessionID and continue.
                        node = xmlDocument.SelectSingleNode("module[@name='SecurityScannerUI']/call/params/param[@name='SessionID']");
                        // The SessionID param is read only for a "0" ScanStarted value.
                        string sessionIDStringValue = node.Attributes.GetNamedItem("value").Value;

                        if ("" != sessionIDStringValue)
                        {
                            int sessionId = 0;
                            // Non-numeric values are ignored. Example: value "7" sets
                            // upToDateSessionID to 7 even while the page is hidden, so OnShow or
                            // the completion handler can generate it later.
                            if (int.TryParse(sessionIDStringValue, out sessionId))
                            {
                                LANDETROLog.LogInfo("Received message 'Scan is loaded/finished successfully. SessionID {0}.' from framework.", sessionId);                                
                                upToDateSessionID = sessionId;

                                // Hidden pages only record the session; generating is left until
                                // the page is shown.
                                if (isReallyVisible)
                                {
                                    GenerateReportPackReport(upToDateSessionID);
                                    scanPatricipated = true;
                                }
                                
                            }
                        }
                    }
                    else if ("-1" == node.Attributes.GetNamedItem("value").Value)
                    {
                        //Error occured
                    }
                }
                catch (Exception Ex)
                {
                    LANDETROLog.LogError("OnRequest Error {0}.", Ex.Message);
                }

            }
            // Always returns null; callers get no result from this page.
            return null;
        }

        #endregion public override object OnRequest(string senderId, string method, params object[] list)


        private void actionLinkLabelLaunchReportPack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process ReportCenter = new Process();

                // If the key named in the resources is missing, rk1 is null and the resulting
                // NullReferenceException is logged below.
                RegistryKey rk1 = Registry.LocalMachine.OpenSubKey(Properties.Resources.ReportCenterRegistryKey);
                ReportCenter.EnableRaisingEvents = true;

                // The registry "path" value is joined to the executable name with no separator, so
                // it must end with a backslash.
                ReportCenter.StartInfo.FileName = rk1.GetValue("path").ToString() + "repcenter.exe";
                ReportCenter.StartInfo.Arguments = "/select:mainPluginLNSS9Id";
                ReportCenter.StartInfo.WorkingDirectory = rk1.GetValue("path").ToString();
                // With UseShellExecute false the executable is started directly, using the
                // registry path as its working directory.
                ReportCenter.StartInfo.UseShellExecute = false;
                LANDETROLog.LogInfo("actionLinkLabelLaunchReportPack_LinkClicked Starting Report Pack.");
                ReportCenter.Start();
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("actionLinkLabelLaunchReportPack_LinkClicked Error {0}.", Ex.Message);
            }


        }

        private void actionLinkLabelSaveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Acts on whatever the browser shows; the link is enabled only while a generated
                // report is loaded.
                webBrowserControl.ShowSaveAsDialog();
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("actionLinkLabelSaveReport_LinkClicked Error {0}.", Ex.Message);
            }

        }

        private void actionLinkLabelPrintReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Like Save, this prints the browser's current document and is enabled only for
                // generated reports.
                webBrowserControl.ShowPrintDialog();
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("actionLinkLabelPrintReport_LinkClicked Error {0}.", Ex.Message);
            }
        }

        /// <summary>
        /// Deletes the temporary report export directories
        /// </summary>
        private void RemoveTemporaryDirs()
        {
            try
            {
                // Deletes, recursively, every directory in the temp path whose name starts with
                // "Rpexportop"; the first failure ends the loop and is logged.
                var dir = new DirectoryInfo(Path.GetTempPath());
                foreach (var subDir in dir.GetDirectories("Rpexportop*"))
                {
                    Directory.Delete(subDir.FullName, true);
                }
            }
            catch (Exception Ex)
            {
                LANDETROLog.LogError("Error {0}.", Ex.Message);
            }
            LANDETROLog.LogInfo("<<");
        }


	}
}
