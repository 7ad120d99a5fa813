using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OperationsDownloads
{
    public partial class CChoosePriority : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CChoosePriority));
            this.labelChoosePriority = new System.Windows.Forms.Label();
            this.pictureBoxCheck = new System.Windows.Forms.PictureBox();
            this.rbHigh = new System.Windows.Forms.RadioButton();
            this.rbNormal = new System.Windows.Forms.RadioButton();
            this.rbLow = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // labelChoosePriority
            // 
            this.labelChoosePriority.AutoSize = true;
            this.labelChoosePriority.Location = new System.Drawing.Point(66, 12);
            this.labelChoosePriority.Name = "labelChoosePriority";
            this.labelChoosePriority.Size = new System.Drawing.Size(253, 13);
            this.labelChoosePriority.TabIndex = 0;
            this.labelChoosePriority.Text = "Choose the new priority of the selected download(s):";
            // 
            // pictureBoxCheck
            // 
            this.pictureBoxCheck.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCheck.Image")));
            this.pictureBoxCheck.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxCheck.Name = "pictureBoxCheck";
            this.pictureBoxCheck.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxCheck.TabIndex = 1;
            this.pictureBoxCheck.TabStop = false;
            // 
            // rbHigh
            // 
            this.rbHigh.AutoSize = true;
            this.rbHigh.Location = new System.Drawing.Point(106, 32);
            this.rbHigh.Name = "rbHigh";
            this.rbHigh.Size = new System.Drawing.Size(80, 17);
            this.rbHigh.TabIndex = 0;
            this.rbHigh.TabStop = true;
            this.rbHigh.Text = "&High priority";
            this.rbHigh.UseVisualStyleBackColor = true;
            this.rbHigh.CheckedChanged += new System.EventHandler(this.rbHigh_CheckedChanged);
            // 
            // rbNormal
            // 
            this.rbNormal.AutoSize = true;
            this.rbNormal.Location = new System.Drawing.Point(106, 55);
            this.rbNormal.Name = "rbNormal";
            this.rbNormal.Size = new System.Drawing.Size(91, 17);
            this.rbNormal.TabIndex = 1;
            this.rbNormal.TabStop = true;
            this.rbNormal.Text = "&Normal priority";
            this.rbNormal.UseVisualStyleBackColor = true;
            this.rbNormal.CheckedChanged += new System.EventHandler(this.rbNormal_CheckedChanged);
            // 
            // rbLow
            // 
            this.rbLow.AutoSize = true;
            this.rbLow.Location = new System.Drawing.Point(106, 78);
            this.rbLow.Name = "rbLow";
            this.rbLow.Size = new System.Drawing.Size(78, 17);
            this.rbLow.TabIndex = 2;
            this.rbLow.TabStop = true;
            this.rbLow.Text = "&Low priority";
            this.rbLow.UseVisualStyleBackColor = true;
            this.rbLow.CheckedChanged += new System.EventHandler(this.rbLow_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(88, 105);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 20);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(174, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CChoosePriority
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 144);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rbLow);
            this.Controls.Add(this.rbNormal);
            this.Controls.Add(this.rbHigh);
            this.Controls.Add(this.pictureBoxCheck);
            this.Controls.Add(this.labelChoosePriority);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CChoosePriority";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change download priority";
            this.Load += new System.EventHandler(this.formChoosePriority_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelChoosePriority;

        private System.Windows.Forms.PictureBox pictureBoxCheck;

        private System.Windows.Forms.RadioButton rbHigh;

        private System.Windows.Forms.RadioButton rbNormal;

        private System.Windows.Forms.RadioButton rbLow;

        private System.Windows.Forms.Button btnOk;

        private System.Windows.Forms.Button btnCancel;
    }
}
