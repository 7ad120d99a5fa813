/*
 * Dialog for entering a remote desktop connection: machine name, domain, user name, masked
 * password, disk drive and printer sharing, and color depth. Connect closes it with
 * DialogResult.OK and Cancel with DialogResult.Cancel, and Enter and Escape trigger the same
 * buttons.
 */
using System;
using System.Windows.Forms;

namespace OpenRemoteDesktop
{
	/// <summary>
	/// Dialog that collects the settings of a new remote desktop connection.
	/// </summary>
	public class frmNewConnection : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable
		/// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Controls are public fields so code outside the form can read what was entered.
        /// </summary>
        public Button btnCancel;
        public Button btnConnect;
        public GfiAppFramework.UI.PageHeader pageHeaderOperations;
        public ComboBox cmbColorDepth;
        public Label lblColorDepth;
        public CheckBox chkSharePrinters;
        public CheckBox chkShareDiskDrives;
        public Label lblSharePrinters;
        public Label lblShareDiskDrives;
        public TextBox txtDomainName;
        public TextBox txtUserName;
        public TextBox txtPassword;
        public TextBox txtMachineName;
        public Label lblPassword;
        public Label lblUserName;
        public Label lblDomainName;
        public Label lblMachineName;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This code is generated automatically by Visual Studio NET.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewConnection));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.pageHeaderOperations = new GfiAppFramework.UI.PageHeader();
            this.cmbColorDepth = new System.Windows.Forms.ComboBox();
            this.lblColorDepth = new System.Windows.Forms.Label();
            this.chkSharePrinters = new System.Windows.Forms.CheckBox();
            this.chkShareDiskDrives = new System.Windows.Forms.CheckBox();
            this.lblSharePrinters = new System.Windows.Forms.Label();
            this.lblShareDiskDrives = new System.Windows.Forms.Label();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtMachineName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.lblMachineName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(274, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConnect.Location = new System.Drawing.Point(194, 345);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 14;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            // 
            // pageHeaderOperations
            // 
            this.pageHeaderOperations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pageHeaderOperations.BackColor = System.Drawing.Color.White;
            this.pageHeaderOperations.Description = "New Remote Desktop Connection";
            this.pageHeaderOperations.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeaderOperations.ImageMain = ((System.Drawing.Bitmap)(resources.GetObject("pageHeaderOperations.ImageMain")));
            this.pageHeaderOperations.Location = new System.Drawing.Point(0, -1);
            this.pageHeaderOperations.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeaderOperations.Name = "pageHeaderOperations";
            this.pageHeaderOperations.Padding = new System.Windows.Forms.Padding(13, 13, 13, 3);
            this.pageHeaderOperations.Size = new System.Drawing.Size(361, 67);
            this.pageHeaderOperations.TabIndex = 43;
            this.pageHeaderOperations.Title = "Open Remote Desktop";
            this.pageHeaderOperations.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeaderOperations.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // cmbColorDepth
            // 
            this.cmbColorDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColorDepth.FormattingEnabled = true;
            this.cmbColorDepth.Location = new System.Drawing.Point(108, 231);
            this.cmbColorDepth.Name = "cmbColorDepth";
            this.cmbColorDepth.Size = new System.Drawing.Size(240, 21);
            this.cmbColorDepth.TabIndex = 13;
            // 
            // lblColorDepth
            // 
            this.lblColorDepth.AutoSize = true;
            this.lblColorDepth.Location = new System.Drawing.Point(12, 234);
            this.lblColorDepth.Name = "lblColorDepth";
            this.lblColorDepth.Size = new System.Drawing.Size(63, 13);
            this.lblColorDepth.TabIndex = 12;
            this.lblColorDepth.Text = "Color Depth";
            // 
            // chkSharePrinters
            // 
            this.chkSharePrinters.AutoSize = true;
            this.chkSharePrinters.Location = new System.Drawing.Point(108, 211);
            this.chkSharePrinters.Name = "chkSharePrinters";
            this.chkSharePrinters.Size = new System.Drawing.Size(15, 14);
            this.chkSharePrinters.TabIndex = 11;
            this.chkSharePrinters.UseVisualStyleBackColor = true;
            // 
            // chkShareDiskDrives
            // 
            this.chkShareDiskDrives.AutoSize = true;
            this.chkShareDiskDrives.Location = new System.Drawing.Point(108, 191);
            this.chkShareDiskDrives.Name = "chkShareDiskDrives";
            this.chkShareDiskDrives.Size = new System.Drawing.Size(15, 14);
            this.chkShareDiskDrives.TabIndex = 9;
            this.chkShareDiskDrives.UseVisualStyleBackColor = true;
            // 
            // lblSharePrinters
            // 
            this.lblSharePrinters.AutoSize = true;
            this.lblSharePrinters.Location = new System.Drawing.Point(12, 212);
            this.lblSharePrinters.Name = "lblSharePrinters";
            this.lblSharePrinters.Size = new System.Drawing.Size(73, 13);
            this.lblSharePrinters.TabIndex = 10;
            this.lblSharePrinters.Text = "Share Printers";
            // 
            // lblShareDiskDrives
            // 
            this.lblShareDiskDrives.AutoSize = true;
            this.lblShareDiskDrives.Location = new System.Drawing.Point(12, 192);
            this.lblShareDiskDrives.Name = "lblShareDiskDrives";
            this.lblShareDiskDrives.Size = new System.Drawing.Size(92, 13);
            this.lblShareDiskDrives.TabIndex = 8;
            this.lblShareDiskDrives.Text = "Share Disk Drives";
            // 
            // txtDomainName
            // 
            this.txtDomainName.Location = new System.Drawing.Point(108, 114);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.Size = new System.Drawing.Size(240, 20);
            this.txtDomainName.TabIndex = 3;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(108, 139);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(240, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(108, 165);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(240, 20);
            this.txtPassword.TabIndex = 7;
            // 
            // txtMachineName
            // 
            this.txtMachineName.Location = new System.Drawing.Point(108, 88);
            this.txtMachineName.Name = "txtMachineName";
            this.txtMachineName.Size = new System.Drawing.Size(240, 20);
            this.txtMachineName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 168);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 142);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(60, 13);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "User Name";
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(12, 117);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(43, 13);
            this.lblDomainName.TabIndex = 2;
            this.lblDomainName.Text = "Domain";
            // 
            // lblMachineName
            // 
            this.lblMachineName.AutoSize = true;
            this.lblMachineName.Location = new System.Drawing.Point(12, 91);
            this.lblMachineName.Name = "lblMachineName";
            this.lblMachineName.Size = new System.Drawing.Size(79, 13);
            this.lblMachineName.TabIndex = 0;
            this.lblMachineName.Text = "Machine Name";
            // 
            // frmNewConnection
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(361, 378);
            this.Controls.Add(this.cmbColorDepth);
            this.Controls.Add(this.lblColorDepth);
            this.Controls.Add(this.chkSharePrinters);
            this.Controls.Add(this.chkShareDiskDrives);
            this.Controls.Add(this.lblSharePrinters);
            this.Controls.Add(this.lblShareDiskDrives);
            this.Controls.Add(this.txtDomainName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtMachineName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblDomainName);
            this.Controls.Add(this.lblMachineName);
            this.Controls.Add(this.pageHeaderOperations);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewConnection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Remote Desktop Connection";
            this.Load += new System.EventHandler(this.frmNewConnection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Contructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public frmNewConnection()
		{
			// Creates every control; the control fields stay null until this runs.
			InitializeComponent();
		}
		#endregion

		#region Events
		private void frmNewConnection_Load(object sender, EventArgs e)
		{
			// Puts the cursor in the machine name box when the dialog opens.
			txtMachineName.Focus();
		}
		#endregion
	}
}
