using AnalyzeUI;
using bralavio;
using GfiAppFramework.UI;
using GfiAppFramework.UI_Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalyzeUI
{
    partial class MainPage
    {
	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Designer code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPage));
            this.treeNavPanelReports = new bralavio.TreeNavigationPanelEx();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.actnavCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.treeNavPanelAnalyze = new bralavio.TreeNavigationPanelEx();
            this.treeNavPanelReportPack = new bralavio.TreeNavigationPanelEx();
            this.actionsNavigationPanelExHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkLabelFilteringResults = new GfiAppFramework.UI.ActionLinkLabel();
            this.contextMenuStripResultsFilteringTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.navigationControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.actionsNavigationPanelExHelp);
            this.navigationControl.Controls.Add(this.actnavCommonTasks);
            this.navigationControl.Controls.Add(this.treeNavPanelReportPack);
            this.navigationControl.Controls.Add(this.treeNavPanelReports);
            this.navigationControl.Controls.Add(this.treeNavPanelAnalyze);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelAnalyze, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelReports, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavPanelReportPack, 0);
            this.navigationControl.Controls.SetChildIndex(this.actnavCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelExHelp, 0);
            // 
            // panelPageContent
            // 
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.Resize += new System.EventHandler(this.panelPageContent_Resize);
            // 
            // panelPlaceHolder
            // 
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // treeNavPanelReports
            // 
            this.treeNavPanelReports.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavPanelReports, "treeNavPanelReports");
            this.treeNavPanelReports.HotTracking = true;
            this.treeNavPanelReports.Images = this.imageList;
            this.treeNavPanelReports.LabelEdit = false;
            this.treeNavPanelReports.Name = "treeNavPanelReports";
            this.treeNavPanelReports.NodeSorter = null;
            this.treeNavPanelReports.SelectedNode = null;
            this.treeNavPanelReports.ShowLines = true;
            this.treeNavPanelReports.ShowRootLines = true;
            this.treeNavPanelReports.TreeContextMenu = null;
            this.treeNavPanelReports.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelReports_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "resultsfiltering.ico");
            this.imageList.Images.SetKeyName(1, "folder.ico");
            this.imageList.Images.SetKeyName(2, "Filter.ico");
            this.imageList.Images.SetKeyName(3, "Xplore_smallico_fixed.ico");
            this.imageList.Images.SetKeyName(4, "scanresults.ico");
            this.imageList.Images.SetKeyName(5, "reporting.ico");
            this.imageList.Images.SetKeyName(6, "RP.ico");
            this.imageList.Images.SetKeyName(7, "resultcomparison.ico");
            // 
            // actnavCommonTasks
            // 
            this.actnavCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.actnavCommonTasks, "actnavCommonTasks");
            this.actnavCommonTasks.Name = "actnavCommonTasks";
            // 
            // treeNavPanelAnalyze
            // 
            this.treeNavPanelAnalyze.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavPanelAnalyze, "treeNavPanelAnalyze");
            this.treeNavPanelAnalyze.HotTracking = true;
            this.treeNavPanelAnalyze.Images = this.imageList;
            this.treeNavPanelAnalyze.LabelEdit = false;
            this.treeNavPanelAnalyze.Name = "treeNavPanelAnalyze";
            this.treeNavPanelAnalyze.NodeSorter = null;
            this.treeNavPanelAnalyze.SelectedNode = null;
            this.treeNavPanelAnalyze.ShowLines = true;
            this.treeNavPanelAnalyze.ShowRootLines = false;
            this.treeNavPanelAnalyze.TreeContextMenu = null;
            this.treeNavPanelAnalyze.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelAnalyze_AfterSelect);
            // 
            // treeNavPanelReportPack
            // 
            this.treeNavPanelReportPack.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavPanelReportPack, "treeNavPanelReportPack");
            this.treeNavPanelReportPack.HotTracking = true;
            this.treeNavPanelReportPack.Images = this.imageList;
            this.treeNavPanelReportPack.LabelEdit = false;
            this.treeNavPanelReportPack.Name = "treeNavPanelReportPack";
            this.treeNavPanelReportPack.NodeSorter = null;
            this.treeNavPanelReportPack.SelectedNode = null;
            this.treeNavPanelReportPack.ShowLines = true;
            this.treeNavPanelReportPack.ShowRootLines = false;
            this.treeNavPanelReportPack.TreeContextMenu = null;
            this.treeNavPanelReportPack.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavPanelReportPack_AfterSelect);
            // 
            // actionsNavigationPanelExHelp
            // 
            this.actionsNavigationPanelExHelp.ActionsList.Add(this.actionLinkLabelFilteringResults);
            this.actionsNavigationPanelExHelp.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.actionsNavigationPanelExHelp, "actionsNavigationPanelExHelp");
            this.actionsNavigationPanelExHelp.Image = ((System.Drawing.Image)(resources.GetObject("actionsNavigationPanelExHelp.Image")));
            this.actionsNavigationPanelExHelp.Name = "actionsNavigationPanelExHelp";
            // 
            // actionLinkLabelFilteringResults
            // 
            resources.ApplyResources(this.actionLinkLabelFilteringResults, "actionLinkLabelFilteringResults");
            this.actionLinkLabelFilteringResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelFilteringResults.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelFilteringResults.Name = "actionLinkLabelFilteringResults";
            this.actionLinkLabelFilteringResults.StartsGroup = false;
            this.actionLinkLabelFilteringResults.TabStop = true;
            this.actionLinkLabelFilteringResults.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelFilteringResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelFilteringResults_LinkClicked);
            // 
            // contextMenuStripResultsFilteringTreeView
            // 
            this.contextMenuStripResultsFilteringTreeView.Name = "contextMenuStripResultsFilteringTreeView";
            resources.ApplyResources(this.contextMenuStripResultsFilteringTreeView, "contextMenuStripResultsFilteringTreeView");
            this.contextMenuStripResultsFilteringTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripResultsFilteringTreeView_Opening);
            // 
            // MainPage
            // 
            this.Caption = "C&onfigurations";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ID = "idConfigurations";
            this.Name = "MainPage";
            resources.ApplyResources(this, "$this");
            this.SplitterPosition = 265;
            this.Load += new System.EventHandler(this.MainPage_Load);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	#endregion
    }
}
