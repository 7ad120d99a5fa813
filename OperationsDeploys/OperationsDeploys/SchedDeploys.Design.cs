/*
 * Builds the deployment page's controls and wires their events to handlers in the other part of
 * the class. The navigation area gets two link panels, the content panel gets a header and a tree
 * view, and the page also gets two context menus and a background worker that reports progress and
 * supports cancellation. The image list and both context menus are created with the components
 * container, so Dispose releases them through it.
 */
namespace OperationsDeploys {
    using System;
    
    
    public partial class SchedDeploys {
        
        private GfiAppFramework.UI.ActionsNavigationPanel navActions;
        
        private GfiAppFramework.UI.ActionLinkLabel actionCancelSelected;

        /// <summary>
        /// The tree uses this list as both its ImageList and its StateImageList, so any ImageIndex
        /// set on a node refers to one of the entries keyed 0 to 20 in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ImageList imageListMain;
        
        private System.Windows.Forms.Panel panelContentMain;
        
        /// <summary>
        /// Its DoWork handler runs the pipe loop and its ProgressChanged handler applies each
        /// report to the tree; ProgressChanged is raised through the synchronization context of the
        /// thread that called RunWorkerAsync.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundSchedDeploy;
        
        private GfiAppFramework.UI.ActionLinkLabel commonTaskNewScheduledScan;
        
        private System.Windows.Forms.TreeView treeViewDeploy;

        private System.Windows.Forms.ContextMenuStrip contextMenuDeploy;
        
        private System.Windows.Forms.ToolStripMenuItem cancelSelectedDeploymentToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        
        private GfiAppFramework.UI.ActionLinkLabel actionExpandAll;
        
        private GfiAppFramework.UI.ActionLinkLabel actionCollapseAll;
        
        private bralavio.PageHeaderEx pageHeaderPatches;
        
        private GfiAppFramework.UI.ActionLinkLabel actionGoToScheduledScan;

        private System.Windows.Forms.ToolStripMenuItem goToAssociatedScheduledScanToolStripMenuItem;

        private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx navHelp;

        private GfiAppFramework.UI.ActionLinkLabel helpAutoDeployMsPatches;

        private GfiAppFramework.UI.ActionLinkLabel helpAutoUninstallApplications;
        
        private GfiAppFramework.UI.ActionLinkLabel helpMonitorScheduledOperations;

        private System.Windows.Forms.ContextMenuStrip contextMenuNode;

        private System.Windows.Forms.ToolStripMenuItem mniNewCustomSoftwareDeployment;

        private GfiAppFramework.UI.ActionLinkLabel actionExpand;

        private GfiAppFramework.UI.ActionLinkLabel actionCollapse;

        private System.Windows.Forms.ToolStripMenuItem mniExpand;

