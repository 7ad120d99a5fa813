// Does the host's part for the parts whose host is not in this repo: StatisticsUI's dashboard tiles, fed from the scan
// database and refreshed by a "database changed" message on their pipe, and the dialogs of SchedScanOperations and OperationsDownloads.
using System;
using System.Threading;
using System.Windows.Forms;
using StatisticsUI;
using StatisticsUI.DashboardPanels;

namespace PartsExample
{
    public class PartsExample : Form
    {
        /// <summary>
        /// Both tiles are filled twice: first from the saved statistics in the constructor, then
        /// from the database on every pipe message.
        /// </summary>
        private OverallVulnLevelPanel overall = new OverallVulnLevelPanel();
        private VulnLevelsOverTimePanel overTime = new VulnLevelsOverTimePanel();
        /// <summary>
        /// Shows the value that a dialog left in its store after the dialog closes.
        /// </summary>
        private Label stored = new Label();

        public PartsExample()
        {
            Text = "Parts example";
            Width = 720;
            Height = 340;
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            Button filter = new Button();
            filter.Text = "Filter scheduled scans...";
            filter.AutoSize = true;
            filter.Click += new EventHandler(filter_Click);
            Button priority = new Button();
            priority.Text = "Download priority...";
            priority.AutoSize = true;
            priority.Click += new EventHandler(priority_Click);
            stored.AutoSize = true;
            flow.Controls.AddRange(new Control[] { overall, overTime, filter, priority, stored });
            Controls.Add(flow);

            // The saved statistics are loaded before the two panels' LoadLastStatistics calls, and
            // all of this runs before any database read in OnLoad.
            LastStatistics.GetInstance.Load();
            overall.LoadLastStatistics();
            overTime.LoadLastStatistics();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Listen runs on a background thread, which does not keep the process running after
            // Main's message loop ends.
            DbContentChangedPipe pipe = new DbContentChangedPipe(this);
            pipe.Changed += new EventHandler(pipe_Changed);
            Thread listener = new Thread(new ThreadStart(pipe.Listen));
            listener.IsBackground = true;
            listener.Start();
            // Called once directly so the tiles show the current database data without waiting for
            // the first message.
            pipe_Changed(pipe, e);
        }

        /// <summary>
        /// Builds a new DbUniqueComputers on every call. Each panel gets true as its first argument
        /// when that query found no computers, and the statistics are saved only after both panels
        /// have been refreshed.
        /// </summary>
        private void pipe_Changed(object sender, EventArgs e)
        {
            DbUniqueComputers computers = new DbUniqueComputers();
            overall.Refresh(computers.Computers.Count == 0, computers);
            overTime.Refresh(computers.Computers.Count == 0, computers);
            LastStatistics.GetInstance.Save();
        }

        private void filter_Click(object sender, EventArgs e)
        {
            using (SchedScanOperations.CustomizeView view = new SchedScanOperations.CustomizeView())
                view.ShowDialog(this);
            // After the dialog closes, a new engine object reads the setting back, so the label
            // shows what the dialog stored.
            stored.Text = "NumberOfOldScansToLoad: " + new CRMIMODULELib.ScheduleScanConfigClass().GetProperty("NumberOfOldScansToLoad");
        }

        private void priority_Click(object sender, EventArgs e)
        {
            using (OperationsDownloads.CChoosePriority choose = new OperationsDownloads.CChoosePriority())
            {
                // Seeds the dialog with the shared static priority. After the dialog closes, the
                // label shows that static field again, whether or not it changed.
                choose.initialPriority = OperationsDownloads.CAutodownloads.toBeSetPriority;
                choose.ShowDialog(this);
            }
            stored.Text = "toBeSetPriority: " + OperationsDownloads.CAutodownloads.toBeSetPriority;
        }

        [STAThread]
        public static void Main()
        {
            Application.Run(new PartsExample());
        }
    }
}
