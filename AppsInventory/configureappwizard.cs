/*
 * A two-page modal wizard that sets, per scanning profile, whether one application is
 * unauthorized, then shows which inventory applications the change affects and writes it through
 * the CRMIMODULELib applications config. The caller sets parent and app before showing it. Load
 * fills the profile check list from parent.listProfs, one item per profile in the same order, and
 * records which indices start checked. Leaving page one turns the check states into curApp's lists
 * and decides whether the application is to be removed. Entering page two asks parent for the
 * affected applications; finishing removes the application or adds and deletes the differing
 * profile entries, then tells parent to refresh.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using CRMIMODULELib;

using AppsInventory.Properties;

#endregion

namespace AppsInventory
{
    public class ConfigureAppWizard : Form
    {
        #region Private Fields

        /// <summary>
        /// Owning view. It must be set before the form loads, since Load, both page handlers and
        /// finishing read its profile list and call its matcher, affected-application and refresh
        /// methods.
        /// </summary>
        public CAppApproval parent;

        /// <summary>
        /// Start color of the header gradient. It is read again whenever the user changes system
        /// preferences.
        /// </summary>
        private Color themeGradientColor;

        private CommonUtils.Wizard.Wizard wizardAddApp;
        private CommonUtils.Wizard.WizardPage wizardPage1;
        private CommonUtils.Wizard.WizardPage wizardPage2;
        
        private Panel panelPage1;
        private Label label8;
        private Label label9;
        private Label label12;
        private Panel headerPage1;
        private PictureBox pictureBox1;
        private Label label6;
        private Label label7;
        private CheckedListBox ckListUnauthorized;

        private Panel panelPage2;
        private Label label11;
        private PictureBox pictureBox3;
        private Panel headerPage2;
        private PictureBox pictureBox4;
        private Label label14;
        private Label label15;
        private PictureBox pictureBox7;
        private LinkLabel linkTellMeMore;
        private Panel panelListAffected;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader1;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader2;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader3;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader1;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader2;
        private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader3;
        private ImageList imageList1;

        private DotNetLib.Windows.Forms.ContainerListView tlvAffected;
        private Label lblNoAffectedApplications;
        private CheckBox ckMakePermanent;
        private Label labelConfigApp;

        /// <summary>
        /// Application being configured, filled by the caller before showing the form. Its two
        /// lists are the starting state: they are compared with curApp, and on an update they are
        /// replaced by curApp's lists.
        /// </summary>
        public TAppItem app = new TAppItem();
        /// <summary>
        /// Target state, rebuilt from the check list each time page one is left with Next.
        /// </summary>
        private TAppItem curApp = new TAppItem();
        /// <summary>
        /// Set when leaving page one if the chosen state gives the application no profile entry. It
        /// picks which affected-application query LoadList runs, and whether finishing calls
        /// RemoveApplication or UpdateApplicationInDb.
        /// </summary>
        private bool removeApplication = false;
        /// <summary>
        /// Filled by LoadList; RemoveApplication reads it when the current state is made permanent.
        /// </summary>
        private List<TCompareAppItem> affectedAppsList = new List<TCompareAppItem>();
        /// <summary>
        /// Check-list indices that were checked at load. ItemCheck compares against this baseline
        /// to decide whether Next is enabled.
        /// </summary>
        private List<int> initialListState = new List<int>();
        /// <summary>
        /// Stays false while Load fills and checks the list, so during setup ItemCheck neither
        /// blocks inherited rows nor touches the Next button.
        /// </summary>
        private bool loaded = false;

        #endregion

        #region Constructors and destructors

        public ConfigureAppWizard()
        {
            this.themeGradientColor = GfiAppFramework.UI.ToolStrips.DisplayInformation.ColorTable.MenuStripBackground;
            // SystemEvents is static, so this subscription keeps a reference to the form until
            // Dispose removes it.
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
            this.InitializeComponent();
        }

        #endregion

        #region Windows Form Designer generated code

        #region Non-modifiable Component Initialization Code
        private System.ComponentModel.IContainer components = null;

        //Overrode to dispose the non-modifiable components.
        protected override void Dispose(bool disposing)
        {
			if (disposing && components != null) 
			{
				components.Dispose();
			}

			// Unsubscribed even when disposing is false, so the static event stops reaching a
			// disposed form.
			Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
			
			base.Dispose(disposing);
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureAppWizard));
            this.toggleColumnHeader1 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.toggleColumnHeader2 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.toggleColumnHeader3 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.wizardAddApp = new CommonUtils.Wizard.Wizard();
            this.wizardPage1 = new CommonUtils.Wizard.WizardPage();
            this.panelPage1 = new System.Windows.Forms.Panel();
            this.labelConfigApp = new System.Windows.Forms.Label();
            this.ckListUnauthorized = new System.Windows.Forms.CheckedListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.headerPage1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.wizardPage2 = new CommonUtils.Wizard.WizardPage();
            this.panelPage2 = new System.Windows.Forms.Panel();
            this.ckMakePermanent = new System.Windows.Forms.CheckBox();
            this.panelListAffected = new System.Windows.Forms.Panel();
            this.lblNoAffectedApplications = new System.Windows.Forms.Label();
            this.tlvAffected = new DotNetLib.Windows.Forms.ContainerListView();
            this.containerListViewColumnHeader1 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.containerListViewColumnHeader2 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.containerListViewColumnHeader3 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.headerPage2 = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.linkTellMeMore = new System.Windows.Forms.LinkLabel();
            this.wizardAddApp.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.panelPage1.SuspendLayout();
            this.headerPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.wizardPage2.SuspendLayout();
            this.panelPage2.SuspendLayout();
            this.panelListAffected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.headerPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.SuspendLayout();
            // 
            // toggleColumnHeader1
            // 
            this.toggleColumnHeader1.CustomSortTag = null;
            this.toggleColumnHeader1.Tag = null;
            this.toggleColumnHeader1.Text = "Application";
            this.toggleColumnHeader1.Width = 165;
            // 
            // toggleColumnHeader2
            // 
            this.toggleColumnHeader2.CustomSortTag = null;
            this.toggleColumnHeader2.Tag = null;
            this.toggleColumnHeader2.Text = "Before";
            this.toggleColumnHeader2.Width = 100;
            // 
            // toggleColumnHeader3
            // 
            this.toggleColumnHeader3.CustomSortTag = null;
            this.toggleColumnHeader3.Tag = null;
            this.toggleColumnHeader3.Text = "After";
            this.toggleColumnHeader3.Width = 162;
            // 
            // wizardAddApp
            // 
            this.wizardAddApp.Controls.Add(this.wizardPage2);
            this.wizardAddApp.Controls.Add(this.wizardPage1);
            this.wizardAddApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardAddApp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardAddApp.Location = new System.Drawing.Point(0, 0);
            this.wizardAddApp.Name = "wizardAddApp";
            this.wizardAddApp.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPage1,
            this.wizardPage2});
            this.wizardAddApp.Size = new System.Drawing.Size(544, 384);
            this.wizardAddApp.TabIndex = 0;
            // 
            // wizardPage1
            // 
            this.wizardPage1.Controls.Add(this.panelPage1);
            this.wizardPage1.Controls.Add(this.headerPage1);
            this.wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage1.IsFinishPage = false;
            this.wizardPage1.Location = new System.Drawing.Point(0, 0);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(544, 336);
            this.wizardPage1.TabIndex = 4;
            this.wizardPage1.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPage1_CloseFromNext);
            // 
            // panelPage1
            // 
            this.panelPage1.BackColor = System.Drawing.SystemColors.Window;
            this.panelPage1.BackgroundImage = global::AppsInventory.Properties.Resources.grey_eye_new;
            this.panelPage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelPage1.Controls.Add(this.labelConfigApp);
            this.panelPage1.Controls.Add(this.ckListUnauthorized);
            this.panelPage1.Controls.Add(this.label8);
            this.panelPage1.Controls.Add(this.label9);
            this.panelPage1.Controls.Add(this.label12);
            this.panelPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPage1.Location = new System.Drawing.Point(0, 64);
            this.panelPage1.Name = "panelPage1";
            this.panelPage1.Size = new System.Drawing.Size(544, 272);
            this.panelPage1.TabIndex = 7;
            // 
            // labelConfigApp
            // 
            this.labelConfigApp.BackColor = System.Drawing.Color.Transparent;
            this.labelConfigApp.Location = new System.Drawing.Point(105, 12);
            this.labelConfigApp.Name = "labelConfigApp";
            this.labelConfigApp.Size = new System.Drawing.Size(405, 32);
            this.labelConfigApp.TabIndex = 10;
            this.labelConfigApp.Text = "Configure application: ";
            // 
            // ckListUnauthorized
            // 
            this.ckListUnauthorized.CheckOnClick = true;
            this.ckListUnauthorized.FormattingEnabled = true;
            this.ckListUnauthorized.Location = new System.Drawing.Point(108, 125);
            this.ckListUnauthorized.Name = "ckListUnauthorized";
            this.ckListUnauthorized.Size = new System.Drawing.Size(424, 116);
            this.ckListUnauthorized.TabIndex = 9;
            this.ckListUnauthorized.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ckListUnauthorized_ItemCheck);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(105, 70);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(427, 39);
            this.label8.TabIndex = 8;
            this.label8.Text = "To unauthorize this application select the scanning profile(s)  which will class" +
                "ify this software as \'High Security Vulnerability\'";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(105, 109);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Scanning &profiles:";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(105, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(427, 26);
            this.label12.TabIndex = 1;
            this.label12.Text = "Unauthorized applications are calassified in scan results as \'High Security Vuln" +
                "erability\'";
            // 
            // headerPage1
            // 
            this.headerPage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.headerPage1.Controls.Add(this.pictureBox1);
            this.headerPage1.Controls.Add(this.label6);
            this.headerPage1.Controls.Add(this.label7);
            this.headerPage1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPage1.Location = new System.Drawing.Point(0, 0);
            this.headerPage1.Name = "headerPage1";
            this.headerPage1.Size = new System.Drawing.Size(544, 64);
            this.headerPage1.TabIndex = 6;
            this.headerPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage1_Paint);
            this.headerPage1.Resize += new System.EventHandler(this.headerPage1_Resize);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step2___Unauthorized_AppsProfile_48x48;
            this.pictureBox1.Location = new System.Drawing.Point(484, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F);
            this.label6.Location = new System.Drawing.Point(26, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(325, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Select the profiles under which the application will be unauthorized";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(12, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(207, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Step 1 of 2: Unauthorize application";
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.panelPage2);
            this.wizardPage2.Controls.Add(this.headerPage2);
            this.wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage2.IsFinishPage = true;
            this.wizardPage2.Location = new System.Drawing.Point(0, 0);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Size = new System.Drawing.Size(544, 336);
            this.wizardPage2.TabIndex = 7;
            this.wizardPage2.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPage2_CloseFromNext);
            this.wizardPage2.ShowFromNext += new System.EventHandler(this.wizardPage2_ShowFromNext);
            // 
            // panelPage2
            // 
            this.panelPage2.BackColor = System.Drawing.SystemColors.Window;
            this.panelPage2.Controls.Add(this.ckMakePermanent);
            this.panelPage2.Controls.Add(this.panelListAffected);
            this.panelPage2.Controls.Add(this.label11);
            this.panelPage2.Controls.Add(this.pictureBox3);
            this.panelPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPage2.Location = new System.Drawing.Point(0, 64);
            this.panelPage2.Name = "panelPage2";
            this.panelPage2.Size = new System.Drawing.Size(544, 272);
            this.panelPage2.TabIndex = 8;
            // 
            // ckMakePermanent
            // 
            this.ckMakePermanent.AutoSize = true;
            this.ckMakePermanent.Location = new System.Drawing.Point(103, 247);
            this.ckMakePermanent.Name = "ckMakePermanent";
            this.ckMakePermanent.Size = new System.Drawing.Size(370, 17);
            this.ckMakePermanent.TabIndex = 10;
            this.ckMakePermanent.Text = "&Don\'t modify these applications and make their current state permanent";
            this.ckMakePermanent.UseVisualStyleBackColor = true;
            this.ckMakePermanent.Visible = false;
            this.ckMakePermanent.CheckedChanged += new System.EventHandler(this.ckMakePermanent_CheckedChanged);
            // 
            // panelListAffected
            // 
            this.panelListAffected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelListAffected.Controls.Add(this.lblNoAffectedApplications);
            this.panelListAffected.Controls.Add(this.tlvAffected);
            this.panelListAffected.Location = new System.Drawing.Point(103, 23);
            this.panelListAffected.Name = "panelListAffected";
            this.panelListAffected.Size = new System.Drawing.Size(429, 218);
            this.panelListAffected.TabIndex = 8;
            // 
            // lblNoAffectedApplications
            // 
            this.lblNoAffectedApplications.AutoSize = true;
            this.lblNoAffectedApplications.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoAffectedApplications.Location = new System.Drawing.Point(122, 50);
            this.lblNoAffectedApplications.Name = "lblNoAffectedApplications";
            this.lblNoAffectedApplications.Size = new System.Drawing.Size(179, 14);
            this.lblNoAffectedApplications.TabIndex = 2;
            this.lblNoAffectedApplications.Text = "No Currently Affected Applications!";
            this.lblNoAffectedApplications.Visible = false;
            // 
            // tlvAffected
            // 
            this.tlvAffected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlvAffected.Columns.AddRange(new DotNetLib.Windows.Forms.ContainerListViewColumnHeader[] {
            this.containerListViewColumnHeader1,
            this.containerListViewColumnHeader2,
            this.containerListViewColumnHeader3});
            this.tlvAffected.ColumnTracking = true;
            this.tlvAffected.DefaultItemHeight = 20;
            this.tlvAffected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvAffected.ItemTracking = true;
            this.tlvAffected.ItemTrackingColor = System.Drawing.SystemColors.ControlLight;
            this.tlvAffected.Location = new System.Drawing.Point(0, 0);
            this.tlvAffected.Name = "tlvAffected";
            this.tlvAffected.SelectedImageList = this.imageList1;
            this.tlvAffected.ShowPlusMinus = true;
            this.tlvAffected.ShowRootTreeLines = true;
            this.tlvAffected.ShowTreeLines = true;
            this.tlvAffected.Size = new System.Drawing.Size(427, 216);
            this.tlvAffected.SmallImageList = this.imageList1;
            this.tlvAffected.TabIndex = 1;
            this.tlvAffected.TabStop = false;
            // 
            // containerListViewColumnHeader1
            // 
            this.containerListViewColumnHeader1.CustomSortTag = null;
            this.containerListViewColumnHeader1.MinimumWidth = 165;
            this.containerListViewColumnHeader1.SortDataType = DotNetLib.Windows.Forms.SortDataType.String;
            this.containerListViewColumnHeader1.Tag = null;
            this.containerListViewColumnHeader1.Text = "Application";
            this.containerListViewColumnHeader1.Width = 165;
            // 
            // containerListViewColumnHeader2
            // 
            this.containerListViewColumnHeader2.CustomSortTag = null;
            this.containerListViewColumnHeader2.DisplayIndex = 1;
            this.containerListViewColumnHeader2.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step3___BeforeIcon_16x16;
            this.containerListViewColumnHeader2.MinimumWidth = 100;
            this.containerListViewColumnHeader2.SortDataType = DotNetLib.Windows.Forms.SortDataType.UnauthorizedPorfilesList;
            this.containerListViewColumnHeader2.Tag = null;
            this.containerListViewColumnHeader2.Text = "Before";
            this.containerListViewColumnHeader2.Width = 100;
            // 
            // containerListViewColumnHeader3
            // 
            this.containerListViewColumnHeader3.CustomSortTag = null;
            this.containerListViewColumnHeader3.DisplayIndex = 2;
            this.containerListViewColumnHeader3.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step3___AfterIcon_16x16;
            this.containerListViewColumnHeader3.MinimumWidth = 100;
            this.containerListViewColumnHeader3.Tag = null;
            this.containerListViewColumnHeader3.Text = "After";
            this.containerListViewColumnHeader3.Width = 144;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Affected Application.ico");
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(101, 4);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(159, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "Currently &affected applications:";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = global::AppsInventory.Properties.Resources.grey_eye_new;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(205, 272);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // headerPage2
            // 
            this.headerPage2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.headerPage2.Controls.Add(this.pictureBox4);
            this.headerPage2.Controls.Add(this.label14);
            this.headerPage2.Controls.Add(this.label15);
            this.headerPage2.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPage2.Location = new System.Drawing.Point(0, 0);
            this.headerPage2.Name = "headerPage2";
            this.headerPage2.Size = new System.Drawing.Size(544, 64);
            this.headerPage2.TabIndex = 9;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step3___Unauthorized_Apps_48x48;
            this.pictureBox4.Location = new System.Drawing.Point(484, 9);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(48, 48);
            this.pictureBox4.TabIndex = 5;
            this.pictureBox4.TabStop = false;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Tahoma", 8F);
            this.label14.Location = new System.Drawing.Point(26, 28);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(452, 29);
            this.label14.TabIndex = 4;
            this.label14.Text = "Here you can view a list of all currently affected applications in database. This" +
                " list may change after new applications are detected when scanning your network" +
                ".";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(12, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(305, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "Step 2 of 2: View applications affected by this change";
            // 
            // pictureBox7
            // 
            this.pictureBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox7.Image = global::AppsInventory.Properties.Resources.help16;
            this.pictureBox7.Location = new System.Drawing.Point(12, 355);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(16, 16);
            this.pictureBox7.TabIndex = 8;
            this.pictureBox7.TabStop = false;
            // 
            // linkTellMeMore
            // 
            this.linkTellMeMore.AutoSize = true;
            this.linkTellMeMore.Location = new System.Drawing.Point(30, 356);
            this.linkTellMeMore.Name = "linkTellMeMore";
            this.linkTellMeMore.Size = new System.Drawing.Size(79, 13);
            this.linkTellMeMore.TabIndex = 8;
            this.linkTellMeMore.TabStop = true;
            this.linkTellMeMore.Text = "Tell me more ...";
            this.linkTellMeMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTellMeMore_LinkClicked);
            // 
            // ConfigureAppWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 384);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.linkTellMeMore);
            this.Controls.Add(this.wizardAddApp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureAppWizard";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure application wizard";
            this.Load += new System.EventHandler(this.AppInvetoryWizard_Load);
            this.wizardAddApp.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.panelPage1.ResumeLayout(false);
            this.panelPage1.PerformLayout();
            this.headerPage1.ResumeLayout(false);
            this.headerPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.wizardPage2.ResumeLayout(false);
            this.panelPage2.ResumeLayout(false);
            this.panelPage2.PerformLayout();
            this.panelListAffected.ResumeLayout(false);
            this.panelListAffected.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.headerPage2.ResumeLayout(false);
            this.headerPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region Private Methods

        private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            try 
            {
                // Reread the theme color and refresh the headers so the gradient follows the new
                // system colors.
                this.themeGradientColor = GfiAppFramework.UI.ToolStrips.DisplayInformation.ColorTable.MenuStripBackground;

                this.headerPage1.Refresh();
                this.headerPage2.Refresh();
            }
            catch (Exception ex) 
            {
                // A failure is only logged; the form keeps its previous color.
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void AppInvetoryWizard_Load(object sender, EventArgs e)
        {
            try 
            {
                // Next stays off until ItemCheck sees a check state different from the starting
                // one.
                this.wizardAddApp.btnNext.Enabled = false;
                this.labelConfigApp.Text += this.app.GetApplicationString();

                // One item is added per profile in listProfs order, so a list index is also a
                // listProfs index; wizardPage1_CloseFromNext relies on this.
                foreach (TDbProfile profile in this.parent.listProfs)
                {
                    int idx = this.ckListUnauthorized.Items.Add(profile.profileName);

                    // For an application with icon index 0, or a merged one, a profile where
                    // parent finds a matching entry gets its row text replaced with the
                    // inherited-profile format. ItemCheck later recognizes such rows by their text
                    // and refuses changes to them.
                    if (this.app.iind == 0 || this.app.merged)
                    {
                        TAppItem matcher = this.parent.GetMatcherForAppAndProfile(this.app, profile.profileName);
                        if (matcher != null)
                        {
                            this.ckListUnauthorized.Items[idx] = string.Format(Resources.IDS_IheritedProfile, profile.profileName,
                                                        matcher.GetApplicationString());
                        }
                    }

                    if (this.app.unauthorizedList.Contains(profile.profileName))
                    {
                        // The item is checked after it may have been renamed above: replacing an
                        // item drops its check state under Mono. While loading, ItemCheck lets the
                        // inherited row be checked.
                        this.ckListUnauthorized.SetItemChecked(idx, true);
                        this.initialListState.Add(idx);
                    }
                }

                // Only from here on does ItemCheck react to the user.
                this.loaded = true;
            }
            catch (Exception ex) 
            {
                // An exception stops filling part-way and leaves loaded false, so later clicks
                // never enable Next.
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void headerPage1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rec = new Rectangle(this.headerPage1.Left, this.headerPage1.Top, this.headerPage1.Width, this.headerPage1.Height);
            // Horizontal gradient from the theme color on the left to white on the right, across
            // the whole header.
            Brush b = new LinearGradientBrush(rec, this.themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(b, rec);
        }

        private void headerPage1_Resize(object sender, EventArgs e)
        {
            // Repaint so the gradient stretches to the new width.
            this.headerPage1.Refresh();
        }

        private void wizardPage1_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            try 
            {
                // Copy the identity, then rebuild both lists from scratch, so going Back and then
                // Next again does not keep stale entries.
                this.curApp.name = this.app.name;
                this.curApp.version = this.app.version;
                this.curApp.publisher = this.app.publisher;
                this.curApp.unauthorizedList.Clear();
                this.curApp.authorizedList.Clear();

                // A checked row in an unauthorized-type profile becomes an unauthorized entry. An
                // unchecked row in an authorized-type profile becomes an authorized entry. Any
                // other combination adds nothing. Example: profile P (unauthorized type, checked)
                // and profile Q (authorized type, checked) give unauthorizedList {P} and an empty
                // authorizedList.
                for (int i = 0; i < this.parent.listProfs.Count; i++)
                {
                    bool unauthorize = this.ckListUnauthorized.GetItemChecked(i);

                    if (unauthorize && this.parent.listProfs[i].appsType == ApplicationsListType.ListsUnauthorized)
                    {
                        this.curApp.unauthorizedList.Add(this.parent.listProfs[i].profileName);
                    }
                    else if (!unauthorize && this.parent.listProfs[i].appsType == ApplicationsListType.ListsAuthorized)
                    {
                        this.curApp.authorizedList.Add(this.parent.listProfs[i].profileName);
                    }
                }

                // appNoState stays true only when no profile has a checked row with appsType 0 or
                // an unchecked row of authorized type. Only then is StateHasChanged consulted, and
                // its result decides removal.
                this.removeApplication = false;
                bool appNoState = true;
                for (int i = 0; i < this.parent.listProfs.Count; i++)
                {
                    bool unauthorize = this.ckListUnauthorized.GetItemChecked(i);
                    if (unauthorize && this.parent.listProfs[i].appsType == 0 || 
                        !unauthorize && this.parent.listProfs[i].appsType == ApplicationsListType.ListsAuthorized)
                    {
                        appNoState = false;
                        break;
                    }
                }

                if (appNoState)
                {
                    appNoState = this.StateHasChanged();
                }

                if (appNoState)
                {
                    this.removeApplication = true;

                    // Only a profile application that is not merged asks for confirmation.
                    // Answering No points the event's page back at page one.
                    if (this.app.iind == IconsIndices.PofileApps && !this.app.merged)
                    {
                        DialogResult dlgCancel = MessageBox.Show(Resources.IDS_Message_ConfigurationWillRemove,
                            Commons.DialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (dlgCancel == DialogResult.No)
                        {
                            e.Page = this.wizardPage1;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                // An exception is only logged, so the wizard still moves on to page two with
                // whatever curApp and removeApplication held at that point.
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when both of curApp's lists compare equal with == to app's lists;
        /// every other case counts as a change.
        /// </summary>
        private bool StateHasChanged()
        {
            bool stateChanged = true;

            if (this.curApp.unauthorizedList == this.app.unauthorizedList && 
                this.curApp.authorizedList == this.app.authorizedList)
            {
                stateChanged = false;
            }

            return stateChanged;
        }

        private void wizardPage2_ShowFromNext(object sender, EventArgs e)
        {
            // The list is rebuilt on every arrival from page one, because curApp and
            // removeApplication may have changed since the last visit.
            this.LoadList();    
        }

        private void LoadList()
        {
            try 
            {
                // Reset the make-permanent option and the taller list height (237) before deciding
                // whether the option applies.
                this.affectedAppsList.Clear();
                this.ckMakePermanent.Checked = false;
                this.ckMakePermanent.Visible = false;
                this.panelListAffected.Height = 237;

                int count;
                // A removal queries by app alone; otherwise parent compares app with curApp. Both
                // calls fill affectedAppsList and return the count. The make-permanent checkbox
                // appears, and the list shrinks to 218 to make room, only for a removal with at
                // least one affected application and an icon index other than DetectedApps.
                if (this.removeApplication)
                {
                    count = this.parent.GetAffectedApplications(this.app, ref this.affectedAppsList);
                    if (count > 0 && this.app.iind != IconsIndices.DetectedApps)
                    {
                        this.panelListAffected.Height = 218;
                        this.ckMakePermanent.Visible = true;
                    }
                }
                else
                {
                    count = this.parent.GetAffectedApplications(this.app, this.curApp, ref this.affectedAppsList);
                }

                NorveRio.GFILog.LogInfo("There are {0} applications affected by current configuration.", count);

                // BeginUpdate paired with EndUpdate in the finally stops the tree redrawing for
                // each row, and keeps it from staying frozen if a row fails.
                this.tlvAffected.BeginUpdate();
                this.tlvAffected.Items.Clear();
                this.tlvAffected.ShowTreeLines = true;
                this.tlvAffected.ShowPlusMinus = true;
                this.tlvAffected.ShowRootTreeLines = true;

                try
                {
                    int index = 0;
                    foreach (TCompareAppItem appItem in this.affectedAppsList)
                    {
                        DotNetLib.Windows.Forms.ContainerListViewItem lvItem = this.tlvAffected.Items.Add(appItem.name, 0, 0);

                        // Top-level rows carry their position in affectedAppsList; the version and
                        // publisher child rows use -1 instead.
                        lvItem.Tag = index;

                        if (appItem.version != "")
                        {
                            DotNetLib.Windows.Forms.ContainerListViewItem itemVersion = new DotNetLib.Windows.Forms.ContainerListViewItem();
                            itemVersion.Text = string.Format(Resources.IDS_Version, appItem.version);
                            itemVersion.Tag = -1;
                            lvItem.Items.Add(itemVersion);
                        }

                        if (appItem.publisher != "")
                        {
                            DotNetLib.Windows.Forms.ContainerListViewItem itemPublisher = new DotNetLib.Windows.Forms.ContainerListViewItem();
                            itemPublisher.Text = string.Format(Resources.IDS_Publisher, appItem.publisher);
                            itemPublisher.Tag = -1;
                            lvItem.Items.Add(itemPublisher);
                        }

                        // The Before and After columns list the profiles in which the application
                        // is unauthorized, showing none for an empty list.
                        string profilesBefore = Commons.GetStringFromSL(appItem.beforeUnauthorizedList);
                        if (profilesBefore == "")
                        {
                            profilesBefore = "none";
                        }

                        lvItem.SubItems[1].Text = profilesBefore;

                        string profilesAfter = Commons.GetStringFromSL(appItem.afterUnauthorizedList);
                        if (profilesAfter == "")
                        {
                            profilesAfter = "none";
                        }

                        lvItem.SubItems[2].Text = profilesAfter;


                        index++;
                    }

                    // index equals the number of rows added, so zero shows the empty-list label.
                    if (index == 0)
                    {
                        this.lblNoAffectedApplications.Visible = true;
                    }
                    else
                    {
                        this.lblNoAffectedApplications.Visible = false;
                    }
                }
                finally
                {
                    this.tlvAffected.EndUpdate();
                }
            }
            catch (Exception ex) 
            {
                // Failures are only logged, leaving the tree filled as far as it got.
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message );
            }
        }

        private void ckMakePermanent_CheckedChanged(object sender, EventArgs e)
        {
            // Checking hides the list and shows the empty label; unchecking rebuilds the list.
            // LoadList then sets Checked to false, which raises no new CheckedChanged because it
            // is already false.
            if (this.ckMakePermanent.Checked)
            {
                tlvAffected.Items.Clear();
                this.lblNoAffectedApplications.Visible = true;
            }
            else
            {
                this.lblNoAffectedApplications.Visible = false;
                this.LoadList();
            }
        }

        private void linkTellMeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, Resources.IDS_HelpTopicID_2);
        }

        private void wizardPage2_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            // With no change, the dialog closes as cancelled and nothing is written or refreshed.
            if (!this.StateHasChanged())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }

            if (this.removeApplication)
            {
                this.RemoveApplication();
            }
            else
            {
                // After the update, app takes curApp's lists so it reflects the new state. Neither
                // this method nor UpdateApplicationInDb catches exceptions, so a failure there
                // skips this copy and the refresh.
                this.UpdateApplicationInDb();
                this.app.unauthorizedList = this.curApp.unauthorizedList;
                this.app.authorizedList = this.curApp.authorizedList;
            }

            // parent is asked to refresh after either path.
            this.parent.SendRefreshMessage();
        }

        private void UpdateApplicationInDb()
        {
            // Applies curApp minus app as additions and app minus curApp as deletions, for each of
            // the two lists. Example: app unauthorized {A, B} and curApp unauthorized {B, C} add C
            // and delete A, and leave B alone.
            CRMIMODULELib.ApplicationsConfig appsConfig = new CRMIMODULELib.ApplicationsConfigClass();
            appsConfig.ConnectToSnapshot("");
            appsConfig.SetProfile("");

            foreach (string profile in this.curApp.unauthorizedList)
            {
                if (!this.app.unauthorizedList.Contains(profile))
                {
                    NorveRio.GFILog.LogInfo("Adding application {0} (Version: {1}, Publisher: {2}) to profile {3} as unauthorized",
                                                    this.app.name, this.app.version, this.app.publisher, profile);
                
                    // Each add is followed at once by setting version and publisher through the
                    // current-application calls.
                    appsConfig.AddApplicationByProfile(this.app.name, profile);
                    appsConfig.SetCurrentApplicationVersion(this.app.version);
                    appsConfig.SetCurrentApplicationPublisher(this.app.publisher);
                }
            }

            foreach (string profile in this.app.unauthorizedList)
            {
                if (!this.curApp.unauthorizedList.Contains(profile))
                {
                    NorveRio.GFILog.LogInfo("Deleting unauthorized application {0} (Version: {1}, Publisher: {2}) from profile {3}",
                                                    this.app.name, this.app.version, this.app.publisher, profile);

                    appsConfig.DeleteApplicationByValues(this.app.name, this.app.version,
                                                         this.app.publisher, profile);
                }
            }

            foreach (string profile in this.curApp.authorizedList)
            {
                if (!this.app.authorizedList.Contains(profile))
                {
                    NorveRio.GFILog.LogInfo("Adding application {0} (Version: {1}, Publisher: {2}) to profile {3} as authorized",
                                                    this.app.name, this.app.version, this.app.publisher, profile);

                    appsConfig.AddApplicationByProfile(this.app.name, profile);
                    appsConfig.SetCurrentApplicationVersion(this.app.version);
                    appsConfig.SetCurrentApplicationPublisher(this.app.publisher);
                }
            }

            foreach (string profile in this.app.authorizedList)
            {
                if (!this.curApp.authorizedList.Contains(profile))
                {
                    NorveRio.GFILog.LogInfo("Deleting authorized application {0} (Version: {1}, Publisher: {2}) from profile {3}",
                                                    this.app.name, this.app.version, this.app.publisher, profile);

                    appsConfig.DeleteApplicationByValues(this.app.name, this.app.version,
                                                         this.app.publisher, profile);
                }
            }


            appsConfig.DisconnectSnapshot();
        }

        private void RemoveApplication()
        {
            try 
            {
                CRMIMODULELib.ApplicationsConfig appsConfig = new CRMIMODULELib.ApplicationsConfigClass();
                appsConfig.ConnectToSnapshot("");
                appsConfig.SetProfile("");

                // When the user chose to keep the current state, each affected application gets an
                // entry added under its own name, version and publisher for every profile in which
                // its before and after lists differ. Profiles found only in before are logged as
                // unauthorized; those found only in after are logged as authorized.
                if (this.ckMakePermanent.Checked)
                {
                    NorveRio.GFILog.LogInfo("The user choosed to make current state permanent. Setting {0} applications.",
                                                    this.affectedAppsList.Count);

                    foreach (TCompareAppItem appItem in this.affectedAppsList)
                    {
                        foreach (string profile in appItem.beforeUnauthorizedList)
                        {
                            if (!appItem.afterUnauthorizedList.Contains(profile))
                            {
                                NorveRio.GFILog.LogInfo("Adding application {0} (Version: {1}, Publisher: {2}) to profile {3} as unauthorized",
                                                                appItem.name, appItem.version, appItem.publisher, profile);

                                appsConfig.AddApplicationByProfile(appItem.name, profile);
                                appsConfig.SetCurrentApplicationVersion(appItem.version);
                                appsConfig.SetCurrentApplicationPublisher(appItem.publisher);
                            }
                        }

                        foreach (string profile in appItem.afterUnauthorizedList)
                        {
                            if (!appItem.beforeUnauthorizedList.Contains(profile))
                            {
                                NorveRio.GFILog.LogInfo("Adding application {0} (Version: {1}, Publisher: {2}) to profile {3} as authorized",
                                                                appItem.name, appItem.version, appItem.publisher, profile);

                                appsConfig.AddApplicationByProfile(appItem.name, profile);
                                appsConfig.SetCurrentApplicationVersion(appItem.version);
                                appsConfig.SetCurrentApplicationPublisher(appItem.publisher);
                            }
                        }
                    }
                }

                // The application's own entry is deleted only if it had one in some list. Any
                // make-permanent entries are added before this delete.
                if (this.app.unauthorizedList.Count > 0 || this.app.authorizedList.Count > 0)
                {
                    appsConfig.DeleteApplicationByValues(this.app.name, this.app.version, this.app.publisher, "");
                }

                appsConfig.DisconnectSnapshot();
            }
            catch (Exception ex) 
            {
                // Errors are only logged; wizardPage2_CloseFromNext still asks parent to refresh.
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }
        #endregion

        private void ckListUnauthorized_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            try 
            {
                // Rows are strings, so an inherited row is recognized by the inherited marker text
                // that Load put in its row. Once loaded, an attempt to change such a row shows a
                // warning and keeps its current state.
                string item = (string)ckListUnauthorized.Items[e.Index];
                bool found = false;
                if (this.loaded && item.Contains(Resources.IDS_IheritedTextToFind))
                {
                    CommonUtils.MsgBox.Show(Resources.IDS_MessageCantModifyInherited, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.NewValue = e.CurrentValue;

                    return;
                }

                // found means the checked set after this click differs from initialListState.
                // ItemCheck fires before the box changes, so CheckedIndices still holds the old
                // state; the clicked row is judged by NewValue and skipped in both loops. Example:
                // with initial {0, 2}, checking 1 sets found. Unchecking 1 again finds 0 and 2
                // still checked and nothing extra, so Next turns off.
                found = false;
                if (this.loaded)
                {
                    if(e.NewValue == System.Windows.Forms.CheckState.Checked)
                    {
                        if(!this.initialListState.Contains(e.Index))
                        {
                            found = true;
                        }
                    }
                    else
                    {
                        if(this.initialListState.Contains(e.Index))
                        {
                            found = true;
                        }
                    }

                    if(!found)
                    {
                        foreach(int index in this.ckListUnauthorized.CheckedIndices)
                        {
                            if(index == e.Index)
                            {
                                continue;
                            }

                            if(!this.initialListState.Contains(index))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    if(!found)
                    {
                        foreach(int index in this.initialListState)
                        {
                            if(index == e.Index)
                            {
                                continue;
                            }

                            if(!this.ckListUnauthorized.CheckedIndices.Contains(index))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }

                // Next is enabled only while the selection differs from the one shown at load.
                this.wizardAddApp.btnNext.Enabled = found;
            }
            catch (Exception ex) 
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

    }
}
