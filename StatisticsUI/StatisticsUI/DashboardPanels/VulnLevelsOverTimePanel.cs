/*
 * Draws a line chart of how many computers sat at each vulnerability level (high, medium, low, not
 * available) across scan timestamps. Refresh plots live history from DbUniqueComputers and stores
 * it in the LastStatistics singleton. LoadLastStatistics plots whatever that singleton holds,
 * through the same PopulateUiControls path. Two overlay labels cover the chart when there is
 * nothing to show: one for an empty database or missing cached statistics, the other for scans
 * that have only not-available counts. The legend is built by hand in the constructor because the
 * data series are hidden from it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using NorveRio;
using GfiAppFramework.UI;
using Dundas.Charting.WinControl;

namespace StatisticsUI.DashboardPanels
{
    public class VulnLevelsOverTimePanel : DashboardPanel 
    {
        private const int MAX_SCANS_DISPLAYED = 20;

        private System.ComponentModel.IContainer components;
        private Label noComputersLabel;
        private Label noVulnLevelLabel;
        private DashboardPanel dashboardPanel1;
        private Chart vulnLevelsOverTimeChart;

        public VulnLevelsOverTimePanel()
        {
            InitializeComponent();

            // The legend entries are rebuilt as custom items because every series sets
            // ShowInLegend to false in PopulateUiControls. The order added here, high down to not
            // available, is the order the legend shows, and the colours come from
            // ComputersByVulnLevelPanel.
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Clear();
            LegendItem highVuln = new LegendItem();
            highVuln.Color = ComputersByVulnLevelPanel.HIGH_VULNLEVEL_COLOR;
            highVuln.ShadowOffset = 1;
            highVuln.Name = Properties.Resources.VulnLevel_High;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(highVuln);
            LegendItem mediumVuln = new LegendItem();
            mediumVuln.Color = ComputersByVulnLevelPanel.MEDIUM_VULNLEVEL_COLOR;
            mediumVuln.ShadowOffset = 1;
            mediumVuln.Name = Properties.Resources.VulnLevel_Medium;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(mediumVuln);
            LegendItem lowVuln = new LegendItem();
            lowVuln.Color = ComputersByVulnLevelPanel.LOW_VULNLEVEL_COLOR;
            lowVuln.ShadowOffset = 1;
            lowVuln.Name = Properties.Resources.VulnLevel_Low;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(lowVuln);
            LegendItem naVuln = new LegendItem();
            naVuln.Color = ComputersByVulnLevelPanel.NA_VULNLEVEL_COLOR;
            naVuln.ShadowOffset = 1;
            naVuln.Name = Properties.Resources.VulnLevel_NA;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(naVuln);
        }

        /// <summary>
        /// When isDbEmpty is set, it only shows noComputersLabel and returns, leaving the chart and
        /// LastStatistics untouched. Otherwise it hides that label, plots the history and assigns
        /// the same dictionary to LastStatistics for LoadLastStatistics and a later Save.
        /// PopulateUiControls catches its own exceptions, so the history is stored even if plotting
        /// failed. The catch here handles failures such as a null uniqueDbComputers.
        /// </summary>
        public void Refresh(bool isDbEmpty, DbUniqueComputers uniqueDbComputers)
        {
            if (isDbEmpty)
            {
                this.noComputersLabel.Visible = true;
                // BringToFront raises the label above the chart, which sits in the same pnlClient
                // container.
                noComputersLabel.BringToFront();
                return;
            }
            this.noComputersLabel.Visible = false;
            try
            {
                this.PopulateUiControls(uniqueDbComputers.VulnComputersHistory);

                // Store the last stats
                LastStatistics.GetInstance.VulnLevelCount = uniqueDbComputers.VulnComputersHistory;
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception appeared while refreshing the Overall Vulnerability Level Panel : " + ex.Message);
            }
        }

        /// <summary>
        /// Turns the timestamp-keyed counts into four aligned lists and binds them as line series.
        /// The data is walked twice: first to find each level's minimum and maximum, then to build
        /// the points. Any exception is logged and swallowed, so callers never see it.
        /// </summary>
        private void PopulateUiControls(SerializableDictionary<DateTime, VulnerabilityLevelCount> data)
        {
            //CHART LIMITATION:
            //all the series need the same number of points and
            //need to have the same xAxis values (timestamps in this case)
            try
            {
                List<DateTime> x = new List<DateTime>();
                List<int> vulnHighLevel = new List<int>();
                List<int> vulnMediumLevel = new List<int>();
                List<int> vulnLowLevel = new List<int>();
                List<int> vulnNALevel = new List<int>();

                // CHART LIMITATION: all the series need the same number of values
                bool bNoVulnLevels = true;

                //First iteration is to compute the maximum and minimum current values for each category
                int highMax = int.MinValue;
                int highMin = int.MaxValue;
                int mediumMax = int.MinValue;
                int mediumMin = int.MaxValue;
                int lowMax = int.MinValue;
                int lowMin = int.MaxValue;
                int naMax = int.MinValue;
                int naMin = int.MaxValue;

                // The extremes are taken over every entry, including scans the second loop skips,
                // so a skipped scan can still widen a range. With an empty dictionary neither loop
                // runs and the no-levels label is shown, so the int.MinValue and int.MaxValue
                // seeds never reach the arithmetic.
                foreach (DateTime timestamp in data.Keys)
                {
                    highMax = Math.Max(highMax, data[timestamp].High);
                    highMin = Math.Min(highMin, data[timestamp].High);
                    mediumMax = Math.Max(mediumMax, data[timestamp].Medium);
                    mediumMin = Math.Min(mediumMin, data[timestamp].Medium);
                    lowMax = Math.Max(lowMax, data[timestamp].Low);
                    lowMin = Math.Min(lowMin, data[timestamp].Low);
                    naMax = Math.Max(naMax, data[timestamp].Na);
                    naMin = Math.Min(naMin, data[timestamp].Na);
                }

                //Second iteration is to compute the inverted values and build series
                foreach (DateTime timestamp in data.Keys)
                {
                    //To skip the bogus step type of scans
                    if (data[timestamp].Na != data[timestamp].Total)
                    {
                        // A scan where at least one computer is outside the NA bucket gives
                        // something to plot.
                        bNoVulnLevels = false;
                        x.Add(timestamp);
                        // The expression simplifies to (min + max) - value, which mirrors a count
                        // within its own range. With naMin 2 and naMax 10, a count of 3 becomes 9
                        // and a count of 10 becomes 2, so the highest count plots lowest. x and
                        // all four lists gain exactly one entry per kept scan, which meets the
                        // equal-length rule above.
                        vulnNALevel.Add(data[timestamp].Na - (2 * (data[timestamp].Na) - (naMin + naMax)));
                        vulnLowLevel.Add(data[timestamp].Low - (2 * (data[timestamp].Low) - (lowMin + lowMax)));
                        vulnMediumLevel.Add(data[timestamp].Medium - (2 * (data[timestamp].Medium) - (mediumMin + mediumMax)));
                        vulnHighLevel.Add(data[timestamp].High - (2 * (data[timestamp].High) - (highMin + highMax)));
                    }
                }

                // Check for the no VulnLevel cases
                if (bNoVulnLevels)
                {
                    // Reached when there were no scans, or every scan had Na equal to Total. The
                    // chart keeps the series it already had, and this label covers it.
                    this.noVulnLevelLabel.Visible = true;
                    noVulnLevelLabel.BringToFront();
                    return;
                }
                this.noVulnLevelLabel.Visible = false;

                #region CHART VISUAL SETTINGS and SLIDERS
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Margin = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Title = Properties.Resources.TimeChart_AxisXTitle;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.LabelStyle.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.MajorTickMark.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.MinorTickMark.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.Margin = true;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.Title = Properties.Resources.TimeChart_AxisYTitle;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MinorTickMark.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.Margin = true;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MajorGrid.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.LabelStyle.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MajorTickMark.Enabled = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MinorTickMark.Enabled = false;
                #endregion

                #region CHART DATA
                // x follows the order in which data.Keys enumerated, so viewBegin is the last kept
                // timestamp and x0 the first. The X view is scrolled to viewBegin further down.
                DateTime viewBegin = x[x.Count - 1];
                DateTime x0 = x[0];
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.Buttons = ScrollBarButtonStyle.ResetZoom;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LabelsAutoFit = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Margin = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.White;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.FromArgb(224, 224, 224);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.LineColor = Color.Black;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LabelsAutoFit = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LabelStyle.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
                this.vulnLevelsOverTimeChart.ChartAreas[0].BackColor = Color.Gainsboro;
                this.vulnLevelsOverTimeChart.ChartAreas[0].BackGradientEndColor = Color.White;
                this.vulnLevelsOverTimeChart.ChartAreas[0].BackGradientType = GradientType.TopBottom;
                this.vulnLevelsOverTimeChart.ChartAreas[0].BorderColor = Color.FromArgb(64, 64, 64, 64);
                this.vulnLevelsOverTimeChart.ChartAreas[0].BorderStyle = ChartDashStyle.Solid;
                this.vulnLevelsOverTimeChart.ChartAreas[0].CursorX.SelectionColor = Color.LightBlue;
                this.vulnLevelsOverTimeChart.ChartAreas[0].CursorX.UserEnabled = true;
                this.vulnLevelsOverTimeChart.ChartAreas[0].CursorX.UserSelection = true;
                this.vulnLevelsOverTimeChart.ChartAreas[0].Name = "Default";
                this.vulnLevelsOverTimeChart.ChartAreas[0].ShadowColor = Color.Transparent;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.View.Zoomable = false;
                this.vulnLevelsOverTimeChart.ChartAreas[0].AxisX.View.Scroll(viewBegin);
                // Clearing drops the two designer placeholder series and any series from an
                // earlier call. The four added next then take indices 0 to 3 as High, Medium, Low
                // and NA, which the indexed lines and the loop below rely on.
                this.vulnLevelsOverTimeChart.Series.Clear();

                this.vulnLevelsOverTimeChart.Series.Add("High");
                this.vulnLevelsOverTimeChart.Series[0].Points.DataBindXY(x, vulnHighLevel);
                this.vulnLevelsOverTimeChart.Series[0].Color = ComputersByVulnLevelPanel.HIGH_VULNLEVEL_COLOR;
                this.vulnLevelsOverTimeChart.Series.Add("Medium");
                this.vulnLevelsOverTimeChart.Series[1].Points.DataBindXY(x, vulnMediumLevel);
                this.vulnLevelsOverTimeChart.Series[1].Color = ComputersByVulnLevelPanel.MEDIUM_VULNLEVEL_COLOR;
                this.vulnLevelsOverTimeChart.Series.Add("Low");
                this.vulnLevelsOverTimeChart.Series[2].Points.DataBindXY(x, vulnLowLevel);
                this.vulnLevelsOverTimeChart.Series[2].Color = ComputersByVulnLevelPanel.LOW_VULNLEVEL_COLOR;
                this.vulnLevelsOverTimeChart.Series.Add("NA");
                this.vulnLevelsOverTimeChart.Series[3].Points.DataBindXY(x, vulnNALevel);
                this.vulnLevelsOverTimeChart.Series[3].Color = Color.DarkGray;

                // The bound of four matches the four series added just above. A new series needs
                // this bound raised.
                for (int i = 0; i < 4; i++)
                {
                    vulnLevelsOverTimeChart.Series[i].ChartType = "Line";
                    this.vulnLevelsOverTimeChart.Series[i].BorderWidth = 2;
                    // The custom legend items from the constructor already describe each level.
                    this.vulnLevelsOverTimeChart.Series[i].ShowInLegend = false;
                    this.vulnLevelsOverTimeChart.Series[i].MarkerBorderWidth = 0;
                    this.vulnLevelsOverTimeChart.Series[i].MarkerStyle = MarkerStyle.Circle;
                    this.vulnLevelsOverTimeChart.Series[i].MarkerSize = 2;
                }
                #endregion
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception appeared while populating the Overall Vulnerability Level Panel : " + ex.Message);
            }
        }

        /// <summary>
        /// Trims the item's text and parses it as an int. The result is 0 for empty text, and also
        /// for text that does not parse, such as "abc" or a number beyond int range, because
        /// TryParse writes 0 on failure.
        /// </summary>
        private int GetIntFromDataReaderString(Object dataReaderItem)
        {
            int returnValue = 0;
            string tempValue = dataReaderItem.ToString().Trim();
            if (tempValue.Length > 0)
            {
                int.TryParse(tempValue, out returnValue);
            }
            return returnValue;
        }

        /// <summary>
        /// Shows cached history instead of fresh data. If LastStatistics was not loaded
        /// successfully, it shows noComputersLabel. Otherwise it plots VulnLevelCount through the
        /// same path as Refresh but does not write anything back.
        /// </summary>
        public void LoadLastStatistics()
        {
            if (!LastStatistics.GetInstance.Exists)
            {
                this.noComputersLabel.Visible = true;
                noComputersLabel.BringToFront();
                return;
            }
            this.noComputersLabel.Visible = false;
            this.PopulateUiControls(LastStatistics.GetInstance.VulnLevelCount);
        }

        #region DESIGNER GENERATED CODE
        /// <summary>
        /// components is released only on an explicit dispose; the base DashboardPanel then
        /// disposes its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
		{	
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds a chart with one area and one legend, both named "Default", plus two placeholder
		/// line series, the two overlay labels and dashboardPanel1, all inside the base class's
		/// pnlClient. Sizes and text come from the form resources.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VulnLevelsOverTimePanel));
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.Series series2 = new Dundas.Charting.WinControl.Series();
            this.vulnLevelsOverTimeChart = new Dundas.Charting.WinControl.Chart();
            this.noComputersLabel = new System.Windows.Forms.Label();
            this.noVulnLevelLabel = new System.Windows.Forms.Label();
            this.dashboardPanel1 = new GfiAppFramework.UI.DashboardPanel();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vulnLevelsOverTimeChart)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.vulnLevelsOverTimeChart);
            this.pnlClient.Controls.Add(this.noComputersLabel);
            this.pnlClient.Controls.Add(this.noVulnLevelLabel);
            this.pnlClient.Controls.Add(this.dashboardPanel1);
            resources.ApplyResources(this.pnlClient, "pnlClient");
            // 
            // vulnLevelsOverTimeChart
            // 
            chartArea1.AxisX.MajorTickMark.Style = Dundas.Charting.WinControl.TickMarkStyle.None;
            chartArea1.AxisX.Margin = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.Name = "Default";
            this.vulnLevelsOverTimeChart.ChartAreas.Add(chartArea1);
            this.vulnLevelsOverTimeChart.Cursor = Cursors.Default;
            resources.ApplyResources(this.vulnLevelsOverTimeChart, "vulnLevelsOverTimeChart");
            legend1.Alignment = StringAlignment.Center;
            legend1.BorderColor = Color.Black;
            legend1.Name = "Default";
            legend1.ShadowOffset = 1;
            this.vulnLevelsOverTimeChart.Legends.Add(legend1);
            this.vulnLevelsOverTimeChart.Name = "vulnLevelsOverTimeChart";
            this.vulnLevelsOverTimeChart.Palette = Dundas.Charting.WinControl.ChartColorPalette.Pastel;
            series1.BorderColor = Color.FromArgb(64,64,64);
            series1.BorderWidth = 2;
            series1.ChartType = "Line";
            series1.Name = "Series1";
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            series1.ShadowOffset = 1;
            series2.BorderColor = Color.FromArgb(64,64,64);
            series2.BorderWidth = 2;
            series2.ChartType = "Line";
            series2.Name = "Series2";
            series2.PaletteCustomColors = new System.Drawing.Color[0];
            series2.ShadowOffset = 1;
            this.vulnLevelsOverTimeChart.Series.Add(series1);
            this.vulnLevelsOverTimeChart.Series.Add(series2);
            // 
            // noComputersLabel
            // 
            resources.ApplyResources(this.noComputersLabel, "noComputersLabel");
            this.noComputersLabel.Name = "noComputersLabel";
            // 
            // noVulnLevelLabel
            // 
            resources.ApplyResources(this.noVulnLevelLabel, "noVulnLevelLabel");
            this.noVulnLevelLabel.Name = "noVulnLevelLabel";
            // 
            // dashboardPanel1
            // 
            this.dashboardPanel1.BackColor = System.Drawing.Color.White;
            this.dashboardPanel1.Border = GfiAppFramework.UI.BorderType.FULL_BORDER;
            this.dashboardPanel1.ColoumnSpan = 1;
            this.dashboardPanel1.Expanded = true;
            this.dashboardPanel1.Image = null;
            resources.ApplyResources(this.dashboardPanel1, "dashboardPanel1");
            this.dashboardPanel1.Name = "dashboardPanel1";
            this.dashboardPanel1.TabStop = false;
            // 
            // VulnLevelsOverTimePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VulnLevelsOverTimePanel";
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vulnLevelsOverTimeChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

    }
}