        private System.Windows.Forms.ToolStripMenuItem mniCollapse;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container is released only on an explicit dispose, and always before the
        /// base call.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SchedDeploys));
            imageListMain = new System.Windows.Forms.ImageList(components);
            navActions = new GfiAppFramework.UI.ActionsNavigationPanel();
            actionGoToScheduledScan = new GfiAppFramework.UI.ActionLinkLabel();
            actionCancelSelected = new GfiAppFramework.UI.ActionLinkLabel();
            actionExpandAll = new GfiAppFramework.UI.ActionLinkLabel();
            actionCollapseAll = new GfiAppFramework.UI.ActionLinkLabel();
            panelContentMain = new System.Windows.Forms.Panel();
            treeViewDeploy = new System.Windows.Forms.TreeView();
            contextMenuDeploy = new System.Windows.Forms.ContextMenuStrip(components);
            cancelSelectedDeploymentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            goToAssociatedScheduledScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            backgroundSchedDeploy = new System.ComponentModel.BackgroundWorker();
            commonTaskNewScheduledScan = new GfiAppFramework.UI.ActionLinkLabel();
            pageHeaderPatches = new bralavio.PageHeaderEx();
            navHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
            helpMonitorScheduledOperations = new GfiAppFramework.UI.ActionLinkLabel();
            helpAutoDeployMsPatches = new GfiAppFramework.UI.ActionLinkLabel();
            helpAutoUninstallApplications = new GfiAppFramework.UI.ActionLinkLabel();
            contextMenuNode = new System.Windows.Forms.ContextMenuStrip(components);
            mniNewCustomSoftwareDeployment = new System.Windows.Forms.ToolStripMenuItem();
            actionExpand = new GfiAppFramework.UI.ActionLinkLabel();
            actionCollapse = new GfiAppFramework.UI.ActionLinkLabel();
            mniExpand = new System.Windows.Forms.ToolStripMenuItem();
            mniCollapse = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            navigationControl.SuspendLayout();
            panelPageContent.SuspendLayout();
            panelContentMain.SuspendLayout();
            contextMenuDeploy.SuspendLayout();
            contextMenuNode.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navHelp);
            resourceManager.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(panelContentMain);
            this.panelPageContent.Controls.Add(this.pageHeaderPatches);
            resourceManager.ApplyResources(this.panelPageContent, "panelPageContent");
            // 
            // panelPlaceHolder
            // 
            resourceManager.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            // 
            // Splitter
            // 
            resourceManager.ApplyResources(this.splitter, "splitter");
            // 
            // imageListMain
            // 
            imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resourceManager.GetObject("imageListMain.ImageStream")));
            imageListMain.TransparentColor = System.Drawing.Color.Transparent;
            imageListMain.Images.SetKeyName(0, "7_16x16_16m.ico");
            imageListMain.Images.SetKeyName(1, "_9_16x16_16m.ico");
            imageListMain.Images.SetKeyName(2, "_11_16x16_16m.ico");
            imageListMain.Images.SetKeyName(3, "1_16x16_16m.ico");
            imageListMain.Images.SetKeyName(4, "3_16x16_16m.ico");
            imageListMain.Images.SetKeyName(5, "3_16x16_16m.ico");
            imageListMain.Images.SetKeyName(6, "_10_16x16_16m.ico");
            imageListMain.Images.SetKeyName(7, "3arrow_16x16_16m.ico");
            imageListMain.Images.SetKeyName(8, "4_16x16_16m.ico");
            imageListMain.Images.SetKeyName(9, "5_16x16_16m.ico");
            imageListMain.Images.SetKeyName(10, "2_16x16_16m.ico");
            imageListMain.Images.SetKeyName(11, "8_16x16_16m.ico");
            imageListMain.Images.SetKeyName(12, "14_16x16_16m.ico");
            imageListMain.Images.SetKeyName(13, "8_16x16_16m.ico");
            imageListMain.Images.SetKeyName(14, "10_16x16_16m.ico");
            imageListMain.Images.SetKeyName(15, "_8_16x16_16m.ico");
            imageListMain.Images.SetKeyName(16, "10_16x16_16m.ico");
            imageListMain.Images.SetKeyName(17, "PatchDeployment16x16.png");
            imageListMain.Images.SetKeyName(18, "PatchUninstall16x16.png");
            imageListMain.Images.SetKeyName(19, "DeployCustomSoftware16x16.png");
            imageListMain.Images.SetKeyName(20, "UninstallCustomSoftware16x16.png");
            // 
            // navActions
            // 
            this.navActions.ActionsList.Add(actionGoToScheduledScan);
            this.navActions.ActionsList.Add(actionCancelSelected);
            this.navActions.ActionsList.Add(actionExpand);
            this.navActions.ActionsList.Add(actionCollapse);
            this.navActions.ActionsList.Add(this.actionExpandAll);
            this.navActions.ActionsList.Add(this.actionCollapseAll);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resourceManager.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            // 
            // actionGoToScheduledScan
            // 
            resourceManager.ApplyResources(this.actionGoToScheduledScan, "actionGoToScheduledScan");
            this.actionGoToScheduledScan.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionGoToScheduledScan.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionGoToScheduledScan.Name = "actionGoToScheduledScan";
            this.actionGoToScheduledScan.StartsGroup = false;
            this.actionGoToScheduledScan.TabStop = true;
            this.actionGoToScheduledScan.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionGoToScheduledScan.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionGoToScheduledScan_LinkClicked);
            // 
            // actionCancelSelected
            // 
            resourceManager.ApplyResources(this.actionCancelSelected, "actionCancelSelected");
            this.actionCancelSelected.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCancelSelected.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCancelSelected.Name = "actionCancelSelected";
            this.actionCancelSelected.StartsGroup = false;
            this.actionCancelSelected.TabStop = true;
            this.actionCancelSelected.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCancelSelected.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCancelSelected_LinkClicked);
            // 
            // actionExpandAll
            // 
            resourceManager.ApplyResources(this.actionExpandAll, "actionExpandAll");
            this.actionExpandAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionExpandAll.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionExpandAll.Name = "actionExpandAll";
            this.actionExpandAll.StartsGroup = false;
            this.actionExpandAll.TabStop = true;
            this.actionExpandAll.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionExpandAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionExpandAll_LinkClicked);
            // 
            // actionCollapseAll
            // 
            resourceManager.ApplyResources(this.actionCollapseAll, "actionCollapseAll");
            this.actionCollapseAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCollapseAll.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCollapseAll.Name = "actionCollapseAll";
            this.actionCollapseAll.StartsGroup = false;
            this.actionCollapseAll.TabStop = true;
            this.actionCollapseAll.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCollapseAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCollapseAll_LinkClicked);
            // 
            // panelContentMain
            // 
            panelContentMain.Controls.Add(this.treeViewDeploy);
            resourceManager.ApplyResources(panelContentMain, "panelContentMain");
            panelContentMain.Name = "panelContentMain";
            // 
            // treeViewDeploy
            // 
            resourceManager.ApplyResources(this.treeViewDeploy, "treeViewDeploy");
            this.treeViewDeploy.ContextMenuStrip = this.contextMenuDeploy;
            this.treeViewDeploy.ImageList = imageListMain;
            this.treeViewDeploy.Name = "treeViewDeploy";
            this.treeViewDeploy.StateImageList = imageListMain;
            this.treeViewDeploy.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDeploy_AfterCollapse);
            this.treeViewDeploy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewDeploy_MouseClick);
            this.treeViewDeploy.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDeploy_AfterSelect);
            this.treeViewDeploy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeViewDeploy_MouseMove);
            this.treeViewDeploy.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDeploy_AfterExpand);
            // 
            // contextMenuDeploy
            // 
            this.contextMenuDeploy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniExpand,
            this.mniCollapse,
            this.cancelSelectedDeploymentToolStripMenuItem,
            this.goToAssociatedScheduledScanToolStripMenuItem,
            this.toolStripMenuItem1,
            this.expandAllToolStripMenuItem,
            this.collapseAllToolStripMenuItem});
            this.contextMenuDeploy.Name = "contextMenuDeploy";
            resourceManager.ApplyResources(this.contextMenuDeploy, "contextMenuDeploy");
            this.contextMenuDeploy.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuDeploy_Opening);
            // 
            // cancelSelectedDeploymentToolStripMenuItem
            // 
            this.cancelSelectedDeploymentToolStripMenuItem.Name = "cancelSelectedDeploymentToolStripMenuItem";
            resourceManager.ApplyResources(this.cancelSelectedDeploymentToolStripMenuItem, "cancelSelectedDeploymentToolStripMenuItem");
            this.cancelSelectedDeploymentToolStripMenuItem.Click += new System.EventHandler(this.cancelSelectedDeploymentToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            resourceManager.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            resourceManager.ApplyResources(this.collapseAllToolStripMenuItem, "collapseAllToolStripMenuItem");
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // goToAssociatedScheduledScanToolStripMenuItem
            // 
            this.goToAssociatedScheduledScanToolStripMenuItem.Name = "goToAssociatedScheduledScanToolStripMenuItem";
            resourceManager.ApplyResources(this.goToAssociatedScheduledScanToolStripMenuItem, "goToAssociatedScheduledScanToolStripMenuItem");
            this.goToAssociatedScheduledScanToolStripMenuItem.Click += new System.EventHandler(this.goToAssociatedScheduledScanToolStripMenuItem_Click);
            // 
            // backgroundSchedDeploy
            // 
            this.backgroundSchedDeploy.WorkerReportsProgress = true;
            this.backgroundSchedDeploy.WorkerSupportsCancellation = true;
            this.backgroundSchedDeploy.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundScheduleDeploy_DoWork);
            this.backgroundSchedDeploy.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundScheduleScanPipeThread_ProgressChanged);
            // 
            // commonTaskNewScheduledScan
            // 
            resourceManager.ApplyResources(this.commonTaskNewScheduledScan, "commonTaskNewScheduledScan");
            this.commonTaskNewScheduledScan.Name = "commonTaskNewScheduledScan";
            this.commonTaskNewScheduledScan.StartsGroup = false;
            // 
            // pageHeaderPatches
            // 
            this.pageHeaderPatches.BackColor = System.Drawing.Color.White;
            resourceManager.ApplyResources(this.pageHeaderPatches, "pageHeaderPatches");
            this.pageHeaderPatches.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeaderPatches.ImageMain = global::OperationsDeploys.Properties.Resources.Auto_remediate_settings48x48;
            this.pageHeaderPatches.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeaderPatches.Name = "pageHeaderPatches";
            this.pageHeaderPatches.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeaderPatches.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.helpMonitorScheduledOperations);
            this.navHelp.ActionsList.Add(this.helpAutoDeployMsPatches);
            this.navHelp.ActionsList.Add(this.helpAutoUninstallApplications);
            this.navHelp.BackColor = System.Drawing.SystemColors.Window;
            resourceManager.ApplyResources(this.navHelp, "navHelp");
            this.navHelp.Image = ((System.Drawing.Image)(resourceManager.GetObject("navHelp.Image")));
            this.navHelp.Name = "navHelp";
            // 
            // helpMonitorScheduledOperations
            // 
            resourceManager.ApplyResources(this.helpMonitorScheduledOperations, "helpMonitorScheduledOperations");
            this.helpMonitorScheduledOperations.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.helpMonitorScheduledOperations.LinkColor = System.Drawing.Color.RoyalBlue;
            this.helpMonitorScheduledOperations.Name = "helpMonitorScheduledOperations";
            this.helpMonitorScheduledOperations.StartsGroup = false;
            this.helpMonitorScheduledOperations.TabStop = true;
            this.helpMonitorScheduledOperations.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.helpMonitorScheduledOperations.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpMonitorScheduledOperations_LinkClicked);
            // 
            // helpAutoDeployMsPatches
            // 
            resourceManager.ApplyResources(this.helpAutoDeployMsPatches, "helpAutoDeployMsPatches");
            this.helpAutoDeployMsPatches.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.helpAutoDeployMsPatches.LinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoDeployMsPatches.Name = "helpAutoDeployMsPatches";
            this.helpAutoDeployMsPatches.StartsGroup = false;
            this.helpAutoDeployMsPatches.TabStop = true;
            this.helpAutoDeployMsPatches.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoDeployMsPatches.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpProgramUpdates_LinkClicked);
            // 
            // helpAutoUninstallApplications
            // 
            resourceManager.ApplyResources(this.helpAutoUninstallApplications, "helpAutoUninstallApplications");
            this.helpAutoUninstallApplications.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.helpAutoUninstallApplications.LinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoUninstallApplications.Name = "helpAutoUninstallApplications";
            this.helpAutoUninstallApplications.StartsGroup = false;
            this.helpAutoUninstallApplications.TabStop = true;
            this.helpAutoUninstallApplications.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoUninstallApplications.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpAutoUninstallApplications_LinkClicked);
            // 
            // contextMenuNode
            // 
            this.contextMenuNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniNewCustomSoftwareDeployment});
            this.contextMenuNode.Name = "contextMenuRemediationOperations";
            resourceManager.ApplyResources(this.contextMenuNode, "contextMenuNode");
            // 
            // mniNewCustomSoftwareDeployment
            // 
            this.mniNewCustomSoftwareDeployment.Name = "mniNewCustomSoftwareDeployment";
            resourceManager.ApplyResources(this.mniNewCustomSoftwareDeployment, "mniNewCustomSoftwareDeployment");
            this.mniNewCustomSoftwareDeployment.Click += new System.EventHandler(this.mniNewCustomSoftwareDeployment_Click);
            // 
            // actionExpand
            // 
            resourceManager.ApplyResources(this.actionExpand, "actionExpand");
            this.actionExpand.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionExpand.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionExpand.Name = "actionExpand";
            this.actionExpand.StartsGroup = false;
            this.actionExpand.TabStop = true;
            this.actionExpand.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionExpand.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionExpand_LinkClicked);
            // 
            // actionCollapse
            // 
            resourceManager.ApplyResources(this.actionCollapse, "actionCollapse");
            this.actionCollapse.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCollapse.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCollapse.Name = "actionCollapse";
            this.actionCollapse.StartsGroup = false;
            this.actionCollapse.TabStop = true;
            this.actionCollapse.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCollapse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCollapse_LinkClicked);
            // 
            // mniExpand
            // 
            this.mniExpand.Name = "mniExpand";
            resourceManager.ApplyResources(this.mniExpand, "mniExpand");
            this.mniExpand.Click += new System.EventHandler(this.mniExpand_Click);
            // 
            // mniCollapse
            // 
            this.mniCollapse.Name = "mniCollapse";
            resourceManager.ApplyResources(this.mniCollapse, "mniCollapse");
            this.mniCollapse.Click += new System.EventHandler(this.mniCollapse_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resourceManager.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // SchedDeploys
            // 
            Caption = "Scheduled Scans Operations";
            ID = "idOperationsDeploy";
            this.Name = "SchedDeploys";
            resourceManager.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            panelContentMain.ResumeLayout(false);
            contextMenuDeploy.ResumeLayout(false);
            contextMenuNode.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
