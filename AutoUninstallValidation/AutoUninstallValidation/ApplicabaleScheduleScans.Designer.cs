namespace AutoUninstallValidation
{
    partial class ApplicabaleScheduleScans
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicabaleScheduleScans));
            this.headerPage2 = new System.Windows.Forms.Panel();
            this.pictureHeaderPage2 = new System.Windows.Forms.PictureBox();
            this.labelHeaderPage2Desc = new System.Windows.Forms.Label();
            this.labelHeaderPage2Title = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewSchedScans = new CommonUtils.VirtualListView();
            this.columnTarget = new System.Windows.Forms.ColumnHeader();
            this.columnProfile = new System.Windows.Forms.ColumnHeader();
            this.columnDeploys = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripSS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniEditSS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniCreateSS = new System.Windows.Forms.ToolStripMenuItem();
            this.mniViewAllSS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mniClose = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListSS = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabelHelp = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.btnNewSS = new System.Windows.Forms.Button();
            this.labelNoSS = new System.Windows.Forms.Label();
            this.btnOpenSS = new System.Windows.Forms.Button();
            this.btnViewAll = new System.Windows.Forms.Button();
            this.headerPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHeaderPage2)).BeginInit();
            this.contextMenuStripSS.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.headerPage2.TabIndex = 6;
            this.headerPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPage2_Paint);
            this.headerPage2.Resize += new System.EventHandler(this.headerPage2_Resize);
            // 
            // pictureHeaderPage2
            // 
            this.pictureHeaderPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureHeaderPage2.BackColor = System.Drawing.Color.Transparent;
            this.pictureHeaderPage2.Image = RemediationDeployment.Properties.Resources.ScheduledScan48x48;
            this.pictureHeaderPage2.Location = new System.Drawing.Point(494, 9);
            this.pictureHeaderPage2.Name = "pictureHeaderPage2";
            this.pictureHeaderPage2.Size = new System.Drawing.Size(48, 48);
            this.pictureHeaderPage2.TabIndex = 5;
            this.pictureHeaderPage2.TabStop = false;
            // 
            // labelHeaderPage2Desc
            // 
            this.labelHeaderPage2Desc.BackColor = System.Drawing.Color.Transparent;
            this.labelHeaderPage2Desc.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelHeaderPage2Desc.Location = new System.Drawing.Point(26, 28);
            this.labelHeaderPage2Desc.Name = "labelHeaderPage2Desc";
            this.labelHeaderPage2Desc.Size = new System.Drawing.Size(449, 29);
            this.labelHeaderPage2Desc.TabIndex = 4;
            this.labelHeaderPage2Desc.Text = "Here you can see a list of all scheduled scans that will deploy approved missing patches or service packs or create a new scheduled scan";
            // 
            // labelHeaderPage2Title
            // 
            this.labelHeaderPage2Title.AutoSize = true;
            this.labelHeaderPage2Title.BackColor = System.Drawing.Color.Transparent;
            this.labelHeaderPage2Title.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelHeaderPage2Title.Location = new System.Drawing.Point(12, 9);
            this.labelHeaderPage2Title.Name = "labelHeaderPage2Title";
            this.labelHeaderPage2Title.Size = new System.Drawing.Size(200, 13);
            this.labelHeaderPage2Title.TabIndex = 3;
            this.labelHeaderPage2Title.Text = "Manage applicable schedule scans";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Applicable scheduled scans:";
            // 
            // listViewSchedScans
            // 
            this.listViewSchedScans.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSchedScans.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTarget,
            this.columnProfile,
            this.columnDeploys,
            this.columnDescription});
            this.listViewSchedScans.ContextMenuStrip = this.contextMenuStripSS;
            this.listViewSchedScans.FullRowSelect = true;
            this.listViewSchedScans.Location = new System.Drawing.Point(12, 94);
            this.listViewSchedScans.MultiSelect = false;
            this.listViewSchedScans.Name = "listViewSchedScans";
            this.listViewSchedScans.ShowItemToolTips = true;
            this.listViewSchedScans.Size = new System.Drawing.Size(530, 211);
            this.listViewSchedScans.SmallImageList = this.imageListSS;
            this.listViewSchedScans.TabIndex = 10;
            this.listViewSchedScans.UseCompatibleStateImageBehavior = false;
            this.listViewSchedScans.View = System.Windows.Forms.View.Details;
            this.listViewSchedScans.VirtualMode = true;
            this.listViewSchedScans.QueryItemToolTip += new CommonUtils.QueryItemToolTipHandler(this.listViewSchedScans_QueryItemText);
            this.listViewSchedScans.QueryItemImage += new CommonUtils.QueryItemImageHandler(this.listViewSchedScans_QueryItemImage);
            this.listViewSchedScans.QueryItemText += new CommonUtils.QueryItemTextHandler(this.listViewSchedScans_QueryItemText);
            this.listViewSchedScans.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSchedScans_ColumnClick);
            this.listViewSchedScans.SelectedIndexChanged += new System.EventHandler(this.listViewSchedScans_SelectedIndexChanged);
            // 
            // columnTarget
            // 
            this.columnTarget.Text = "Scan target";
            this.columnTarget.Width = 126;
            // 
            // columnProfile
            // 
            this.columnProfile.Text = "Profile";
            this.columnProfile.Width = 108;
            // 
            // columnDeploys
            // 
            this.columnDeploys.Text = "Will deploy";
            this.columnDeploys.Width = 199;
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Scan description";
            this.columnDescription.Width = 92;
            // 
            // contextMenuStripSS
            // 
            this.contextMenuStripSS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniEditSS,
            this.toolStripMenuItem1,
            this.mniCreateSS,
            this.mniViewAllSS,
            this.toolStripMenuItem2,
            this.mniClose});
            this.contextMenuStripSS.Name = "contextMenuStrip1";
            this.contextMenuStripSS.Size = new System.Drawing.Size(239, 104);
            this.contextMenuStripSS.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripSS_Opening);
            // 
            // mniEditSS
            // 
            this.mniEditSS.Name = "mniEditSS";
            this.mniEditSS.Size = new System.Drawing.Size(238, 22);
            this.mniEditSS.Text = "Edit scheduled scan ...";
            this.mniEditSS.Click += new System.EventHandler(this.mniEditSS_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(235, 6);
            // 
            // mniCreateSS
            // 
            this.mniCreateSS.Name = "mniCreateSS";
            this.mniCreateSS.Size = new System.Drawing.Size(238, 22);
            this.mniCreateSS.Text = "Create a new scheduled scan ...";
            this.mniCreateSS.Click += new System.EventHandler(this.mniCreateSS_Click);
            // 
            // mniViewAllSS
            // 
            this.mniViewAllSS.Name = "mniViewAllSS";
            this.mniViewAllSS.Size = new System.Drawing.Size(238, 22);
            this.mniViewAllSS.Text = "View all scheduled scans ...";
            this.mniViewAllSS.Click += new System.EventHandler(this.mniViewAllSS_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(235, 6);
            // 
            // mniClose
            // 
            this.mniClose.Name = "mniClose";
            this.mniClose.Size = new System.Drawing.Size(238, 22);
            this.mniClose.Text = "Close";
            this.mniClose.Click += new System.EventHandler(this.mniClose_Click);
            // 
            // imageListSS
            // 
            this.imageListSS.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSS.ImageStream")));
            this.imageListSS.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSS.Images.SetKeyName(0, "1_16x16_16m.ico");
            this.imageListSS.Images.SetKeyName(1, "3_16x16_16m.ico");
            this.imageListSS.Images.SetKeyName(2, "App Uninstall 16x16.ico");
            this.imageListSS.Images.SetKeyName(3, "upArrow.ico");
            this.imageListSS.Images.SetKeyName(4, "downArrow.ico");
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 64);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(554, 1);
            this.splitter1.TabIndex = 13;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabelHelp);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 349);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 45);
            this.panel1.TabIndex = 14;
            // 
            // linkLabelHelp
            // 
            this.linkLabelHelp.AutoSize = true;
            this.linkLabelHelp.Location = new System.Drawing.Point(9, 15);
            this.linkLabelHelp.Name = "linkLabelHelp";
            this.linkLabelHelp.Size = new System.Drawing.Size(224, 13);
            this.linkLabelHelp.TabIndex = 13;
            this.linkLabelHelp.TabStop = true;
            this.linkLabelHelp.Text = "How can a scheduled scan appear in this list?";
            this.linkLabelHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHelp_LinkClicked);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(467, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "Close";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 348);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(554, 1);
            this.splitter2.TabIndex = 15;
            this.splitter2.TabStop = false;
            // 
            // btnNewSS
            // 
            this.btnNewSS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewSS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnNewSS.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnNewSS.Location = new System.Drawing.Point(208, 311);
            this.btnNewSS.Name = "btnNewSS";
            this.btnNewSS.Size = new System.Drawing.Size(175, 23);
            this.btnNewSS.TabIndex = 16;
            this.btnNewSS.Text = "Create a new scheduled scan...";
            this.btnNewSS.UseVisualStyleBackColor = true;
            this.btnNewSS.Click += new System.EventHandler(this.btnNewSS_Click);
            // 
            // labelNoSS
            // 
            this.labelNoSS.AutoSize = true;
            this.labelNoSS.BackColor = System.Drawing.SystemColors.Window;
            this.labelNoSS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoSS.Location = new System.Drawing.Point(70, 139);
            this.labelNoSS.Name = "labelNoSS";
            this.labelNoSS.Size = new System.Drawing.Size(405, 26);
            this.labelNoSS.TabIndex = 17;
            this.labelNoSS.Text = "<< There are no applicable scheduled scans! >>\r\nClick on 'Create a new scheduled scan...' to configure an applicable scheduled scan";
            this.labelNoSS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelNoSS.Visible = false;
            // 
            // btnOpenSS
            // 
            this.btnOpenSS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenSS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnOpenSS.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnOpenSS.Enabled = false;
            this.btnOpenSS.Location = new System.Drawing.Point(73, 311);
            this.btnOpenSS.Name = "btnOpenSS";
            this.btnOpenSS.Size = new System.Drawing.Size(129, 23);
            this.btnOpenSS.TabIndex = 18;
            this.btnOpenSS.Text = "Edit selected scan...";
            this.btnOpenSS.UseVisualStyleBackColor = true;
            this.btnOpenSS.Click += new System.EventHandler(this.btnOpenSS_Click);
            // 
            // btnViewAll
            // 
            this.btnViewAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewAll.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnViewAll.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnViewAll.Location = new System.Drawing.Point(389, 311);
            this.btnViewAll.Name = "btnViewAll";
            this.btnViewAll.Size = new System.Drawing.Size(153, 23);
            this.btnViewAll.TabIndex = 19;
            this.btnViewAll.Text = "View all scheduled scans...";
            this.btnViewAll.UseVisualStyleBackColor = true;
            this.btnViewAll.Click += new System.EventHandler(this.btnViewAll_Click);
            // 
            // ApplicabaleScheduleScans
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(554, 394);
            this.Controls.Add(this.btnViewAll);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelNoSS);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.btnOpenSS);
            this.Controls.Add(this.listViewSchedScans);
            this.Controls.Add(this.btnNewSS);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.headerPage2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicabaleScheduleScans";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage applicable schedule scans";
            this.Load += new System.EventHandler(this.ApplicabaleScheduleScans_Load);
            this.headerPage2.ResumeLayout(false);
            this.headerPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHeaderPage2)).EndInit();
            this.contextMenuStripSS.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel headerPage2;
        private System.Windows.Forms.PictureBox pictureHeaderPage2;
        private System.Windows.Forms.Label labelHeaderPage2Desc;
        private System.Windows.Forms.Label labelHeaderPage2Title;
        private System.Windows.Forms.Label label1;
        private CommonUtils.VirtualListView listViewSchedScans;
        private System.Windows.Forms.ColumnHeader columnTarget;
        private System.Windows.Forms.ColumnHeader columnProfile;
        private System.Windows.Forms.ColumnHeader columnDeploys;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabelHelp;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Button btnNewSS;
        private System.Windows.Forms.Label labelNoSS;
        private System.Windows.Forms.Button btnOpenSS;
        private System.Windows.Forms.ImageList imageListSS;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSS;
        private System.Windows.Forms.ToolStripMenuItem mniEditSS;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mniCreateSS;
        private System.Windows.Forms.ToolStripMenuItem mniViewAllSS;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mniClose;
        private System.Windows.Forms.ColumnHeader columnDescription;
        private System.Windows.Forms.Button btnViewAll;
    }
}
