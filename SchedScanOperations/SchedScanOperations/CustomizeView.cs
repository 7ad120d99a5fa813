/*
 * A modal dialog that chooses which scheduled scans a dashboard shows, stored as one signed
 * integer setting, "NumberOfOldScansToLoad", through ScheduleScanConfig. The constructor loads the
 * setting into the radio buttons and numeric boxes, and OK writes them back. Zero means all scans,
 * a positive N the last N scans, and a negative N scans earlier than |N| days. Errors in either
 * direction are logged and not rethrown.
 */
namespace SchedScanOperations
{
    public class CustomizeView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbEarlier;
        private System.Windows.Forms.RadioButton rbOnlyLastX;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.PictureBox pictureBoxCheck;
        private System.Windows.Forms.Label labelCustomizeView;
        private System.Windows.Forms.NumericUpDown numericEarlier;
        private System.Windows.Forms.NumericUpDown numericLast;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeView));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.rbEarlier = new System.Windows.Forms.RadioButton();
            this.rbOnlyLastX = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.pictureBoxCheck = new System.Windows.Forms.PictureBox();
            this.labelCustomizeView = new System.Windows.Forms.Label();
            this.numericEarlier = new System.Windows.Forms.NumericUpDown();
            this.numericLast = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEarlier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLast)).BeginInit();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(183, 131);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOk
            //
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(97, 131);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // rbEarlier
            //
            this.rbEarlier.AutoSize = true;
            this.rbEarlier.Location = new System.Drawing.Point(84, 99);
            this.rbEarlier.Name = "rbEarlier";
            this.rbEarlier.Size = new System.Drawing.Size(230, 17);
            this.rbEarlier.TabIndex = 9;
            this.rbEarlier.Text = "S&how only scans earlier than                days";
            this.rbEarlier.UseVisualStyleBackColor = true;
            this.rbEarlier.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            //
            // rbOnlyLastX
            //
            this.rbOnlyLastX.AutoSize = true;
            this.rbOnlyLastX.Checked = true;
            this.rbOnlyLastX.Location = new System.Drawing.Point(84, 76);
            this.rbOnlyLastX.Name = "rbOnlyLastX";
            this.rbOnlyLastX.Size = new System.Drawing.Size(169, 17);
            this.rbOnlyLastX.TabIndex = 8;
            this.rbOnlyLastX.TabStop = true;
            this.rbOnlyLastX.Text = "&Show only last                scans";
            this.rbOnlyLastX.UseVisualStyleBackColor = true;
            this.rbOnlyLastX.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            //
            // rbAll
            //
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(84, 53);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(67, 17);
            this.rbAll.TabIndex = 5;
            this.rbAll.Text = "&All scans";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            //
            // pictureBoxCheck
            //
            this.pictureBoxCheck.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCheck.Image")));
            this.pictureBoxCheck.Location = new System.Drawing.Point(11, 18);
            this.pictureBoxCheck.Name = "pictureBoxCheck";
            this.pictureBoxCheck.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxCheck.TabIndex = 7;
            this.pictureBoxCheck.TabStop = false;
            //
            // labelCustomizeView
            //
            this.labelCustomizeView.Location = new System.Drawing.Point(65, 18);
            this.labelCustomizeView.Name = "labelCustomizeView";
            this.labelCustomizeView.Size = new System.Drawing.Size(276, 48);
            this.labelCustomizeView.TabIndex = 6;
            this.labelCustomizeView.Text = "Specify which scheduled scans will be displayed in this dashboard:";
            //
            // numericEarlier
            //
            this.numericEarlier.Location = new System.Drawing.Point(240, 99);
            this.numericEarlier.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericEarlier.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericEarlier.Name = "numericEarlier";
            this.numericEarlier.Size = new System.Drawing.Size(42, 20);
            this.numericEarlier.TabIndex = 14;
            this.numericEarlier.Value = new decimal(new int[] { 30, 0, 0, 0 });
            //
            // numericLast
            //
            this.numericLast.Location = new System.Drawing.Point(173, 75);
            this.numericLast.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericLast.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericLast.Name = "numericLast";
            this.numericLast.Size = new System.Drawing.Size(42, 20);
            this.numericLast.TabIndex = 15;
            this.numericLast.Value = new decimal(new int[] { 100, 0, 0, 0 });
            //
            // CustomizeView
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(353, 177);
            this.Controls.Add(this.numericLast);
            this.Controls.Add(this.numericEarlier);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rbEarlier);
            this.Controls.Add(this.rbOnlyLastX);
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.pictureBoxCheck);
            this.Controls.Add(this.labelCustomizeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter scheduled scans";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEarlier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLast)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public CustomizeView()
        {
            InitializeComponent();

            LoadSettings();
            // Called directly because no CheckedChanged event fires when the loaded choice is the
            // designer's default, rbOnlyLastX. Without this call, both numeric boxes would stay
            // enabled.
            CheckedChanged(null, new System.EventArgs());
        }

        private void LoadSettings()
        {
            try
            {
                CRMIMODULELib.ScheduleScanConfig config = new CRMIMODULELib.ScheduleScanConfigClass();

                string value = config.GetProperty("NumberOfOldScansToLoad");
                // A null string converts to 0, which selects all scans. Non-numeric text throws,
                // and the catch below leaves the designer defaults of the last 100 scans.
                int intValue = System.Convert.ToInt32(value);
                if (intValue == 0)
                {
                    // all scans
                    rbAll.Checked = true;
                }
                else if (intValue > 0)
                {
                    // numericLast only accepts 1 to 500. A value such as 600 throws before the
                    // radio button changes, so the defaults remain.
                    numericLast.Value = intValue;
                    rbOnlyLastX.Checked = true;
                }
                else
                {
                    // For example, a stored -45 shows as 45 days. numericEarlier only accepts 1 to
                    // 999.
                    numericEarlier.Value = System.Math.Abs(intValue);
                    rbEarlier.Checked = true;
                }
            }
            catch (System.Exception ex)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void SaveSettings()
        {
            try
            {
                int value;
                if (rbAll.Checked)
                {
                    // all scans
                    value = 0;
                }
                else if (rbOnlyLastX.Checked)
                {
                    value = (int)numericLast.Value;
                }
                else
                {
                    // Negation is the encoding LoadSettings decodes, so 30 days is stored as -30.
                    value = (int)numericEarlier.Value * -1;
                }

                CRMIMODULELib.ScheduleScanConfig config = new CRMIMODULELib.ScheduleScanConfigClass();

                config.SetProperty("NumberOfOldScansToLoad", value.ToString());
                config.SaveUpdates();
            }
            catch (System.Exception ex)
            {
                // The dialog still closes with OK, because btnOk's DialogResult is OK.
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void CheckedChanged(object sender, System.EventArgs e)
        {
            // Selecting rbAll disables both boxes.
            numericEarlier.Enabled = rbEarlier.Checked;
            numericLast.Enabled = rbOnlyLastX.Checked;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            SaveSettings();
        }

    }
}
