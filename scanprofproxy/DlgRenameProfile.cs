/*
 * A form with public fields for the name, the description and their initial values. UpdateControls
 * runs on load and on every text change, so the initial values must be set before the form is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace scanprofproxy
{
	/// <summary>
	/// Edits the name and description of a scanning profile. OK is enabled while the name is not
	/// empty and the name or the description differs from the initial values.
	/// </summary>
	public class DlgRenameProfile : Form
	{
		public TextBox edProfileName;
		public TextBox edProfileDescription;
		public string m_strInitialName = "";
		public string m_strInitialDescription = "";
		private Label lblName;
		private Label lblDescription;
		private Button btnOK;
		private Button btnCancel;

		public DlgRenameProfile()
		{
			InitializeComponent();
		}

		private void UpdateControls(object sender, EventArgs e)
		{
			// Only the typed text is trimmed: typing "a " over an initial "a" counts as unchanged.
			btnOK.Enabled = edProfileName.Text.Trim().Length > 0 &&
				(edProfileName.Text.Trim() != m_strInitialName || edProfileDescription.Text.Trim() != m_strInitialDescription);
		}

		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.edProfileName = new TextBox();
			this.lblDescription = new Label();
			this.edProfileDescription = new TextBox();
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
			this.edProfileDescription.TextChanged += new EventHandler(this.UpdateControls);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(204, 74);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(285, 74);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(372, 109);
			this.Controls.AddRange(new Control[] { this.lblName, this.edProfileName, this.lblDescription, this.edProfileDescription, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Rename scanning profile";
			this.Load += new EventHandler(this.UpdateControls);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
