/*
 * The two checkboxes mirror the "1"/"0" string properties AutoApprovePatches and
 * AutoApproveServicePacks of an AutoremediationConfig COM object. The constructor reads both after
 * the controls exist. The OK click writes both and saves them.
 */
namespace RemediationDeployment
{
    using CRMIMODULELib;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Advanced auto-approval options: whether new patches and new service packs are approved
    /// automatically. OK saves both options; the caller then reloads its list.
    /// </summary>
    public class DPatchApprovalOptions : Form
    {
        public CPatchApproval parent;
        private AutoremediationConfig autoRMD = new AutoremediationConfigClass();
        private CheckBox ckAutoApprovePatches;
        private CheckBox ckAutoApproveServicePacks;
        private Button btnOk;
        private Button btnCancel;

        public DPatchApprovalOptions()
        {
            // Must run first, because the checkboxes set below are created there.
            this.InitializeComponent();
            string str;
            this.autoRMD.GetProperty("AutoApprovePatches", out str);
            // Any value other than "1" leaves the box unchecked.
            this.ckAutoApprovePatches.Checked = str == "1";
            this.autoRMD.GetProperty("AutoApproveServicePacks", out str);
            this.ckAutoApproveServicePacks.Checked = str == "1";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.autoRMD.SetProperty("AutoApprovePatches", this.ckAutoApprovePatches.Checked ? "1" : "0");
                this.autoRMD.SetProperty("AutoApproveServicePacks", this.ckAutoApproveServicePacks.Checked ? "1" : "0");
                // Called once, after both values are set.
                this.autoRMD.SaveConfig();
            }
            catch (Exception exception)
            {
                // The failure is only logged. The form still closes with DialogResult.OK, because
                // the button's DialogResult does that whatever the handler does.
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        private void InitializeComponent()
        {
            this.ckAutoApprovePatches = new CheckBox();
            this.ckAutoApproveServicePacks = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.ckAutoApprovePatches.AutoSize = true;
            this.ckAutoApprovePatches.Location = new Point(12, 15);
            this.ckAutoApprovePatches.Text = "Automatically approve all new missing patches";
            this.ckAutoApproveServicePacks.AutoSize = true;
            this.ckAutoApproveServicePacks.Location = new Point(12, 40);
            this.ckAutoApproveServicePacks.Text = "Automatically approve all new missing service packs";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(196, 75);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(277, 75);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(364, 110);
            this.Controls.AddRange(new Control[] { this.ckAutoApprovePatches, this.ckAutoApproveServicePacks, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Advanced options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
