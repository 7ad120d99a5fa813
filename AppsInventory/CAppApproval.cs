/*
 * Shows the application inventory page: a virtual list view that merges applications found in scan
 * results with applications listed per profile in the applications configuration, and shows for
 * each entry the profiles that leave it unauthorized. InitialDBCheck rebuilds listApps and
 * listProfs from the database and the configuration objects, sorts them, pushes each profile
 * entry's lists onto the entries it matches, and reselects the last configured application. The
 * list view holds no items of its own. It asks for text, icon, color and font through Query
 * callbacks that index straight into listApps, so every insert, removal or sort of listApps must
 * be followed by a VirtualListSize update or a refresh. The add, remove, configure and
 * profile-check actions write through appsConfig, then update listApps in place or reload it
 * completely. After that they send a Refresh request to the idAutoUninstallValidation page.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using GfiAppFramework;                                          // IModule
using GfiAppFramework.UI;                                       // PageControl
using StatisticsUI;                                             // GenericDbConnection
using NorveRio;
using CommonUtils;
using LsapiDotnet;

namespace AppsInventory {
	[PagePart()]
	public class CAppApproval : PageControl
	{
		#region designer variables declarations

		private GfiAppFramework.UI.ActionsNavigationPanel navActions;
		private System.Windows.Forms.Panel panelContentMain;
		private GfiAppFramework.UI.ActionLinkLabel commonTaskNewScheduledScan;
		private System.Windows.Forms.ImageList imageListMain;
		private bralavio.PageHeaderEx pageHeaderApplications;
		private System.Windows.Forms.Panel panelMoreInfo;
		private System.Windows.Forms.PictureBox pictureBoxInfo;
		private System.Windows.Forms.LinkLabel linkLblInfoValidation;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private CommonUtils.VirtualListView listViewApps;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnVersion;
		private System.Windows.Forms.ColumnHeader columnPublisher;
		private System.Windows.Forms.ColumnHeader columnUnauthorized;
		private System.Windows.Forms.CheckedListBox ckListProfiles;
		private GfiAppFramework.UI.ActionsNavigationPanel navCommonTasks;
		private GfiAppFramework.UI.ActionLinkLabel actionRemove;
		private GfiAppFramework.UI.ActionLinkLabel commonTaskAddApplication;
		private GfiAppFramework.UI.ActionLinkLabel actionLinkLabel1;
		private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx navHelp;
		private GfiAppFramework.UI.ActionLinkLabel helpAutoUninstallApplications;
		private System.Windows.Forms.ContextMenuStrip contextMenuNode;
		private System.Windows.Forms.ToolStripMenuItem mniAddANewApplication;
		private System.Windows.Forms.ToolStripMenuItem mniValidateApplicationsForAutoUninstall;
		private System.Windows.Forms.Button btnConfigure;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.TextBox textBoxFind;
		private System.Windows.Forms.Label label1;
		private GfiAppFramework.UI.ActionLinkLabel actionConfigure;
		private System.Windows.Forms.ContextMenuStrip contextMenuInventory;
		private System.Windows.Forms.ToolStripMenuItem mniAddApp;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mniConfigureApp;
		private System.Windows.Forms.ToolStripMenuItem mniRemoveApp;
		private GfiAppFramework.UI.ActionLinkLabel actionAppsInventory;

		private System.ComponentModel.IContainer components = null;

		#endregion


		#region public variables declarations

		/// <summary>
		/// Backing store for the virtual list: a row index in listViewApps is an index into this
		/// list, so any change to its order or length must be followed by VirtualListSize or
		/// Refresh before the view queries it again.
		/// </summary>
		public List<TAppItem> listApps = new List<TAppItem>();
		/// <summary>
		/// Profiles that have the EnumerateInstalledApps operation enabled, in the same order as
		/// the items of ckListProfiles. Lookups use IndexOf on a new TDbProfile built from a name,
		/// so they depend on how TDbProfile defines Equals.
		/// </summary>
		public List<TDbProfile> listProfs = new List<TDbProfile>();

		#endregion


		#region private variables declarations

		/// <summary>
		/// Read by ComparerForApps. ColumnClick toggles it when the sorted column is clicked again
		/// and resets it to true when another column is chosen.
		/// </summary>
		private bool sortCriteriaIsAscending = true;									// default sort criteria
		private ColumnsIndices sortColumn = ColumnsIndices.Name;						// sorted column
		/// <summary>
		/// Set after a profile check change. ckListProfiles_VisibleChanged resorts listApps once
		/// when the profiles box is hidden and then clears the flag, so rows do not move while the
		/// box is still being edited.
		/// </summary>
		private bool needsReordering = false;											// in case list view is affected when profiles clbox disapears
		/// <summary>
		/// Row in listApps that the profiles check list edits. ItemCheck and the Validate and
		/// AppApplicationAs methods use it as their target without checking it; a mouse press
		/// outside the unauthorized column resets it to -1.
		/// </summary>
		private int openedProfilesForItem = -1;											// which app is list clb for

		/// <summary>
		/// Row of the last hit. FindText resumes from the next row; -1 makes the next search start
		/// at row 0 without wrapping. SelectionChanged also moves it to the selected row, so F3
		/// searches from the current selection.
		/// </summary>
		private int lastFindIndex = -1;													// stores the index of last find process

		/// <summary>
		/// Holds only the name, version and publisher of the application being configured. A reload
		/// replaces every TAppItem object, so SelectPreviousApp finds the new one through IndexOf
		/// and TAppItem equality. The field is never cleared, so later reloads return to the same
		/// application.
		/// </summary>
		private TAppItem appToBeSelected = null;										// which app needs to be reselected after each refresh
		private TAppItem appToBeFound = new TAppItem();									// which app was searched for in find field

		/// <summary>
		/// Configuration object used for both reads and writes. GetUnauthorizedAppsFromDatabase
		/// connects it during every InitialDBCheck, the constructor's call included, before any
		/// write path here can use it.
		/// </summary>
		private CRMIMODULELib.ApplicationsConfig appsConfig = new CRMIMODULELib.ApplicationsConfigClass();			// Apps database object

		private CRMIMODULELib.IgnoredApplicationsConfig ignoreConfig = new CRMIMODULELib.IgnoredApplicationsConfigClass();			// Ignored Apps database object

		#endregion


		#region object initializations

		/// <summary>
		/// InitializeComponent must run first because every later step touches the controls;
		/// logging is initialized before InitialDBCheck so the load can log.
		/// </summary>
		public CAppApproval()
		{
			InitializeComponent();
			LANDETROLog.InitializeLogging(Commons.MODULE_NAME, "configtools");

			ListViewUtils.Initialize(listViewApps, imageListMain);
			// Attach context menu to the control
			this.ContextMenuStrip = contextMenuNode;

			// Fills the page during construction. The header arrow is set afterwards on the
			// default sort column, Name ascending, which is the order InitialDBCheck has just
			// sorted by.
			InitialDBCheck();
			ListViewUtils.SetHeaderImage(listViewApps.Columns[(int)sortColumn], (int)IconsIndices.Ascending);
		}


		/// <summary>
		/// Designer dispose pattern: the components container owns the image list and context menus
		/// created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer-generated layout and event wiring. Images in imageListMain are addressed by
		/// position through casts of IconsIndices in QueryItemImage and SetHeaderImage, so the
		/// order of the ImageStream entries must fit those enum values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAppApproval));
			this.navActions = new GfiAppFramework.UI.ActionsNavigationPanel();
			this.actionConfigure = new GfiAppFramework.UI.ActionLinkLabel();
			this.actionRemove = new GfiAppFramework.UI.ActionLinkLabel();
			this.panelContentMain = new System.Windows.Forms.Panel();
			this.btnConfigure = new System.Windows.Forms.Button();
			this.btnFind = new System.Windows.Forms.Button();
			this.textBoxFind = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ckListProfiles = new System.Windows.Forms.CheckedListBox();
			this.listViewApps = new CommonUtils.VirtualListView();
			this.columnName = new System.Windows.Forms.ColumnHeader((int)resources.GetObject("listViewApps.Columns"));
			this.columnVersion = new System.Windows.Forms.ColumnHeader();
			this.columnPublisher = new System.Windows.Forms.ColumnHeader();
			this.columnUnauthorized = new System.Windows.Forms.ColumnHeader();
			this.contextMenuInventory = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniAddApp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mniConfigureApp = new System.Windows.Forms.ToolStripMenuItem();
			this.mniRemoveApp = new System.Windows.Forms.ToolStripMenuItem();
			this.imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.linkLblInfoValidation = new System.Windows.Forms.LinkLabel();
			this.panelMoreInfo = new System.Windows.Forms.Panel();
			this.labelInfo = new System.Windows.Forms.Label();
			this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
			this.commonTaskNewScheduledScan = new GfiAppFramework.UI.ActionLinkLabel();
			this.pageHeaderApplications = new bralavio.PageHeaderEx();
			this.navCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
			this.commonTaskAddApplication = new GfiAppFramework.UI.ActionLinkLabel();
			this.actionLinkLabel1 = new GfiAppFramework.UI.ActionLinkLabel();
			this.navHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
			this.actionAppsInventory = new GfiAppFramework.UI.ActionLinkLabel();
			this.helpAutoUninstallApplications = new GfiAppFramework.UI.ActionLinkLabel();
			this.contextMenuNode = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mniAddANewApplication = new System.Windows.Forms.ToolStripMenuItem();
			this.mniValidateApplicationsForAutoUninstall = new System.Windows.Forms.ToolStripMenuItem();
			this.navigationControl.SuspendLayout();
			this.panelPageContent.SuspendLayout();
			this.panelContentMain.SuspendLayout();
			this.contextMenuInventory.SuspendLayout();
			this.panelMoreInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
			this.contextMenuNode.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationControl
			// 
			resources.ApplyResources(this.navigationControl, "navigationControl");
			this.navigationControl.Controls.Add(this.navCommonTasks);
			this.navigationControl.Controls.Add(this.navActions);
			this.navigationControl.Controls.Add(this.navHelp);
			this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
			this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
			this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
			// 
			// panelPageContent
			// 
			this.panelPageContent.Controls.Add(this.panelContentMain);
			this.panelPageContent.Controls.Add(this.pageHeaderApplications);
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
			// navActions
			// 
			this.navActions.ActionsList.Add(this.actionConfigure);
			this.navActions.ActionsList.Add(this.actionRemove);
			this.navActions.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navActions, "navActions");
			this.navActions.Name = "navActions";
			// 
			// actionConfigure
			// 
			resources.ApplyResources(this.actionConfigure, "actionConfigure");
			this.actionConfigure.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionConfigure.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionConfigure.Name = "actionConfigure";
			this.actionConfigure.StartsGroup = false;
			this.actionConfigure.TabStop = true;
			this.actionConfigure.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionConfigure.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionConfigure_LinkClicked);
			// 
			// actionRemove
			// 
			resources.ApplyResources(this.actionRemove, "actionRemove");
			this.actionRemove.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionRemove.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionRemove.Name = "actionRemove";
			this.actionRemove.StartsGroup = false;
			this.actionRemove.TabStop = true;
			this.actionRemove.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionRemove_LinkClicked);
			// 
			// panelContentMain
			// 
			this.panelContentMain.Controls.Add(this.btnConfigure);
			this.panelContentMain.Controls.Add(this.btnFind);
			this.panelContentMain.Controls.Add(this.textBoxFind);
			this.panelContentMain.Controls.Add(this.label1);
			this.panelContentMain.Controls.Add(this.ckListProfiles);
			this.panelContentMain.Controls.Add(this.listViewApps);
			this.panelContentMain.Controls.Add(this.btnRemove);
			this.panelContentMain.Controls.Add(this.btnAdd);
			this.panelContentMain.Controls.Add(this.linkLblInfoValidation);
			this.panelContentMain.Controls.Add(this.panelMoreInfo);
			resources.ApplyResources(this.panelContentMain, "panelContentMain");
			this.panelContentMain.Name = "panelContentMain";
			// 
			// btnConfigure
			// 
			resources.ApplyResources(this.btnConfigure, "btnConfigure");
			this.btnConfigure.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnConfigure.Name = "btnConfigure";
			this.btnConfigure.UseVisualStyleBackColor = true;
			this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
			// 
			// btnFind
			// 
			resources.ApplyResources(this.btnFind, "btnFind");
			this.btnFind.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnFind.Name = "btnFind";
			this.btnFind.UseVisualStyleBackColor = true;
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// textBoxFind
			// 
			resources.ApplyResources(this.textBoxFind, "textBoxFind");
			this.textBoxFind.MaximumSize = new System.Drawing.Size(130, 0);
			this.textBoxFind.Name = "textBoxFind";
			this.textBoxFind.TextChanged += new System.EventHandler(this.textBoxFind_TextChanged);
			this.textBoxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFind_KeyDown);
			this.textBoxFind.Resize += new System.EventHandler(this.textBoxFind_Resize);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ckListProfiles
			// 
			this.ckListProfiles.CheckOnClick = true;
			this.ckListProfiles.FormattingEnabled = true;
			resources.ApplyResources(this.ckListProfiles, "ckListProfiles");
			this.ckListProfiles.Name = "ckListProfiles";
			this.ckListProfiles.TabStop = false;
			this.ckListProfiles.VisibleChanged += new System.EventHandler(this.ckListProfiles_VisibleChanged);
			this.ckListProfiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ckListProfiles_ItemCheck);
			this.ckListProfiles.Leave += new System.EventHandler(this.ckListProfiles_Leave);
			this.ckListProfiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ckListProfiles_KeyDown);
			// 
			// listViewApps
			// 
			resources.ApplyResources(this.listViewApps, "listViewApps");
			this.listViewApps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnName,
				this.columnVersion,
				this.columnPublisher,
				this.columnUnauthorized});
			this.listViewApps.ContextMenuStrip = this.contextMenuInventory;
			this.listViewApps.FullRowSelect = true;
			this.listViewApps.MultiSelect = false;
			this.listViewApps.Name = "listViewApps";
			this.listViewApps.SmallImageList = this.imageListMain;
			this.listViewApps.UseCompatibleStateImageBehavior = false;
			this.listViewApps.View = System.Windows.Forms.View.Details;
			this.listViewApps.VirtualMode = true;
			this.listViewApps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewApps_KeyDown);
			this.listViewApps.Leave += new System.EventHandler(this.listViewApps_Leave);
			this.listViewApps.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewApps_MouseDoubleClick);
			this.listViewApps.QueryItemImage += new CommonUtils.QueryItemImageHandler(this.listViewApps_QueryItemImage);
			this.listViewApps.QueryItemText += new CommonUtils.QueryItemTextHandler(this.listViewApps_QueryItemText);
			this.listViewApps.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listViewApps_ColumnWidthChanging);
			this.listViewApps.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewApps_MouseDown);
			this.listViewApps.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewApps_ColumnClick);
			this.listViewApps.SelectedIndexChanged += new System.EventHandler(this.listViewApps_SelectedIndexChanged);
			this.listViewApps.QueryItemFontStyle += new CommonUtils.QueryItemFontStyleHandler(this.listViewApps_QueryItemFontStyle);
			this.listViewApps.Resize += new System.EventHandler(this.listViewApps_Resize);
			this.listViewApps.QueryItemColor += new CommonUtils.QueryItemColorHandler(this.listViewApps_QueryItemColor);
			this.listViewApps.ClientSizeChanged += new System.EventHandler(this.listViewApps_ClientSizeChanged);
			this.listViewApps.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewApps_MouseMove);
			// 
			// columnName
			// 
			resources.ApplyResources(this.columnName, "columnName");
			// 
			// columnVersion
			// 
			resources.ApplyResources(this.columnVersion, "columnVersion");
			// 
			// columnPublisher
			// 
			resources.ApplyResources(this.columnPublisher, "columnPublisher");
			// 
			// columnUnauthorized
			// 
			resources.ApplyResources(this.columnUnauthorized, "columnUnauthorized");
			// 
			// contextMenuInventory
			// 
			this.contextMenuInventory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mniAddApp,
				this.toolStripMenuItem1,
				this.mniConfigureApp,
				this.mniRemoveApp});
			this.contextMenuInventory.Name = "contextMenuInventory";
			resources.ApplyResources(this.contextMenuInventory, "contextMenuInventory");
			this.contextMenuInventory.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuInventory_Opening);
			// 
			// mniAddApp
			// 
			this.mniAddApp.Name = "mniAddApp";
			resources.ApplyResources(this.mniAddApp, "mniAddApp");
			this.mniAddApp.Click += new System.EventHandler(this.mniAddApp_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// mniConfigureApp
			// 
			this.mniConfigureApp.Name = "mniConfigureApp";
			resources.ApplyResources(this.mniConfigureApp, "mniConfigureApp");
			this.mniConfigureApp.Click += new System.EventHandler(this.mniConfigureApp_Click);
			// 
			// mniRemoveApp
			// 
			this.mniRemoveApp.Name = "mniRemoveApp";
			resources.ApplyResources(this.mniRemoveApp, "mniRemoveApp");
			this.mniRemoveApp.Click += new System.EventHandler(this.mniRemoveApp_Click);
			// 
			// imageListMain
			// 
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMain.Images.SetKeyName(0, "7_16x16_16m.ico");
			this.imageListMain.Images.SetKeyName(1, "10_16x16_16m.ico");
			this.imageListMain.Images.SetKeyName(2, "upArrow.ico");
			this.imageListMain.Images.SetKeyName(3, "downArrow.ico");
			this.imageListMain.Images.SetKeyName(4, "Select Profiles.bmp");
			this.imageListMain.Images.SetKeyName(5, "Select Profiles Pushed.bmp");
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// linkLblInfoValidation
			// 
			resources.ApplyResources(this.linkLblInfoValidation, "linkLblInfoValidation");
			this.linkLblInfoValidation.Name = "linkLblInfoValidation";
			this.linkLblInfoValidation.TabStop = true;
			this.linkLblInfoValidation.UseCompatibleTextRendering = true;
			this.linkLblInfoValidation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblInfoValidation_LinkClicked);
			// 
			// panelMoreInfo
			// 
			resources.ApplyResources(this.panelMoreInfo, "panelMoreInfo");
			this.panelMoreInfo.BackColor = System.Drawing.SystemColors.Info;
			this.panelMoreInfo.Controls.Add(this.labelInfo);
			this.panelMoreInfo.Controls.Add(this.pictureBoxInfo);
			this.panelMoreInfo.Name = "panelMoreInfo";
			// 
			// labelInfo
			// 
			resources.ApplyResources(this.labelInfo, "labelInfo");
			this.labelInfo.Name = "labelInfo";
			// 
			// pictureBoxInfo
			// 
			this.pictureBoxInfo.ErrorImage = null;
			this.pictureBoxInfo.Image = global::AppsInventory.Properties.Resources.GenericInfo_16x16;
			resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
			this.pictureBoxInfo.InitialImage = null;
			this.pictureBoxInfo.Name = "pictureBoxInfo";
			this.pictureBoxInfo.TabStop = false;
			// 
			// commonTaskNewScheduledScan
			// 
			resources.ApplyResources(this.commonTaskNewScheduledScan, "commonTaskNewScheduledScan");
			this.commonTaskNewScheduledScan.Name = "commonTaskNewScheduledScan";
			this.commonTaskNewScheduledScan.StartsGroup = false;
			// 
			// pageHeaderApplications
			// 
			this.pageHeaderApplications.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pageHeaderApplications, "pageHeaderApplications");
			this.pageHeaderApplications.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.pageHeaderApplications.ImageMain = global::AppsInventory.Properties.Resources.ApplicationsInventory48x48;
			this.pageHeaderApplications.MinimumSize = new System.Drawing.Size(100, 50);
			this.pageHeaderApplications.Name = "pageHeaderApplications";
			this.pageHeaderApplications.TitleColor = System.Drawing.SystemColors.ControlText;
			this.pageHeaderApplications.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
			// 
			// navCommonTasks
			// 
			this.navCommonTasks.ActionsList.Add(this.commonTaskAddApplication);
			this.navCommonTasks.ActionsList.Add(this.actionLinkLabel1);
			this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
			this.navCommonTasks.Name = "navCommonTasks";
			// 
			// commonTaskAddApplication
			// 
			resources.ApplyResources(this.commonTaskAddApplication, "commonTaskAddApplication");
			this.commonTaskAddApplication.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.commonTaskAddApplication.LinkColor = System.Drawing.Color.RoyalBlue;
			this.commonTaskAddApplication.Name = "commonTaskAddApplication";
			this.commonTaskAddApplication.StartsGroup = false;
			this.commonTaskAddApplication.TabStop = true;
			this.commonTaskAddApplication.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.commonTaskAddApplication.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commonTaskAddApplication_LinkClicked);
			// 
			// actionLinkLabel1
			// 
			resources.ApplyResources(this.actionLinkLabel1, "actionLinkLabel1");
			this.actionLinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkLabel1.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkLabel1.Name = "actionLinkLabel1";
			this.actionLinkLabel1.StartsGroup = false;
			this.actionLinkLabel1.TabStop = true;
			this.actionLinkLabel1.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabel1_LinkClicked);
			// 
			// navHelp
			// 
			this.navHelp.ActionsList.Add(this.actionAppsInventory);
			this.navHelp.ActionsList.Add(this.helpAutoUninstallApplications);
			this.navHelp.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navHelp, "navHelp");
			this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
			this.navHelp.Name = "navHelp";
			// 
			// actionAppsInventory
			// 
			resources.ApplyResources(this.actionAppsInventory, "actionAppsInventory");
			this.actionAppsInventory.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionAppsInventory.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionAppsInventory.Name = "actionAppsInventory";
			this.actionAppsInventory.StartsGroup = false;
			this.actionAppsInventory.TabStop = true;
			this.actionAppsInventory.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionAppsInventory.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionAppsInventory_LinkClicked);
			// 
			// helpAutoUninstallApplications
			// 
			resources.ApplyResources(this.helpAutoUninstallApplications, "helpAutoUninstallApplications");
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
				this.mniAddANewApplication,
				this.mniValidateApplicationsForAutoUninstall});
			this.contextMenuNode.Name = "contextMenuNode";
			resources.ApplyResources(this.contextMenuNode, "contextMenuNode");
			// 
			// mniAddANewApplication
			// 
			this.mniAddANewApplication.Name = "mniAddANewApplication";
			resources.ApplyResources(this.mniAddANewApplication, "mniAddANewApplication");
			this.mniAddANewApplication.Click += new System.EventHandler(this.mniAddANewApplication_Click);
			// 
			// mniValidateApplicationsForAutoUninstall
			// 
			this.mniValidateApplicationsForAutoUninstall.Name = "mniValidateApplicationsForAutoUninstall";
			resources.ApplyResources(this.mniValidateApplicationsForAutoUninstall, "mniValidateApplicationsForAutoUninstall");
			this.mniValidateApplicationsForAutoUninstall.Click += new System.EventHandler(this.mniValidateApplicationsForAutoUninstall_Click);
			// 
			// CAppApproval
			// 
			this.Caption = "Scheduled Scans Operations";
			this.ID = "idOperationsDeploy";
			this.Name = "CAppApproval";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.navigationControl, 0);
			this.Controls.SetChildIndex(this.splitter, 0);
			this.Controls.SetChildIndex(this.panelPageContent, 0);
			this.navigationControl.ResumeLayout(false);
			this.panelPageContent.ResumeLayout(false);
			this.panelContentMain.ResumeLayout(false);
			this.panelContentMain.PerformLayout();
			this.contextMenuInventory.ResumeLayout(false);
			this.panelMoreInfo.ResumeLayout(false);
			this.panelMoreInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
			this.contextMenuNode.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion


		#region sorting

		//
		// Two comparers are used:
		//        1. one for apps list view (covers inconsistencies regarding main item, sub items)
		//        2. one binary search and sort operations (no inconsistencies)
		int ComparerForApps( TAppItem app1, TAppItem app2 )
		{
			// Comparer for List.Sort. Entries are grouped first by iind, then ordered by the
			// chosen column, with the name or version breaking ties. The direction flag applies
			// only to the column and tie-break part.
			int retVal = 0;

			try {

				// Operands are reversed, so the entry with the larger iind value comes first.
				// Returning here skips the negation at the end, which keeps the grouping the same
				// in both directions.
				retVal = app2.iind.CompareTo( app1.iind );
				if (retVal != 0)
					return retVal;

				// The Unauthorized column is compared on the profile names joined by
				// Commons.GetStringFromSL, so the order follows the joined text rather than the
				// count of profiles.
				switch (sortColumn) {

					  case ColumnsIndices.Name:
						retVal = app1.name.CompareTo(app2.name);
						break;

					  case ColumnsIndices.Version:
						retVal = app1.version.CompareTo(app2.version);
						break;

					  case ColumnsIndices.Publisher:
						retVal = app1.publisher.CompareTo(app2.publisher);
						break;

					  case ColumnsIndices.Unauthorized:
						retVal = Commons.GetStringFromSL(app1.unauthorizedList).CompareTo(Commons.GetStringFromSL(app2.unauthorizedList)); 
						break;
				}

				// Ties break on version when sorting by name, and on name for the other columns.
				// Example: two "Foo" entries with versions "1" and "2", sorted by Name ascending,
				// give "1" first.
				if (retVal == 0) {
					if (sortColumn == ColumnsIndices.Name) {
						retVal = app1.version.CompareTo(app2.version);
					} else {
						retVal = app1.name.CompareTo(app2.name);
					}
				}

			} catch (Exception exc) {
				// A null field makes CompareTo throw; the exception is logged and the value
				// computed so far is used, 0 if none, so those two entries keep no defined order.
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			// Descending order is produced by negating the column result, e.g. 1 becomes -1.
			if (sortCriteriaIsAscending)
				return retVal;

			else
				return retVal * (-1);
		}

		#endregion


		#region framework communication		
		/// <summary>
		/// Reloads on a "Refresh" or "Refresh2" method, or on a "from framework" request whose
		/// first argument is a string containing "Refresh". It always returns null and logs any
		/// exception instead of passing it to the framework.
		/// </summary>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			try {
				LANDETROLog.LogInfo("Received request method \"{0}\" from module \"{1}\"", method, senderId);

				if (method == "Refresh" || method == "Refresh2") {
					InitialDBCheck();

				} else if (method == "from framework" && list.Length > 0 && list[0] is string) {

					string	xmlBuffer;

					xmlBuffer = list[0] as string;
					LANDETROLog.LogInfo("Received request \"{0}\" contains an XML: \"{1}\"", method, xmlBuffer);

					if (xmlBuffer.Contains("Refresh")) {
						InitialDBCheck();
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		    return null;
		}


		/// <summary>
		/// Clears the framework status bar whenever this page is selected, before the base handling
		/// runs.
		/// </summary>
		public override void OnSelect()
		{
			Framework.SetStatusBar("", -1, false);
 			base.OnSelect();
		}

		#endregion


		#region Check DB for profiles and apps

		//
		// Refreshing data and screen
		private void InitialDBCheck()
		{
			// Order matters. Scan results are loaded first so they become DetectedApps entries,
			// and profiles before configured apps because configured apps are filtered against
			// listProfs. Matching runs after every entry has its iind and lists, and the view size
			// is set last.
			try {
				LANDETROLog.LogInfo("Initial db check...");

				// All three collections are cleared because each loader only appends; without this
				// a refresh would duplicate rows and profile check items.
				listApps.Clear();
				listProfs.Clear();
				ckListProfiles.Items.Clear();

				LoadScanResultsApps();
				LoadProfiles();
				GetUnauthorizedAppsFromDatabase();

				listApps.Sort(ComparerForApps);

				ParseListForMatchers();

				// The new size plus Invalidate makes the view query every visible cell again from
				// the rebuilt listApps.
				listViewApps.VirtualListSize = listApps.Count;
				listViewApps.Invalidate();
				// wait a little for repainting since CheckForObsoleteInheritance causes problems for the first selections
				System.Threading.Thread.Sleep(150);
				SelectPreviousApp();

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Gets application index by its string (\name =\ \version \ publisher)
		// and selects it and makes it visible in list view
		private void SelectPreviousApp()
		{
			// Reselects the remembered application, falling back to row 0 when none is remembered
			// or it no longer exists. An empty list selects nothing.
			try {
				if (listApps.Count > 0) {

					int idx = -1;

					if (appToBeSelected != null) {
						idx = listApps.IndexOf(appToBeSelected);
					}

					if (idx == -1) {
						idx = 0;
					}

					if (idx < listApps.Count) {
						listViewApps.Select();
						listViewApps.SelectItem(idx, true);
						listViewApps.EnsureVisible(idx);
					}
				}
			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Generates a list of apps that have been found by other modules in the scans results table
		private void LoadScanResultsApps()
		{
			// Each result row becomes a DetectedApps entry with empty profile lists. The
			// connection is closed before the loop because the DataSet already holds the rows, and
			// NULL columns become empty strings because DBNull.ToString returns an empty string.
			try {
				GenericDbConnection	db = new GenericDbConnection();
				db.Connect();
				DataSet				resultSet = db.GetDataSet(Commons.APP_DB_QUERY);
				db.Close();
				DataTable			issueTable = resultSet.Tables[0];
	
				foreach (DataRow issueRow in issueTable.Rows) {
					TAppItem	item = new TAppItem();

					item.name = issueRow["AppName"].ToString();
					item.version = issueRow["AppVersion"].ToString();
					item.publisher = issueRow["AppPublisher"].ToString();
					item.iind = IconsIndices.DetectedApps;

					listApps.Add(item);
				}

				LANDETROLog.LogInfo("There are {0} applications found in scan results.", issueTable.Rows.Count);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Gets profiles list and searches and registers for each profile if "Scan for applications" operation is enabled or not
		// if so, only profiles containing this operation are displayed in check list profiles box
		private void LoadProfiles() 
		{
			// Walks all profiles with GetFirst and GetNext until the name comes back null. Only
			// profiles whose EnumerateInstalledApps operation reports "1" are kept. Each kept
			// profile is added to listProfs and ckListProfiles together, so their positions stay
			// parallel.
			string					profile = null;
			CRMIMODULELib.ProfileConfig opConfig = new CRMIMODULELib.ProfileConfigClass();
			CRMIMODULELib.OptionConfig	optionConfig = new CRMIMODULELib.OptionConfigClass();
			CRMIMODULELib.OperationConfig	operationConfig = new CRMIMODULELib.OperationConfigClass();

			try {

				operationConfig.ConnectToSnapshot("");
				optionConfig.ConnectToSnapshot("");
				opConfig.ConnectToSnapshot("");

				opConfig.GetFirst(ref profile);

				while (profile != null) {

					string	inSL;

					operationConfig.SetProfile(profile, 0);
					operationConfig.GetEnabled("EnumerateInstalledApps", out inSL);

					// Any ApplicationListAuthorized option value other than "0" marks the profile
					// ListsAuthorized; otherwise it keeps the type set by the TDbProfile
					// constructor.
					if (inSL == "1") {
						optionConfig.SetProfile(profile, 0);
						optionConfig.GetString("ApplicationListAuthorized", out inSL);

						TDbProfile	dbProf = new TDbProfile(profile);

						if (inSL != "0") {
							dbProf.appsType = ApplicationsListType.ListsAuthorized;
						}

						listProfs.Add(dbProf);
						ckListProfiles.Items.Add(profile);
					}

					opConfig.GetNext(ref profile);
				}

				// Shrinks the box to Items.Count * 15 + 4, e.g. 3 profiles give 49; it only ever
				// shrinks, never grows past the designer height.
				if (ckListProfiles.Items.Count * 15 + 4 < ckListProfiles.Height) {
					ckListProfiles.Height = ckListProfiles.Items.Count * 15 + 4;
				}

				LANDETROLog.LogInfo("A total of {0} profile were loaded that perform checks for applications.", listProfs.Count);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}
		#endregion


		#region database retrieval and processing

		//
		// Gets info (about applications) from the database
		private void GetUnauthorizedAppsFromDatabase()
		{
			// Walks every configured application record and files the record's profile into the
			// unauthorized or authorized list of the matching entry, depending on the profile's
			// type. Records for profiles not in listProfs are ignored.
			try {
				appsConfig.ConnectToSnapshot("");
				appsConfig.SetProfile("");

				string	appName;
				appsConfig.GetFirst(out appName);

				while (appName != null) {

					string	appPublisher;
					appsConfig.GetCurrentApplicationPublisher(out appPublisher);


					string	appVersion;
					appsConfig.GetCurrentApplicationVersion(out appVersion);


					string	appProfile;
					appsConfig.GetCurrentApplicationProfile(out appProfile);

					int resProf = listProfs.IndexOf(new TDbProfile(appProfile));
					// GetNext must be called before continue; otherwise appName never changes and
					// the loop never ends.
					if (resProf == -1) {
						appsConfig.GetNext(out appName);
						continue;
					}

					TAppItem	testApp = new TAppItem();

					testApp.name = appName;
					testApp.publisher = appPublisher;
					testApp.version = appVersion;

					// IndexOf uses TAppItem equality, so a configured application equal to a
					// scanned one joins that entry instead of adding a second row.
					int res = listApps.IndexOf(testApp);
					// A configuration-only application becomes a new PofileApps entry holding only
					// this record's profile.
					if (res == -1) {

						if (listProfs[resProf].appsType == ApplicationsListType.ListsUnauthorized) {
							testApp.unauthorizedList.Add(appProfile);

						} else {
							testApp.authorizedList.Add(appProfile);
						}

						testApp.iind = IconsIndices.PofileApps;
						listApps.Add(testApp);

					} else {
						// A scanned entry that is also configured becomes a profile entry but is
						// flagged merged, so the matching code keeps treating it as a detected
						// target as well.
						if (listApps[res].iind == IconsIndices.DetectedApps) {
							listApps[res].iind = IconsIndices.PofileApps;
							listApps[res].merged = true;
						}

						if (listProfs[resProf].appsType == ApplicationsListType.ListsUnauthorized) {
							// The unauthorized list is kept free of duplicates; authorized
							// profiles are appended as read.
							if (!listApps[res].unauthorizedList.Contains(appProfile)) {
								listApps[res].unauthorizedList.Add(appProfile);
							}
						} else {
							listApps[res].authorizedList.Add(appProfile);
						}
					}

					appsConfig.GetNext(out appName);
				}
			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		/// <summary>
		/// Pushes every PofileApps entry's lists onto the entries it matches, through
		/// UpdateMatchingApplicationsFor. With repaintItems, the rows it returns are repainted and
		/// the view is updated at once.
		/// </summary>
		private void ParseListForMatchers(bool repaintItems)
		{
			try {
				List<int> affectedApps = null;

				foreach (TAppItem app in listApps) {

					if (app.iind != IconsIndices.PofileApps)
						continue;

					affectedApps = UpdateMatchingApplicationsFor(repaintItems, app);
				}

				if (repaintItems == true && affectedApps != null) {
					foreach (int affectdApp in affectedApps) {
						listViewApps.RepaintItem(affectdApp, true);
					}

					listViewApps.Update();
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		/// <summary>
		/// Used by InitialDBCheck without repainting, since the whole view is invalidated right
		/// after.
		/// </summary>
		private void ParseListForMatchers()
		{
			ParseListForMatchers(false);
		}


		/// <summary>
		/// Overload for additions: no unchecked profile, so no obsolete check runs.
		/// </summary>
		private List<int> UpdateMatchingApplicationsFor(bool repaintItems, TAppItem app)
		{
			return UpdateMatchingApplicationsFor(repaintItems, app, false);
		}


		// Returns: list of index (in yilistApps) whose display needs refreshing 
		private List<int> UpdateMatchingApplicationsFor(bool repaintItems, TAppItem app, bool profileWasUnchecked)
		{
			List<int> affectedList = new List<int>();
			List<int> applyToList = new List<int>();

			try {

				for (int i = 0; i < listApps.Count; i++) {

					// Targets are detected apps, plus merged apps, the matcher itself included: it
					// matches itself, so its own authorized profiles leave its unauthorized list.
					if (		listApps[i].iind != IconsIndices.DetectedApps 
							 && listApps[i].merged == false)
						continue;


					bool	affected = false;

					// A mismatch in this direction sends control to the not-matched branch, which
					// handles whitelisting profiles.
					if (app.IsMatcherFor(listApps[i])) {

						//
						// app installs an already detected app
						foreach (string unathorizedProfile in app.unauthorizedList) {

							if (!listApps[i].unauthorizedList.Contains(unathorizedProfile)) {
								affected = true;
								listApps[i].unauthorizedList.Add(unathorizedProfile);
							}
						}

						//
						// remove detected app from authorized lists, in case it is a matcher for some
						foreach (string authorizedProfile in app.authorizedList) {
							listApps[i].unauthorizedList.Remove(authorizedProfile);
						}

						// When a profile was just unchecked, the obsolete check's result replaces
						// the flag, because it may remove profiles that the adding above did not
						// touch.
						if (profileWasUnchecked) {
							affected = CheckForObsoleteIheritance(app, i);
						}

					} else {

						// app is not a matcher; it might be matched by a login applied to listProfs[openedProfilesForItem]
						foreach (string authorizedProfile in app.authorizedList) {

							int	profileIdx = listProfs.IndexOf(new TDbProfile(authorizedProfile));

							// A profile already applied to every target in an earlier pass is
							// skipped, so each authorized-list profile spreads to non-matched
							// targets only once per load.
							if (listProfs[profileIdx].appliedToApplications)
								// only those in the list were not yet verified
								continue;

							// for each profile, update profile as being applied
							// the list is updated below ( out of the foreach )
							applyToList.Add(profileIdx);

							if (!listApps[i].unauthorizedList.Contains(authorizedProfile)) {
								affected = true;
								listApps[i].unauthorizedList.Add(authorizedProfile);
							}
						}
					}

					// Row indexes are collected only when the caller repaints, and each only once.
					if (repaintItems && affected) {
						if (!affectedList.Contains(i)) {
							affectedList.Add(i);
						}
					}
				}

				// finaly mark later optimiser list elements as being processed
				foreach (int idx in applyToList) {
					listProfs[idx].appliedToApplications = true;
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return affectedList;
		}


		// After an removing an profile from an application profile list, we might encounter a matching discrepancy
		// when this app is not an matcher but one of the other listed detected apps is not unauthorized.
		// The heuristic we apply is checking if any matching app (for this one) has this app in its authorized list.
		//
		// returns: true when category changed 
		private bool CheckForObsoleteIheritance(TAppItem profileApp, int matchingAppIdx)
		{
			// Runs after a profile was removed from profileApp. A profile stays on the target only
			// if another matcher still grants it. Otherwise it is dropped and true is returned.
			bool	retVal = false;

			try {
				// Iterates a copy because matching profiles are removed from the target's own list
				// inside the loop.
				foreach (string profile in new List<string>(listApps[matchingAppIdx].unauthorizedList)) {

					if (!profileApp.unauthorizedList.Contains(profile)) {

						List<int> matchersList = new List<int>();
						List<int> notMatchersList = new List<int>();

						GetMatchersAndNotMatchersFor(listApps[matchingAppIdx], ref matchersList, ref notMatchersList);

						bool	obsolete = true;
						foreach (int idx in matchersList) {

							// profileApp itself may be in matchersList, and its lists are the ones
							// that just changed, so it is skipped by reference.
							if (listApps[idx] == profileApp)
								continue;

							// For a detected-only target, the in-memory lists of other matchers
							// decide. For a merged target, the configuration is asked whether the
							// matcher has a record on that profile.
							if (listApps[matchingAppIdx].iind == IconsIndices.DetectedApps) {
								if (listApps[idx].unauthorizedList.Contains(profile)) {
									obsolete = false;
									break;
								}
							} else {
								if (appsConfig.ExistsApplication(profile, listApps[idx].name, listApps[idx].version, listApps[idx].publisher, 1) == 1) {
									obsolete = false;
									break;
								}
							}
						}


						// On a ListsAuthorized profile, the target is unauthorized by absence
						// whenever some non-matcher lists that profile as authorized, so such a
						// listing also keeps the profile.
						if (obsolete && listProfs[listProfs.IndexOf(new TDbProfile(profile))].appsType == ApplicationsListType.ListsAuthorized) {

							foreach (int idx in notMatchersList) {
								if (listApps[idx].authorizedList.Contains(profile)) {
									obsolete = false;
									break;
								}
							}
						}

						if (obsolete) {
							retVal = true;
							listApps[matchingAppIdx].unauthorizedList.Remove(profile);
						}
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}


		//
		// Returns resulting matcher of app, for profile
		// Or: the one that remains after a detected one is removed
		//     the one that will be ignored after the a detected one is added
		// returns null if none exists
		//
		// profile has to be checked, otherwise we might get a different app that shares the same list with app
		public TAppItem GetMatcherForAppAndProfile(TAppItem app, string profile)
		{
			// Returns the first matcher of app, other than app itself, whose list for profile fits
			// that profile's type. For a ListsUnauthorized profile this is the unauthorized list,
			// else the authorized list. It returns null when none exists or the profile is
			// unknown.
			TAppItem	retApp = null;

			try {

				List<int> matchersList = new List<int>();
				List<int> notMatchersList = new List<int>();

				GetMatchersAndNotMatchersFor(app, ref matchersList, ref notMatchersList);

				int		originalProfileResult = listProfs.IndexOf(new TDbProfile(profile));
				bool	usesUnauthorizeList;
				if (originalProfileResult != -1) {
					usesUnauthorizeList =  listProfs[originalProfileResult].appsType == ApplicationsListType.ListsUnauthorized;

				} else {
					LANDETROLog.LogError("Failed to find profile {0} in db list", profile);
					return retApp;
				}

				foreach (int i in matchersList) {

					if (listApps[i] == app)
						continue;

					if (usesUnauthorizeList) {
						if (listApps[i].unauthorizedList.Contains(profile)) {
							retApp = listApps[i];
							break;
						}
					} else {
						if (listApps[i].authorizedList.Contains(profile)) {
							retApp = listApps[i];
							break;
						}
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retApp;
		}


		void GetMatchersAndNotMatchersFor(TAppItem app, ref List<int> matchersList, ref List<int> notMatchersList)
		{
			// Splits every PofileApps entry by whether it matches app, including app itself if it
			// matches. The caller's lists are appended to, not cleared, so callers pass fresh
			// lists.
			try {

				for (int i = 0; i < listApps.Count; i++) {

					TAppItem	itApp = listApps[i];
					
					// only application profile apps can be matchers...
					if (   itApp.iind != IconsIndices.PofileApps)
						continue;

					if (itApp.IsMatcherFor(app)) {
						matchersList.Add(i);
					} else {
						notMatchersList.Add(i);
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Gets list of detected applications matched by "profile app passed as argument"
		//
		public List<int> GetMatchingFor(TAppItem app)
		{
			// Reverse direction: collects detected or merged entries, other than app, that app
			// matches. A target matches when its publisher and name contain app's and its version
			// starts with app's, ignoring case. Example: app "Edit"/"2"/"Acme" matches "Acme
			// Editor"/"20.1"/"ACME Inc". Empty app fields match everything, since Contains and
			// StartsWith accept an empty string.
			List<int>	retVal = new List<int>();

			try {

				for (int i = 0; i < listApps.Count; i++)
				{
					TAppItem	itApp = listApps[i];

					if (itApp == app)
						continue;

					// only detected apps can be matched...
					if (itApp.iind != IconsIndices.DetectedApps && itApp.merged == false )
						continue;

					// "MATCHED" :   app (as an profile app) must containt listApps[i] (as as detected app) elements
					if (!itApp.publisher.ToUpper().Contains(app.publisher.ToUpper()))
						continue;

					if (!itApp.version.ToUpper().StartsWith(app.version.ToUpper()))
						continue;

					if (!itApp.name.ToUpper().Contains(app.name.ToUpper()))
						continue;

					retVal.Add(i);
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}



		//
		// Gets list of detected applications that has to be ignored, not being matched  by "profile app passed as argument"
		//
		List<int> GetNotMatchingFor(TAppItem app)
		{
			// The complement of GetMatchingFor over the same targets, app excluded, using the same
			// three case-insensitive tests.
			List<int>	retVal = new List<int>();

			try {

				for (int i = 0; i < listApps.Count; i++)
				{
					TAppItem	itApp = listApps[i];

					if (itApp == app)
						continue;

					// only detected apps can be matched...
					if (itApp.iind != IconsIndices.DetectedApps && itApp.merged == false )
						continue;

					// "MATCHED" :   app (as an profile app) must containt listApps[i] (as as detected app) elements
					bool	matched = false;

					if (itApp.publisher.ToUpper().Contains(app.publisher.ToUpper())) {
						if (itApp.version.ToUpper().StartsWith(app.version.ToUpper())) {
							if (itApp.name.ToUpper().Contains(app.name.ToUpper())) {
								matched = true;
							}
						}
					}

					if (!matched) {
						retVal.Add(i);
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}

		//
		// Gets lists of detected applications that are matched  by "profile app passed as argument"
		//     and these are not matched
		void GetMatchingAndNotMatchingFor(TAppItem app, ref List<int> matchingList, ref List<int> notMatchingList)
		{
			// Splits DetectedApps entries only, merged ones not included, into matched and not
			// matched by app. Unlike the two methods above, the comparisons here are
			// case-sensitive.
			try {

				for (int i = 0; i < listApps.Count; i++)
				{
					TAppItem	itApp = listApps[i];

					// only detected apps can be matched...
					if (itApp.iind == IconsIndices.DetectedApps) {

						if (itApp.publisher.Contains(app.publisher))
							if (itApp.version.StartsWith(app.version))
								if (itApp.name.Contains(app.name))
								{
									matchingList.Add(i);
									continue;
								}

						notMatchingList.Add(i);
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}

		#endregion


		#region ListView component feeding and events

		/// <summary>
		/// Clicking the sorted column again flips the direction; another column starts ascending.
		/// The profiles box is hidden first because the rows are about to move.
		/// </summary>
		void listViewApps_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == (int)sortColumn) {
				sortCriteriaIsAscending = !sortCriteriaIsAscending;

			} else {
				sortColumn = (ColumnsIndices)e.Column;
				sortCriteriaIsAscending = true;
			}

			ckListProfiles.Visible = false;

			//and then sort:
			ListViewUtils.ClearHeaderImages(this.listViewApps);
			if (sortCriteriaIsAscending) {
				ListViewUtils.SetHeaderImage(listViewApps.Columns[e.Column], (int)IconsIndices.Ascending);
			} else {
				ListViewUtils.SetHeaderImage(listViewApps.Columns[e.Column], (int)IconsIndices.Descending);
			}

			// Sorting rearranges listApps itself, and Refresh makes the virtual view query the new
			// order.
			listApps.Sort(ComparerForApps);

			listViewApps.Refresh();
		}
		

		/// <summary>
		/// The virtual list calls this for each visible cell. The out value must be set on every
		/// path, so the default case and the catch both return an empty string.
		/// </summary>
		void listViewApps_QueryItemText(int item, int subItem, out string text)
		{
			try {
				switch ((ColumnsIndices)subItem) {

					  case ColumnsIndices.Name:
						text = listApps[item].name;
						break;

					  case ColumnsIndices.Version:
						text = listApps[item].version;
						break;

					  case ColumnsIndices.Publisher:
						text = listApps[item].publisher;
						break;

					  case ColumnsIndices.Unauthorized:

						string s = Commons.GetStringFromSL(listApps[item].unauthorizedList);
						// An empty unauthorized list shows the IDS_Empty resource text instead of
						// a blank cell.
						if (s == "") {
							s = Properties.Resources.IDS_Empty;
						}
						
						text = s;
						break;

					default:
						text = "";
						LANDETROLog.LogError("Text was requested for an inexistent cell: [{0};{1}", item, subItem);
						return;
				}
			} catch (Exception exc) {
				text = "";
				LANDETROLog.LogError("Exception caught for (Item: {1}; Subitem{2}; List count: {3}) : {0}", exc.Message, item, subItem, listApps.Count);
			}
			
		}


		/// <summary>
		/// Only the name column gets an icon, whose index is the entry's iind value; other columns
		/// stay at -1.
		/// </summary>
		void listViewApps_QueryItemImage(int item, int subItem, out int imageIndex)
		{
			imageIndex = -1;
			try {
				switch ((ColumnsIndices)subItem) {

					  case ColumnsIndices.Name:
						imageIndex = (int)listApps[item].iind;
						break;
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		void listViewApps_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectionChanged();
		}


		/// <summary>
		/// Configure is enabled for any selection. Remove is enabled only for PofileApps rows,
		/// since detected-only rows have no configuration record of their own. With no selection
		/// both are disabled and the find position resets.
		/// </summary>
		void SelectionChanged()
		{
			try {

				if (listViewApps.SelectedIndices.Count == 0)  {

					btnRemove.Enabled = false;
					btnConfigure.Enabled = false;
					actionRemove.Enabled = false;
					actionConfigure.Enabled = false;
					lastFindIndex = -1;

				} else {

					btnConfigure.Enabled = true;
					actionConfigure.Enabled = true;

					int		i = listViewApps.GetNextSelectedItem(-1);
					lastFindIndex = i;

					if (listApps[i].iind == IconsIndices.PofileApps) {

						btnRemove.Enabled = true;
						actionRemove.Enabled = true;

					} else {

						btnRemove.Enabled = false;
						actionRemove.Enabled = false;
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Module-2-module communication (mainly Deployment)
		//
		private void ModuleComm(string modCommID)
		{
			// Sends another module a request whose XML carries this module's name and the given
			// id.
			string		appXML = String.Format(Commons.MOD_COMM_XML, Commons.MODULE_NAME, modCommID);
			Framework.SendRequest(Commons.MODULE_ID, modCommID, "NOT_USED", true, appXML);
		}


		//
		// Colors profile listed applications with darkblue
		// Colors non matched unauthorize profile listed applications with darkgray	
		//
		void listViewApps_QueryItemColor(int idx, int subItem, out Color textColor, out Color textBackground)
		{
			// Profile entries draw their first three columns in dark blue. The column at index 3,
			// columnUnauthorized in the designer order, turns dark gray when the entry has no
			// unauthorized profiles, whatever its kind.
			textBackground = Color.White;
			textColor = Color.Black;

			try {

				if (listApps[idx].iind == IconsIndices.PofileApps) {

					switch ((ColumnsIndices)subItem) {

						  case ColumnsIndices.Name:
						  case ColumnsIndices.Version:
						  case ColumnsIndices.Publisher:
							textColor = Color.DarkBlue;
							break;
					}
				}

				if (subItem == 3 && listApps[idx].unauthorizedList.Count == 0 ) {
					textColor = Color.DarkGray;
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		//
		void listViewApps_MouseDown(object sender, MouseEventArgs e)
		{
			// A press on the unauthorized column opens the configure wizard for that row. A press
			// elsewhere only clears the row the profiles box belongs to.
			bool	more;
			int		which;

			int idx = listViewApps.HitTest(e.X, e.Y, out more, out which);

			if (which == (int)ColumnsIndices.Unauthorized) {

				ConfigureApp(idx);

			} else {
				openedProfilesForItem = -1;
			}
		}

		/// <summary>
		/// Remembers the application's identity before the dialog so the reload can reselect it.
		/// Any result except Cancel reloads everything from the configuration, so whatever the
		/// wizard changed is shown.
		/// </summary>
		private void ConfigureApp(int index)
		{
			try {
				ConfigureAppWizard wiz = new ConfigureAppWizard();
				wiz.parent = this;
				wiz.app = listApps[index];

				appToBeSelected = new TAppItem();

				appToBeSelected.name = listApps[index].name;
				appToBeSelected.publisher = listApps[index].publisher;
				appToBeSelected.version = listApps[index].version;

				DialogResult	res = wiz.ShowDialog();
				if (res != DialogResult.Cancel) {
					listViewApps.Cursor = Cursors.WaitCursor;
					InitialDBCheck();
					listViewApps.Cursor = Cursors.Default;
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		// command output: subitems are registered with bold except for subitems #3
		//                 if app is not registered in an profile, its profile listed values are in dark blue
		//
		// normal: the item font style is bold
		void listViewApps_QueryItemFontStyle(int idx, int subItem, out FontStyle fontStyle)
		{
			// Same rule as the colors: profile entries are bold in their first three columns, and
			// an empty unauthorized cell is italic.
			fontStyle = FontStyle.Regular;			
			try {

				if (listApps[idx].iind == IconsIndices.PofileApps) {
					switch ((ColumnsIndices)subItem) {

						  case ColumnsIndices.Name:
						  case ColumnsIndices.Version:
						  case ColumnsIndices.Publisher:
							fontStyle = FontStyle.Bold;
							break;
					}
				}

				if (subItem == 3 && listApps[idx].unauthorizedList.Count == 0 ) {
					fontStyle = FontStyle.Italic;
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		void listViewApps_Leave(object sender, EventArgs e)
		{
			// Focus moving from the list into the profiles box must not hide it; any other focus
			// move does.
			if (ckListProfiles.Focused == false) {
					ckListProfiles.Visible = false;
			}
		}


		void listViewApps_MouseMove(object sender, MouseEventArgs e)
		{
			// Shows a hand cursor only over column 3, which reacts to a press, and only while the
			// profiles box is hidden.
			if (ckListProfiles.Visible == true) {
				listViewApps.Cursor = Cursors.Arrow;
			} else {
				bool	more;
				int		which;
				int idx = listViewApps.HitTest(e.X, e.Y, out more, out which);

				if (which == 3) {
					listViewApps.Cursor = Cursors.Hand;				
				} else {
					listViewApps.Cursor = Cursors.Default;
				}
			}
		}


		#endregion






		#region missdle menu operations (add/remove/carry out until the end others)

		//
		// Checked profiles updates
		void ckListProfiles_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the state changes, so assigning e.NewValue overrides the
			// user's click. Events raised while the box is hidden are ignored.
			try {
	            if (ckListProfiles.Visible == false) {
					return;
				}

				string	ckProfile = ckListProfiles.Items[e.Index].ToString();

				if (e.NewValue == CheckState.Checked) {

					// The validation may refuse the change by returning the old state, and it
					// writes to the configuration when it accepts.
					e.NewValue = ValidateUnauthorizeOnProfileCheck(ckProfile);

				} else  {

					e.NewValue = ValidateUnauthorizeOnProfileUncheck(ckProfile);

					// An entry left with no profile at all after an uncheck reverts to a detected
					// entry if merged. Otherwise it is removed from listApps, the box is hidden,
					// and the change is cancelled so no matching update runs.
					if (listApps[openedProfilesForItem].unauthorizedList.Count == 0 && listApps[openedProfilesForItem].authorizedList.Count == 0) {
						if (listApps[openedProfilesForItem].merged == true) {
							listApps[openedProfilesForItem].iind = IconsIndices.DetectedApps;

						} else {
							listApps.RemoveAt(openedProfilesForItem);

							ckListProfiles.Visible = false;
							e.NewValue = e.CurrentValue;
						}
					}
				}

				List<int>	affectedApps = null;

				// Matching is recomputed only when the state really changed, and the unchecked
				// flag turns on the obsolete-profile check.
				if (e.NewValue != e.CurrentValue) {
					affectedApps = UpdateMatchingApplicationsFor(true, listApps[openedProfilesForItem], e.NewValue == CheckState.Unchecked);
				}
				listViewApps.RepaintItem(openedProfilesForItem, false);

				if (affectedApps != null) {
					foreach (int idx in affectedApps) {
						listViewApps.RepaintItem(idx, true);
					}
				
					listViewApps.Update();
				}

				// The validation page is told to refresh even when the change was refused.
				SendRefreshMessage();

				// register list should be sorted again
				needsReordering = true;

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// See if changing authlist content status needs changes
		//
		// profile passed is removed from authorize list
		//     if none whitelisting profile is present =\ no changes are allowed oth. we end up with a orphan
		// returns the check status of ckpList
		CheckState ValidateUnauthorizeOnProfileUncheck(string ckProfile)
		{
			// Unchecking a profile in the unauthorized column means authorizing the app there. On
			// a ListsAuthorized profile this adds it to the authorized list and writes a record.
			// On an unauthorized-list profile, a profile entry's record is deleted. A
			// detected-only row's mark comes from a matcher, so the uncheck is refused and the
			// user may jump to that matcher.
			CheckState	retVal = CheckState.Unchecked;

			try {

				int originalProfileResult = listProfs.IndexOf(new TDbProfile(ckProfile));

				if (listProfs[originalProfileResult].appsType == ApplicationsListType.ListsAuthorized) {
					AppApplicationAsAuthorizedToProfile(ckProfile);

				} else  {

					if (listApps[openedProfilesForItem].iind == IconsIndices.DetectedApps) {

						// Refused by default; a detected row cannot drop a profile that a matching
						// profile entry imposes.
						retVal = CheckState.Checked;

						int		matchingWhitelistIdx = -1;

						for (int i = 0; i < listApps.Count; i++) {
							if (listApps[i].iind == IconsIndices.PofileApps && listApps[i].IsMatcherFor(listApps[openedProfilesForItem]) && listApps[i].unauthorizedList.Contains(ckProfile)) {
								matchingWhitelistIdx = i;
								break;
							}
						}
						if (matchingWhitelistIdx != -1) {

							DialogResult	dialogResult;
							dialogResult = MessageBox.Show(String.Format(Properties.Resources.IDS_MessageCantAuthorizeHasMatcher, listApps[matchingWhitelistIdx].GetApplicationString(), ckProfile), Commons.DialogCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

							// OK hides the box and selects the matcher row, so the user edits the
							// entry that actually carries the profile.
							if (dialogResult == DialogResult.OK) {
								ckListProfiles.Visible = false;

								listViewApps.SelectItem(matchingWhitelistIdx, true);
								listViewApps.Select();
								listViewApps.EnsureVisible(matchingWhitelistIdx);
							}

						} else {
							LANDETROLog.LogError("An unauthorized detected application [{0} (Version: {1}, Publisher: {2})] has been found; for which we couldn't find a matcher on {3} profile which unauthorizes only listed application",
								listApps[openedProfilesForItem].name, listApps[openedProfilesForItem].version, listApps[openedProfilesForItem].publisher, ckProfile);
						}

					} else {

						listApps[openedProfilesForItem].unauthorizedList.Remove(ckProfile);
						appsConfig.DeleteApplicationByValues(listApps[openedProfilesForItem].name, listApps[openedProfilesForItem].version, listApps[openedProfilesForItem].publisher, ckProfile);
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}


		/// <summary>
		/// If the profile is already in the edited row's unauthorized list, the user is asked.
		/// Cancel returns true; OK removes the profile from that list in memory only.
		/// </summary>
		bool ConflictsWithUnauthorized(string ckProfile)
		{
			bool	retVal = false;

			try {

				int	alreadyExists;
				alreadyExists = listApps[openedProfilesForItem].unauthorizedList.IndexOf(ckProfile);

				if (alreadyExists != -1) {

					DialogResult	dialogResult;
					dialogResult = MessageBox.Show(String.Format(Properties.Resources.IDS_MB_PfIgnAlreadyUath, ckProfile), Commons.DialogCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
					if (dialogResult == DialogResult.Cancel) {
						retVal = true;
					} else {
						listApps[openedProfilesForItem].unauthorizedList.RemoveAt(alreadyExists);
					}
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}


		//
		// See if changing authlist content status passed apply changes
		//
		// profile passed is added to authorize list
		//     if none unauthorized profile is present we have a no rule conflict, so no changes are allowed
		// returns the check status of ckpList
		CheckState ValidateUnauthorizeOnProfileCheck(string ckProfile)
		{
			// Checking a profile means unauthorizing the app there. On an unauthorized-list
			// profile it is added and written, and the method returns Checked. On a
			// ListsAuthorized profile the check is refused: a detected row is pointed to the
			// matcher that authorizes it, and a profile entry gets an error message.
			CheckState	retVal = CheckState.Checked;

			try {

				int originalProfileResult = listProfs.IndexOf(new TDbProfile(ckProfile));

				if (listProfs[originalProfileResult].appsType == ApplicationsListType.ListsAuthorized) {

					retVal = CheckState.Unchecked;

					 if (listApps[openedProfilesForItem].iind == IconsIndices.DetectedApps) {

						DialogResult	dialogResult;
						int				matchingWhitelistIdx = -1;

						for (int i = 0; i < listApps.Count; i++) {
							if (listApps[i].iind == IconsIndices.PofileApps && listApps[i].IsMatcherFor(listApps[openedProfilesForItem]) && listApps[i].authorizedList.Contains(ckProfile)) {
								matchingWhitelistIdx = i;
								break;
							}
						}
						if (matchingWhitelistIdx != -1) {
							dialogResult = MessageBox.Show(String.Format(Properties.Resources.IDS_MessageCantUnauthorizeHasMatcher, listApps[matchingWhitelistIdx].GetApplicationString(), ckProfile),    Commons.DialogCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
							if (dialogResult == DialogResult.OK) {
								ckListProfiles.Visible = false;

								listViewApps.SelectItem(matchingWhitelistIdx, true);
								listViewApps.Select();
								listViewApps.EnsureVisible(matchingWhitelistIdx);
							}

						} else {
							LANDETROLog.LogError("An authorized detected application [{0} (Version: {1}, Publisher: {2})] has been found; for which we couldn't find a matcher on {3} profile which authorizes only listed application",
								listApps[openedProfilesForItem].name, listApps[openedProfilesForItem].version, listApps[openedProfilesForItem].publisher, ckProfile);
						}

					 } else {
						 MessageBox.Show(String.Format(Properties.Resources.IDS_MessageCantUnauthorize, ckProfile), Commons.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					 }

				} else  {
					AppApplicationAsUnauthorizedToProfile(ckProfile);
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}


		private void AppApplicationAsUnauthorizedToProfile(string ckProfile)
		{
			// The in-memory list is updated before the configuration write. The Set calls apply to
			// the record that AddApplicationByProfile just made current, so they must follow it.
			try {			

				listApps[openedProfilesForItem].unauthorizedList.Add(ckProfile);
				listApps[openedProfilesForItem].iind = IconsIndices.PofileApps;

				appsConfig.AddApplicationByProfile(listApps[openedProfilesForItem].name, ckProfile);
				appsConfig.SetCurrentApplicationPublisher(listApps[openedProfilesForItem].publisher);
				appsConfig.SetCurrentApplicationVersion(listApps[openedProfilesForItem].version);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Same sequence as the unauthorized case, filing the profile in the authorized list
		/// instead.
		/// </summary>
		private void AppApplicationAsAuthorizedToProfile(string ckProfile)
		{
			try {			

				listApps[openedProfilesForItem].authorizedList.Add(ckProfile);
				listApps[openedProfilesForItem].iind = IconsIndices.PofileApps;

				appsConfig.AddApplicationByProfile(listApps[openedProfilesForItem].name, ckProfile);
				appsConfig.SetCurrentApplicationPublisher(listApps[openedProfilesForItem].publisher);
				appsConfig.SetCurrentApplicationVersion(listApps[openedProfilesForItem].version);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Asks the idAutoUninstallValidation page to reload; a failure is only logged.
		/// </summary>
		public void SendRefreshMessage()
		{
			try {
                Framework.SendRequest(ID, "idAutoUninstallValidation", "Refresh", false, null);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		void ckListProfiles_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape, Return and Tab close the profiles box and give focus back to the list, which
			// also triggers any pending resort.
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab) {
				ckListProfiles.Visible = false;
				listViewApps.Focus();
			}
		}


		void btnAdd_Click(object sender, EventArgs e)
		{
			AddNewApp();
		}


		/// <summary>
		/// Runs the add wizard. For each chosen profile that has no record of the app yet, a record
		/// is written, then the app is added to or merged into listApps and its matches are
		/// updated. If every profile already had the app, only a warning is shown.
		/// </summary>
		void AddNewApp()
		{
			try {
				LANDETROLog.LogInfo("Add was clicked");

				AppInventoryWizard		wiz = new AppInventoryWizard();
				LANDETROLog.LogInfo("Add wiz created");

				wiz.parent = this;
				DialogResult	res = wiz.ShowDialog(this);
				
				LANDETROLog.LogInfo("Add wiz closed");
				
				if (res == DialogResult.OK) {

					LANDETROLog.LogInfo("Add wiz finished with OK");

					List<int>	affectedApps = null;
					bool	atLeastOne = false;

					// On a profile that lists authorized applications, an application is unauthorized
					// by not being listed there: nothing is written or kept for it on such a profile.
					for (int i = wiz.listUnauthroizedOnProfiles.Count - 1; i >= 0; i--) {
						if (listProfs[listProfs.IndexOf(new TDbProfile(wiz.listUnauthroizedOnProfiles[i]))].appsType == ApplicationsListType.ListsAuthorized)
							wiz.listUnauthroizedOnProfiles.RemoveAt(i);
					}

					// add it to db first
					foreach (string pf in wiz.listUnauthroizedOnProfiles) {
						// A non-zero result means the app already exists on that profile, so it is
						// skipped. atLeastOne records whether anything was written.
						if (appsConfig.ExistsApplication(pf, wiz.appName, wiz.appVersion, wiz.appPublisher, 1) != 0) {
							continue;
						}

						atLeastOne = true;

						appsConfig.AddApplicationByProfile(wiz.appName, pf);
						appsConfig.SetCurrentApplicationVersion(wiz.appVersion);
						appsConfig.SetCurrentApplicationPublisher(wiz.appPublisher);
					}

					// add it to local memory
					if (atLeastOne ) {

						TAppItem	newApp = new TAppItem();
						newApp.name = wiz.appName;
						newApp.version = wiz.appVersion;
						newApp.publisher = wiz.appPublisher;

						int idx = listApps.IndexOf(newApp);
						if (idx == -1 ) {

							foreach (string pf in wiz.listUnauthroizedOnProfiles) {
								if (listProfs[listProfs.IndexOf(new TDbProfile(pf))].appsType == ApplicationsListType.ListsUnauthorized) {
									newApp.unauthorizedList.Add(pf);

								} else  {
									newApp.authorizedList.Add(pf);
								}
							}
							newApp.iind = IconsIndices.PofileApps;

							listApps.Add(newApp);
							// Sorting before the matching update makes the returned indexes refer
							// to sorted positions; the new entry's own row is then found again by
							// IndexOf.
							listApps.Sort(ComparerForApps);

							affectedApps = UpdateMatchingApplicationsFor(true, newApp);
							affectedApps.Add(listApps.IndexOf(newApp));

						} else {
							// An existing entry, e.g. a detected one, becomes a profile entry and
							// gains the chosen profiles without duplicates.
							listApps[idx].iind = IconsIndices.PofileApps;
							foreach (string pf in wiz.listUnauthroizedOnProfiles) {
								if (listProfs[listProfs.IndexOf(new TDbProfile(pf))].appsType == ApplicationsListType.ListsUnauthorized) {
									if (listApps[idx].unauthorizedList.Contains(pf) == false) {
										listApps[idx].unauthorizedList.Add(pf);
									}
								} else  {
									if (listApps[idx].authorizedList.Contains(pf) == false) {
										listApps[idx].authorizedList.Add(pf);
									}
								}
							}

							affectedApps = UpdateMatchingApplicationsFor(true, listApps[idx]);
							affectedApps.Add(idx);
						}

					} else {
						TAppItem	newApp = new TAppItem();
						newApp.name = wiz.appName;
						newApp.version = wiz.appVersion;
						newApp.publisher = wiz.appPublisher;
						MessageBox.Show(String.Format(Properties.Resources.IDS_MessageCantAdd, newApp.GetApplicationString()), Commons.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// The view size is updated on every OK path. Repainting happens only when some
					// rows were changed.
					listViewApps.VirtualListSize = listApps.Count;

					if (affectedApps != null) {
						listViewApps.Refresh();
					}

					SendRefreshMessage();
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		void btnRemove_Click(object sender, EventArgs e)
		{
			RemoveSelectedApp();
		}


		void RemoveSelectedApp()
		{
			try {
				// Only profile entries can be removed. Detected-only rows return without asking.
				int		i = listViewApps.GetNextSelectedItem(-1);

				if (listApps[i].iind != IconsIndices.PofileApps)
					return;

				DialogResult	res = MessageBox.Show(Properties.Resources.IDS_MessageSureRemove, Commons.DialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res == DialogResult.Yes) {

					List<TCompareAppItem>	affectedApps = new List<TCompareAppItem>();
					// Previews the side effects first. When any matched entry would change,
					// RemoveEffects shows them, and Cancel there aborts with nothing written.
					int						nr = GetAffectedApplications(listApps[i], ref affectedApps);
					if (nr > 0) {

						RemoveEffects	effect = new RemoveEffects();
						effect.affectedAppsList = affectedApps;
						effect.toRemoveApp = listApps[i];

						res = effect.ShowDialog();
						if (res == DialogResult.Cancel) {
							return;
						}
					}

					listViewApps.Cursor = Cursors.WaitCursor;

					// The configuration is touched only when the entry has profiles. Both lists
					// are cleared and a full reload then rebuilds everything, including the
					// matched entries.
					if (listApps[i].unauthorizedList.Count > 0 ||  listApps[i].authorizedList.Count > 0) {
						appsConfig.DeleteApplicationByValues(listApps[i].name, listApps[i].version, listApps[i].publisher, "");
					}

					listApps[i].unauthorizedList.Clear();
					listApps[i].authorizedList.Clear();

					InitialDBCheck();

					listViewApps.Cursor = Cursors.Default;

					SendRefreshMessage();
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		//
		// Method determines applications that are or are not affected by the removal of appToBeRemoved
		// "Affected" - the matched apps that will be available after appToBeRemoved is added / removed
		//
		// appToBeRemoved matches
		// det7	profilexx
		// det5	profile22
		// det6	profileab
		//
		// rest of rules
		//
		// det1 unauth profile21			-> det1	[- unauth profile21 ] OK
		// det2	unauth porfile21, profile22	-> det2	[- unauth profile21, + auth profile22 ] OK
		//
		// det3	unauth porfileaa, profilexx	-> no change
		// det4 auth profile22				-> no change
		//
		// det5	auth profile22				-> det5[ - auth profile22, + unauth profile21 ] 
		public int GetAffectedApplications(TAppItem appToBeRemoved, ref List<TCompareAppItem> affectedApps)
		{
			// Removal case: with no replacement application, only what oldApp's lists contributed
			// is taken away.
			return GetAffectedApplications(appToBeRemoved, null, ref affectedApps);
		}

		//
		// Searches for those apps (from the entire list) that are matched by oldApp but not by newApp, pasded as arguments
		// NOTE: if newApp == null only lists changes are observed
		//       apps unaffected are not returned though they might be an "obsolence maker" (e.g. det3 above)
		//
		// Check test case is on ConfigureAppWizard
		public int GetAffectedApplications(TAppItem oldApp, TAppItem newApp, ref List<TCompareAppItem> affectedApps)
		{
			// For each entry matched by oldApp, this builds the entry's unauthorized list before
			// and after the change. An unauthorized profile leaves when only oldApp imposed it. An
			// authorized-list profile joins when only oldApp whitelisted the entry. newApp's new
			// profiles are added or removed the same way. Only entries whose list changed are
			// returned, and the count is the return value.
			int		retVal = 0;

			try {

				List<int>	matchingList = GetMatchingFor(oldApp);

				foreach(int i in matchingList) {

					bool	affected = false;

					TCompareAppItem		tmpItem = new TCompareAppItem();
					tmpItem.beforeUnauthorizedList.AddRange(listApps[i].unauthorizedList);
					tmpItem.afterUnauthorizedList.AddRange(tmpItem.beforeUnauthorizedList);
					
					List<int>	matcherList = new List<int>();
					List<int>	notMatcherList = new List<int>();
					GetMatchersAndNotMatchersFor(listApps[i], ref matcherList, ref notMatcherList);

					//
					// changes in unauthorized lists
					//

					// removed profiles :  which are not or are in apps lists
					foreach (string profile in tmpItem.beforeUnauthorizedList) {

						if (oldApp.unauthorizedList.Contains(profile) && (newApp == null || !newApp.unauthorizedList.Contains(profile))) {

							bool	isLeftOutProfile = true;
							foreach (int idx in matcherList) {
								// oldApp is excluded by reference because it is itself among the
								// matchers of every entry it matches.
								if (listApps[idx] != oldApp) {
									if (listApps[idx].unauthorizedList.Contains(profile)) {
										isLeftOutProfile = false;
										break;
									}
								}
							}

							if (isLeftOutProfile) {
								affected = true;
								tmpItem.afterUnauthorizedList.Remove(profile);
							}
						}
					}

					// added profiles : to be checked
					foreach (string profile in oldApp.authorizedList) {

						// Example: oldApp authorizes profile A, and no other matcher of entry X
						// authorizes A. Removing oldApp adds A to X's after list, since X loses
						// its only whitelisting.
						if (newApp == null || !newApp.authorizedList.Contains(profile)) {
							
							bool	isLeftOutProfile = true;
							foreach (int idx in matcherList) {
								if (listApps[idx] != oldApp) {
									if (listApps[idx].authorizedList.Contains(profile)) {
										isLeftOutProfile = false;
										break;
									}
								}
							}
							
							if (isLeftOutProfile) {
								affected = true;
								tmpItem.afterUnauthorizedList.Add(profile);
							}
						}
					}

					//
					// For ( newApp != null) complete with those that new app will add
					if (newApp != null) {

						// Profiles newApp newly unauthorizes are added unless another matcher
						// already imposes them.
						foreach (string profile in newApp.unauthorizedList) {

							if (!oldApp.unauthorizedList.Contains(profile)) {

								bool	isLeftOutProfile = true;
								foreach (int idx in matcherList) {
									if (listApps[idx] != newApp) {
										if (listApps[idx].unauthorizedList.Contains(profile)) {
											isLeftOutProfile = false;
											break;
										}
									}
								}

								if (isLeftOutProfile) {
									affected = true;
									tmpItem.afterUnauthorizedList.Add(profile);
								}
							}
						}

						// Profiles newApp newly authorizes are taken off the after list unless
						// another matcher already authorizes them.
						foreach (string profile in newApp.authorizedList) {

							if (!oldApp.authorizedList.Contains(profile)) {
							
								bool	isLeftOutProfile = true;
								foreach (int idx in matcherList) {
									if (listApps[idx] != newApp) {
										if (listApps[idx].authorizedList.Contains(profile)) {
											isLeftOutProfile = false;
											break;
										}
									}
								}
							
								if (isLeftOutProfile) {
									affected = true;
									tmpItem.afterUnauthorizedList.Remove(profile);
								}
							}
						}
					}

					if (affected == true) {
						tmpItem.name = listApps[i].name;
						tmpItem.version = listApps[i].version;
						tmpItem.publisher = listApps[i].publisher;

						affectedApps.Add(tmpItem);
					}
				}

				
				retVal = affectedApps.Count;

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}

			return retVal;
		}

		#endregion


		#region to end listbox component

		/// <summary>
		/// Any change to the list's size or column widths hides the profiles box; hiding also runs
		/// the pending resort in ckListProfiles_VisibleChanged.
		/// </summary>
		void listViewApps_ClientSizeChanged(object sender, EventArgs e)
		{
			ckListProfiles.Visible = false;
		}

		void listViewApps_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			ckListProfiles.Visible = false;
		}

		void ckListProfiles_Leave(object sender, EventArgs e)
		{
			ckListProfiles.Visible = false;
		}

		void listViewApps_Resize(object sender, EventArgs e)
		{
			ckListProfiles.Visible = false;
		}

		#endregion


		#region commands and shortcuts routing

		void linkLblInfoValidation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Switches to the idAutoUninstallValidation page; no refresh is requested.
			Framework.SendRequest(ID, "idAutoUninstallValidation", "NOT_USED", true, null);
		}

		void actionRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			RemoveSelectedApp();
		}

		void commonTaskAddApplication_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			AddNewApp();
		}

		void actionLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ViewApplicationsForAutoUninstall();
		}

		private void ViewApplicationsForAutoUninstall()
		{
			Framework.SendRequest(ID, "idAutoUninstallValidation", "NOT USED", true, null);
		}

		void ckListProfiles_VisibleChanged(object sender, EventArgs e)
		{
			// Runs the resort deferred by profile check changes once the box disappears, so rows
			// never move while it is open.
			if (ckListProfiles.Visible == false && needsReordering == true) {

			   listApps.Sort(ComparerForApps);
			   listViewApps.Refresh();
			   needsReordering = false;
			}
		}

		void helpAutoUninstallApplications_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the help topic for automatic uninstallation.
			Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_1);
		}

		void mniAddANewApplication_Click(object sender, EventArgs e)
		{
			AddNewApp();
		}

		void mniValidateApplicationsForAutoUninstall_Click(object sender, EventArgs e)
		{
			ViewApplicationsForAutoUninstall();
		}

		void btnFind_Click(object sender, EventArgs e)
		{
			FindText();
		}


		/// <summary>
		/// Searches names, ignoring case, starting after the last hit and wrapping once to row 0.
		/// Example: 10 rows, last hit 7, only row 2 matches. Rows 8 and 9 fail, then the second
		/// pass finds 2. A fresh search (lastFindIndex -1) makes a single pass. Enter and F3 also
		/// call it, and with empty text every name matches.
		/// </summary>
		void FindText()
		{
			try {

				// The button reads Find Next while a search sequence is active; a failed search
				// resets it to Go.
				btnFind.Text = Properties.Resources.IDS_BtnFind_FindNext;

				int	searchFrom = lastFindIndex + 1;
				bool	allSearched = false;

				// Starting at row 0 already covers the whole list, so no wrap-around pass is
				// needed.
				if (searchFrom == 0) {
					allSearched = true;
				}

				bool	found = true;

				do {

					if (!found) {
						allSearched = true;
						searchFrom = 0;
					}
					found = false;

					for (int i = searchFrom; i < listApps.Count; i++) {
						if (listApps[i].name.ToUpper().Contains(textBoxFind.Text.ToUpper())) {
							found = true;
							lastFindIndex = i;

							break;
						}
					}
				} while (!found && !allSearched);

				if (found) {
					listViewApps.Select();
					listViewApps.SelectItem(lastFindIndex, true);
					listViewApps.EnsureVisible(lastFindIndex);

				} else {
					// On failure the position resets, so the next search starts again at row 0.
					lastFindIndex = -1;
					btnFind.Text = Properties.Resources.IDS_BtnFind_Go;
					MessageBox.Show(Properties.Resources.IDS_Message_NotFound, Commons.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}

		void btnConfigure_Click(object sender, EventArgs e)
		{
			ConfigureSelectedApp();
		}


		/// <summary>
		/// With no selection GetNextSelectedItem gives -1 and nothing opens.
		/// </summary>
		void ConfigureSelectedApp()
		{
			try {
				int	i = listViewApps.GetNextSelectedItem(-1);
				if (i == -1)
					return;

				ConfigureApp(i);

			} catch (Exception exc) {
				LANDETROLog.LogError("Exception caught: {0}", exc.Message);
			}
		}


		void actionConfigure_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ConfigureSelectedApp();
		}


		void textBoxFind_TextChanged(object sender, EventArgs e)
		{
			// New text restarts the sequence label at Go; empty text disables the button.
			if (textBoxFind.Text.Length > 0) {
				btnFind.Text = Properties.Resources.IDS_BtnFind_Go;
				btnFind.Enabled = true;

			} else {
				btnFind.Enabled = false;
			}
		}

		void mniAddApp_Click(object sender, EventArgs e)
		{
			AddNewApp();
		}

		void mniConfigureApp_Click(object sender, EventArgs e)
		{
			ConfigureSelectedApp();
		}

		void mniRemoveApp_Click(object sender, EventArgs e)
		{
			RemoveSelectedApp();
		}


		void contextMenuInventory_Opening(object sender, CancelEventArgs e)
		{
			// The context menu mirrors the button states that SelectionChanged maintains.
			mniConfigureApp.Enabled = btnConfigure.Enabled;
			mniRemoveApp.Enabled = btnRemove.Enabled;
		}


		void textBoxFind_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the find box runs the same search as the button.
			if (e.KeyCode == Keys.Return) {
				e.Handled = true;
				FindText();
			}
		}

		void listViewApps_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter or Space opens the configure wizard for the selected row; F3 finds the next
			// match.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space) {
				e.Handled = true;
				ConfigureSelectedApp();
			}

			if (e.KeyCode == Keys.F3) {
				e.Handled = true;
				FindText();
			}
		}

		void listViewApps_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ConfigureSelectedApp();
		}

		void textBoxFind_Resize(object sender, EventArgs e)
		{
		}

		void panelPageContent_Resize(object sender, EventArgs e)
		{
			// Keeps the Find button 8 pixels right of the text box, aligned to its top, after the
			// page is resized.
			btnFind.Left = textBoxFind.Left + textBoxFind.Width + 8;
			btnFind.Top = textBoxFind.Top;
		}
		void actionAppsInventory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the help topic for the applications inventory.
			Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_3);
		}
				
		#endregion
	}
}
