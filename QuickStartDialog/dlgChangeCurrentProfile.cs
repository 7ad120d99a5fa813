/*
 * A fixed-size dialog: the caller fills and reads the public cmbProfile, and OK or Cancel (also
 * Enter or Esc) ends ShowDialog with that DialogResult.
 */
namespace quickstartui
{
	/// <summary>
	/// Lets the user pick the default scanning profile from the profiles the quick start dialog lists.
	/// </summary>
	public class dlgChangeCurrentProfile : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ComboBox cmbProfile;
		private System.Windows.Forms.Label lblProfile;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public dlgChangeCurrentProfile()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.cmbProfile = new System.Windows.Forms.ComboBox();
			this.lblProfile = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProfile
			// 
			this.lblProfile.Location = new System.Drawing.Point(12, 15);
			this.lblProfile.Name = "lblProfile";
			this.lblProfile.Size = new System.Drawing.Size(276, 16);
			this.lblProfile.Text = "Default scanning profile:";
			// 
			// cmbProfile
			// 
			this.cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProfile.Location = new System.Drawing.Point(12, 36);
			this.cmbProfile.Name = "cmbProfile";
			this.cmbProfile.Size = new System.Drawing.Size(276, 21);
			this.cmbProfile.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(132, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(213, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// dlgChangeCurrentProfile
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 107);
			this.Controls.Add(this.lblProfile);
			this.Controls.Add(this.cmbProfile);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgChangeCurrentProfile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change scanning profile";
			this.ResumeLayout(false);
		}
	}
}
