/*
 * Shows the average vulnerability level of the database computers as a category text and an image.
 * Refresh averages the positive VulnLevel values, passes the result to PopulateUiControls and
 * stores it in LastStatistics, so LoadLastStatistics can show it again later without recomputing.
 * When the database is empty or no stored statistics exist, a "no computers" label is brought to
 * the front, and the level label and image are not updated, so they keep what they showed before.
 * Exceptions raised while refreshing are logged as errors and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GfiAppFramework.UI;
using StatisticsUI.Utils;

namespace StatisticsUI.DashboardPanels
{
    public class OverallVulnLevelPanel : DashboardPanel
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label descLabel;
        private System.Windows.Forms.Label vulnLevelLabel;
        private System.Windows.Forms.PictureBox vulnPicture;
        private System.Windows.Forms.Label noComputersLabel;

        public OverallVulnLevelPanel()
        {
            this.InitializeComponent();
        }

        // This function refreshes this dashboard panel by computing the Overall Vulnerability Level from the Db
        // computers
        public void Refresh(bool isDbEmpty, DbUniqueComputers uniqueDbComputers)
        {
            // An empty database returns before any averaging, so LastStatistics keeps its earlier
            // value.
            if (isDbEmpty == true)
            {
                noComputersLabel.Visible = true;
                // noComputersLabel is added last to pnlClient, which places it behind the other
                // controls, so it has to be brought to the front to cover them.
                noComputersLabel.BringToFront();
                return;
            }
            else
            {
                noComputersLabel.Visible = false;
            }

            try
            {
                // Compute Overall Vulnerability Level
                Int32 sum = 0;
                Int32 count = 0;
                foreach(DbComputer dbComputer in uniqueDbComputers.Computers.Values)
                {
                    // Zero or negative levels count neither in the sum nor in the count. For
                    // example, levels 3, 0 and 8 give sum 11 and count 2.
                    if (dbComputer.VulnLevel > 0) // Skip computers we cannot compute Vulnerability Level for
                    {
                        sum += dbComputer.VulnLevel;
                        count++;
                    }
                }
                // Integer division truncates: 11 / 2 gives 5, which is Medium. If no computer has
                // a positive level, the result is 0, which maps to the Not Applicable text and the
                // vl0 image.
                int overallVulnLevel = count == 0 ? 0 : sum / count;

                // Populate UI controls
                PopulateUiControls(overallVulnLevel);

                // Update last computed statistics
                LastStatistics.GetInstance.OverallVulnLevel = overallVulnLevel;
            }
            catch (Exception e)
            {
                // The error entry goes through LogEntry, which also writes a call stack listing.
                // The panel keeps whatever it showed before the exception.
                NorveRio.LANDETROLog.LogError("Exception appeared while refreshing the Overall Vulnerability Level Panel : "  + e.Message);
            }

        }

        // This function populates the UI controls based on the passed vulnerability level value
        public void PopulateUiControls(int vulnLevel)
        {
            // Update descriptive text based on vuln level
            vulnLevelLabel.Text = GetVulnLevelCategoryText(vulnLevel);

            // Update image based on vuln level
            vulnPicture.Image = GetVulnImage(vulnLevel);

        }

        // This function returns the vulnerability category "Low", "Medium", "High", or "Not Applicable" based
        // on the passed vulnerability level
        public static string GetVulnLevelCategoryText(int vulnLevelValue)
        {
            // The ranges are 0 for Not Applicable, 1 to 4 for Low, 5 to 7 for Medium and 8 to 10
            // for High. A negative value passes the <= 4 test and is reported as Low.
            if (vulnLevelValue == 0)
            {
                // Not Applicable
                return Properties.Resources.VulnLevel_NA;
            }
            else if (vulnLevelValue <= 4)
            {
                // Low
                return Properties.Resources.VulnLevel_Low;
            }
            else if (vulnLevelValue <= 7)
            {
                // Medium
                return Properties.Resources.VulnLevel_Medium;
            }
            else if (vulnLevelValue <= 10)
            {
                // High
                return Properties.Resources.VulnLevel_High;
            }
            else
            {
                // A value above 10 gives an empty text, while GetVulnImage shows vl0 for the same
                // value.
                return "";
            }
        }

        // This function returns the appropriate image for the given vulnerability level
        public static Image GetVulnImage(int vulnLevelValue)
        {
            // Each value from 0 to 10 has its own image. Every other value, including a negative
            // one, falls through to vl0.
            switch(vulnLevelValue)
            {

                case 0:
                    return Properties.Resources.vl0;

                case 1:
                    return Properties.Resources.vl1;

                case 2:
                    return Properties.Resources.vl2;

                case 3:
                    return Properties.Resources.vl3;

                case 4:
                    return Properties.Resources.vl4;

                case 5:
                    return Properties.Resources.vl5;

                case 6:
                    return Properties.Resources.vl6;

                case 7:
                    return Properties.Resources.vl7;

                case 8:
                    return Properties.Resources.vl8;

                case 9:
                    return Properties.Resources.vl9;

                case 10:
                    return Properties.Resources.vl10;

                default:
                    return Properties.Resources.vl0;

            }
        }

        // This function loads the last statistics computed and populates the UI controls with it if available
        public void LoadLastStatistics()
        {

            // Do nothing if last statistics were not computed for this panel
            if (LastStatistics.GetInstance.Exists == false)
            {
                // This path behaves the same as an empty database in Refresh.
                noComputersLabel.Visible = true;
                noComputersLabel.BringToFront();
                return;
            }
            else
            {
                noComputersLabel.Visible = false;
            }

            // Populate controls
            PopulateUiControls(LastStatistics.GetInstance.OverallVulnLevel);

        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose and not from a finalizer.
            // The base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlClient is inherited from DashboardPanel. Layout stays suspended until every control
        /// has its resources applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverallVulnLevelPanel));
            this.titleLabel = new System.Windows.Forms.Label();
            this.descLabel = new System.Windows.Forms.Label();
            this.vulnLevelLabel = new System.Windows.Forms.Label();
            this.vulnPicture = new System.Windows.Forms.PictureBox();
            this.noComputersLabel = new System.Windows.Forms.Label();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vulnPicture)).BeginInit();
            this.SuspendLayout();
            //
            // pnlClient
            //
            resources.ApplyResources(this.pnlClient, "pnlClient");
            this.pnlClient.Controls.Add(this.vulnPicture);
            this.pnlClient.Controls.Add(this.vulnLevelLabel);
            this.pnlClient.Controls.Add(this.descLabel);
            this.pnlClient.Controls.Add(this.titleLabel);
            this.pnlClient.Controls.Add(this.noComputersLabel);
            //
            // titleLabel
            //
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            //
            // descLabel
            //
            resources.ApplyResources(this.descLabel, "descLabel");
            this.descLabel.Name = "descLabel";
            //
            // vulnLevelLabel
            //
            resources.ApplyResources(this.vulnLevelLabel, "vulnLevelLabel");
            this.vulnLevelLabel.Name = "vulnLevelLabel";
            //
            // vulnPicture
            //
            this.vulnPicture.Image = Properties.Resources.vl10;
            resources.ApplyResources(this.vulnPicture, "vulnPicture");
            this.vulnPicture.Name = "vulnPicture";
            this.vulnPicture.TabStop = false;
            //
            // noComputersLabel
            //
            resources.ApplyResources(this.noComputersLabel, "noComputersLabel");
            this.noComputersLabel.Name = "noComputersLabel";
            //
            // OverallVulnLevelPanel
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OverallVulnLevelPanel";
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vulnPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
