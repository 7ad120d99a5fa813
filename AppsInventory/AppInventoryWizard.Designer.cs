namespace AppsInventory
{
	partial class AppInventoryWizard
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppInventoryWizard));
			this.toggleColumnHeader1 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.toggleColumnHeader2 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.toggleColumnHeader3 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.wizardAddApp = new CommonUtils.Wizard.Wizard();
			this.wizardPage4 = new CommonUtils.Wizard.WizardPage();
			this.panelPage4 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblNoAffectedApplications = new System.Windows.Forms.Label();
			this.tlvAffected = new DotNetLib.Windows.Forms.ContainerListView();
			this.containerListViewColumnHeader1 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.containerListViewColumnHeader2 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.containerListViewColumnHeader3 = new DotNetLib.Windows.Forms.ContainerListViewColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label11 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.headerPage4 = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.wizardPage3 = new CommonUtils.Wizard.WizardPage();
			this.panelPage3 = new System.Windows.Forms.Panel();
			this.ckListUnauthorized = new System.Windows.Forms.CheckedListBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.headerPage3 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.wizardPage2 = new CommonUtils.Wizard.WizardPage();
			this.panelPage2 = new System.Windows.Forms.Panel();
			this.label18 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxPublisher = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxVersion = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxAppName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.picturePage2 = new System.Windows.Forms.PictureBox();
			this.headerPage2 = new System.Windows.Forms.Panel();
			this.pictureHeaderPage2 = new System.Windows.Forms.PictureBox();
			this.labelHeaderPage2Desc = new System.Windows.Forms.Label();
			this.labelHeaderPage2Title = new System.Windows.Forms.Label();
			this.wizardPageWelcome = new CommonUtils.Wizard.WizardPage();
			this.panelPage1 = new System.Windows.Forms.Panel();
			this.labelWelcomeStep4R = new System.Windows.Forms.Label();
			this.labelWelcomeStep4 = new System.Windows.Forms.Label();
			this.labelWelcomeStep3R = new System.Windows.Forms.Label();
			this.labelWelcomeStep3 = new System.Windows.Forms.Label();
			this.labelWelcomeStep2R = new System.Windows.Forms.Label();
			this.labelWelcomeStep2 = new System.Windows.Forms.Label();
			this.labelWelcomeStep1R = new System.Windows.Forms.Label();
			this.labelWelcomeStep1 = new System.Windows.Forms.Label();
			this.labelWelcome2 = new System.Windows.Forms.Label();
			this.labelWelcome1 = new System.Windows.Forms.Label();
			this.pictureBottom = new System.Windows.Forms.PictureBox();
			this.headerPage1 = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.wizardPage5 = new CommonUtils.Wizard.WizardPage();
			this.panelPage5 = new System.Windows.Forms.Panel();
			this.richTextBoxPage5 = new System.Windows.Forms.RichTextBox();
			this.labelPage5Body = new System.Windows.Forms.Label();
			this.headerPage5 = new System.Windows.Forms.Panel();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.linkTellMeMore = new System.Windows.Forms.LinkLabel();
			this.wizardAddApp.SuspendLayout();
			this.wizardPage4.SuspendLayout();
			this.panelPage4.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.headerPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.wizardPage3.SuspendLayout();
			this.panelPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.headerPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.wizardPage2.SuspendLayout();
			this.panelPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picturePage2)).BeginInit();
			this.headerPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHeaderPage2)).BeginInit();
			this.wizardPageWelcome.SuspendLayout();
			this.panelPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).BeginInit();
			this.headerPage1.SuspendLayout();
			this.wizardPage5.SuspendLayout();
			this.panelPage5.SuspendLayout();
			this.headerPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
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
			this.wizardAddApp.Controls.Add(this.wizardPage4);
			this.wizardAddApp.Controls.Add(this.wizardPage3);
			this.wizardAddApp.Controls.Add(this.wizardPage2);
			this.wizardAddApp.Controls.Add(this.wizardPageWelcome);
			this.wizardAddApp.Controls.Add(this.wizardPage5);
			this.wizardAddApp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardAddApp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizardAddApp.Location = new System.Drawing.Point(0, 0);
			this.wizardAddApp.Name = "wizardAddApp";
			this.wizardAddApp.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPage2,
            this.wizardPage3,
            this.wizardPage4,
            this.wizardPage5});
			this.wizardAddApp.Size = new System.Drawing.Size(554, 384);
			this.wizardAddApp.TabIndex = 0;
			// 
			// wizardPage4
			// 
			this.wizardPage4.Controls.Add(this.panelPage4);
			this.wizardPage4.Controls.Add(this.headerPage4);
			this.wizardPage4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage4.IsFinishPage = false;
			this.wizardPage4.Location = new System.Drawing.Point(0, 0);
			this.wizardPage4.Name = "wizardPage4";
			this.wizardPage4.Size = new System.Drawing.Size(554, 336);
			this.wizardPage4.TabIndex = 5;
			this.wizardPage4.ShowFromNext += new System.EventHandler(this.wizardPage4_ShowFromNext);
			// 
			// panelPage4
			// 
			this.panelPage4.BackColor = System.Drawing.SystemColors.Window;
			this.panelPage4.Controls.Add(this.panel1);
			this.panelPage4.Controls.Add(this.label11);
			this.panelPage4.Controls.Add(this.pictureBox3);
			this.panelPage4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage4.Location = new System.Drawing.Point(0, 64);
			this.panelPage4.Name = "panelPage4";
			this.panelPage4.Size = new System.Drawing.Size(554, 272);
			this.panelPage4.TabIndex = 8;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblNoAffectedApplications);
			this.panel1.Controls.Add(this.tlvAffected);
			this.panel1.Location = new System.Drawing.Point(103, 23);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(429, 237);
			this.panel1.TabIndex = 8;
			// 
			// lblNoAffectedApplications
			// 
			this.lblNoAffectedApplications.AutoSize = true;
			this.lblNoAffectedApplications.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNoAffectedApplications.Location = new System.Drawing.Point(125, 48);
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
			this.tlvAffected.Size = new System.Drawing.Size(427, 235);
			this.tlvAffected.SmallImageList = this.imageList1;
			this.tlvAffected.TabIndex = 1;
			this.tlvAffected.TabStop = false;
			this.tlvAffected.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlvAffected_MouseMove);
			// 
			// containerListViewColumnHeader1
			// 
			this.containerListViewColumnHeader1.CustomSortTag = null;
			this.containerListViewColumnHeader1.MinimumWidth = 165;
			this.containerListViewColumnHeader1.SortDataType = DotNetLib.Windows.Forms.SortDataType.Default;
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
			this.containerListViewColumnHeader2.SortDataType = DotNetLib.Windows.Forms.SortDataType.ContainsInteger;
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
			// headerPage4
			// 
			this.headerPage4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.headerPage4.Controls.Add(this.pictureBox4);
			this.headerPage4.Controls.Add(this.label14);
			this.headerPage4.Controls.Add(this.label15);
			this.headerPage4.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPage4.Location = new System.Drawing.Point(0, 0);
			this.headerPage4.Name = "headerPage4";
			this.headerPage4.Size = new System.Drawing.Size(554, 64);
			this.headerPage4.TabIndex = 9;
			this.headerPage4.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage4_Paint);
			this.headerPage4.Resize += new System.EventHandler(this.headerPage4_Resize);
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox4.ErrorImage = null;
			this.pictureBox4.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step3___Unauthorized_Apps_48x48;
			this.pictureBox4.InitialImage = null;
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
				" list may change after new applications are detected when scanning your network.";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label15.Location = new System.Drawing.Point(12, 9);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(220, 13);
			this.label15.TabIndex = 3;
			this.label15.Text = "Step 3 of 4: View affected applications";
			// 
			// wizardPage3
			// 
			this.wizardPage3.Controls.Add(this.panelPage3);
			this.wizardPage3.Controls.Add(this.headerPage3);
			this.wizardPage3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage3.IsFinishPage = false;
			this.wizardPage3.Location = new System.Drawing.Point(0, 0);
			this.wizardPage3.Name = "wizardPage3";
			this.wizardPage3.Size = new System.Drawing.Size(554, 336);
			this.wizardPage3.TabIndex = 4;
			this.wizardPage3.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPage3_CloseFromNext);
			// 
			// panelPage3
			// 
			this.panelPage3.BackColor = System.Drawing.SystemColors.Window;
			this.panelPage3.Controls.Add(this.ckListUnauthorized);
			this.panelPage3.Controls.Add(this.label8);
			this.panelPage3.Controls.Add(this.label9);
			this.panelPage3.Controls.Add(this.label12);
			this.panelPage3.Controls.Add(this.pictureBox2);
			this.panelPage3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage3.Location = new System.Drawing.Point(0, 64);
			this.panelPage3.Name = "panelPage3";
			this.panelPage3.Size = new System.Drawing.Size(554, 272);
			this.panelPage3.TabIndex = 7;
			// 
			// ckListUnauthorized
			// 
			this.ckListUnauthorized.CheckOnClick = true;
			this.ckListUnauthorized.FormattingEnabled = true;
			this.ckListUnauthorized.Location = new System.Drawing.Point(220, 126);
			this.ckListUnauthorized.Name = "ckListUnauthorized";
			this.ckListUnauthorized.Size = new System.Drawing.Size(242, 100);
			this.ckListUnauthorized.TabIndex = 9;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(211, 58);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(251, 39);
			this.label8.TabIndex = 8;
			this.label8.Text = "To unauthorize this application select the scanning \r\nprofile(s)  which will classi" +
				"fy this software as \r\n\'High Security Vulnerability\'";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(217, 110);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(92, 13);
			this.label9.TabIndex = 6;
			this.label9.Text = "Scanning &profiles:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(211, 21);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(275, 26);
			this.label12.TabIndex = 1;
			this.label12.Text = "Unauthorized applications are calassified in scan results \r\nas \'High Security Vuln" +
				"erability\'";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBox2.Image = global::AppsInventory.Properties.Resources.grey_eye_new;
			this.pictureBox2.Location = new System.Drawing.Point(0, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(205, 272);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// headerPage3
			// 
			this.headerPage3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.headerPage3.Controls.Add(this.pictureBox1);
			this.headerPage3.Controls.Add(this.label6);
			this.headerPage3.Controls.Add(this.label7);
			this.headerPage3.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPage3.Location = new System.Drawing.Point(0, 0);
			this.headerPage3.Name = "headerPage3";
			this.headerPage3.Size = new System.Drawing.Size(554, 64);
			this.headerPage3.TabIndex = 6;
			this.headerPage3.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage3_Paint);
			this.headerPage3.Resize += new System.EventHandler(this.headerPage3_Resize);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.ErrorImage = null;
			this.pictureBox1.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step2___Unauthorized_AppsProfile_48x48;
			this.pictureBox1.InitialImage = null;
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
			this.label7.Text = "Step 2 of 4: Unauthorize application";
			// 
			// wizardPage2
			// 
			this.wizardPage2.Controls.Add(this.panelPage2);
			this.wizardPage2.Controls.Add(this.headerPage2);
			this.wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage2.IsFinishPage = false;
			this.wizardPage2.Location = new System.Drawing.Point(0, 0);
			this.wizardPage2.Name = "wizardPage2";
			this.wizardPage2.Size = new System.Drawing.Size(554, 336);
			this.wizardPage2.TabIndex = 3;
			this.wizardPage2.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPage2_CloseFromNext);
			this.wizardPage2.ShowFromNext += new System.EventHandler(this.wizardPage2_ShowFromNext);
			// 
			// panelPage2
			// 
			this.panelPage2.BackColor = System.Drawing.SystemColors.Window;
			this.panelPage2.Controls.Add(this.label18);
			this.panelPage2.Controls.Add(this.label5);
			this.panelPage2.Controls.Add(this.textBoxPublisher);
			this.panelPage2.Controls.Add(this.label4);
			this.panelPage2.Controls.Add(this.textBoxVersion);
			this.panelPage2.Controls.Add(this.label3);
			this.panelPage2.Controls.Add(this.textBoxAppName);
			this.panelPage2.Controls.Add(this.label2);
			this.panelPage2.Controls.Add(this.label1);
			this.panelPage2.Controls.Add(this.picturePage2);
			this.panelPage2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage2.Location = new System.Drawing.Point(0, 64);
			this.panelPage2.Name = "panelPage2";
			this.panelPage2.Size = new System.Drawing.Size(554, 272);
			this.panelPage2.TabIndex = 4;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(211, 119);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(237, 13);
			this.label18.TabIndex = 9;
			this.label18.Text = "Optionally you can provide the following details:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(223, 86);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(227, 17);
			this.label5.TabIndex = 8;
			this.label5.Text = "Note: Partial application names are accepted.";
			// 
			// textBoxPublisher
			// 
			this.textBoxPublisher.Location = new System.Drawing.Point(317, 176);
			this.textBoxPublisher.Name = "textBoxPublisher";
			this.textBoxPublisher.Size = new System.Drawing.Size(165, 21);
			this.textBoxPublisher.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(223, 179);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "&Publisher";
			// 
			// textBoxVersion
			// 
			this.textBoxVersion.Location = new System.Drawing.Point(317, 144);
			this.textBoxVersion.Name = "textBoxVersion";
			this.textBoxVersion.Size = new System.Drawing.Size(165, 21);
			this.textBoxVersion.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(223, 147);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(82, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "&Version Number";
			// 
			// textBoxAppName
			// 
			this.textBoxAppName.Location = new System.Drawing.Point(317, 62);
			this.textBoxAppName.Name = "textBoxAppName";
			this.textBoxAppName.Size = new System.Drawing.Size(165, 21);
			this.textBoxAppName.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(223, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Application name";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(211, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(274, 26);
			this.label1.TabIndex = 1;
			this.label1.Text = "Specify a complete or partial application name by which \r\nthis application can be identified:";
			// 
			// picturePage2
			// 
			this.picturePage2.Dock = System.Windows.Forms.DockStyle.Left;
			this.picturePage2.Image = global::AppsInventory.Properties.Resources.grey_eye_new;
			this.picturePage2.Location = new System.Drawing.Point(0, 0);
			this.picturePage2.Name = "picturePage2";
			this.picturePage2.Size = new System.Drawing.Size(205, 272);
			this.picturePage2.TabIndex = 0;
			this.picturePage2.TabStop = false;
			// 
			// headerPage2
			// 
			this.headerPage2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.headerPage2.Controls.Add(this.pictureHeaderPage2);
			this.headerPage2.Controls.Add(this.labelHeaderPage2Desc);
			this.headerPage2.Controls.Add(this.labelHeaderPage2Title);
			this.headerPage2.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPage2.Location = new System.Drawing.Point(0, 0);
			this.headerPage2.Name = "headerPage2";
			this.headerPage2.Size = new System.Drawing.Size(554, 64);
			this.headerPage2.TabIndex = 5;
			this.headerPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage2_Paint);
			this.headerPage2.Resize += new System.EventHandler(this.headerPage2_Resize);
			// 
			// pictureHeaderPage2
			// 
			this.pictureHeaderPage2.BackColor = System.Drawing.Color.Transparent;
			this.pictureHeaderPage2.ErrorImage = null;
			this.pictureHeaderPage2.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step1___AppDetails_48x48;
			this.pictureHeaderPage2.InitialImage = null;
			this.pictureHeaderPage2.Location = new System.Drawing.Point(484, 9);
			this.pictureHeaderPage2.Name = "pictureHeaderPage2";
			this.pictureHeaderPage2.Size = new System.Drawing.Size(48, 48);
			this.pictureHeaderPage2.TabIndex = 5;
			this.pictureHeaderPage2.TabStop = false;
			// 
			// labelHeaderPage2Desc
			// 
			this.labelHeaderPage2Desc.AutoSize = true;
			this.labelHeaderPage2Desc.BackColor = System.Drawing.Color.Transparent;
			this.labelHeaderPage2Desc.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelHeaderPage2Desc.Location = new System.Drawing.Point(26, 28);
			this.labelHeaderPage2Desc.Name = "labelHeaderPage2Desc";
			this.labelHeaderPage2Desc.Size = new System.Drawing.Size(412, 13);
			this.labelHeaderPage2Desc.TabIndex = 4;
			this.labelHeaderPage2Desc.Text = "Specify a generic application name and optional details such as publisher and ver" +
				"sion";
			// 
			// labelHeaderPage2Title
			// 
			this.labelHeaderPage2Title.AutoSize = true;
			this.labelHeaderPage2Title.BackColor = System.Drawing.Color.Transparent;
			this.labelHeaderPage2Title.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelHeaderPage2Title.Location = new System.Drawing.Point(12, 9);
			this.labelHeaderPage2Title.Name = "labelHeaderPage2Title";
			this.labelHeaderPage2Title.Size = new System.Drawing.Size(220, 13);
			this.labelHeaderPage2Title.TabIndex = 3;
			this.labelHeaderPage2Title.Text = "Step 1 of 4: Specify application details";
			// 
			// wizardPageWelcome
			// 
			this.wizardPageWelcome.Controls.Add(this.panelPage1);
			this.wizardPageWelcome.Controls.Add(this.headerPage1);
			this.wizardPageWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPageWelcome.IsFinishPage = false;
			this.wizardPageWelcome.Location = new System.Drawing.Point(0, 0);
			this.wizardPageWelcome.Name = "wizardPageWelcome";
			this.wizardPageWelcome.Size = new System.Drawing.Size(554, 336);
			this.wizardPageWelcome.TabIndex = 2;
			// 
			// panelPage1
			// 
			this.panelPage1.BackColor = System.Drawing.SystemColors.Window;
			this.panelPage1.Controls.Add(this.labelWelcomeStep4R);
			this.panelPage1.Controls.Add(this.labelWelcomeStep4);
			this.panelPage1.Controls.Add(this.labelWelcomeStep3R);
			this.panelPage1.Controls.Add(this.labelWelcomeStep3);
			this.panelPage1.Controls.Add(this.labelWelcomeStep2R);
			this.panelPage1.Controls.Add(this.labelWelcomeStep2);
			this.panelPage1.Controls.Add(this.labelWelcomeStep1R);
			this.panelPage1.Controls.Add(this.labelWelcomeStep1);
			this.panelPage1.Controls.Add(this.labelWelcome2);
			this.panelPage1.Controls.Add(this.labelWelcome1);
			this.panelPage1.Controls.Add(this.pictureBottom);
			this.panelPage1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage1.Location = new System.Drawing.Point(0, 64);
			this.panelPage1.Name = "panelPage1";
			this.panelPage1.Size = new System.Drawing.Size(554, 272);
			this.panelPage1.TabIndex = 1;
			// 
			// labelWelcomeStep4R
			// 
			this.labelWelcomeStep4R.AutoSize = true;
			this.labelWelcomeStep4R.Location = new System.Drawing.Point(263, 159);
			this.labelWelcomeStep4R.Name = "labelWelcomeStep4R";
			this.labelWelcomeStep4R.Size = new System.Drawing.Size(108, 13);
			this.labelWelcomeStep4R.TabIndex = 9;
			this.labelWelcomeStep4R.Text = "Finalize configuration";
			// 
			// labelWelcomeStep4
			// 
			this.labelWelcomeStep4.AutoSize = true;
			this.labelWelcomeStep4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWelcomeStep4.Location = new System.Drawing.Point(211, 159);
			this.labelWelcomeStep4.Name = "labelWelcomeStep4";
			this.labelWelcomeStep4.Size = new System.Drawing.Size(46, 13);
			this.labelWelcomeStep4.TabIndex = 8;
			this.labelWelcomeStep4.Text = "Step 4:";
			// 
			// labelWelcomeStep3R
			// 
			this.labelWelcomeStep3R.AutoSize = true;
			this.labelWelcomeStep3R.Location = new System.Drawing.Point(263, 136);
			this.labelWelcomeStep3R.Name = "labelWelcomeStep3R";
			this.labelWelcomeStep3R.Size = new System.Drawing.Size(132, 13);
			this.labelWelcomeStep3R.TabIndex = 7;
			this.labelWelcomeStep3R.Text = "View affected applications";
			// 
			// labelWelcomeStep3
			// 
			this.labelWelcomeStep3.AutoSize = true;
			this.labelWelcomeStep3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWelcomeStep3.Location = new System.Drawing.Point(211, 136);
			this.labelWelcomeStep3.Name = "labelWelcomeStep3";
			this.labelWelcomeStep3.Size = new System.Drawing.Size(46, 13);
			this.labelWelcomeStep3.TabIndex = 6;
			this.labelWelcomeStep3.Text = "Step 3:";
			// 
			// labelWelcomeStep2R
			// 
			this.labelWelcomeStep2R.AutoSize = true;
			this.labelWelcomeStep2R.Location = new System.Drawing.Point(263, 113);
			this.labelWelcomeStep2R.Name = "labelWelcomeStep2R";
			this.labelWelcomeStep2R.Size = new System.Drawing.Size(119, 13);
			this.labelWelcomeStep2R.TabIndex = 5;
			this.labelWelcomeStep2R.Text = "Unauthorize application";
			// 
			// labelWelcomeStep2
			// 
			this.labelWelcomeStep2.AutoSize = true;
			this.labelWelcomeStep2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWelcomeStep2.Location = new System.Drawing.Point(211, 113);
			this.labelWelcomeStep2.Name = "labelWelcomeStep2";
			this.labelWelcomeStep2.Size = new System.Drawing.Size(46, 13);
			this.labelWelcomeStep2.TabIndex = 4;
			this.labelWelcomeStep2.Text = "Step 2:";
			// 
			// labelWelcomeStep1R
			// 
			this.labelWelcomeStep1R.AutoSize = true;
			this.labelWelcomeStep1R.Location = new System.Drawing.Point(263, 91);
			this.labelWelcomeStep1R.Name = "labelWelcomeStep1R";
			this.labelWelcomeStep1R.Size = new System.Drawing.Size(125, 13);
			this.labelWelcomeStep1R.TabIndex = 3;
			this.labelWelcomeStep1R.Text = "Specify application detail";
			// 
			// labelWelcomeStep1
			// 
			this.labelWelcomeStep1.AutoSize = true;
			this.labelWelcomeStep1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWelcomeStep1.Location = new System.Drawing.Point(211, 91);
			this.labelWelcomeStep1.Name = "labelWelcomeStep1";
			this.labelWelcomeStep1.Size = new System.Drawing.Size(46, 13);
			this.labelWelcomeStep1.TabIndex = 2;
			this.labelWelcomeStep1.Text = "Step 1:";
			// 
			// labelWelcome2
			// 
			this.labelWelcome2.AutoSize = true;
			this.labelWelcome2.Location = new System.Drawing.Point(211, 69);
			this.labelWelcome2.Name = "labelWelcome2";
			this.labelWelcome2.Size = new System.Drawing.Size(128, 13);
			this.labelWelcome2.TabIndex = 1;
			this.labelWelcome2.Text = "This process has 4 steps:";
			// 
			// labelWelcome1
			// 
			this.labelWelcome1.Location = new System.Drawing.Point(211, 26);
			this.labelWelcome1.Name = "labelWelcome1";
			this.labelWelcome1.Size = new System.Drawing.Size(297, 26);
			this.labelWelcome1.TabIndex = 0;
			this.labelWelcome1.Text = "This is wizard will assist you in the management of \r\napplications listed in appli" +
				"cation inventory list";
			// 
			// pictureBottom
			// 
			this.pictureBottom.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBottom.Image = global::AppsInventory.Properties.Resources.grey_eye_new;
			this.pictureBottom.Location = new System.Drawing.Point(0, 0);
			this.pictureBottom.Name = "pictureBottom";
			this.pictureBottom.Size = new System.Drawing.Size(205, 272);
			this.pictureBottom.TabIndex = 0;
			this.pictureBottom.TabStop = false;
			// 
			// headerPage1
			// 
			this.headerPage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.headerPage1.Controls.Add(this.labelTitle);
			this.headerPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPage1.Location = new System.Drawing.Point(0, 0);
			this.headerPage1.Name = "headerPage1";
			this.headerPage1.Size = new System.Drawing.Size(554, 64);
			this.headerPage1.TabIndex = 0;
			this.headerPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage1_Paint);
			this.headerPage1.Resize += new System.EventHandler(this.headerPage1_Resize);
			// 
			// labelTitle
			// 
			this.labelTitle.AutoSize = true;
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(12, 23);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(296, 17);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Welcome to \'Application inventory wizard\'";
			// 
			// wizardPage5
			// 
			this.wizardPage5.Controls.Add(this.panelPage5);
			this.wizardPage5.Controls.Add(this.headerPage5);
			this.wizardPage5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage5.IsFinishPage = true;
			this.wizardPage5.Location = new System.Drawing.Point(0, 0);
			this.wizardPage5.Name = "wizardPage5";
			this.wizardPage5.Size = new System.Drawing.Size(554, 336);
			this.wizardPage5.TabIndex = 6;
			this.wizardPage5.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPage5_CloseFromNext);
			this.wizardPage5.ShowFromNext += new System.EventHandler(this.wizardPage5_ShowFromNext);
			// 
			// panelPage5
			// 
			this.panelPage5.BackColor = System.Drawing.SystemColors.Window;
			this.panelPage5.BackgroundImage = global::AppsInventory.Properties.Resources.grey_eye_new;
			this.panelPage5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panelPage5.Controls.Add(this.richTextBoxPage5);
			this.panelPage5.Controls.Add(this.labelPage5Body);
			this.panelPage5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage5.Location = new System.Drawing.Point(0, 64);
			this.panelPage5.Name = "panelPage5";
			this.panelPage5.Size = new System.Drawing.Size(554, 272);
			this.panelPage5.TabIndex = 8;
			// 
			// richTextBoxPage5
			// 
			this.richTextBoxPage5.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.richTextBoxPage5.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxPage5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBoxPage5.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.richTextBoxPage5.Location = new System.Drawing.Point(103, 34);
			this.richTextBoxPage5.Name = "richTextBoxPage5";
			this.richTextBoxPage5.ReadOnly = true;
			this.richTextBoxPage5.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richTextBoxPage5.Size = new System.Drawing.Size(429, 200);
			this.richTextBoxPage5.TabIndex = 2;
			this.richTextBoxPage5.Text = "";
			this.richTextBoxPage5.SelectionChanged += new System.EventHandler(this.richTextBoxPage5_SelectionChanged);
			this.richTextBoxPage5.Enter += new System.EventHandler(this.richTextBoxPage5_Enter);
			// 
			// labelPage5Body
			// 
			this.labelPage5Body.AutoSize = true;
			this.labelPage5Body.BackColor = System.Drawing.Color.Transparent;
			this.labelPage5Body.Location = new System.Drawing.Point(103, 10);
			this.labelPage5Body.Name = "labelPage5Body";
			this.labelPage5Body.Size = new System.Drawing.Size(143, 13);
			this.labelPage5Body.TabIndex = 1;
			this.labelPage5Body.Text = "Current application settings:";
			// 
			// headerPage5
			// 
			this.headerPage5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.headerPage5.Controls.Add(this.pictureBox5);
			this.headerPage5.Controls.Add(this.label16);
			this.headerPage5.Controls.Add(this.label17);
			this.headerPage5.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPage5.Location = new System.Drawing.Point(0, 0);
			this.headerPage5.Name = "headerPage5";
			this.headerPage5.Size = new System.Drawing.Size(554, 64);
			this.headerPage5.TabIndex = 7;
			this.headerPage5.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage5_Paint);
			this.headerPage5.Resize += new System.EventHandler(this.headerPage5_Resize);
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.ErrorImage = null;
			this.pictureBox5.Image = global::AppsInventory.Properties.Resources.Add_apps_wizard___Step4___FinalizeSetting_48x48;
			this.pictureBox5.InitialImage = null;
			this.pictureBox5.Location = new System.Drawing.Point(484, 9);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(48, 48);
			this.pictureBox5.TabIndex = 5;
			this.pictureBox5.TabStop = false;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Font = new System.Drawing.Font("Tahoma", 8F);
			this.label16.Location = new System.Drawing.Point(26, 28);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(162, 13);
			this.label16.TabIndex = 4;
			this.label16.Text = "Reivew your application settings";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label17.Location = new System.Drawing.Point(12, 9);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(242, 13);
			this.label17.TabIndex = 3;
			this.label17.Text = "Step 4 of 4: Finalize configuration settings";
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
			// AppInventoryWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(554, 384);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox7);
			this.Controls.Add(this.linkTellMeMore);
			this.Controls.Add(this.wizardAddApp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppInventoryWizard";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add application inventory wizard";
			this.Load += new System.EventHandler(this.AppInvetoryWizard_Load);
			this.wizardAddApp.ResumeLayout(false);
			this.wizardPage4.ResumeLayout(false);
			this.panelPage4.ResumeLayout(false);
			this.panelPage4.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.headerPage4.ResumeLayout(false);
			this.headerPage4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.wizardPage3.ResumeLayout(false);
			this.panelPage3.ResumeLayout(false);
			this.panelPage3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.headerPage3.ResumeLayout(false);
			this.headerPage3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.wizardPage2.ResumeLayout(false);
			this.panelPage2.ResumeLayout(false);
			this.panelPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picturePage2)).EndInit();
			this.headerPage2.ResumeLayout(false);
			this.headerPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHeaderPage2)).EndInit();
			this.wizardPageWelcome.ResumeLayout(false);
			this.panelPage1.ResumeLayout(false);
			this.panelPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).EndInit();
			this.headerPage1.ResumeLayout(false);
			this.headerPage1.PerformLayout();
			this.wizardPage5.ResumeLayout(false);
			this.panelPage5.ResumeLayout(false);
			this.panelPage5.PerformLayout();
			this.headerPage5.ResumeLayout(false);
			this.headerPage5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private CommonUtils.Wizard.Wizard wizardAddApp;
		private CommonUtils.Wizard.WizardPage wizardPageWelcome;
		private CommonUtils.Wizard.WizardPage wizardPage2;
		private CommonUtils.Wizard.WizardPage wizardPage3;
		private System.Windows.Forms.Panel panelPage2;
		private System.Windows.Forms.PictureBox picturePage2;
		private System.Windows.Forms.Panel headerPage2;
		private System.Windows.Forms.Label labelHeaderPage2Title;
		private System.Windows.Forms.Label labelHeaderPage2Desc;
		private System.Windows.Forms.PictureBox pictureHeaderPage2;
		private System.Windows.Forms.TextBox textBoxAppName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxPublisher;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxVersion;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panelPage3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Panel headerPage3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckedListBox ckListUnauthorized;
		private CommonUtils.Wizard.WizardPage wizardPage4;
		private CommonUtils.Wizard.WizardPage wizardPage5;
		private System.Windows.Forms.Panel panelPage4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Panel headerPage4;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Panel panelPage5;
		private System.Windows.Forms.Label labelPage5Body;
		private System.Windows.Forms.Panel headerPage5;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.RichTextBox richTextBoxPage5;
		private System.Windows.Forms.Panel headerPage1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Panel panelPage1;
		private System.Windows.Forms.Label labelWelcomeStep4R;
		private System.Windows.Forms.Label labelWelcomeStep4;
		private System.Windows.Forms.Label labelWelcomeStep3R;
		private System.Windows.Forms.Label labelWelcomeStep3;
		private System.Windows.Forms.Label labelWelcomeStep2R;
		private System.Windows.Forms.Label labelWelcomeStep2;
		private System.Windows.Forms.Label labelWelcomeStep1R;
		private System.Windows.Forms.Label labelWelcomeStep1;
		private System.Windows.Forms.Label labelWelcome2;
		private System.Windows.Forms.Label labelWelcome1;
		private System.Windows.Forms.PictureBox pictureBottom;
		private System.Windows.Forms.PictureBox pictureBox7;
		private System.Windows.Forms.LinkLabel linkTellMeMore;
        private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Panel panel1;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader1;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader2;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader toggleColumnHeader3;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader1;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader2;
		private DotNetLib.Windows.Forms.ContainerListViewColumnHeader containerListViewColumnHeader3;
		private System.Windows.Forms.ImageList imageList1;
		private DotNetLib.Windows.Forms.ContainerListView tlvAffected;
		private System.Windows.Forms.Label lblNoAffectedApplications;

	}
}
