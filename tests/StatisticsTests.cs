/*
 * Exercises the statistics dashboard: the tiles over a seeded SQLite scan database, the cache of
 * the last statistics, the pipe that reports database changes, and the list view that filters and
 * sorts. ScannedComputers points the engine at a new database file, inserts three scans and only
 * then builds the computer set. The tests that use it reset DatabasePath and delete the folder
 * afterwards. Send makes the pipe call on a worker thread while the test thread keeps pumping
 * messages, so work the pipe routes through the control it was given can still run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CRMIMODULELib;
using Mono.Data.Sqlite;
using StatisticsUI;
using StatisticsUI.DashboardPanels;
using statistics.UserControls;
using Xunit;
using static Tests.ShellTests;

namespace Tests
{
    public class StatisticsTests
    {
        // The local client: the kernel32 CallNamedPipe stand-in, as the scanner would call the pipe.
        [DllImport("libstubs.so")]
        static extern bool CallNamedPipe(string name, byte[] inBuffer, uint inSize, byte[] outBuffer, uint outSize, ref uint read, uint timeout);

        /// <summary>Three scans: 10.0.0.1 at level 9, then 7, then 4; 10.0.0.2 at 5 in the last; 10.0.0.3 has no level.</summary>
        static DbUniqueComputers ScannedComputers(string dir)
        {
            // DatabasePath is set before the connection string is read, so the string names the
            // new file.
            EngineStore.DatabasePath = Path.Combine(dir, "scans.db");
            using (SqliteConnection con = new SqliteConnection(new DbConfigClass().GetConnectionString("")))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = "INSERT INTO [Scans] VALUES (1, 1, '2024-01-01 10:00:00', ''), (2, 2, '2024-01-08 10:00:00', ''), (3, 3, '2024-01-15 10:00:00', '');" +
                    "INSERT INTO [Scan] ([ScanID], [ScansID], [IP]) VALUES (1, 1, '10.0.0.1'), (2, 2, '10.0.0.1'), (3, 3, '10.0.0.1'), (4, 3, '10.0.0.2'), (5, 3, '10.0.0.3');" +
                    "INSERT INTO [VulnLevels] VALUES (1, 9), (2, 7), (3, 4), (4, 5);";
                cmd.ExecuteNonQuery();
            }
            // Built after the inserts, so it sees all three scans.
            return new DbUniqueComputers();
        }

        [Fact]
        public void TilesShowTheFiguresOfTheComputersInTheDatabase()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DbUniqueComputers computers = ScannedComputers(dir);
            OverallVulnLevelPanel overall = new OverallVulnLevelPanel();
            VulnLevelsOverTimePanel overTime = new VulnLevelsOverTimePanel();

            overall.Refresh(false, computers);
            overTime.Refresh(false, computers);

            // Latest levels 4 and 5 (the computer without a level is left out): 9 / 2 = 4, Low.
            Assert.Equal("Low", Find<Label>(overall, "vulnLevelLabel").Text);
            // The level the tile computed is also kept in the shared LastStatistics instance,
            // which the cache test saves.
            Assert.Equal(4, LastStatistics.GetInstance.OverallVulnLevel);
            // High counts 1, 0, 0 and Low 0, 0, 1 per scan, drawn mirrored within their range.
            Dundas.Charting.WinControl.Chart chart = Find<Dundas.Charting.WinControl.Chart>(overTime, "vulnLevelsOverTimeChart");
            // The chart is drawn into an off-screen bitmap first, and its points are read only
            // after that.
            chart.DrawToBitmap(new Bitmap(400, 200), new Rectangle(0, 0, 400, 200));
            Assert.Equal(new double[] { 0, 1, 1 }, Enumerable.Range(0, 3).Select(i => chart.GraphPane.CurveList["High"].Points[i].Y));
            Assert.Equal(new double[] { 1, 1, 0 }, Enumerable.Range(0, 3).Select(i => chart.GraphPane.CurveList["Low"].Points[i].Y));
            overall.Dispose();
            overTime.Dispose();
            // Reset so later tests do not open this database.
            EngineStore.DatabasePath = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LastStatisticsAreWrittenToTheCacheAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DbUniqueComputers computers = ScannedComputers(dir);
            string cwd = Environment.CurrentDirectory;
            // The cache lives under "Data/Cache" relative to the current directory, so the
            // directory is made here and the working directory moved into the temp folder.
            Directory.CreateDirectory(Path.Combine(dir, "Data/Cache"));
            Environment.CurrentDirectory = dir;
            try
            {
                new OverallVulnLevelPanel().Refresh(false, computers);
                new VulnLevelsOverTimePanel().Refresh(false, computers);
                LastStatistics.GetInstance.Save();
                // The in-memory figures are wiped after saving, so the values checked below can
                // only have come back through Load.
                LastStatistics.GetInstance.OverallVulnLevel = 0;
                LastStatistics.GetInstance.VulnLevelCount = null;

                LastStatistics.GetInstance.Load();
                OverallVulnLevelPanel shown = new OverallVulnLevelPanel();
                // This panel fills from the cache, not from the database.
                shown.LoadLastStatistics();

                Assert.True(File.Exists(Path.Combine(dir, "Data/Cache/statui.xml")));
                Assert.True(LastStatistics.GetInstance.Exists);
                Assert.Equal("Low", Find<Label>(shown, "vulnLevelLabel").Text);
                // Counts are keyed by scan time; this is the entry for the last scan.
                VulnerabilityLevelCount last = LastStatistics.GetInstance.VulnLevelCount[new DateTime(2024, 1, 15, 10, 0, 0)];
                // Three scans give three entries. The last scan has one Low (level 4), one Medium
                // (level 5) and one with no level, three in all.
                Assert.Equal(new[] { 3, 1, 1 }, new[] { LastStatistics.GetInstance.VulnLevelCount.Count, last.Low, last.Medium });
                Assert.Equal(new[] { 1, 3 }, new[] { last.Na, last.Total });
            }
            finally
            {
                // The working directory is restored in finally, so a failed assertion does not
                // leave later tests in the temp folder.
                Environment.CurrentDirectory = cwd;
                EngineStore.DatabasePath = null;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PipeRecordOfAChangedDatabaseRaisesTheChangedEvent()
        {
            Control ui = new Control();
            // CreateControl gives the control its handle, which a control needs before anything
            // can be invoked on it.
            ui.CreateControl();
            DbContentChangedPipe pipe = new DbContentChangedPipe(ui);
            object sender = null;
            pipe.Changed += (s, e) => sender = s;
            // Listen blocks, so it runs on a background thread that cannot keep the process alive.
            Thread listener = new Thread(pipe.Listen) { IsBackground = true };
            listener.Start();

            // Another record is sent back unchanged and raises nothing; param2 = 1 raises the event.
            byte[] other = Send(new byte[] { 7, 0, 0, 0, 0, 0, 0, 0 });
            Assert.Equal(new byte[] { 7, 0, 0, 0, 0, 0, 0, 0 }, other);
            Assert.Null(sender);
            Send(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0 });
            Assert.Same(pipe, sender);

            // Abort ends the blocked listener, and Join bounds the wait to five seconds.
            listener.Abort();
            Assert.True(listener.Join(5000));
            ui.Dispose();
        }

        /// <summary>Writes the record to the pipe from another thread, pumping messages until the reply.</summary>
        static byte[] Send(byte[] record)
        {
            // The reply buffer has the same eight bytes as the record, and the record is returned
            // only when the call fills it.
            byte[] reply = new byte[8];
            bool done = false;
            // done is set once the call returns, whether it succeeded or timed out after 5000 ms.
            Thread client = new Thread(() => { uint read = 0; CallNamedPipe(@"\\.\pipe\_._monitor_scan", record, 8, reply, 8, ref read, 5000); done = true; });
            client.Start();
            Stopwatch w = Stopwatch.StartNew();
            // The test thread pumps messages for at most ten seconds, so any work the pipe posts
            // to the control can run while the client waits.
            while (!done && w.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Join makes sure the client thread has finished writing reply before it is returned.
            client.Join();
            return reply;
        }

        [Fact]
        public void RichListViewFiltersAndSortsItsRowsByColumn()
        {
            RichListView list = new RichListView();
            list.CreateControl();
            list.AddTextBoxColumnHeader("ip", "IP address", 50, true);
            list.AddListBoxColumnHeader("level", "Level", 50, true, new[] { "High", "Low" });
            list.Add(new ListViewItem(new[] { "10.0.0.2", "High" }));
            list.Add(new ListViewItem(new[] { "10.0.1.1", "Low" }));
            list.Add(new ListViewItem(new[] { "10.0.0.3", "Low" }));
            ListView rows = Find<ListView>(list, "innerListView");
            // Lists the visible rows' texts in their current order.
            Func<string> shown = () => string.Join(" ", rows.Items.Cast<ListViewItem>().Select(i => i.Text));

            // The caption is a link over its whole text: clicking it sorts, again reverses.
            LinkLabel caption = Find<LinkLabel>(Find<RichColumnHeaderItem>(list, "ip"), "descTextLink");
            Assert.Equal(new LinkArea(0, "IP address".Length), caption.LinkArea);
            // No public member simulates a link click, so the protected OnLinkClicked is invoked,
            // raising LinkClicked as a real click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(caption, new object[] { new LinkLabelLinkClickedEventArgs(caption.Links[0]) });
            // The first click gives descending text order here.
            Assert.Equal("10.0.1.1 10.0.0.3 10.0.0.2", shown());

            Find<TextBox>(Find<RichColumnHeaderItem>(list, "ip"), "filterTextBox").Text = "10.0.0";
            Assert.Equal("10.0.0.3 10.0.0.2", shown());
            CheckedListBox levels = list.Controls.OfType<CheckedListBox>().Single();
            // Unchecking the item at index 1 removes the High row, so the text filter and the
            // level filter apply together and leave only 10.0.0.3.
            levels.SetItemChecked(1, false);
            Assert.Equal("10.0.0.3", shown());
            list.Dispose();
        }
    }
}
