namespace ReportCenterWebUI
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
        private CommonUtils.HeaderPanel.HeaderPanel headerPanel1;
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.headerPanel1 = new CommonUtils.HeaderPanel.HeaderPanel();
            this.actionsNavigationPanelExHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
			this.actionLblAboutReportCenter = new GfiAppFramework.UI.ActionLinkLabel();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.SuspendLayout();
			// 
			// PageControl.navigationControl
			// 
			resources.ApplyResources(this.navigationControl, "navigationControl");
			this.navigationControl.Controls.Add(this.actionsNavigationPanelExHelp);
			this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelExHelp, 0);
			// 
			// MainForm.panelPageContent
			// 
			resources.ApplyResources(this.panelPageContent, "panelPageContent");
			this.panelPageContent.Controls.Add(this.webBrowser);
			// 
			// MainForm.panelPlaceHolder
			// 
			resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
			// 
			// MainForm.splitter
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
			// MainForm.webBrowser
			// 
			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Url = new System.Uri("http://www.vendor.example/reportcenter/", System.UriKind.Absolute);
			// 
			// MainForm.headerPanel1
			// 
            resources.ApplyResources(this.headerPanel1, "headerPanel1");
            this.headerPanel1.Name = "headerPanel1";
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
		private System.Windows.Forms.WebBrowser webBrowser;
		private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx actionsNavigationPanelExHelp;
		private GfiAppFramework.UI.ActionLinkLabel actionLblAboutReportCenter;
	}
}
