/*
 * Shows a page that checks registry keys to find which prerequisites of the report pack are
 * installed, then walks the user through installing the next missing one. The install button runs
 * CheckIfExist, and CheckOptions picks what to download. DownloadAndInstall fetches the file to
 * the temp folder with a WebClient, CompleteDownload runs it through the shared proc, and
 * ProcExited checks the registry again to either start the next download or update the controls.
 * The fields runPath, installName, client and canceledDownload carry state between these steps;
 * the cancel button sets canceledDownload so later steps stop.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using Microsoft.Win32;
using System.Drawing;

namespace ReportPackUI 
{
	/// <summary>
	/// Derives from PageControl, which supplies navigationControl, panelPageContent,
	/// panelPlaceHolder and splitter used in InitializeComponent.
	/// </summary>
	[GfiAppFramework.Page()]
	public class MainForm : GfiAppFramework.UI.PageControl
	{
		/// <summary>
		/// Installed Prerequisite
		/// </summary>
		private const int IDN_InstalledPrerequisite_None = 0;
        /// <summary>
        /// Values returned by CheckIfExist; each one also means every earlier prerequisite is
        /// present, so callers test for "anything still missing" with &lt;
        /// IDN_InstalledPrerequisite_ReportPack.
        /// </summary>
        private const int IDN_InstalledPrerequisite_DotNetFramework = 1;
        private const int IDN_InstalledPrerequisite_ReportCenter = 2;
        private const int IDN_InstalledPrerequisite_ReportPack = 3;
        /// <summary>
        /// Report Pack Installation State
        /// </summary>
        private const int IDN_ReportPackInstallationState_0 = 0;
        /// <summary>
        /// States passed to RefreshUIControls from ProcExited; 0 and 1 give the same controls, and
        /// 2 switches the install button to launching.
        /// </summary>
        private const int IDN_ReportPackInstallationState_1 = 1;
        private const int IDN_ReportPackInstallationState_2 = 2;
        private System.ComponentModel.IContainer components;
        private ImageList imageList;
        private Button installBtn;
        private ProgressBar statusBar;
        private Label statusLabel;
        private Label description1;
        private Label description2;
        private LinkLabel link1;
        private GfiAppFramework.UI.ActionLinkLabel actionLblAboutReportCenter;
        private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx actionsNavigationPanelExHelp;
        private PictureBox exclPict;
        private Button cancelBtn;
    	/// <summary>
    	/// Disposes the designer container, which owns imageList, before the base class cleanup.
    	/// </summary>
    	protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-built layout: text, sizes and images come from the form's resources through
        /// ApplyResources, and the only handlers wired are the two button Click events and the two
        /// LinkClicked events. Each SetChildIndex call moves a control to index 0, so the final
        /// order of the page's controls is panelPageContent, splitter, navigationControl,
        /// headerPanel1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.installBtn = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.description1 = new System.Windows.Forms.Label();
            this.rpEx = new System.Windows.Forms.PictureBox();
            this.link1 = new System.Windows.Forms.LinkLabel();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.headerPanel1 = new CommonUtils.HeaderPanel.HeaderPanel();
            this.description2 = new System.Windows.Forms.Label();
            this.actionsNavigationPanelExHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
            this.actionLblAboutReportCenter = new GfiAppFramework.UI.ActionLinkLabel();
            this.exclPict = new System.Windows.Forms.PictureBox();
            this.pageHeaderExTitle = new bralavio.PageHeaderEx();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpEx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exclPict)).BeginInit();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.Add(this.actionsNavigationPanelExHelp);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelExHelp, 0);
            // 
            // panelPageContent
            // 
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.Controls.Add(this.pageHeaderExTitle);
            this.panelPageContent.Controls.Add(this.exclPict);
            this.panelPageContent.Controls.Add(this.link1);
            this.panelPageContent.Controls.Add(this.description2);
            this.panelPageContent.Controls.Add(this.cancelBtn);
            this.panelPageContent.Controls.Add(this.rpEx);
            this.panelPageContent.Controls.Add(this.description1);
            this.panelPageContent.Controls.Add(this.statusLabel);
            this.panelPageContent.Controls.Add(this.statusBar);
            this.panelPageContent.Controls.Add(this.installBtn);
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
            // 
            // installBtn
            // 
            this.installBtn.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.installBtn, "installBtn");
            this.installBtn.Name = "installBtn";
            this.installBtn.UseVisualStyleBackColor = false;
            this.installBtn.Click += new System.EventHandler(this.installBtn_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // description1
            // 
            resources.ApplyResources(this.description1, "description1");
            this.description1.Name = "description1";
            // 
            // rpEx
            // 
            resources.ApplyResources(this.rpEx, "rpEx");
            this.rpEx.Name = "rpEx";
            this.rpEx.TabStop = false;
            // 
            // link1
            // 
            resources.ApplyResources(this.link1, "link1");
            this.link1.LinkColor = System.Drawing.Color.RoyalBlue;
            this.link1.Name = "link1";
            this.link1.TabStop = true;
            this.link1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link1_LinkClicked);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // headerPanel1
            // 
            resources.ApplyResources(this.headerPanel1, "headerPanel1");
            this.headerPanel1.Name = "headerPanel1";
            // 
            // description2
            // 
            resources.ApplyResources(this.description2, "description2");
            this.description2.Name = "description2";
            // 
            // actionsNavigationPanelExHelp
            // 
            this.actionsNavigationPanelExHelp.ActionsList.Add(this.actionLblAboutReportCenter);
            this.actionsNavigationPanelExHelp.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.actionsNavigationPanelExHelp, "actionsNavigationPanelExHelp");
            this.actionsNavigationPanelExHelp.Image = ((System.Drawing.Image)(resources.GetObject("actionsNavigationPanelExHelp.Image")));
            this.actionsNavigationPanelExHelp.Name = "actionsNavigationPanelExHelp";
            // 
            // actionLblAboutReportCenter
            // 
            resources.ApplyResources(this.actionLblAboutReportCenter, "actionLblAboutReportCenter");
            this.actionLblAboutReportCenter.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLblAboutReportCenter.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLblAboutReportCenter.Name = "actionLblAboutReportCenter";
            this.actionLblAboutReportCenter.StartsGroup = false;
            this.actionLblAboutReportCenter.TabStop = true;
            this.actionLblAboutReportCenter.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLblAboutReportCenter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLblAboutReportCenter_LinkClicked);
            // 
            // exclPict
            // 
            resources.ApplyResources(this.exclPict, "exclPict");
            this.exclPict.Name = "exclPict";
            this.exclPict.TabStop = false;
            // 
            // PageHeaderExTitle
            // 
            this.pageHeaderExTitle.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeaderExTitle, "pageHeaderExTitle");
            this.pageHeaderExTitle.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeaderExTitle.ImageMain = ((System.Drawing.Bitmap)(resources.GetObject("pageHeaderExTitle.ImageMain")));
            this.pageHeaderExTitle.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeaderExTitle.Name = "pageHeaderExTitle";
            this.pageHeaderExTitle.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeaderExTitle.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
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
            this.panelPageContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpEx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exclPict)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region  MemberVariables
        /// <summary>
        /// A single Process reused for every downloaded installer; its Exited event is hooked in
        /// the constructor and enabled with EnableRaisingEvents before each Start, and it drives
        /// ProcExited.
        /// </summary>
        System.Diagnostics.Process  proc = new System.Diagnostics.Process();
        private CommonUtils.HeaderPanel.HeaderPanel headerPanel1;
        private bralavio.PageHeaderEx pageHeaderExTitle;
        private PictureBox rpEx;
        /// <summary>
        /// Full path of the latest download target; ProcExited compares it with the report pack kit
        /// path to tell which installer just exited, and cancel deletes the file found there.
        /// </summary>
        private string runPath;
        /// <summary>
        /// Display name appended to the status text while the installer runs.
        /// </summary>
        private string installName;
        private int installOptions;
        private bool installPressed = false;
        /// <summary>
        /// Set by cancelBtn_Click and cleared by each install click; DownloadAndInstall and
        /// CompleteDownload check it so a cancelled download is neither restarted nor run.
        /// </summary>
        private bool canceledDownload;
        /// <summary>
        /// Replaced with a new WebClient for every download, so cancel and dispose calls act on the
        /// most recent one.
        /// </summary>
        private WebClient client;
        #endregion


		public MainForm()
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
            // Sets the log source to "ReportPackUI" and the file part of the log name to
            // "reporting" before this page logs anything.
            NorveRio.GFILog.InitializeLogging("ReportPackUI", "reporting");
            // Hooked only here, because the same proc instance serves every installer run.
            proc.Exited += new EventHandler(ProcExited);
		}

        #region Update UI
        /// <summary>
        /// Used with Control.Invoke so ProcExited, which runs off the UI thread, can call
        /// RefreshUIControls on it.
        /// </summary>
        private delegate void fRefreshUIControls(int p_nReportPackInstallationState);
        /// <summary>
        /// Exceptions are logged rather than raised, so a failure here does not propagate to the
        /// Invoke caller.
        /// </summary>
        private void RefreshUIControls(int p_nReportPackInstallationState)
        {
            try
            {
                if (p_nReportPackInstallationState == IDN_ReportPackInstallationState_0)
                {
                    exclPict.Visible = true;
                    statusLabel.Text = Properties.Resources.statusLabelInstall;
                    statusLabel.Visible = true;
                    statusBar.Visible = false;
                    installBtn.Visible = true;
                    cancelBtn.Visible = false;
                }
                else if (p_nReportPackInstallationState == IDN_ReportPackInstallationState_1)
                {
                    exclPict.Visible = true;
                    statusLabel.Text = Properties.Resources.statusLabelInstall;
                    statusLabel.Visible = true;
                    statusBar.Visible = false;
                    installBtn.Visible = true;
                    cancelBtn.Visible = false;
                }

                else if (p_nReportPackInstallationState == IDN_ReportPackInstallationState_2)
                {
                    // Everything is installed: the progress and warning controls are hidden and
                    // the install button becomes the launch button, which installBtn_Click handles
                    // by starting repcenter.exe.
                    statusLabel.Text = Properties.Resources.statusLabelInstall;
                    exclPict.Visible = false;
                    statusLabel.Visible = false;
                    installBtn.Text = Properties.Resources.installBtnLaunch;
                    installBtn.Visible = true;
                    cancelBtn.Visible = false;
                    installPressed = false;
                    statusBar.Visible = false;
                }
            }
            catch (Exception e)
            {
                NorveRio.GFILog.LogError(e.Message);
            }
        }

        /// <summary>
        /// Selecting the page changes nothing; the controls keep their designer layout until the
        /// install button is used.
        /// </summary>
        public override void OnSelect()
        {
        }
        #endregion

        #region Check If Exist
        /// <summary>
        /// Checks three HKLM keys in order, each only if the previous one exists, and returns the
        /// last level found; for example, .NET Framework 1.1 present with the report center key
        /// missing gives 1. If reading the registry throws, the error is logged and the level
        /// reached so far is returned.
        /// </summary>
        private int CheckIfExist()
        {
            int nState = IDN_InstalledPrerequisite_None;
            try
            {
                RegistryKey LM = Registry.LocalMachine;  
                RegistryKey rkDotNet = LM.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v1.1.4322");
                if (rkDotNet == null)
                {
                    NorveRio.GFILog.LogInfo("NET Framework v1.1.4322 not installed.");
                }
                else
                {
                    // Net Framework v1.1.4322 is installed
                    nState = IDN_InstalledPrerequisite_DotNetFramework;

                    RegistryKey rkReportCenter = LM.OpenSubKey(Properties.Resources.ReportCenterRegistryKey);
                    if (rkReportCenter == null)
                    {
                        NorveRio.GFILog.LogInfo("Fabrikam ReportCenter v3.5 not installed.");
                    }
                    else
                    {
                        // ReportCenter is installed
                        nState = IDN_InstalledPrerequisite_ReportCenter;

                        // The report pack key is the report center key plus a relative subkey
                        // taken from the resources.
                        RegistryKey rkReportPack = LM.OpenSubKey(Properties.Resources.ReportCenterRegistryKey + "\\" + Properties.Resources.ReportPackRegistryKeyRelativeToReportCenter);
                        if (rkReportPack == null)
                        {
                            NorveRio.GFILog.LogInfo("ReportPack is not installed.");
                        }
                        else
                        {
                            // ReportPack is installed
                            nState = IDN_InstalledPrerequisite_ReportPack;
                            NorveRio.GFILog.LogInfo("ReportPack is installed.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                NorveRio.GFILog.LogError("CheckIfExist Error {0}.", e.Message);
            }
            return nState;
        }
        #endregion

        #region Check Options
        /// <summary>
        /// Starts the download for the next missing item: state 0 fetches the .NET Framework 1.1
        /// installer as dotnetfx.exe in the temp folder, while states 1 and 2 fetch the report pack
        /// kit under its resource name. State 3 matches no case, so nothing is downloaded.
        /// </summary>
        private void CheckOptions(int options)
        {
            switch (options)
            {
                case IDN_InstalledPrerequisite_None:
                    #region DotNetFramework
                    installName = ".Net Framework 1.1";
                    statusLabel.Text = Properties.Resources.statusLabelDownloading1;
                   
                    DownloadAndInstall(new Uri("http://www.microsoft.com/downloads/info.aspx?na=90&p=&SrcDisplayLang=en&SrcCategoryId=&SrcFamilyId=262d25e3-f589-4842-8157-034d1e7cf3a3&u=http%3a%2f%2fdownload.microsoft.com%2fdownload%2fa%2fa%2fc%2faac39226-8825-44ce-90e3-bf8203e74006%2fdotnetfx.exe"), System.IO.Path.GetTempPath() + "dotnetfx.exe", "");
                    break;
                    #endregion

                case IDN_InstalledPrerequisite_DotNetFramework:
                case IDN_InstalledPrerequisite_ReportCenter:
                    #region ReportCenter
                    installName = Properties.Resources.ReportPackDisplayName;
                    statusLabel.Text = string.Format(Properties.Resources.statusLabelDownloading2, installName, Properties.Resources.ReportPackInstallerKitUrl);
                    string url = Properties.Resources.ReportPackInstallerKitUrl;
                    DownloadAndInstall(new Uri(url), System.IO.Path.GetTempPath() + Properties.Resources.ReportPackInstallerKitName, "");
                    break;
                    #endregion
            }

        }
        #endregion

        #region Install Button
        /// <summary>
        /// With everything installed, launches repcenter.exe from the report center's registry
        /// path; otherwise it starts the install chain. The launch uses a local Process with no
        /// Exited handler, so ProcExited is not raised for it.
        /// </summary>
        private void installBtn_Click(object sender, EventArgs e)
        {
            installPressed = true;
            // Clears a cancel left from an earlier attempt so that DownloadAndInstall does not
            // skip the new download.
            canceledDownload = false;
            if (CheckIfExist() == IDN_InstalledPrerequisite_ReportPack)
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                RegistryKey rkReportCenter = Registry.LocalMachine.OpenSubKey(Properties.Resources.ReportCenterRegistryKey);
                proc.EnableRaisingEvents = true;
                // The "path" registry value is joined directly to the file name, so it must end
                // with a directory separator.
                proc.StartInfo.FileName = rkReportCenter.GetValue("path").ToString() + "repcenter.exe";
                proc.StartInfo.Arguments = "/select:mainPluginLNSS9Id";
                proc.StartInfo.WorkingDirectory = rkReportCenter.GetValue("path").ToString();
                proc.StartInfo.UseShellExecute = false;
                NorveRio.GFILog.LogInfo("ReportPackUI - Run Report Pack");
                proc.Start();
            }
            else
            {
                installBtn.Visible = false;
                cancelBtn.Visible = true;
                // CheckIfExist runs again here, so the download chosen matches the registry at
                // this moment.
                CheckOptions(CheckIfExist());
                NorveRio.GFILog.LogInfo("ReportPackUI - Install Report Pack");
            }
        }
        #endregion

        #region Download And Install
        /// <summary>
        /// When not cancelled, shows the progress bar, deletes any old file at path and starts an
        /// asynchronous download; the installer itself is started later from CompleteDownload. When
        /// cancelled, it only re-checks the registry and shows the install prompt if something is
        /// still missing.
        /// </summary>
        private void DownloadAndInstall(Uri uri, String path, string options)
        {
            if (!canceledDownload)
            {
                installBtn.Visible = false;
                cancelBtn.Visible = true;
                statusBar.Value = 0;
                statusBar.Visible = true;

                client = new WebClient();

                client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(ProgressChanged);
                client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(CompleteDownload);
                try
                {
                    // Set before the download starts so CompleteDownload, ProcExited and cancel
                    // all see the new target.
                    runPath = path;

                    if (System.IO.File.Exists(runPath))
                    {
                        System.IO.File.Delete(runPath);
                    }
                    client.DownloadFileAsync(uri, path);
                }
                catch (Exception e)
                {
                    // Errors raised while starting the download, such as an old file that cannot
                    // be deleted, are shown to the user.
                    MessageBox.Show(e.Message);
                }


            }
            else
            {
                int nState = CheckIfExist();
                if (nState < IDN_InstalledPrerequisite_ReportPack)
                {
                    exclPict.Visible = true;
                    statusLabel.Text = Properties.Resources.statusLabelInstall;
                    statusLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// ProgressPercentage runs from 0 to 100 and is written straight into the progress bar.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            statusBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Raised when the download finishes, fails or is cancelled.
        /// </summary>
        private void CompleteDownload(object sender, AsyncCompletedEventArgs e)
        {

            NorveRio.GFILog.LogInfo(">>");

            if (!canceledDownload && e.Error != null)
            {
                // a failed download goes back to the Install step instead of being run
                cancelBtn_Click(this, EventArgs.Empty);
                MessageBox.Show(e.Error.Message);
            }
            // After an error, cancelBtn_Click has already set canceledDownload, so this block runs
            // only for a download that neither failed nor was cancelled.
            if (!canceledDownload)
            {
                client.Dispose();
                //Check for Lock


                try
                {
                    // A file that cannot be opened for reading is not started, and the page keeps
                    // its downloading layout until the user cancels.
                    if (!ReturnIsFileOpen(runPath))
                    {
                        statusLabel.Text = Properties.Resources.statusLabelInstalling + installName;
                        proc.EnableRaisingEvents = true;
                        proc.StartInfo.FileName = runPath;
                        // Starting the file through the shared proc leads to ProcExited when the
                        // installer finishes.
                        proc.Start();
                    }

                }
                catch (Exception)
                {
                    // If starting the file throws, the registry is checked again. Nothing
                    // installed resets the page, a partial state starts the next download through
                    // CheckOptions, and a full install shows the launch button.
                    int nState = CheckIfExist();
                    switch (nState)
                    {
                        case IDN_InstalledPrerequisite_None:
                            exclPict.Visible = true;
                            statusLabel.Text = Properties.Resources.statusLabelInstall;
                            statusLabel.Visible = true;
                            statusBar.Visible = false;
                            installBtn.Visible = true;
                            cancelBtn.Visible = false;
                            break;
                        case IDN_InstalledPrerequisite_DotNetFramework:
                        case IDN_InstalledPrerequisite_ReportCenter:
                            CheckOptions(nState);
                            break;
                        case IDN_InstalledPrerequisite_ReportPack:
                            statusLabel.Text = Properties.Resources.statusLabelInstall;
                            exclPict.Visible = false;
                            statusLabel.Visible = false;
                            installBtn.Text = Properties.Resources.installBtnLaunch;
                            installBtn.Visible = true;
                            cancelBtn.Visible = false;
                            installPressed = false;
                            statusBar.Visible = false;
                            client.Dispose();
                            break;
                    }
                }
             }

            NorveRio.GFILog.LogInfo("<<");
        }

        /// <summary>
        /// Process.Exited is raised on a thread-pool thread when no SynchronizingObject is set, and
        /// none is set here; that is why each branch checks InvokeRequired before touching
        /// controls.
        /// </summary>
        private void ProcExited(object sender, EventArgs e)
        {
            int nState = CheckIfExist();
            switch (nState)
            {
                case IDN_InstalledPrerequisite_None:
                    if (statusLabel.InvokeRequired)
                    {
                        try
                        {
                            statusLabel.Invoke(new fRefreshUIControls(RefreshUIControls), new object[] { IDN_ReportPackInstallationState_0 });
                        }
                        catch 
                        {
                            // When canceled the label is disposed and an error is generated
                        }
                    }
                    else
                    {
                        RefreshUIControls(IDN_ReportPackInstallationState_0);
                    }
                    break;
                case IDN_InstalledPrerequisite_DotNetFramework:
                case IDN_InstalledPrerequisite_ReportCenter:

                    // Tells which installer just exited. After dotnetfx.exe, runPath differs from
                    // the kit path, so state 1 goes on to CheckOptions(1) and the kit download.
                    // After the kit itself, the install prompt comes back because the report pack
                    // key is still missing.
                    if (runPath != System.IO.Path.GetTempPath() + Properties.Resources.ReportPackInstallerKitName)
                    {
                        CheckOptions(nState);
                    }
                    else if (statusLabel.InvokeRequired)
                    {
                        try
                        {
                            statusLabel.Invoke(new fRefreshUIControls(RefreshUIControls), new object[] {IDN_ReportPackInstallationState_1 });
                        }
                        catch
                        {
                            // When canceled the label is disposed and an error is generated
                        }
                    }
                    else
                    {
                        RefreshUIControls(IDN_ReportPackInstallationState_1);
                    }
                    break;
                case IDN_InstalledPrerequisite_ReportPack:
                    if (statusLabel.InvokeRequired)
                    {
                        try
                        {
                            statusLabel.Invoke(new fRefreshUIControls(RefreshUIControls), new object[] { IDN_ReportPackInstallationState_2 });
                        }
                        catch
                        {
                            // When canceled the label is disposed and an error is generated
                        }
                    }
                    else
                    {
                        RefreshUIControls(IDN_ReportPackInstallationState_2);
                    }
                    // The WebClient from the finished chain is released once the report pack is
                    // found.
                    client.Dispose();
                    break;
            }
        }

        #endregion

        #region Cancel Button
        /// <summary>
        /// Sets canceledDownload first, so the completion event raised by CancelAsync sees it and
        /// does not run the file. It then deletes the partial download, ignoring delete errors, and
        /// restores the install button; the warning and prompt return only if something is still
        /// missing. CompleteDownload also calls this after a failed download.
        /// </summary>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            canceledDownload = true;
            try
            {
                client.CancelAsync();
                client.Dispose();
                if (System.IO.File.Exists(runPath))
                {
                    try
                    {
                        System.IO.File.Delete(runPath);
                    }
                    catch (Exception) { }
                }
                statusBar.Visible = false;
                int nState = CheckIfExist();
                if (nState < IDN_InstalledPrerequisite_ReportPack)
                {
                    exclPict.Visible = true;
                    statusLabel.Text = Properties.Resources.statusLabelInstall;
                    statusLabel.Visible = true;
                }
                cancelBtn.Visible = false;
                installBtn.Visible = true;
              }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("cancelBtn_Click Error '{0}'.", ex.Message);
            }
        }

        #endregion

        #region Return If File Is Open
        /// <summary>
        /// Returns true when runPath exists but cannot be opened for reading, treating any
        /// exception as the file still being in use; a missing file gives false.
        /// </summary>
        public bool ReturnIsFileOpen(String file)
        {
            bool returnValue = false;
            try
            {
                if (System.IO.File.Exists(runPath))
                {
                    System.IO.FileStream fs = System.IO.File.OpenRead(runPath);
                    fs.Close();
                }
            }
            catch
            {
                returnValue = true;
            }
            return returnValue;
        }
        #endregion

        #region IsReportPackInstalled
        /// <summary>
        /// True only when CheckIfExist reports every prerequisite, state 3.
        /// </summary>
        private bool IsReportPackInstalled()
        {
            bool bInstalled = false;
            int nState = CheckIfExist();
            if (IDN_InstalledPrerequisite_ReportPack == nState)
            {
                bInstalled = true;
            }
            return bInstalled;
        }
        #endregion

        #region Events

        /// <summary>
        /// Opens the reporting help topic through HelpLauncher; link1 opens the same topic.
        /// </summary>
        private void actionLblAboutReportCenter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, IDS_Reporting_TopicID);
        }

        private void link1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, IDS_Reporting_TopicID);
        }

        #endregion

        #region Contants
        /// <summary>
        /// Topic key passed to HelpLauncher by both link handlers.
        /// </summary>
        private const string IDS_Reporting_TopicID = "Reporting_TopicID";
        #endregion
    }
}
