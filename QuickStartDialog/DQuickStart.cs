/*
 * Shows a modal quick-start dialog that reports whether the database, alert mail settings and
 * patch update options are configured, and lets the user open each configuration screen or pick a
 * default scan profile. On load, and after each configuration link returns, UpdateDialog asks the
 * Is*Config helpers, which read COM configuration objects, and then retitles and recolors the
 * links: blue with a summary text when configured, red with a prompt when not. The Framework
 * property must be set before a configuration link is clicked, because those handlers send their
 * requests through it. When the form closes, the show-at-startup checkbox is saved to the scanner
 * option NewScanAtStartup, which ShowQSW reads back on the next load. Help topic identifiers are
 * read once from an XML file in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace QuickStartDialog
{
	/// <summary>
	/// The start button is also the CancelButton and carries DialogResult.Cancel from the designer,
	/// so Esc closes the dialog with Cancel while a click is turned into OK by btnStart_Click.
	/// </summary>
	public class DQuickStart : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components=null;

		private System.Windows.Forms.Label lblStepOneDescription;
		private System.Windows.Forms.LinkLabel linklblConfigureDatabase;
		private System.Windows.Forms.LinkLabel linklblConfigurePatchOptions;
		private System.Windows.Forms.Label lblStepTwoDescription;
		private System.Windows.Forms.LinkLabel linklblConfigureAlertOpt;
		private System.Windows.Forms.CheckBox chkShowDialog;
		private System.Windows.Forms.Label lblStepThreeDescription;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Each of the four rows (panelStep1, panelStep2, panelStep3, panel4) holds three panels. A
		/// PanelLeft panel holds a picture, a PanelComponent panel holds the title and description
		/// labels, and a PanelSettings panel holds one link. The links are, in row order, database,
		/// alert options, patch options and current scan profile.
		/// </summary>
		private System.Windows.Forms.Panel panelStep1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panelStep2;
		private System.Windows.Forms.Panel panelStep3;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Panel PanelTop1;
		private System.Windows.Forms.Panel PanelTop3;
		private System.Windows.Forms.Panel PanelTop2;
		private System.Windows.Forms.Panel PanelLeft1;
		private System.Windows.Forms.Panel PanelLeft2;
		private System.Windows.Forms.Panel PanelLeft3;
		private System.Windows.Forms.Panel PanelComponent1;
		private System.Windows.Forms.Panel PanelSettings1;
		private System.Windows.Forms.Panel PanelSettings2;
		private System.Windows.Forms.Panel PanelComponent2;
		private System.Windows.Forms.Panel PanelComponent3;
		private System.Windows.Forms.Panel PanelSettings3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel PanelSettings4;
		private System.Windows.Forms.Panel PanelComponent4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel PanelLeft4;
		private System.Windows.Forms.PictureBox pictureBox4;

		/// <summary>
		/// Filled by LoadHelpTopics. A missing XML element leaves an empty string, and a failed
		/// load leaves every field not yet assigned at null.
		/// </summary>
		private string helpFile;
		private string topicIdDbConfig;
		private string topicIdPatchConfig;
		private string topicIdAlertConfig;
		private string topicIdComputerGroups;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel PanelBottom3;
		private System.Windows.Forms.Panel PanelBottom2;
		private System.Windows.Forms.Panel PanelBottom1;
		private System.Windows.Forms.LinkLabel linkLabelCurrentScanProfile;

		/// <summary>
		/// Host framework used to open other modules' configuration screens; it stays null until
		/// the Framework setter runs.
		/// </summary>
		GfiAppFramework.IFramework framework = null;


		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base Form
		/// release its handle and child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region windowscreatedcode
		/// <summary>
		/// Builds the control tree. Sizes, positions, texts and images come from the form's
		/// resource file through ApplyResources, and this method also wires the link, button, Load
		/// and FormClosing handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DQuickStart));
			this.lblStepOneDescription = new System.Windows.Forms.Label();
			this.linklblConfigureDatabase = new System.Windows.Forms.LinkLabel();
			this.linklblConfigurePatchOptions = new System.Windows.Forms.LinkLabel();
			this.lblStepTwoDescription = new System.Windows.Forms.Label();
			this.linklblConfigureAlertOpt = new System.Windows.Forms.LinkLabel();
			this.lblStepThreeDescription = new System.Windows.Forms.Label();
			this.chkShowDialog = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.panelStep1 = new System.Windows.Forms.Panel();
			this.PanelSettings1 = new System.Windows.Forms.Panel();
			this.PanelComponent1 = new System.Windows.Forms.Panel();
			this.PanelLeft1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.PanelTop3 = new System.Windows.Forms.Panel();
			this.PanelTop2 = new System.Windows.Forms.Panel();
			this.PanelTop1 = new System.Windows.Forms.Panel();
			this.panelStep2 = new System.Windows.Forms.Panel();
			this.PanelSettings2 = new System.Windows.Forms.Panel();
			this.PanelComponent2 = new System.Windows.Forms.Panel();
			this.PanelLeft2 = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.panelStep3 = new System.Windows.Forms.Panel();
			this.PanelSettings3 = new System.Windows.Forms.Panel();
			this.PanelComponent3 = new System.Windows.Forms.Panel();
			this.PanelLeft3 = new System.Windows.Forms.Panel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.PanelSettings4 = new System.Windows.Forms.Panel();
			this.PanelComponent4 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PanelLeft4 = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.PanelBottom3 = new System.Windows.Forms.Panel();
			this.PanelBottom2 = new System.Windows.Forms.Panel();
			this.PanelBottom1 = new System.Windows.Forms.Panel();
			this.linkLabelCurrentScanProfile = new System.Windows.Forms.LinkLabel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.panelStep1.SuspendLayout();
			this.PanelSettings1.SuspendLayout();
			this.PanelComponent1.SuspendLayout();
			this.PanelLeft1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel3.SuspendLayout();
			this.PanelTop3.SuspendLayout();
			this.PanelTop2.SuspendLayout();
			this.panelStep2.SuspendLayout();
			this.PanelSettings2.SuspendLayout();
			this.PanelComponent2.SuspendLayout();
			this.PanelLeft2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panelStep3.SuspendLayout();
			this.PanelSettings3.SuspendLayout();
			this.PanelComponent3.SuspendLayout();
			this.PanelLeft3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.panel4.SuspendLayout();
			this.PanelSettings4.SuspendLayout();
			this.PanelComponent4.SuspendLayout();
			this.PanelLeft4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblStepOneDescription
			// 
			this.lblStepOneDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblStepOneDescription, "lblStepOneDescription");
			this.lblStepOneDescription.Name = "lblStepOneDescription";
			// 
			// linklblConfigureDatabase
			// 
			this.linklblConfigureDatabase.ActiveLinkColor = System.Drawing.Color.DarkBlue;
			resources.ApplyResources(this.linklblConfigureDatabase, "linklblConfigureDatabase");
			this.linklblConfigureDatabase.BackColor = System.Drawing.Color.Transparent;
			this.linklblConfigureDatabase.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linklblConfigureDatabase.Name = "linklblConfigureDatabase";
			this.linklblConfigureDatabase.TabStop = true;
			this.linklblConfigureDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigureDatabase_LinkClicked);
			// 
			// linklblConfigurePatchOptions
			// 
			this.linklblConfigurePatchOptions.ActiveLinkColor = System.Drawing.Color.DarkBlue;
			resources.ApplyResources(this.linklblConfigurePatchOptions, "linklblConfigurePatchOptions");
			this.linklblConfigurePatchOptions.BackColor = System.Drawing.Color.Transparent;
			this.linklblConfigurePatchOptions.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linklblConfigurePatchOptions.Name = "linklblConfigurePatchOptions";
			this.linklblConfigurePatchOptions.TabStop = true;
			this.linklblConfigurePatchOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigurePatchOptions_LinkClicked);
			// 
			// lblStepTwoDescription
			// 
			resources.ApplyResources(this.lblStepTwoDescription, "lblStepTwoDescription");
			this.lblStepTwoDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblStepTwoDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblStepTwoDescription.Name = "lblStepTwoDescription";
			// 
			// linklblConfigureAlertOpt
			// 
			this.linklblConfigureAlertOpt.ActiveLinkColor = System.Drawing.Color.DarkBlue;
			resources.ApplyResources(this.linklblConfigureAlertOpt, "linklblConfigureAlertOpt");
			this.linklblConfigureAlertOpt.BackColor = System.Drawing.Color.Transparent;
			this.linklblConfigureAlertOpt.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linklblConfigureAlertOpt.Name = "linklblConfigureAlertOpt";
			this.linklblConfigureAlertOpt.TabStop = true;
			this.linklblConfigureAlertOpt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigureAlertOptions_LinkClicked);
			// 
			// lblStepThreeDescription
			// 
			this.lblStepThreeDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblStepThreeDescription, "lblStepThreeDescription");
			this.lblStepThreeDescription.Name = "lblStepThreeDescription";
			// 
			// chkShowDialog
			// 
			resources.ApplyResources(this.chkShowDialog, "chkShowDialog");
			this.chkShowDialog.Checked = true;
			this.chkShowDialog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowDialog.Name = "chkShowDialog";
			this.chkShowDialog.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.pictureBox5);
			this.panel1.Controls.Add(this.label3);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// pictureBox5
			// 
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Name = "label4";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// panelStep1
			// 
			this.panelStep1.Controls.Add(this.PanelSettings1);
			this.panelStep1.Controls.Add(this.PanelComponent1);
			this.panelStep1.Controls.Add(this.PanelLeft1);
			resources.ApplyResources(this.panelStep1, "panelStep1");
			this.panelStep1.Name = "panelStep1";
			// 
			// PanelSettings1
			// 
			this.PanelSettings1.Controls.Add(this.linklblConfigureDatabase);
			resources.ApplyResources(this.PanelSettings1, "PanelSettings1");
			this.PanelSettings1.Name = "PanelSettings1";
			// 
			// PanelComponent1
			// 
			this.PanelComponent1.Controls.Add(this.label12);
			this.PanelComponent1.Controls.Add(this.lblStepOneDescription);
			resources.ApplyResources(this.PanelComponent1, "PanelComponent1");
			this.PanelComponent1.Name = "PanelComponent1";
			// 
			// PanelLeft1
			// 
			this.PanelLeft1.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.PanelLeft1, "PanelLeft1");
			this.PanelLeft1.Name = "PanelLeft1";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.PanelTop3);
			this.panel3.Controls.Add(this.PanelTop2);
			this.panel3.Controls.Add(this.PanelTop1);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// PanelTop3
			// 
			this.PanelTop3.Controls.Add(this.label10);
			resources.ApplyResources(this.PanelTop3, "PanelTop3");
			this.PanelTop3.Name = "PanelTop3";
			// 
			// PanelTop2
			// 
			this.PanelTop2.Controls.Add(this.label8);
			resources.ApplyResources(this.PanelTop2, "PanelTop2");
			this.PanelTop2.Name = "PanelTop2";
			// 
			// PanelTop1
			// 
			resources.ApplyResources(this.PanelTop1, "PanelTop1");
			this.PanelTop1.Name = "PanelTop1";
			// 
			// panelStep2
			// 
			this.panelStep2.Controls.Add(this.PanelSettings2);
			this.panelStep2.Controls.Add(this.PanelComponent2);
			this.panelStep2.Controls.Add(this.PanelLeft2);
			resources.ApplyResources(this.panelStep2, "panelStep2");
			this.panelStep2.ForeColor = System.Drawing.Color.Red;
			this.panelStep2.Name = "panelStep2";
			// 
			// PanelSettings2
			// 
			this.PanelSettings2.Controls.Add(this.linklblConfigureAlertOpt);
			resources.ApplyResources(this.PanelSettings2, "PanelSettings2");
			this.PanelSettings2.Name = "PanelSettings2";
			// 
			// PanelComponent2
			// 
			this.PanelComponent2.Controls.Add(this.label4);
			this.PanelComponent2.Controls.Add(this.lblStepTwoDescription);
			resources.ApplyResources(this.PanelComponent2, "PanelComponent2");
			this.PanelComponent2.Name = "PanelComponent2";
			// 
			// PanelLeft2
			// 
			this.PanelLeft2.Controls.Add(this.pictureBox2);
			resources.ApplyResources(this.PanelLeft2, "PanelLeft2");
			this.PanelLeft2.Name = "PanelLeft2";
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// panelStep3
			// 
			this.panelStep3.Controls.Add(this.PanelSettings3);
			this.panelStep3.Controls.Add(this.PanelComponent3);
			this.panelStep3.Controls.Add(this.PanelLeft3);
			resources.ApplyResources(this.panelStep3, "panelStep3");
			this.panelStep3.Name = "panelStep3";
			// 
			// PanelSettings3
			// 
			this.PanelSettings3.Controls.Add(this.linklblConfigurePatchOptions);
			resources.ApplyResources(this.PanelSettings3, "PanelSettings3");
			this.PanelSettings3.Name = "PanelSettings3";
			// 
			// PanelComponent3
			// 
			this.PanelComponent3.Controls.Add(this.label9);
			this.PanelComponent3.Controls.Add(this.lblStepThreeDescription);
			resources.ApplyResources(this.PanelComponent3, "PanelComponent3");
			this.PanelComponent3.Name = "PanelComponent3";
			// 
			// PanelLeft3
			// 
			this.PanelLeft3.Controls.Add(this.pictureBox3);
			resources.ApplyResources(this.PanelLeft3, "PanelLeft3");
			this.PanelLeft3.Name = "PanelLeft3";
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// btnStart
			// 
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnStart.Name = "btnStart";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.PanelSettings4);
			this.panel4.Controls.Add(this.PanelComponent4);
			this.panel4.Controls.Add(this.PanelLeft4);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// PanelSettings4
			// 
			this.PanelSettings4.Controls.Add(this.linkLabelCurrentScanProfile);
			resources.ApplyResources(this.PanelSettings4, "PanelSettings4");
			this.PanelSettings4.Name = "PanelSettings4";
			// 
			// PanelComponent4
			// 
			this.PanelComponent4.Controls.Add(this.label1);
			this.PanelComponent4.Controls.Add(this.label2);
			resources.ApplyResources(this.PanelComponent4, "PanelComponent4");
			this.PanelComponent4.Name = "PanelComponent4";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// PanelLeft4
			// 
			this.PanelLeft4.Controls.Add(this.pictureBox4);
			resources.ApplyResources(this.PanelLeft4, "PanelLeft4");
			this.PanelLeft4.Name = "PanelLeft4";
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.PanelBottom3);
			this.panel2.Controls.Add(this.PanelBottom2);
			this.panel2.Controls.Add(this.PanelBottom1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// PanelBottom3
			// 
			resources.ApplyResources(this.PanelBottom3, "PanelBottom3");
			this.PanelBottom3.Name = "PanelBottom3";
			// 
			// PanelBottom2
			// 
			resources.ApplyResources(this.PanelBottom2, "PanelBottom2");
			this.PanelBottom2.Name = "PanelBottom2";
			// 
			// PanelBottom1
			// 
			resources.ApplyResources(this.PanelBottom1, "PanelBottom1");
			this.PanelBottom1.Name = "PanelBottom1";
			// 
			// linkLabelCurrentScanProfile
			// 
			this.linkLabelCurrentScanProfile.ActiveLinkColor = System.Drawing.Color.DarkBlue;
			resources.ApplyResources(this.linkLabelCurrentScanProfile, "linkLabelCurrentScanProfile");
			this.linkLabelCurrentScanProfile.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelCurrentScanProfile.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linkLabelCurrentScanProfile.Name = "linkLabelCurrentScanProfile";
			this.linkLabelCurrentScanProfile.TabStop = true;
			this.linkLabelCurrentScanProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCurrentScanProfile_LinkClicked);
			// 
			// DQuickStart
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnStart;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.panelStep3);
			this.Controls.Add(this.panelStep2);
			this.Controls.Add(this.panelStep1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.chkShowDialog);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DQuickStart";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.DQuickStart_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DQuickStart_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.panelStep1.ResumeLayout(false);
			this.PanelSettings1.ResumeLayout(false);
			this.PanelSettings1.PerformLayout();
			this.PanelComponent1.ResumeLayout(false);
			this.PanelComponent1.PerformLayout();
			this.PanelLeft1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.PanelTop3.ResumeLayout(false);
			this.PanelTop3.PerformLayout();
			this.PanelTop2.ResumeLayout(false);
			this.PanelTop2.PerformLayout();
			this.panelStep2.ResumeLayout(false);
			this.PanelSettings2.ResumeLayout(false);
			this.PanelSettings2.PerformLayout();
			this.PanelComponent2.ResumeLayout(false);
			this.PanelComponent2.PerformLayout();
			this.PanelLeft2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panelStep3.ResumeLayout(false);
			this.PanelSettings3.ResumeLayout(false);
			this.PanelSettings3.PerformLayout();
			this.PanelComponent3.ResumeLayout(false);
			this.PanelComponent3.PerformLayout();
			this.PanelLeft3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.panel4.ResumeLayout(false);
			this.PanelSettings4.ResumeLayout(false);
			this.PanelSettings4.PerformLayout();
			this.PanelComponent4.ResumeLayout(false);
			this.PanelComponent4.PerformLayout();
			this.PanelLeft4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Help topics are loaded before any handler can run. The panel colors are set after
		/// InitializeComponent, so they replace whatever BackColor the designer code gave these
		/// panels.
		/// </summary>
		public DQuickStart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			LoadHelpTopics();

			//set colors
			int nColor1StatusBackgroundHex = System.Int32.Parse("ffbfdbff",System.Globalization.NumberStyles.HexNumber);
			// Parsing with HexNumber returns the 32-bit value as a signed int, which
			// Color.FromArgb reads as alpha, red, green and blue bytes; Convert.ToInt32 on an int
			// returns the same value.
			int nColor1StatusBackgroundDec = Convert.ToInt32(nColor1StatusBackgroundHex);
			Color clrStatusBackground = Color.FromArgb(nColor1StatusBackgroundDec);

			int nComponentPanelColorHex = System.Int32.Parse("ffebf2fc",System.Globalization.NumberStyles.HexNumber); 

			int nComponentPanelColorDec = Convert.ToInt32(nComponentPanelColorHex); 
			Color clrComponentPanel = Color.FromArgb(nComponentPanelColorDec);

			// The three top strips, four left strips and three bottom strips share the status
			// color, while every component and settings panel gets the second color.
			PanelTop1.BackColor = clrStatusBackground;
			PanelTop2.BackColor = clrStatusBackground;
			PanelTop3.BackColor = clrStatusBackground;

			PanelLeft1.BackColor = clrStatusBackground;
			PanelLeft2.BackColor = clrStatusBackground;
			PanelLeft3.BackColor = clrStatusBackground;
			PanelLeft4.BackColor = clrStatusBackground;

			PanelBottom1.BackColor = clrStatusBackground;
			PanelBottom2.BackColor = clrStatusBackground;
			PanelBottom3.BackColor = clrStatusBackground;

			PanelComponent1.BackColor = clrComponentPanel;
			PanelComponent2.BackColor = clrComponentPanel;
			PanelComponent3.BackColor = clrComponentPanel;
			PanelComponent4.BackColor = clrComponentPanel;

			PanelSettings1.BackColor = clrComponentPanel;
			PanelSettings2.BackColor = clrComponentPanel;
			PanelSettings3.BackColor = clrComponentPanel;
			PanelSettings4.BackColor = clrComponentPanel;

		}

		/// <summary>
		/// Each link handler dereferences framework, so the caller must assign it before the user
		/// can click a configuration link.
		/// </summary>
		public GfiAppFramework.IFramework Framework
		{
			get
			{
				return framework;
			}
			set
			{
				framework = value;
			}
		}

		/// <summary>
		/// Reads Data/toolcfg_helpTopics.xml under the application folder. Any load or parse error
		/// is logged and ends the method early.
		/// </summary>
		private void LoadHelpTopics()
		{
			string sCfgPath = System.Windows.Forms.Application.StartupPath + "/Data/toolcfg_helpTopics.xml";
			XmlDocument xmlDoc = new XmlDocument();;
			// Clearing XmlResolver stops the loader from fetching external DTDs or entities
			// referenced by the file.
			xmlDoc.XmlResolver = null;
			try
			{  
				xmlDoc.Load(sCfgPath);

				helpFile = GetHelpTopicValue(xmlDoc, "HelpFile");


				topicIdDbConfig = GetHelpTopicValue(xmlDoc, "QSDDatabaseConfigTopicId");
				topicIdPatchConfig = GetHelpTopicValue(xmlDoc, "QSDPatchOptionsTopicId");
				topicIdAlertConfig = GetHelpTopicValue(xmlDoc, "QSDAlertConfigTopicId");
				topicIdComputerGroups = GetHelpTopicValue(xmlDoc, "QSDComputerGroupsConfigTopicId");

			}
			catch ( Exception ee )
			{
				GarreNo.GFILog.LogError(ee.Message);
				return; 
			}
		}

		/// <summary>
		/// Looks up a direct child of the HelpTopics root by name and returns its text, or an empty
		/// string when the element is absent. For example, the name QSDPatchOptionsTopicId selects
		/// /HelpTopics/QSDPatchOptionsTopicId.
		/// </summary>
		private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
		{
			XmlNode xmlNode = xmlDoc.SelectSingleNode( "/HelpTopics/" + name) ; 
			if ( xmlNode != null )
			{
				return xmlNode.InnerText ; 
			} 
			return "";
		}

		/// <summary>
		/// Refreshes the three configuration links from the stored settings. Any exception is
		/// logged and leaves the controls as far as they had been updated.
		/// </summary>
		private void UpdateDialog()
		{
			GarreNo.GFILog.LogInfo("UpdateDialog>>");

			try
			{
				int nDatabaseType = 0; 
				bool bDefaultSettings = false;

				// IsDatabaseConfig sets nDatabaseType even when it returns false.
				// IsPatchOptionsConfig only ever sets bDefaultSettings to true, which is why it
				// starts false here.
				bool bDbConfigured = IsDatabaseConfig(out nDatabaseType);
				bool bPatchConfigured = IsPatchOptionsConfig(ref bDefaultSettings);
				bool bAlertConfigured = IsAlertConfig();
				bool bComputerGroupsConfigured = IsComputerGroupsConfigured();

				if (bDbConfigured)
				{
					// IsDatabaseConfig returns true only for types 0 and 1, so one of these
					// branches always picks the text.
					if (nDatabaseType == 0)
					{
						linklblConfigureDatabase.Text = quickstartui.Properties.Resources.AccessDetails;
					}
					else if (nDatabaseType == 1)
					{
						linklblConfigureDatabase.Text = quickstartui.Properties.Resources.SqlServerDetails;
					}

					linklblConfigureDatabase.LinkColor = Color.RoyalBlue;
				}
				else
				{
					linklblConfigureDatabase.Text = quickstartui.Properties.Resources.ClickToConfigure;
					linklblConfigureDatabase.LinkColor = Color.Red;
                
				}

				// The default or non-default description is written only when patches are
				// configured; otherwise the step-three description keeps its previous text.
				if (bPatchConfigured)
				{
					if (bDefaultSettings)
					{
						lblStepThreeDescription.Text = quickstartui.Properties.Resources.UseDefaultMicrosoftUpdates;
					}
					else
					{
						lblStepThreeDescription.Text = quickstartui.Properties.Resources.NotUseDefaultMicrosoftUpdates;
					}

					linklblConfigurePatchOptions.Text = quickstartui.Properties.Resources.UpdateDetails;
					linklblConfigurePatchOptions.LinkColor = Color.RoyalBlue;
				}
				else
				{
					linklblConfigurePatchOptions.Text = quickstartui.Properties.Resources.ClickToConfigure;
					linklblConfigurePatchOptions.LinkColor = Color.Red;
				}

				if (bAlertConfigured)
				{
					linklblConfigureAlertOpt.Text = quickstartui.Properties.Resources.MialServerDetails;
					linklblConfigureAlertOpt.LinkColor = Color.RoyalBlue;

				}
				else
				{
					linklblConfigureAlertOpt.Text = quickstartui.Properties.Resources.ClickToConfigure;
					linklblConfigureAlertOpt.LinkColor = Color.Red;
				}

				// Without a database the start button is disabled and the checkbox is forced on
				// and locked. This matches FormClosing, which then saves "1" whatever the box
				// shows.
				chkShowDialog.Enabled = bDbConfigured;
				btnStart.Enabled = bDbConfigured;
				if (!bDbConfigured)
				{
					chkShowDialog.Checked = true;
				}
			}
			catch (Exception ee)
			{
				GarreNo.GFILog.LogError("UpdateDialog->" + ee.Message);
			}
			GarreNo.GFILog.LogInfo("UpdateDialog<<");

		}

		/// <summary>
		/// Type 0 counts as configured when MdbPath is non-blank, and type 1 when SqlServer is
		/// non-blank. Any other type, or an exception, gives false, with nDatabaseType left at the
		/// stored type, or at -1 if reading it failed.
		/// </summary>
		private bool IsDatabaseConfig(out int nDatabaseType)
		{
			GarreNo.GFILog.LogInfo("IsDatabaseConfig>>");
			bool bDBConfigured = false;
			nDatabaseType = -1;
			try
			{
				CRMIMODULELib.DbConfig dataConfig = new CRMIMODULELib.DbConfigClass();
                    
				nDatabaseType = dataConfig.DataBaseType;

				if (dataConfig.DataBaseType == 0)
				{
					bDBConfigured = dataConfig.MdbPath.Trim().Length > 0;
				}
				else if (dataConfig.DataBaseType == 1)
				{
					bDBConfigured = dataConfig.SqlServer.Trim().Length > 0;
				}
			}
			catch (Exception ee)
			{
				GarreNo.GFILog.LogError("IsDatabaseConfig error:" + ee.Message);
			}
			GarreNo.GFILog.LogInfo("IsDatabaseConfig<<");
			return bDBConfigured;

		}

		/// <summary>
		/// Returns true when at least one package whose name contains MSPATCHES_ has both Update
		/// and ManualUpdate equal to "1". It separately sets bDefaultSettings when six conditions
		/// all hold: the new-build check and both alternative URL flags are 0, the recurrence type
		/// is 1, the recurrence time is 3:00:00 PM ignoring case, and the last enabled MSPATCHES_
		/// package seen is MSPATCHES_EN.
		/// </summary>
		private bool IsPatchOptionsConfig(ref bool bDefaultSettings)
		{
			GarreNo.GFILog.LogInfo("IsPatchOptionsConfig>>");

			bool bResult = false;
			bool chkCheckForNewBuilds = false;
			bool bAlterUrl = false;
			bool bAlterUrl2 = false;
			bool bEnglishPackage = false;
			bool bRecurrenceTypeDaily = false;
			bool bRecurrenceTimeMacth = false;

			try
			{
				CRMIMODULELib.UpdatesConfig upConfig = new CRMIMODULELib.UpdatesConfigClass();

				if (upConfig.CheckForNewBuildsAtStartup == 0)
				{
					chkCheckForNewBuilds = true;
				}
				if (upConfig.UseAlternativeUrl == 0)
				{
					bAlterUrl = true;
				}
				if (upConfig.UseAlternativeUrl2 == 0)
				{
					bAlterUrl2 = true;
				}

				int nRecurType = 0;
				upConfig.GetRecurrenceType(out nRecurType);
				if (nRecurType == 1)	// daily
				{
					bRecurrenceTypeDaily = true;
				}

				string sRecurrenceTime = "";
				upConfig.GetRecurrenceTime(out sRecurrenceTime);
				if (sRecurrenceTime.ToUpper() == "3:00:00 PM")
				{
					bRecurrenceTimeMacth = true;
				}

				string sPackage = "";
				upConfig.GetFirstPackage(out sPackage);

				// A null or empty name ends the enumeration. Each enabled MSPATCHES_ package
				// overwrites bEnglishPackage, so enabled MSPATCHES_EN followed by MSPATCHES_DE
				// leaves the flag false.
				while (sPackage != null && sPackage != "")
				{
					string sUpdate = "";
					string sManualUpdate = "";
					upConfig.GetPackageOption("Update", out sUpdate);
					upConfig.GetPackageOption("ManualUpdate", out sManualUpdate);
					if ((sUpdate == "1") && (sManualUpdate == "1"))
					{
						if (sPackage.Contains(@"MSPATCHES_"))
						{
							if (sPackage == @"MSPATCHES_EN")
							{
								bEnglishPackage = true;
							}
							else
							{
								bEnglishPackage = false;
							}
						}
					}
					upConfig.GetNextPackage(out sPackage);
				}

				// The enumeration restarts from the first package for this second pass, which
				// stops at the first enabled MSPATCHES_ package.
				upConfig.GetFirstPackage(out sPackage);
				while (sPackage != null && sPackage != "")
				{
					string sUpdate = "";
					string sManualUpdate = "";
					upConfig.GetPackageOption("Update", out sUpdate);
					upConfig.GetPackageOption("ManualUpdate", out sManualUpdate);
					if ((sUpdate == "1") && (sManualUpdate == "1"))
					{
						if (sPackage.Contains(@"MSPATCHES_"))
						{
							bResult = true;
							break;
						}
					}
					upConfig.GetNextPackage(out sPackage);
				}
				// The nested checks form an AND of all six flags; any false flag leaves
				// bDefaultSettings untouched.
				if (chkCheckForNewBuilds)
				{
					if (bAlterUrl)
					{
						if (bAlterUrl2)
						{
							if (bEnglishPackage)
							{
								if (bRecurrenceTypeDaily)
								{
									if (bRecurrenceTimeMacth)
									{
										bDefaultSettings = true;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ee)
			{
				// On error the message is shown to the user as well as logged, and whatever
				// bResult held at that point is returned.
				MessageBox.Show(ee.Message);
				GarreNo.GFILog.LogError("IsPatchOptionsConfig error:" + ee.Message);
			}
			GarreNo.GFILog.LogInfo("IsPatchOptionsConfig<<");
			return bResult;

		}

		/// <summary>
		/// Alerts count as configured only when recipient, sender and server differ from an empty
		/// string and the port is positive. An exception gives false.
		/// </summary>
		private bool IsAlertConfig()
		{
			GarreNo.GFILog.LogInfo("IsAlertConfig>>");
			bool bResult = false;
			string sMailTo;
			string sMailFrom;
			string sMailServer;
			int nMailPort;

			try
			{
				CRMIMODULELib.ScheduleScanConfig sCanConfig = new CRMIMODULELib.ScheduleScanConfigClass();

				sMailTo = sCanConfig.MailTo;
				sMailFrom = sCanConfig.MailFrom;
				sMailServer = sCanConfig.MailServer;
				nMailPort = sCanConfig.MailPort;

				if ((sMailTo != "") & (sMailFrom != "") & (sMailServer != "") & (nMailPort > 0))
				{
					bResult = true;
				}
				else
				{
					bResult = false;
				}
			}
			catch (Exception ee)
			{
				GarreNo.GFILog.LogError("IsAlertConfig error:" + ee.Message);
			}
			GarreNo.GFILog.LogInfo("IsAlertConfig<<");
			return bResult;
    }

		/// <summary>
		/// Reports not configured on every call.
		/// </summary>
		private bool IsComputerGroupsConfigured()
		{

			return false;

		}

		/// <summary>
		/// Shows a topic from helpFile. An id that parses as an integer, for example "1050", is
		/// opened with HelpNavigator.TopicId; any other string goes to the ShowHelp overload that
		/// takes it as a keyword.
		/// </summary>
		private void LaunchHelp(string topicId)
		{
			bool bNumericHelp = true;
			try
			{
				Convert.ToInt32(topicId);
			}
			catch
			{
				bNumericHelp = false;
			}
			
			if(bNumericHelp)
			{
			Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
			}
			else
			{
				Help.ShowHelp(this, helpFile, topicId);			
			}
		}

    /// <summary>
    /// Asks the framework to run the MaintenanceUI module with action 0, then re-reads the settings
    /// so the database link reflects any change.
    /// </summary>
    private void linklblConfigureDatabase_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
	    string cmdXmlDbConfig =	@"<module><call module=""MaintenanceUI"" run_in_background=""0""/><action id=""0""/></module>";
      object[] oaParams = new object[1] { cmdXmlDbConfig };
	    framework.SendRequest("quickstartdialog", "MaintenanceUI", "request", false, true, oaParams);
      UpdateDialog();
    }

    /// <summary>
    /// Same pattern for ProgramUpdatesUI with action 1, refreshing the patch link afterwards.
    /// </summary>
    private void linklblConfigurePatchOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
	    string cmdXmlPatchesConfig =	@"<module><call module=""ProgramUpdatesUI"" run_in_background=""0""/><action id=""1""/></module>";
      object[] oaParams = new object[1] { cmdXmlPatchesConfig };
	    framework.SendRequest("quickstartdialog", "ProgramUpdatesUI", "request", false, true, oaParams);
      UpdateDialog();
    }

    /// <summary>
    /// Same pattern for AlerterOptionsUI with action 1, refreshing the alert link afterwards.
    /// </summary>
    private void linklblConfigureAlertOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
	    string cmdXmlAlertsOptionsConfig =	@"<module><call module=""AlerterOptionsUI"" run_in_background=""0""/><action id=""1""/></module>";
      object[] oaParams = new object[1] { cmdXmlAlertsOptionsConfig };
	    framework.SendRequest("quickstartdialog", "AlerterOptionsUI", "request", false, true, oaParams);
      UpdateDialog();
    }
	
    /// <summary>
    /// Replaces the Cancel result the button assigns before this handler runs, so a click closes
    /// the dialog with OK.
    /// </summary>
    private void btnStart_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Saves the startup preference. While the checkbox is disabled, which happens when no database
    /// is configured, "1" is stored whatever the box shows.
    /// </summary>
    private void DQuickStart_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      CRMIMODULELib.ScannerConfig qc = new CRMIMODULELib.ScannerConfigClass();
      if (this.chkShowDialog.Enabled)
      {
       qc.SetOption("NewScanAtStartup", chkShowDialog.Checked ? "1" : "0");
      }
      else
      {
        qc.SetOption("NewScanAtStartup", "1");
      }

    }

    /// <summary>
    /// UpdateDialog runs first, then the stored preference replaces any checkbox state it forced.
    /// </summary>
    private void DQuickStart_Load(object sender, System.EventArgs e)
    {
      UpdateDialog();
      chkShowDialog.Checked = this.ShowQSW();
    }

    /// <summary>
    /// Only the exact string "1" counts as true, so an empty value or any other value unchecks the
    /// box.
    /// </summary>
    private bool ShowQSW()
    {
      GarreNo.GFILog.LogInfo("ShowQSW>>");

      CRMIMODULELib.ScannerConfig qc = new CRMIMODULELib.ScannerConfigClass();
      string val="";
      qc.GetOption("NewScanAtStartup", ref val);

      return val == "1" ? true : false;
    }

    /// <summary>
    /// Lists every profile in the snapshot in the change-profile dialog's combo box and preselects
    /// the one named by DefaultProfile. On OK it stores the combo text as the new DefaultProfile.
    /// </summary>
    private void linkLabelCurrentScanProfile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      CRMIMODULELib.ProfileConfig pc = new CRMIMODULELib.ProfileConfigClass();
      CRMIMODULELib.ScannerConfig sc = new CRMIMODULELib.ScannerConfigClass();
      string sel = null, pname="";
      int nSel, item;

      quickstartui.dlgChangeCurrentProfile cp = new quickstartui.dlgChangeCurrentProfile();

      pc.ConnectToSnapshot("");

      sc.GetOption("DefaultProfile", ref sel);
      pc.GetFirst(ref pname);

      // Index 0 is the fallback when no profile matches. For example, profiles A, B and C with
      // default B give nSel 1.
      nSel = 0;
      cp.cmbProfile.Items.Clear();
      while ((pname != "") && (pname != null))
      {
        item = cp.cmbProfile.Items.Add(pname);
        if (pname == sel)
          nSel = item;

        pc.GetNext(ref pname);
      }
      cp.cmbProfile.SelectedIndex = nSel;
      if (cp.ShowDialog() == DialogResult.OK)
      {
        sc.SetOption("DefaultProfile", cp.cmbProfile.Text);
      }

      // The snapshot connection opened above is closed after the dialog ends, whether or not the
      // user confirmed.
      pc.DisconnectSnapshot();
    }

  }
}
