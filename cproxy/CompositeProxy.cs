/*
 * Builds one navigation page for the host framework. It has up to three tree panels that list the
 * page parts for whichever page ID this control carries, and a credentials panel bound to shared
 * scan credential settings. On Load, the trees are filled from a switch on ID, the credentials are
 * read from the option and password-storage COM objects, and the credential controls are then
 * enabled or shown according to the selected logon type. Choosing a node in any tree resolves the
 * node's id to a page part through the framework, makes that part active and clears the selection
 * in the other two trees. Every credential edit is saved at once and followed by a
 * ChangeCredentials request to "idSecurityScanner". The framework can ask for a reload through
 * OnRequest("UpdateCredentials"), and OnSelect reloads on every activation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LsapiDotnet;
using CRMIMODULELib;
using GfiAppFramework;
using GfiAppFramework.UI;
using bralavio;
using NorveRio;

namespace cproxy
{
    /// <summary>
    /// Members used here but not declared in this class, such as navigationControl,
    /// panelPlaceHolder, ActivePagePart, ID, Framework and isActive, come from the
    /// CompositePageControl base.
    /// </summary>
    [Page]
    public class CompositeProxy :
            GfiAppFramework.UI.CompositePageControl
    {
        /* Unmanaged functions imported from DPROXY.DLL */

        [DllImport("dproxy.dll", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Unicode)]
        private static extern IntPtr SetToolParent(IntPtr hParent,
            IntPtr hMessageTarget, String p_strLibrary);

        /// <summary>
        /// Both imports are stdcall with CharSet.Unicode, so the string arguments are marshaled to
        /// the native side as UTF-16 strings.
        /// </summary>
        [DllImport("dproxy.dll", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Unicode)]
        private static extern void ModuleCommToPlugin(String p_strXML);

        // Designer controls
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Icons are keyed 0 to 31 in the designer code, and the image indexes passed to AddNode
        /// and AddNodeEx index into this list; for example 17 marks the uninstall nodes and 8 every
        /// Tools node.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Shown or hidden after every tree selection, according to DisplayCredentials for this
        /// page's ID.
        /// </summary>
        private GfiAppFramework.UI.NavigationPanel pnlCredentials;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Has four items, and the selected index is stored as the password store's LogonType.
        /// Indexes 1 and 3 enable the user and password fields, and index 3 swaps the password box
        /// for the key-file box.
        /// </summary>
        private System.Windows.Forms.ComboBox cbUsing;
        /// <summary>
        /// The mapping is inverted: checked is stored as UIScanUseGlbCredentials = 0 and unchecked
        /// as 1.
        /// </summary>
        private System.Windows.Forms.CheckBox ckUseComputerProfiles;
        private System.Windows.Forms.CheckBox ckSaveCredentials;
        /// <summary>
        /// Holds the secret when the logon type is not 3; it writes to the same stored entry as
        /// edKeyFile.
        /// </summary>
        private System.Windows.Forms.TextBox edPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox edUsername;
        private System.Windows.Forms.Label lbUserName;
        /// <summary>
        /// AddNode always adds root nodes to panel 1. Panels 2 and 3 are filled only through
        /// AddNodeEx, and they are taken out of navigationControl on pages that use a single tree.
        /// </summary>
        private bralavio.TreeNavigationPanelEx treeNavigationPanelEx1;
        private bralavio.TreeNavigationPanelEx treeNavigationPanelEx3;
        private bralavio.TreeNavigationPanelEx treeNavigationPanelEx2;
        private System.Windows.Forms.LinkLabel lbEditComputerProfiles;
        private System.Windows.Forms.Button btnBrowseKeyFile;
        /// <summary>
        /// Read-only in the designer, so its text changes only through btnBrowseKeyFile_Click or
        /// LoadCredentials.
        /// </summary>
        private System.Windows.Forms.TextBox edKeyFile;
        
        // Extra member variables
        private bool bLocked;
        /// <summary>
        /// Maps each node id to its TreeNode across all three trees. Dictionary.Add throws on a
        /// repeated key, so ids must be unique over every tree on the page.
        /// </summary>
        private Dictionary<string, TreeNode> nodes;
        /// <summary>
        /// Turns IDS_ keys into display text. It is initialized in the constructor, before Load and
        /// SetControlsState ask it for strings.
        /// </summary>
        private LoadStringsLsapi LSAPI;

        /// <summary>
        /// The designer container owns imageList, because the list was created with
        /// this.components, so disposing the container releases it before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompositeProxy));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlCredentials = new GfiAppFramework.UI.NavigationPanel();
            this.edKeyFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbUsing = new System.Windows.Forms.ComboBox();
            this.btnBrowseKeyFile = new System.Windows.Forms.Button();
            this.ckUseComputerProfiles = new System.Windows.Forms.CheckBox();
            this.ckSaveCredentials = new System.Windows.Forms.CheckBox();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.edUsername = new System.Windows.Forms.TextBox();
            this.lbUserName = new System.Windows.Forms.Label();
            this.lbEditComputerProfiles = new System.Windows.Forms.LinkLabel();
            this.treeNavigationPanelEx1 = new bralavio.TreeNavigationPanelEx();
            this.treeNavigationPanelEx2 = new bralavio.TreeNavigationPanelEx();
            this.treeNavigationPanelEx3 = new bralavio.TreeNavigationPanelEx();
            this.navigationControl.SuspendLayout();
            this.pnlCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.pnlCredentials);
            this.navigationControl.Controls.Add(this.treeNavigationPanelEx3);
            this.navigationControl.Controls.Add(this.treeNavigationPanelEx2);
            this.navigationControl.Controls.Add(this.treeNavigationPanelEx1);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavigationPanelEx1, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavigationPanelEx2, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavigationPanelEx3, 0);
            this.navigationControl.Controls.SetChildIndex(this.pnlCredentials, 0);
            // 
            // panelPageContent
            // 
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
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
            this.imageList.Images.SetKeyName(0, "PatchDeployment16x16.ico");
            this.imageList.Images.SetKeyName(1, "main 16x16 1mil.ico");
            this.imageList.Images.SetKeyName(2, "Profiles16x16.ico");
            this.imageList.Images.SetKeyName(3, "9_16x16_16m.ico");
            this.imageList.Images.SetKeyName(4, "13_16x16_16m.ico");
            this.imageList.Images.SetKeyName(5, "Alerting Options16x16.ico");
            this.imageList.Images.SetKeyName(6, "11_16x16_16m.ico");
            this.imageList.Images.SetKeyName(7, "databasebackendsettings16x16.ico");
            this.imageList.Images.SetKeyName(8, "Utilities icon16x16.ico");
            this.imageList.Images.SetKeyName(9, "ProductUpdates16x16.ico");
            this.imageList.Images.SetKeyName(10, "VersionInfo16x16.ico");
            this.imageList.Images.SetKeyName(11, "Licensing16x16.ico");
            this.imageList.Images.SetKeyName(12, "Xplore_smallico.ico");
            this.imageList.Images.SetKeyName(13, "shell32_33.ico");
            this.imageList.Images.SetKeyName(14, "shell32_262.ico");
            this.imageList.Images.SetKeyName(15, "RemoteDesktopConnection16x16.ico");
            this.imageList.Images.SetKeyName(16, "PatchManagement_16x16_16m.ico");
            this.imageList.Images.SetKeyName(17, "PatchUninstall16x16.ico");
            this.imageList.Images.SetKeyName(18, "Patch auto-download16x16.ico");
            this.imageList.Images.SetKeyName(19, "Patch auto-deployment16x16.ico");
            this.imageList.Images.SetKeyName(20, "ScanProfile-CombinedScans16x16.ico");
            this.imageList.Images.SetKeyName(21, "ScanProfile-VulnerabilityScan16x16.ico");
            this.imageList.Images.SetKeyName(22, "ScanProfile-NwAuditScan16x16.ico");
            this.imageList.Images.SetKeyName(23, "Installed Applications 16x16_256.ico");
            this.imageList.Images.SetKeyName(24, "MicrosoftUpdates16x16.ico");
            this.imageList.Images.SetKeyName(25, "DeployCustomSoftware16x16.ico");
            this.imageList.Images.SetKeyName(26, "UninstallCustomSoftware16x16.ico");
            this.imageList.Images.SetKeyName(27, "ScheduledScan16x16.ico");
            this.imageList.Images.SetKeyName(28, "ComputerProfile16x16.ico");
            this.imageList.Images.SetKeyName(29, "ApplicationsInventory16x16.ico");
            this.imageList.Images.SetKeyName(30, "Auto-RemediateSettings16x16.ico");
            this.imageList.Images.SetKeyName(31, "AppAutoUninstall16x16.ico");
            // 
            // pnlCredentials
            // 
            this.pnlCredentials.BackColor = System.Drawing.SystemColors.Window;
            this.pnlCredentials.Controls.Add(this.edKeyFile);
            this.pnlCredentials.Controls.Add(this.label1);
            this.pnlCredentials.Controls.Add(this.cbUsing);
            this.pnlCredentials.Controls.Add(this.btnBrowseKeyFile);
            this.pnlCredentials.Controls.Add(this.ckUseComputerProfiles);
            this.pnlCredentials.Controls.Add(this.ckSaveCredentials);
            this.pnlCredentials.Controls.Add(this.edPassword);
            this.pnlCredentials.Controls.Add(this.lbPassword);
            this.pnlCredentials.Controls.Add(this.edUsername);
            this.pnlCredentials.Controls.Add(this.lbUserName);
            this.pnlCredentials.Controls.Add(this.lbEditComputerProfiles);
            resources.ApplyResources(this.pnlCredentials, "pnlCredentials");
            this.pnlCredentials.Name = "pnlCredentials";
            // 
            // edKeyFile
            // 
            this.edKeyFile.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.edKeyFile, "edKeyFile");
            this.edKeyFile.Name = "edKeyFile";
            this.edKeyFile.ReadOnly = true;
            this.edKeyFile.TextChanged += new System.EventHandler(this.edKeyFile_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbUsing
            // 
            this.cbUsing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUsing.FormattingEnabled = true;
            this.cbUsing.Items.AddRange(new object[] {
            resources.GetString("cbUsing.Items"),
            resources.GetString("cbUsing.Items1"),
            resources.GetString("cbUsing.Items2"),
            resources.GetString("cbUsing.Items3")});
            resources.ApplyResources(this.cbUsing, "cbUsing");
            this.cbUsing.Name = "cbUsing";
            this.cbUsing.SelectedIndexChanged += new System.EventHandler(this.cbUsing_SelectedIndexChanged);
            // 
            // btnBrowseKeyFile
            // 
            resources.ApplyResources(this.btnBrowseKeyFile, "btnBrowseKeyFile");
            this.btnBrowseKeyFile.Name = "btnBrowseKeyFile";
            this.btnBrowseKeyFile.UseVisualStyleBackColor = true;
            this.btnBrowseKeyFile.Click += new System.EventHandler(this.btnBrowseKeyFile_Click);
            // 
            // ckUseComputerProfiles
            // 
            resources.ApplyResources(this.ckUseComputerProfiles, "ckUseComputerProfiles");
            this.ckUseComputerProfiles.Name = "ckUseComputerProfiles";
            this.ckUseComputerProfiles.UseVisualStyleBackColor = true;
            this.ckUseComputerProfiles.CheckedChanged += new System.EventHandler(this.ckUseComputerProfiles_CheckedChanged);
            // 
            // ckSaveCredentials
            // 
            resources.ApplyResources(this.ckSaveCredentials, "ckSaveCredentials");
            this.ckSaveCredentials.Name = "ckSaveCredentials";
            this.ckSaveCredentials.UseVisualStyleBackColor = true;
            this.ckSaveCredentials.CheckedChanged += new System.EventHandler(this.ckSaveCredentials_CheckedChanged);
            // 
            // edPassword
            // 
            this.edPassword.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.edPassword, "edPassword");
            this.edPassword.Name = "edPassword";
            this.edPassword.TextChanged += new System.EventHandler(this.edPassword_TextChanged);
            // 
            // lbPassword
            // 
            resources.ApplyResources(this.lbPassword, "lbPassword");
            this.lbPassword.Name = "lbPassword";
            // 
            // edUsername
            // 
            this.edUsername.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.edUsername, "edUsername");
            this.edUsername.Name = "edUsername";
            this.edUsername.TextChanged += new System.EventHandler(this.edUsername_TextChanged);
            // 
            // lbUserName
            // 
            resources.ApplyResources(this.lbUserName, "lbUserName");
            this.lbUserName.Name = "lbUserName";
            // 
            // lbEditComputerProfiles
            // 
            resources.ApplyResources(this.lbEditComputerProfiles, "lbEditComputerProfiles");
            this.lbEditComputerProfiles.Name = "lbEditComputerProfiles";
            this.lbEditComputerProfiles.TabStop = true;
            this.lbEditComputerProfiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbEditComputerProfiles_LinkClicked);
            // 
            // treeNavigationPanelEx1
            // 
            this.treeNavigationPanelEx1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavigationPanelEx1, "treeNavigationPanelEx1");
            this.treeNavigationPanelEx1.HotTracking = true;
            this.treeNavigationPanelEx1.Images = null;
            this.treeNavigationPanelEx1.LabelEdit = false;
            this.treeNavigationPanelEx1.Name = "treeNavigationPanelEx1";
            this.treeNavigationPanelEx1.NodeSorter = null;
            this.treeNavigationPanelEx1.SelectedNode = null;
            this.treeNavigationPanelEx1.ShowLines = true;
            this.treeNavigationPanelEx1.ShowRootLines = false;
            this.treeNavigationPanelEx1.TreeContextMenu = null;
            this.treeNavigationPanelEx1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavigationPanel1_AfterSelect);
            // 
            // treeNavigationPanelEx2
            // 
            this.treeNavigationPanelEx2.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavigationPanelEx2, "treeNavigationPanelEx2");
            this.treeNavigationPanelEx2.HotTracking = true;
            this.treeNavigationPanelEx2.Images = null;
            this.treeNavigationPanelEx2.LabelEdit = false;
            this.treeNavigationPanelEx2.Name = "treeNavigationPanelEx2";
            this.treeNavigationPanelEx2.NodeSorter = null;
            this.treeNavigationPanelEx2.SelectedNode = null;
            this.treeNavigationPanelEx2.ShowLines = true;
            this.treeNavigationPanelEx2.ShowRootLines = false;
            this.treeNavigationPanelEx2.TreeContextMenu = null;
            this.treeNavigationPanelEx2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavigationPanelEx2_AfterSelect);
            // 
            // treeNavigationPanelEx3
            // 
            this.treeNavigationPanelEx3.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeNavigationPanelEx3, "treeNavigationPanelEx3");
            this.treeNavigationPanelEx3.HotTracking = true;
            this.treeNavigationPanelEx3.Images = null;
            this.treeNavigationPanelEx3.LabelEdit = false;
            this.treeNavigationPanelEx3.Name = "treeNavigationPanelEx3";
            this.treeNavigationPanelEx3.NodeSorter = null;
            this.treeNavigationPanelEx3.SelectedNode = null;
            this.treeNavigationPanelEx3.ShowLines = true;
            this.treeNavigationPanelEx3.ShowRootLines = false;
            this.treeNavigationPanelEx3.TreeContextMenu = null;
            this.treeNavigationPanelEx3.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavigationPanelEx3_AfterSelect);
            // 
            // CompositeProxy
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "CompositeProxy";
            resources.ApplyResources(this, "$this");
            this.SplitterPosition = 260;
            this.Load += new System.EventHandler(this.CompositeProxy_Load);
            this.navigationControl.ResumeLayout(false);
            this.pnlCredentials.ResumeLayout(false);
            this.pnlCredentials.PerformLayout();
            this.ResumeLayout(false);
        
        }
        #endregion

        /// <summary>
        /// Wires the shared icon list, the id map, logging and the string loader; nothing is built
        /// until Load, because the tree contents depend on ID.
        /// </summary>
        public CompositeProxy()
        {
            InitializeComponent();
            
            // Base controls initialization
            this.treeNavigationPanelEx1.Images = this.imageList;
            // Assigned after InitializeComponent because the designer code sets each panel's
            // Images to null. All three panels share one list, so an index means the same icon in
            // every tree.
            this.treeNavigationPanelEx2.Images = this.imageList;
            this.treeNavigationPanelEx3.Images = this.imageList;

            // Member variable initialization
            this.nodes = new Dictionary<string, TreeNode>();
            // Logging is set up before any LogInfo call in the other methods.
            NorveRio.GFILog.InitializeLogging("CompositeProxy", "framework");
            this.LSAPI = new LsapiDotnet.LoadStringsLsapi();
            // The string loader must be ready before CompositeProxy_Load, which builds the trees
            // and sets labels from IDS_ keys.
            this.LSAPI.Initialize("cproxy");
        }

        /// <summary>
        /// Order matters here. The trees are built first from ID, and LoadCredentials must run
        /// before SetControlsState because the state is derived from the cbUsing.SelectedIndex that
        /// LoadCredentials sets.
        /// </summary>
        private void CompositeProxy_Load(object sender, EventArgs e)
        {
            BuildPagePartsTree();
            LoadCredentials();
            SetControlsState();
        }

        /// <summary>
        /// Fills the treeviews with nodes based on the current page
        /// </summary>
        private void BuildPagePartsTree()
        {
            // Entry and exit are logged as ">>" and "<<" around the page ID, a pattern repeated in
            // the other methods.
            NorveRio.GFILog.LogInfo(">> {0}", this.ID);

            // Clear all the previous nodes
            treeNavigationPanelEx1.Nodes.Clear();
            // Panels 2 and 3 are cleared on every page, even on pages that later remove them from
            // the layout.
            treeNavigationPanelEx2.Nodes.Clear();
            treeNavigationPanelEx3.Nodes.Clear();
            
            // An ID that matches no case, such as "idReporting", leaves all three trees empty and
            // their titles and heights as the designer set them.
            switch (this.ID)
            {
                #region Remediate
                case "idRemediate":
                    // Patch Management
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_DeployMicrosoftPatches"), 0, "deploypatchesui");
                    // Service packs share image 0 with the patches node; the two uninstall entries
                    // below both use image 17.
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_DeployMicrosoftServicePacks"), 0, "deployspsui");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_UninstallMicrosoftPatches"), 17, "uninstpatchesui");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_UninstallMicrosoftServicePacks"), 17, "uninstspsui");
                    treeNavigationPanelEx1.Title = LSAPI.LoadStringFromLSAPI("IDS_PatchManagement");
                    // Each page sets fixed panel heights; here the panel holding four root nodes
                    // gets 110.
                    treeNavigationPanelEx1.Height = 110;

                    // Application Management
                    AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_DeployCustomSoftware"), 25, "custompatchesui");
                    // Panel 2 needs AddNodeEx, because AddNode would put these root nodes into
                    // panel 1.
                    AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_UninstallApplications"), 26, "uninstappsui");
                    treeNavigationPanelEx2.Title = LSAPI.LoadStringFromLSAPI("IDS_ApplicationManagement");
                    treeNavigationPanelEx2.Height = 70;

                    // Remote Remediation
                    AddNodeEx(treeNavigationPanelEx3, null, LSAPI.LoadStringFromLSAPI("IDS_RemoteDesktopConnections"), 15, "idRemoteDesktopConnections");
                    // The single Remote Desktop node gets the smallest panel, 60 high.
                    treeNavigationPanelEx3.Title = LSAPI.LoadStringFromLSAPI("IDS_RemoteRemediation");
                    treeNavigationPanelEx3.Height = 60;
                    break;
                #endregion

                #region Configuration
                // This page places everything in panel 1 as three groups with children plus
                // standalone root nodes.
                case "idConfiguration":
                    // Scanning profiles
                    TreeNode node = AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_ScanningProfiles"), 2, "idScanProfiles");
                    // The three scan-profile nodes hang under the Scanning profiles node held in
                    // node; that group is never expanded here, so it starts collapsed.
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_CompleteCombinationScans"), 20, "idScanProfiles_Complete");
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_VulnerabilityAssessment"), 21, "idScanProfiles_Vulnerability");
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_NetworkSoftwareAudit"), 22, "idScanProfiles_NSAudit");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_ScheduledScans"), 27, "ScheduleScanUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_ComputerProfiles"), 28, "ComputerProfilesUI");
                    
                    // Apps Inventory
                    node = AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_ApplicationsInventory"), 29, "idAppsInventory");
                    // node now holds the Applications Inventory group, so its single child goes
                    // under it.
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_AutoUninstallValidation"), 31, "idAutoUninstallValidation");
                    // Expanded so its child is visible at load, unlike the scanning-profile group.
                    node.Expand();

                    // Micosoft Updates
                    node = AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_MicrosoftUpdates"), 24, "idRemediationMsUpdates");
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_PatchAutoDeployment"), 19, "idRemediationDeployment");
                    AddNode(node, LSAPI.LoadStringFromLSAPI("IDS_PatchAutoDownload"), 18, "PatchAutodownloadUI");
                    node.Expand();
                    // Set only on this page, since it is the only page with nested nodes; the
                    // designer leaves ShowRootLines false.
                    treeNavigationPanelEx1.ShowRootLines = true;

                    // options
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_AlertingOptions"), 5, "AlerterOptionsUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_DatabaseMaintenanceOptions"), 7, "MaintenanceUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_ProgramUpdates"), 9, "ProgramUpdatesUI");

                    // Panel settings
                    treeNavigationPanelEx1.Title = LSAPI.LoadStringFromLSAPI("IDS_Configurations");
                    treeNavigationPanelEx1.Height = 270;
                    // The removed panels still exist and stay cleared, so Find on them in
                    // SelectPagePart and OnSelect returns nothing.
                    navigationControl.Controls.Remove(treeNavigationPanelEx2);
                    navigationControl.Controls.Remove(treeNavigationPanelEx3);
                    break;
                #endregion

                #region Tools
                // Every tool node uses image 8 and sits at the root of panel 1.
                case "idTools":
                    // Tools
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_DNSLookup"), 8, "DNSLookUpUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_Traceroute"), 8, "TraceRouteUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_Whois"), 8, "WhoIsClientUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_EnumerateComputers"), 8, "EnumerateComputersUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_EnumerateUsers"), 8, "EnumerateUsersUI");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_SNMPAudit"), 8, "SNMPAuditUI");
                    // The id keeps its spelling as given, because GetPagePart and SelectPagePart
                    // look nodes up by this exact string.
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_SNMPWalk"), 8, "SNMPWALK_UI");

                    // SQL Server tools
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_SQLServerAudit"), 8, "SQLAuditUI");

                    // Panel settings
                    treeNavigationPanelEx1.Title = LSAPI.LoadStringFromLSAPI("IDS_Tools");
                    // This tree holds eight flat nodes, so the panel is 160 high.
                    treeNavigationPanelEx1.Height = 160;
                    navigationControl.Controls.Remove(treeNavigationPanelEx2);
                    navigationControl.Controls.Remove(treeNavigationPanelEx3);
                    break;
                #endregion

                #region General
                // This page fills all three panels; every support and link node uses image 12.
                case "idGeneral":
                    //General
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_VersionInformation"), 10, "LNSSVersion");
                    AddNode(null, LSAPI.LoadStringFromLSAPI("IDS_Licensing"), 11, "LNSSLicense");

                    // Panel settings
                    treeNavigationPanelEx1.Title = LSAPI.LoadStringFromLSAPI("IDS_General");
                    treeNavigationPanelEx1.Height = 65;

					// Support
					AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_SupportCenter"), 12, "idXploreSupport");
					AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_KnowledgeBase"), 12, "idXploreKB");
					AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_GFIForums"), 12, "idXploreForums");
					AddNodeEx(treeNavigationPanelEx2, null, LSAPI.LoadStringFromLSAPI("IDS_SubmitFeedback"), 12, "idXploreFeedback");
					treeNavigationPanelEx2.Title = LSAPI.LoadStringFromLSAPI("IDS_Support");
					treeNavigationPanelEx2.Height = 95;

					// Links
					AddNodeEx(treeNavigationPanelEx3, null, LSAPI.LoadStringFromLSAPI("IDS_HomePage"), 12, "idXploreHome");
					AddNodeEx(treeNavigationPanelEx3, null, LSAPI.LoadStringFromLSAPI("IDS_HowtoPurchase"), 12, "idXplorePurchase");
					AddNodeEx(treeNavigationPanelEx3, null, LSAPI.LoadStringFromLSAPI("IDS_OtherGFIProducts"), 12, "idXploreOther");
					treeNavigationPanelEx3.Title = LSAPI.LoadStringFromLSAPI("IDS_Links");
					// Three link nodes in panel 3 get a height of 80.
					treeNavigationPanelEx3.Height = 80;
                    break;
                #endregion
            }

            // Logged after the switch, so it is written for unmatched IDs too.
            NorveRio.GFILog.LogInfo("<< {0}", this.ID);
        }

        /// <summary>
        /// Adds a child node to a specified parent node and returns the added node
        /// </summary>
        private TreeNode AddNode(TreeNode parent, string text, int imageIdx, string id)
        {
            // A null parent adds a root node to treeNavigationPanelEx1; a non-null parent adds
            // under that node, in whatever tree it lives.
            TreeNode node;

            if (parent == null)
            {
                // Nodes.Add(key, text) sets the node's Name to id, which is what Nodes.Find(id,
                // true) matches in SelectPagePart and OnSelect.
                node = treeNavigationPanelEx1.Nodes.Add(id, text);
            }
            else
            {
                node = parent.Nodes.Add(id, text);
            }

            node.ImageIndex = imageIdx;
            // The same index is used when the node is selected, so its icon does not change on
            // selection.
            node.SelectedImageIndex = node.ImageIndex;
            // The AfterSelect handlers cast Tag back to string and pass it to GetPagePart, so the
            // Tag must always be the id string.
            node.Tag = id;

            // Add the node to the class member that keeps track of the tree's nodes
            nodes.Add(id, node);
            // The node is returned so callers can attach children, as the Configuration groups do.
            return node;
        }

        /// <summary>
        /// Works like AddNode, but root nodes go into navPanel; when parent is given, the parent
        /// decides the tree and navPanel is not used.
        /// </summary>
        private TreeNode AddNodeEx(TreeNavigationPanelEx navPanel, TreeNode parent, string text, int imageIdx, string id)
        {
            TreeNode node;

            if (parent == null)
            {
                node = navPanel.Nodes.Add(id, text);
            }
            else
            {
                node = parent.Nodes.Add(id, text);
            }

            node.ImageIndex = imageIdx;
            node.SelectedImageIndex = node.ImageIndex;
            node.Tag = id;

            // Add the node to the class member that keeps track of the tree's nodes
            nodes.Add(id, node);
            return node;
        }

        /// <summary>
        /// An id missing from nodes is ignored apart from logging. The trees are searched in the
        /// order 1, 2, 3 with recursive Find, and the first tree holding the id takes focus and the
        /// selection while the other two are cleared.
        /// </summary>
        public override void SelectPagePart(string id)
        {
            NorveRio.GFILog.LogInfo(">> {0}", id);

            if (this.nodes.ContainsKey(id))
            {
                if (treeNavigationPanelEx1.Nodes.Find(id, true).Length > 0)
                {
                    // The node is in the first tree
                    treeNavigationPanelEx1.Focus();
                    treeNavigationPanelEx2.SelectedNode = null;
                    treeNavigationPanelEx3.SelectedNode = null;
                    // Selects the node object kept in the dictionary, which is the same node that
                    // Find located by name.
                    treeNavigationPanelEx1.SelectedNode = this.nodes[id];
                }
                else if (treeNavigationPanelEx2.Nodes.Find(id, true).Length > 0)
                {
                    // The node is in the second tree
                    treeNavigationPanelEx2.Focus();
                    treeNavigationPanelEx1.SelectedNode = null;
                    treeNavigationPanelEx3.SelectedNode = null;
                    treeNavigationPanelEx2.SelectedNode = this.nodes[id];
                }
                else if (treeNavigationPanelEx3.Nodes.Find(id, true).Length > 0)
                {
                    // The node is in the third tree
                    treeNavigationPanelEx3.Focus();
                    treeNavigationPanelEx1.SelectedNode = null;
                    treeNavigationPanelEx2.SelectedNode = null;
                    treeNavigationPanelEx3.SelectedNode = this.nodes[id];
                }
            }

            NorveRio.GFILog.LogInfo("<< {0}", id);
        }

        /// <summary>
        /// Only "UpdateCredentials" does anything: it reloads the credential controls from storage
        /// and recomputes their state. Every method returns null, and senderId and list are not
        /// read.
        /// </summary>
        public override object OnRequest(string senderId, string method,
            params object[] list)
        {
        if (method == "UpdateCredentials")
            {
                LoadCredentials();
                SetControlsState();
                return null;
            }

        return null;
        }

        /// <summary>
        /// Our notification that our page is selected. 
        /// Updates the treeview to reflect our currently selected page part.
        /// </summary>
        public override void OnSelect()
        {
            // Runs each time the page becomes the current one.
            NorveRio.GFILog.LogInfo(">> {0}", this.ID);

            // Set the status bar to empty
            this.Framework.SetStatusBar("", -1, false);

            // Reloaded on every selection, so the panel shows the stored values and not what it
            // held when the page was last left.
            LoadCredentials();
            SetControlsState();

            /* Work Around. Setting active page to null and then resetting 
             * it back returns the sub pages to their prior 
             * state if there was one. */
            GfiAppFramework.UI.PageControl current = ActivePagePart;
            this.ActivePagePart = null;
            this.ActivePagePart = current;

            // Set the focus to the previously selected part
            if (this.ActivePagePart != null)
            {
                // Finds which tree holds the restored part's ID by node name and focuses that tree
                // only if it does not already have focus.
                if (treeNavigationPanelEx1.Nodes.Find(this.ActivePagePart.ID, true).Length > 0)
                {
                    if (!treeNavigationPanelEx1.Focused)
                       treeNavigationPanelEx1.Focus();
                }
                // The node is in the second tree
                else if (treeNavigationPanelEx2.Nodes.Find(this.ActivePagePart.ID, true).Length > 0)
                {
                    if (!treeNavigationPanelEx2.Focused)
                        treeNavigationPanelEx2.Focus();
                }
                // The node is in the third tree
                else if (treeNavigationPanelEx3.Nodes.Find(this.ActivePagePart.ID, true).Length > 0)
                {
                    if (!treeNavigationPanelEx3.Focused)
                        treeNavigationPanelEx3.Focus();
                }
            }
            // Set only after the sub-page and focus have been restored; OnLeave sets it back to
            // false.
            this.isActive = true;

            NorveRio.GFILog.LogInfo("<< {0}", this.ID);
        }

        /// <summary>
        /// Our notification that we are no longer selected.
        /// </summary>
        public override void OnLeave()
        {
            // The leave notice is passed to the active page part before the page marks itself
            // inactive; with no active part, only the flag changes.
            if (this.ActivePagePart != null)
                this.ActivePagePart.OnLeave();

            this.isActive = false;
        }

        /// <summary>
        /// Handles a selection in panel 1. A null page part from GetPagePart becomes the active
        /// part as it is and clears the tree's context menu.
        /// </summary>
        private void treeNavigationPanel1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            NorveRio.GFILog.LogInfo(">> {0}", e.Node.Tag);

            // Cast without a check, which is safe only because every node is created through
            // AddNode or AddNodeEx with a string Tag.
            string id = (string)e.Node.Tag;

			// Get the page based on the node selected
			GfiAppFramework.UI.PageControl pagePart = this.Framework.GetPagePart(id);

			// Make it the active page
			this.ActivePagePart = pagePart;

            // Update the context menu
			if (pagePart == null)
			{
				// Set the context menu to nothing
				this.treeNavigationPanelEx1.ContextMenuStrip = null;
			}
			else
			{
				// Set the pagepart's context menu as our treeview's context menu
				this.treeNavigationPanelEx1.ContextMenuStrip = pagePart.ContextMenuStrip;
            }

            // Show or hide the credentials panel
            pnlCredentials.Visible = DisplayCredentials();
            // Clearing the other two trees leaves panel 1 as the only tree showing a selection;
            // UnBoldAll is called on each of the other panels.
            treeNavigationPanelEx2.SelectedNode = null;
            treeNavigationPanelEx2.UnBoldAll();

            treeNavigationPanelEx3.SelectedNode = null;
            treeNavigationPanelEx3.UnBoldAll();

            // Exit is logged without the id, unlike the entry line.
            NorveRio.GFILog.LogInfo("<<");
        }

        /// <summary>
        /// Does the same as the panel 1 handler, for selections in panel 2.
        /// </summary>
        private void treeNavigationPanelEx2_AfterSelect(object sender, TreeViewEventArgs e)
        {
            NorveRio.GFILog.LogInfo(">> {0}", e.Node.Tag);

            // The string Tag is guaranteed here for the same reason as in the panel 1 handler.
            string id = (string)e.Node.Tag;

            // Get the page based on the node selected
            GfiAppFramework.UI.PageControl pagePart = this.Framework.GetPagePart(id);

            // Make it the active page
            this.ActivePagePart = pagePart;

            // Update the context menu
            if (pagePart == null)
            {
                // Set the context menu to nothing
                this.treeNavigationPanelEx2.ContextMenuStrip = null;
            }
            else
            {
                // Set the pagepart's context menu as our treeview's context menu
                this.treeNavigationPanelEx2.ContextMenuStrip = pagePart.ContextMenuStrip;
            }

            // Show or hide the credentials panel
            pnlCredentials.Visible = DisplayCredentials();
            // Panels 1 and 3 lose their selection and bold state so that only panel 2 shows the
            // choice.
            treeNavigationPanelEx1.SelectedNode = null;
            treeNavigationPanelEx1.UnBoldAll();

            treeNavigationPanelEx3.SelectedNode = null;
            treeNavigationPanelEx3.UnBoldAll();
            NorveRio.GFILog.LogInfo("<<");
        }

        /// <summary>
        /// Does the same as the panel 1 handler, for selections in panel 3.
        /// </summary>
        private void treeNavigationPanelEx3_AfterSelect(object sender, TreeViewEventArgs e)
        {
            NorveRio.GFILog.LogInfo(">> {0}", e.Node.Tag);
            string id = (string)e.Node.Tag;

            // Get the page based on the node selected
            GfiAppFramework.UI.PageControl pagePart = this.Framework.GetPagePart(id);

            // Make it the active page
            this.ActivePagePart = pagePart;

            // Update the context menu
            if (pagePart == null)
            {
                // Set the context menu to nothing
                this.treeNavigationPanelEx3.ContextMenuStrip = null;
            }
            else
            {
                // Set the pagepart's context menu as our treeview's context menu
                this.treeNavigationPanelEx3.ContextMenuStrip = pagePart.ContextMenuStrip;
            }

            // Show or hide the credentials panel
            pnlCredentials.Visible = DisplayCredentials();
            // Panels 1 and 2 lose their selection and bold state so that only panel 3 shows the
            // choice.
            treeNavigationPanelEx1.SelectedNode = null;
            treeNavigationPanelEx1.UnBoldAll();

            treeNavigationPanelEx2.SelectedNode = null;
            treeNavigationPanelEx2.UnBoldAll();
            NorveRio.GFILog.LogInfo("<<");
        }

        /// <summary>
        /// Returns false only for three page IDs; for example "idRemediate" and "idTools" return
        /// true and show the panel, while "idConfiguration" hides it.
        /// </summary>
        private bool DisplayCredentials()
        {
            if (ID == "idConfiguration" || ID == "idReporting" || ID == "idGeneral")
                return false;

            return true;
        }

        /// <summary>
        /// Reads the user, secret, logon type and two flags from storage and copies them into the
        /// controls. Assigning a value that differs from the current one raises that control's
        /// change handler, which saves it again and sends ChangeCredentials.
        /// </summary>
        private void LoadCredentials()
        {
            // The password store is opened with a fixed identifier string; every read and write in
            // this class uses the same one.
            PasswordStorageConfig globalCredentials = new PasswordStorageConfigClass();
            globalCredentials.Connect("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            
            OptionConfig globalOptions = new OptionConfigClass();
            // Opens the option snapshot with an empty argument; it is paired with
            // DisconnectSnapshot at the end of the method.
            globalOptions.ConnectToSnapshot("");
            string user;
            globalOptions.GetString("User", out user);
            string gPwd;
            globalOptions.GetString("Password", out gPwd);
            string pwd;
            // The "Password" option is not the secret itself. It is passed as the lookup argument
            // to the password store, and the secret comes back in pwd.
            globalCredentials.Get(gPwd, out pwd);

            edUsername.Text = user;
            // For logon type 3 the stored secret is shown as a key-file path in edKeyFile; for
            // every other type it goes into edPassword.
            if (globalCredentials.LogonType == 3)
            {
                edKeyFile.Text = pwd;
            }
            else
            {
                edPassword.Text = pwd;
            }
            // cbUsing has four items, so LogonType must be 0 to 3, or -1 to clear the selection;
            // any other value makes SelectedIndex throw ArgumentOutOfRangeException.
            cbUsing.SelectedIndex = globalCredentials.LogonType;
            
            string save;
            globalOptions.GetString("SaveCredentials", out save);
            // Only the exact string "1" ticks the box; "0", an empty string or any other value
            // leaves it clear.
            ckSaveCredentials.Checked = (save == "1");
           
            int scanUseglobal;
            globalOptions.GetInteger("UIScanUseGlbCredentials", out scanUseglobal);
            // Inverted mapping: a stored 0 ticks the box and a stored 1 clears it, matching
            // ckUseComputerProfiles_CheckedChanged.
            ckUseComputerProfiles.Checked = (scanUseglobal == 0);
            globalOptions.DisconnectSnapshot();
        }

        /// <summary>
        /// Derives the enabled state, the label and the visibility from cbUsing. Index 1 enables
        /// the fields and shows edPassword with the Password label. Index 3 enables them and shows
        /// edKeyFile and the browse button with the Keyfile label. Index 0, 2 or -1 disables the
        /// fields and leaves edPassword visible.
        /// </summary>
        private void SetControlsState()
        {
            if (cbUsing.SelectedIndex == 1 || cbUsing.SelectedIndex == 3)
            {
                edUsername.Enabled = true;
                lbUserName.Enabled = true;
                edPassword.Enabled = true;
                lbPassword.Enabled = true;
                ckSaveCredentials.Enabled = true;
            }
            else
            {
                edUsername.Enabled = false;
                lbUserName.Enabled = false;
                edPassword.Enabled = false;
                lbPassword.Enabled = false;
                ckSaveCredentials.Enabled = false;
            }
            if (cbUsing.SelectedIndex == 3)
                lbPassword.Text = LSAPI.LoadStringFromLSAPI("IDS_Keyfile");
            else
                lbPassword.Text = LSAPI.LoadStringFromLSAPI("IDS_Password");

            // The key-file box and the browse button are visible together, always the opposite of
            // edPassword.
            edKeyFile.Visible = cbUsing.SelectedIndex == 3;
            edPassword.Visible = !edKeyFile.Visible;
            btnBrowseKeyFile.Visible = edKeyFile.Visible;
        }

        /// <summary>
        /// Persists a logon-type change. The stored secret is first replaced with the text of the
        /// field that is about to become active, then the new LogonType is saved, and the scanner
        /// is notified.
        /// </summary>
        private void cbUsing_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbUsing.SelectedIndex == 3)
            {
                lbPassword.Text = LSAPI.LoadStringFromLSAPI("IDS_Keyfile");
                // Calls the key-file handler directly so that its current path overwrites the
                // stored secret, even though edKeyFile's text did not change.
                edKeyFile_TextChanged(this, null);
            }
            else
            {
                lbPassword.Text = LSAPI.LoadStringFromLSAPI("IDS_Password");
                // Calls the password handler directly so that the password text overwrites the
                // stored secret, which may have held a key-file path.
                edPassword_TextChanged(this, null);
            }

            edKeyFile.Visible = cbUsing.SelectedIndex == 3;
            edPassword.Visible = !edKeyFile.Visible;
            btnBrowseKeyFile.Visible = edKeyFile.Visible;
            PasswordStorageConfig cc = new PasswordStorageConfigClass();
            cc.Connect("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            // The index is stored as the logon type; LoadCredentials reads it back into
            // SelectedIndex.
            cc.LogonType = cbUsing.SelectedIndex;
            cc.SaveUpdates("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            // Repeats the label and visibility steps above and also updates the Enabled flags.
            SetControlsState();
            // Every credential handler sends this same request, so the scanner module is notified
            // after each stored change.
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }

        /// <summary>
        /// Saves the user name to the "User" option on every text change, keystroke by keystroke,
        /// and notifies the scanner.
        /// </summary>
        private void edUsername_TextChanged(object sender, EventArgs e)
        {
            OptionConfig globalOptions = new OptionConfigClass();
            globalOptions.ConnectToSnapshot("");
            globalOptions.SetString("User", edUsername.Text);
            globalOptions.DisconnectSnapshot();
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }

        /// <summary>
        /// Reads the "Password" option to get the lookup value, replaces the secret stored under it
        /// with the box's text, and commits with SaveUpdates.
        /// </summary>
        private void edPassword_TextChanged(object sender, EventArgs e)
        {
            string globalPassword;
            OptionConfig globalOptions = new OptionConfigClass();
            globalOptions.ConnectToSnapshot("");
            globalOptions.GetString("Password", out globalPassword);
            globalOptions.DisconnectSnapshot();

            PasswordStorageConfig pc = new PasswordStorageConfigClass();
            pc.Connect("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            pc.Modify(globalPassword, edPassword.Text);
            pc.SaveUpdates("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }

        /// <summary>
        /// Stored as the strings "1" and "0", which LoadCredentials compares against "1".
        /// </summary>
        private void ckSaveCredentials_CheckedChanged(object sender, EventArgs e)
        {
            OptionConfig globalOptions = new OptionConfigClass();
            globalOptions.ConnectToSnapshot("");
            if (ckSaveCredentials.Checked)
            {
                globalOptions.SetString("SaveCredentials", "1");
            }
            else
            {
                globalOptions.SetString("SaveCredentials", "0");
            }
            globalOptions.DisconnectSnapshot();
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }


        /// <summary>
        /// Checked stores 0 and unchecked stores 1, the inverse that LoadCredentials applies when
        /// reading.
        /// </summary>
        private void ckUseComputerProfiles_CheckedChanged(object sender, EventArgs e)
        {
            OptionConfig globalOptions = new OptionConfigClass();
            globalOptions.ConnectToSnapshot("");
            if (ckUseComputerProfiles.Checked)
            {
                globalOptions.SetInteger("UIScanUseGlbCredentials", 0);
            }
            else
            {
                globalOptions.SetInteger("UIScanUseGlbCredentials", 1);
            }
            globalOptions.DisconnectSnapshot();
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }

        /// <summary>
        /// Sends a request addressed to "ComputerProfilesUI", the id that the Configuration page
        /// also gives to its Computer Profiles node.
        /// </summary>
        private void lbEditComputerProfiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Framework.SendRequest(this.ID, "ComputerProfilesUI", "", true, true);
        }

        /// <summary>
        /// The filter allows any file. On OK the chosen path goes into edKeyFile, and its
        /// TextChanged handler then stores it; Cancel changes nothing.
        /// </summary>
        private void btnBrowseKeyFile_Click(object sender, EventArgs e)
        {
            var dia = new System.Windows.Forms.OpenFileDialog();
            dia.Filter = "All files|*.*";
            if (dia.ShowDialog() ==
            System.Windows.Forms.DialogResult.OK)
            {
                edKeyFile.Text = dia.FileName;
            }
        }

        /// <summary>
        /// Does the same as edPassword_TextChanged but stores the key-file path as the secret.
        /// cbUsing_SelectedIndexChanged also calls it directly when index 3 is picked.
        /// </summary>
        private void edKeyFile_TextChanged(object sender, EventArgs e)
        {
            string globalPassword;
            OptionConfig globalOptions = new OptionConfigClass();
            globalOptions.ConnectToSnapshot("");
            globalOptions.GetString("Password", out globalPassword);
            globalOptions.DisconnectSnapshot();

            PasswordStorageConfig pc = new PasswordStorageConfigClass();
            pc.Connect("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            pc.Modify(globalPassword, edKeyFile.Text);
            pc.SaveUpdates("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            this.Framework.SendRequest(this.ID, "idSecurityScanner", "ChangeCredentials", false, "<module><call caller=\"framework\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"ChangeCredentials\"></call></module>");
        }
    }
}
