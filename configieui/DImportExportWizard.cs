/*
 * Builds a four-page wizard (welcome, location, configurations, status) that exports or imports
 * configurations. It uses two background workers: one fills a checkable configuration tree, and
 * the other runs the operation and reports progress. Given a non-empty default path, the
 * constructor drops the first two pages, selects import from another instance and starts building
 * the tree at once. Status text from another process arrives as WM_COPYDATA and is forwarded
 * through the operation worker's progress reports.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ServiceProcess;
using System.Diagnostics;
using CommonUtils;
using CommonUtils.Wizard;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
namespace configieui
{
	public partial class DImportExportWizard : Form
	{
		/// <summary>
		/// Pages lists welcome, location, configurations and status; the constructor removes the
		/// first two from this list by reference in the default-path case.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DImportExportWizard));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageConfigurations = new CommonUtils.Wizard.WizardPage();
            this.treeViewBuildingTree = new System.Windows.Forms.TreeView();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lblConfigurations = new System.Windows.Forms.Label();
            this.headerConfigurations = new CommonUtils.Wizard.Header();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.wizardPageStatus = new CommonUtils.Wizard.WizardPage();
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.headerStatus = new CommonUtils.Wizard.Header();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.wizardPageSelectLocation = new CommonUtils.Wizard.WizardPage();
            this.btnBrowseLocation = new System.Windows.Forms.Button();
            this.edSelectLocation = new System.Windows.Forms.TextBox();
            this.lblSelectLocation = new System.Windows.Forms.Label();
            this.headerSelectLocation = new CommonUtils.Wizard.Header();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.wizardPageWelcome = new CommonUtils.Wizard.WizardPage();
            this.label1 = new System.Windows.Forms.Label();
            this.lblImportFactorySettingsDescription = new System.Windows.Forms.Label();
            this.rbImportFactorySettings = new System.Windows.Forms.RadioButton();
            this.lblImportFromAnotherInstanceDescription = new System.Windows.Forms.Label();
            this.rbImportFromAnotherInstance = new System.Windows.Forms.RadioButton();
            this.lblExportFromFileDescription = new System.Windows.Forms.Label();
            this.rbImportFromFile = new System.Windows.Forms.RadioButton();
            this.lblExportDescription = new System.Windows.Forms.Label();
            this.rbExport = new System.Windows.Forms.RadioButton();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.headerWelcome = new CommonUtils.Wizard.Header();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.treeView = new CommonUtils.CheckTreeView();
            this.wizard.SuspendLayout();
            this.wizardPageConfigurations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.wizardPageStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.wizardPageSelectLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.wizardPageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "esmbkp";
            this.saveFileDialog.FileName = "configurationsBkp.cfg";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Profiles16x16.ico");
            this.imageList.Images.SetKeyName(1, "Profiles16x16.ico");
            this.imageList.Images.SetKeyName(2, "VulnerabilityAssmtAudit16x16.ico");
            this.imageList.Images.SetKeyName(3, "HighSecVuln16x16.ico");
            this.imageList.Images.SetKeyName(4, "MedSecVuln16x16.ico");
            this.imageList.Images.SetKeyName(5, "LowSecVuln16x16.ico");
            this.imageList.Images.SetKeyName(6, "PortParent16x16.ico");
            this.imageList.Images.SetKeyName(7, "port16x16.ico");
            this.imageList.Images.SetKeyName(8, "UDPport16x16.ico");
            this.imageList.Images.SetKeyName(9, "3_16x16_16m_modif.gif");
            this.imageList.Images.SetKeyName(10, "4_16x16_16m_modif.gif");
            this.imageList.Images.SetKeyName(11, "ScanFilter16x16.ico");
            this.imageList.Images.SetKeyName(12, "scanresults16x16.ico");
            this.imageList.Images.SetKeyName(13, "ScheduledScan16x16.ico");
            this.imageList.Images.SetKeyName(14, "ComputerProfile16x16.ico");
            this.imageList.Images.SetKeyName(15, "5a_16x16_16m.ico");
            this.imageList.Images.SetKeyName(16, "Auto-remediateOptions16x16.ico");
            this.imageList.Images.SetKeyName(17, "AppAutoUninstall16x16.ico");
            this.imageList.Images.SetKeyName(18, "Patch auto-download16x16.ico");
            this.imageList.Images.SetKeyName(19, "Patch auto-deployment16x16.ico");
            this.imageList.Images.SetKeyName(20, "2_16x16_16m.ico");
            this.imageList.Images.SetKeyName(21, "databasebackendsettings16x16.ico");
            this.imageList.Images.SetKeyName(22, "Alerting Options16x16.ico");
            this.imageList.Images.SetKeyName(23, "ScheduledScanReportingOptions16x16.ico");
            this.imageList.Images.SetKeyName(24, "8_16x16_16m.ico");
            this.imageList.Images.SetKeyName(25, "13_16x16_16m.ico");
            this.imageList.Images.SetKeyName(26, "14_16x16_16m.ico");
            this.imageList.Images.SetKeyName(27, "1_16x16_16m.ico");
            this.imageList.Images.SetKeyName(28, "10_16x16_16m.ico");
            this.imageList.Images.SetKeyName(29, "12_16x16_16m.ico");
            this.imageList.Images.SetKeyName(30, "8_16x16_256.ico");
            this.imageList.Images.SetKeyName(31, "16_16x16_16m_scan_profiles_3.ico");
            this.imageList.Images.SetKeyName(32, "15_16x16_16m_scan_profiles_4.ico");
            this.imageList.Images.SetKeyName(33, "10_16x16_16m.ico");
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "stateUnchecked.ico");
            this.imageListStates.Images.SetKeyName(1, "stateChecked.ico");
            this.imageListStates.Images.SetKeyName(2, "stateIntermediar.ico");
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildTree.DoWork += new DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // wizard
            // 
            this.wizard.BackColor = System.Drawing.SystemColors.Window;
            this.wizard.Controls.Add(this.wizardPageStatus);
            this.wizard.Controls.Add(this.wizardPageConfigurations);
            this.wizard.Controls.Add(this.wizardPageSelectLocation);
            this.wizard.Controls.Add(this.wizardPageWelcome);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPageSelectLocation,
            this.wizardPageConfigurations,
            this.wizardPageStatus});
            // 
            // wizardPageConfigurations
            // 
            this.wizardPageConfigurations.Controls.Add(this.treeViewBuildingTree);
            this.wizardPageConfigurations.Controls.Add(this.btnClearAll);
            this.wizardPageConfigurations.Controls.Add(this.btnSelectAll);
            this.wizardPageConfigurations.Controls.Add(this.lblConfigurations);
            this.wizardPageConfigurations.Controls.Add(this.headerConfigurations);
            this.wizardPageConfigurations.Controls.Add(this.treeView);
            this.wizardPageConfigurations.Controls.Add(this.pictureBox3);
            resources.ApplyResources(this.wizardPageConfigurations, "wizardPageConfigurations");
            this.wizardPageConfigurations.IsFinishPage = false;
            this.wizardPageConfigurations.Name = "wizardPageConfigurations";
            this.wizardPageConfigurations.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConfigurations_CloseFromNext);
            this.wizardPageConfigurations.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConfigurations_CloseFromBack);
            // 
            // treeViewBuildingTree
            // 
            resources.ApplyResources(this.treeViewBuildingTree, "treeViewBuildingTree");
            this.treeViewBuildingTree.Name = "treeViewBuildingTree";
            this.treeViewBuildingTree.Nodes.AddRange(new TreeNode[] {
            ((TreeNode)(resources.GetObject("treeViewBuildingTree.Nodes")))});
            // 
            // btnClearAll
            // 
            resources.ApplyResources(this.btnClearAll, "btnClearAll");
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblConfigurations
            // 
            resources.ApplyResources(this.lblConfigurations, "lblConfigurations");
            this.lblConfigurations.BackColor = System.Drawing.Color.Transparent;
            this.lblConfigurations.Name = "lblConfigurations";
            // 
            // headerConfigurations
            // 
            this.headerConfigurations.BackColor = System.Drawing.SystemColors.Control;
            this.headerConfigurations.CausesValidation = false;
            resources.ApplyResources(this.headerConfigurations, "headerConfigurations");
            this.headerConfigurations.Image = ((System.Drawing.Image)(resources.GetObject("headerConfigurations.Image")));
            this.headerConfigurations.Name = "headerConfigurations";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // wizardPageStatus
            // 
            this.wizardPageStatus.Controls.Add(this.progressBarStatus);
            this.wizardPageStatus.Controls.Add(this.lblStatus);
            this.wizardPageStatus.Controls.Add(this.headerStatus);
            this.wizardPageStatus.Controls.Add(this.pictureBox4);
            resources.ApplyResources(this.wizardPageStatus, "wizardPageStatus");
            this.wizardPageStatus.IsFinishPage = true;
            this.wizardPageStatus.Name = "wizardPageStatus";
            this.wizardPageStatus.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageStatus_CloseFromBack);
            this.wizardPageStatus.ShowFromNext += new System.EventHandler(this.wizardPageStatus_ShowFromNext);
            // 
            // progressBarStatus
            // 
            resources.ApplyResources(this.progressBarStatus, "progressBarStatus");
            this.progressBarStatus.Name = "progressBarStatus";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // headerStatus
            // 
            this.headerStatus.BackColor = System.Drawing.SystemColors.Control;
            this.headerStatus.CausesValidation = false;
            resources.ApplyResources(this.headerStatus, "headerStatus");
            this.headerStatus.Image = Properties.Resources.Export1;
            this.headerStatus.Name = "headerStatus";
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // wizardPageSelectLocation
            // 
            this.wizardPageSelectLocation.Controls.Add(this.btnBrowseLocation);
            this.wizardPageSelectLocation.Controls.Add(this.edSelectLocation);
            this.wizardPageSelectLocation.Controls.Add(this.lblSelectLocation);
            this.wizardPageSelectLocation.Controls.Add(this.headerSelectLocation);
            this.wizardPageSelectLocation.Controls.Add(this.pictureBox2);
            resources.ApplyResources(this.wizardPageSelectLocation, "wizardPageSelectLocation");
            this.wizardPageSelectLocation.IsFinishPage = false;
            this.wizardPageSelectLocation.Name = "wizardPageSelectLocation";
            this.wizardPageSelectLocation.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageSelectLocation_CloseFromNext);
            this.wizardPageSelectLocation.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageSelectLocation_CloseFromBack);
            this.wizardPageSelectLocation.ShowFromNext += new System.EventHandler(this.wizardPageSelectLocation_ShowFromNext);
            // 
            // btnBrowseLocation
            // 
            resources.ApplyResources(this.btnBrowseLocation, "btnBrowseLocation");
            this.btnBrowseLocation.BackColor = System.Drawing.SystemColors.Window;
            this.btnBrowseLocation.Name = "btnBrowseLocation";
            this.btnBrowseLocation.UseVisualStyleBackColor = false;
            this.btnBrowseLocation.Click += new System.EventHandler(this.btnBrowseLocation_Click);
            // 
            // edSelectLocation
            // 
            resources.ApplyResources(this.edSelectLocation, "edSelectLocation");
            this.edSelectLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.edSelectLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.edSelectLocation.Name = "edSelectLocation";
            // 
            // lblSelectLocation
            // 
            resources.ApplyResources(this.lblSelectLocation, "lblSelectLocation");
            this.lblSelectLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectLocation.Name = "lblSelectLocation";
            // 
            // headerSelectLocation
            // 
            this.headerSelectLocation.BackColor = System.Drawing.SystemColors.Control;
            this.headerSelectLocation.CausesValidation = false;
            resources.ApplyResources(this.headerSelectLocation, "headerSelectLocation");
            this.headerSelectLocation.Image = ((System.Drawing.Image)(resources.GetObject("headerSelectLocation.Image")));
            this.headerSelectLocation.Name = "headerSelectLocation";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // wizardPageWelcome
            // 
            this.wizardPageWelcome.Controls.Add(this.label1);
            this.wizardPageWelcome.Controls.Add(this.lblImportFactorySettingsDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFactorySettings);
            this.wizardPageWelcome.Controls.Add(this.lblImportFromAnotherInstanceDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFromAnotherInstance);
            this.wizardPageWelcome.Controls.Add(this.lblExportFromFileDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFromFile);
            this.wizardPageWelcome.Controls.Add(this.lblExportDescription);
            this.wizardPageWelcome.Controls.Add(this.rbExport);
            this.wizardPageWelcome.Controls.Add(this.lblQuestion);
            this.wizardPageWelcome.Controls.Add(this.headerWelcome);
            this.wizardPageWelcome.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.wizardPageWelcome, "wizardPageWelcome");
            this.wizardPageWelcome.IsFinishPage = false;
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageWelcome_CloseFromNext);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblImportFactorySettingsDescription
            // 
            this.lblImportFactorySettingsDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblImportFactorySettingsDescription, "lblImportFactorySettingsDescription");
            this.lblImportFactorySettingsDescription.Name = "lblImportFactorySettingsDescription";
            // 
            // rbImportFactorySettings
            // 
            resources.ApplyResources(this.rbImportFactorySettings, "rbImportFactorySettings");
            this.rbImportFactorySettings.BackColor = System.Drawing.Color.Transparent;
            this.rbImportFactorySettings.Name = "rbImportFactorySettings";
            this.rbImportFactorySettings.UseVisualStyleBackColor = false;
            // 
            // lblImportFromAnotherInstanceDescription
            // 
            this.lblImportFromAnotherInstanceDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblImportFromAnotherInstanceDescription, "lblImportFromAnotherInstanceDescription");
            this.lblImportFromAnotherInstanceDescription.Name = "lblImportFromAnotherInstanceDescription";
            // 
            // rbImportFromAnotherInstance
            // 
            resources.ApplyResources(this.rbImportFromAnotherInstance, "rbImportFromAnotherInstance");
            this.rbImportFromAnotherInstance.BackColor = System.Drawing.Color.Transparent;
            this.rbImportFromAnotherInstance.Name = "rbImportFromAnotherInstance";
            this.rbImportFromAnotherInstance.UseVisualStyleBackColor = false;
            // 
            // lblExportFromFileDescription
            // 
            this.lblExportFromFileDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblExportFromFileDescription, "lblExportFromFileDescription");
            this.lblExportFromFileDescription.Name = "lblExportFromFileDescription";
            // 
            // rbImportFromFile
            // 
            resources.ApplyResources(this.rbImportFromFile, "rbImportFromFile");
            this.rbImportFromFile.BackColor = System.Drawing.Color.Transparent;
            this.rbImportFromFile.Name = "rbImportFromFile";
            this.rbImportFromFile.UseVisualStyleBackColor = false;
            // 
            // lblExportDescription
            // 
            this.lblExportDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblExportDescription, "lblExportDescription");
            this.lblExportDescription.Name = "lblExportDescription";
            // 
            // rbExport
            // 
            resources.ApplyResources(this.rbExport, "rbExport");
            this.rbExport.BackColor = System.Drawing.Color.Transparent;
            this.rbExport.Checked = true;
            this.rbExport.Name = "rbExport";
            this.rbExport.TabStop = true;
            this.rbExport.UseVisualStyleBackColor = false;
            // 
            // lblQuestion
            // 
            this.lblQuestion.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            // 
            // headerWelcome
            // 
            this.headerWelcome.BackColor = System.Drawing.SystemColors.Control;
            this.headerWelcome.CausesValidation = false;
            resources.ApplyResources(this.headerWelcome, "headerWelcome");
            this.headerWelcome.Image = Properties.Resources.Export1;
            this.headerWelcome.Name = "headerWelcome";
            this.headerWelcome.Paint += new PaintEventHandler(this.headerWelcome_Paint);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.ImageList = this.imageList;
            this.treeView.ItemHeight = 18;
            this.treeView.Name = "treeView";
            this.treeView.StateImageList = this.imageListStates;
            this.treeView.BeforeExpand += new TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DImportExportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DImportExportWizard_Load);
            this.FormClosed += new FormClosedEventHandler(this.DImportExportWizard_FormClosed);
            this.wizard.ResumeLayout(false);
            this.wizardPageConfigurations.ResumeLayout(false);
            this.wizardPageConfigurations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.wizardPageStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.wizardPageSelectLocation.ResumeLayout(false);
            this.wizardPageSelectLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }


		private string GetAGuid()
		{
			// A nonzero result from GenerateNewID yields an empty string rather than an exception,
			// so callers must test for it.
			StringBuilder guid = new StringBuilder(37);
			int error = GenerateNewID(guid);
			if (error == 0)
				return guid.ToString();
			else
				return "";
		}
	
		ActionType action = ActionType.KeepExisting;
		private string m_strDefaultPath = "";
		public DImportExportWizard(string strDefaultPath)
		{
			InitializeComponent();
			NorveRio.LANDETROLog.InitializeLogging("configieui", "configtools");
			String strServiceName = "";
			g_strBrandingLongName = LoadBrandingLSAPI.LoadBrandingString(4);
			strServiceName = LoadBrandingLSAPI.LoadBrandingString(LS_Constants.c_nOptionsImageIndex);
			strEngineServiceName = strServiceName;
            confirmationCallback = new ConfirmationCallback(OnConfirmationCallback);
            setTreeNodeTag = new SetTreeNodeTag(OnSetTreeNodeTag);
			// A null or empty path keeps the full flow starting at the welcome page.
			if (strDefaultPath != null && strDefaultPath != "")
			{
				m_strDefaultPath = strDefaultPath;
				wizard.Pages.Remove(wizardPageWelcome);
				wizard.Pages.Remove(wizardPageSelectLocation);
				rbImportFromAnotherInstance.Checked = true;
				edSelectLocation.Text = m_strDefaultPath;
				headerConfigurations.Title = Properties.Resources.ImportFromAnotherInstanceTitle;
				headerConfigurations.Description = Properties.Resources.ImportFromAnotherInstanceStatusDescriptions;
				headerConfigurations.Image =  Properties.Resources.Import1;
				lblConfigurations.Text = Properties.Resources.ImportFromFileConfigurations;
				DisableForBuildingTree(true);
				// Back is disabled because the pages before the configurations page were removed;
				// the worker receives 1 as its argument.
				backgroundWorkerBuildTree.RunWorkerAsync(1);
				wizard.BackEnabled = false;
			}
		}
		
		private void DImportExportWizard_Load(object sender, System.EventArgs e)
		{
			AppHandle=this.Handle;
			//Labelhandle is changed to 0
			labelHandle=(IntPtr)0;
			this.AcceptButton=wizard.btnNext;
			this.CancelButton=wizard.btnCancel;
		}
		protected override void WndProc(ref Message m)
		{
            System.Diagnostics.Trace.WriteLine(m.Msg.ToString());
			switch (m.Msg)
			{
				case WM_COPYDATA:
				{
					// The bytes at lpData are copied into a managed array before the handler
					// returns, then decoded as UTF-16 and queued as a progress report at 10
					// percent.
					COPYDATASTRUCT cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
					Byte[] arrByte = new Byte[cds.cbData];
					IntPtr ptr = cds.lpData;
					Marshal.Copy(ptr,arrByte,0,cds.cbData);
					string strProdStatus = Encoding.Unicode.GetString(arrByte);
					string strMessage = strProdStatus;
					backgroundWorker.ReportProgress(10,new StatusNotification(strMessage));
					break;
				}
			}
			// Every message, WM_COPYDATA included, still reaches the base handler.
			base.WndProc(ref m);
		}
		private bool ValidateSelectLocationPage()
		{
			// The trimmed text is written back, so later steps see the cleaned path.
			edSelectLocation.Text = edSelectLocation.Text.Trim();
			if (edSelectLocation.Text.Length == 0)
			{
				MsgBox.Show(this,Properties.Resources.InvalidPath,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				edSelectLocation.Focus();
				return false;
			}
			// Only the import choices check the file system; export and factory settings need just
			// non-empty text.
			if (rbImportFromFile.Checked)
			{
				if (File.Exists(edSelectLocation.Text) == false)
				{
					MsgBox.Show(this, Properties.Resources.InvalidFile, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					edSelectLocation.Focus();
					return false;
				}
			}
			if (rbImportFromAnotherInstance.Checked)
			{
				if (Directory.Exists(edSelectLocation.Text) == false)
				{
					MsgBox.Show(this,Properties.Resources.InvalidFolder,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					edSelectLocation.Focus();
					return false;
				}
			}
			return true;
		}
		private bool ValidateConfigurationsPage()
		{
			if (TreeNodeChecked() == false)
			{
				MsgBox.Show(this,Properties.Resources.InvalidConfiguration,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				treeView.Focus();
				return false;
			}
			return true;
		}


		/// <summary>
		/// Checks the node and, recursively, every descendant; a null node is ignored, and leaves
		/// are checked directly without recursing.
		/// </summary>
		private void CheckParticularNode(TreeNode ParticularNode)
		{
			if(ParticularNode != null)
			{
				ParticularNode.Checked = true;
				for(int kkkk = 0; kkkk<ParticularNode.Nodes.Count; kkkk++)
				{
					if(ParticularNode.Nodes[kkkk].Nodes.Count > 0)
					{
						CheckParticularNode(ParticularNode.Nodes[kkkk]);
					}
					else
					{
						ParticularNode.Nodes[kkkk].Checked = true;
					}
				}
			}
		}
	}
}
