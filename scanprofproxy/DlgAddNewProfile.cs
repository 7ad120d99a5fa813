/*
 * A form whose input controls are public fields, so a caller can fill cbTemplateProfile before
 * showing it and read the entries afterwards. UpdateControls runs on load and whenever the name or
 * the checkbox changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace scanprofproxy
{
	/// <summary>
	/// Asks for the name and description of a new scanning profile and, optionally, the profile
	/// of the same category it is copied from. OK is enabled once a name is given.
	/// </summary>
	public class DlgAddNewProfile : Form
	{
		public TextBox edProfileName;
		public TextBox edProfileDescription;
		public CheckBox ckFromTemplate;
		public ComboBox cbTemplateProfile;
		private Label lblName;
		private Label lblDescription;
		private Button btnOK;
		private Button btnCancel;

		public DlgAddNewProfile()
		{
			InitializeComponent();
		}

		private void UpdateControls(object sender, EventArgs e)
		{
			// An empty template list disables the checkbox, and that also keeps the list disabled.
			ckFromTemplate.Enabled = cbTemplateProfile.Items.Count > 0;
			cbTemplateProfile.Enabled = ckFromTemplate.Enabled && ckFromTemplate.Checked;
			btnOK.Enabled = edProfileName.Text.Trim().Length > 0;
		}

		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.edProfileName = new TextBox();
			this.lblDescription = new Label();
			this.edProfileDescription = new TextBox();
			this.ckFromTemplate = new CheckBox();
			this.cbTemplateProfile = new ComboBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblName.AutoSize = true;
			this.lblName.Location = new Point(12, 15);
			this.lblName.Text = "Profile name:";
			this.edProfileName.Location = new Point(110, 12);
			this.edProfileName.Size = new Size(250, 20);
			this.edProfileName.TextChanged += new EventHandler(this.UpdateControls);
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new Point(12, 41);
			this.lblDescription.Text = "Description:";
			this.edProfileDescription.Location = new Point(110, 38);
			this.edProfileDescription.Size = new Size(250, 20);
			this.ckFromTemplate.AutoSize = true;
			this.ckFromTemplate.Location = new Point(12, 70);
			this.ckFromTemplate.Text = "Copy settings from:";
			this.ckFromTemplate.CheckedChanged += new EventHandler(this.UpdateControls);
			this.cbTemplateProfile.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbTemplateProfile.Location = new Point(155, 68);
			this.cbTemplateProfile.Size = new Size(205, 21);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(204, 104);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(285, 104);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(372, 139);
			this.Controls.AddRange(new Control[] { this.lblName, this.edProfileName, this.lblDescription, this.edProfileDescription, this.ckFromTemplate, this.cbTemplateProfile, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New scanning profile";
			this.Load += new EventHandler(this.UpdateControls);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
