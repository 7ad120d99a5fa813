/*
 * Tests the remote desktop pages. The first test loads one scan session's computers from a SQLite
 * database in a temporary folder and checks the remote desktop state shown for each. The second
 * opens two sessions in a console shell and closes them one at a time through the context menu.
 * Only the first test changes EngineStore, pointing it at its own database and clearing it at the
 * end.
 */
using System.IO;
using System.Resources;
using System.Windows.Forms;
using CRMIMODULELib;
using GfiAppFramework;
using Mono.Data.Sqlite;
using OpenRemoteDesktop;
using Xunit;

namespace Tests
{
    public class RemoteDesktopTests
    {
        [Fact]
        public void LoadComputersListsTheSessionsComputersWithTheirRemoteDesktopState()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Setting the path first makes the connection string from DbConfigClass name this
            // test's database.
            EngineStore.DatabasePath = Path.Combine(dir, "scans.db");
            string cs = new DbConfigClass().GetConnectionString("");
            using (SqliteConnection con = new SqliteConnection(cs))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                // The inserts give values by position, so they follow the tables' column order.
                // Session 7 holds PC-A to PC-D and session 8 holds PC-E. Registry rows are keyed
                // by the Scan row id: PC-A has a deny value of 0, PC-B has 1 and PC-C has none,
                // while the AUOptions row has no bearing on remote state.
                cmd.CommandText = "INSERT INTO [Scans] VALUES (1, 7, '2024-01-01', 'lan'), (2, 8, '2024-01-02', 'lan');" +
                    "INSERT INTO [Scan] VALUES (1, 1, '10.0.0.5', 'Windows XP Professional', 'PC-A'), (2, 1, '10.0.0.6', 'Windows Server 2003', 'PC-B')," +
                    " (3, 1, '10.0.0.7', 'Windows 2000', 'PC-C'), (4, 1, '10.0.0.8', 'Linux', 'PC-D'), (5, 2, '10.0.0.9', 'Windows XP', 'PC-E');" +
                    "INSERT INTO [Registry] VALUES (1, 'Terminal Server: DenyTerminalServerConnections = 0'), (2, 'Terminal Server: DenyTerminalServerConnections = 1')," +
                    " (1, 'Windows Update: AUOptions = 1');";
                cmd.ExecuteNonQuery();
            }
            // The expected texts come from the page's own resources, so the checks do not depend
            // on the strings' wording.
            ResourceManager strings = new ResourceManager("OpenRemoteDesktop.Properties.Resources", typeof(UpdatesHistory).Assembly);

            using (UpdatesHistory page = new UpdatesHistory())
            {
                // The single parameter, 7, selects the session whose computers are loaded.
                page.OnRequest("idRemediate", "NOT_USED",
                    "<module><call method=\"LoadComputers\"><params><param value=\"7\"/></params></call></module>");

                // Session 7 only, without the host whose OS has no icon; no registry entry means disabled.
                Assert.Equal(3, page.lvComputers.Items.Count);
                // Rows are matched by address text rather than by position, so the checks do not
                // depend on list order.
                ListViewItem a = null, b = null, c = null;
                foreach (ListViewItem item in page.lvComputers.Items)
                {
                    if (item.Text == "10.0.0.5") a = item;
                    if (item.Text == "10.0.0.6") b = item;
                    if (item.Text == "10.0.0.7") c = item;
                }
                Assert.Equal("PC-A", a.SubItems[1].Text);
                // A deny value of 0 shows as enabled; a value of 1 and a missing entry both show
                // as disabled.
                Assert.Equal(strings.GetString("IDS_RemoteEnabled"), a.SubItems[3].Text);
                Assert.Equal(strings.GetString("IDS_RemoteDisabled"), b.SubItems[3].Text);
                Assert.Equal(strings.GetString("IDS_RemoteDisabled"), c.SubItems[3].Text);

                // Before any computer is selected, the remote status item does nothing.
                AnalyzeTests.Field<ToolStripMenuItem>(page, "remoteStatusToolStripMenuItem").PerformClick();
            }
            // Clearing the path keeps later tests off this database.
            EngineStore.DatabasePath = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DisconnectingOneOfTwoSessionsKeepsTheOtherShownAndDisconnectable()
        {
            using (ShellForm shell = ManagementConsole.Program.CreateShell())
            {
                shell.Show();
                // Each request opens one connection tab after the tab already at index 0, giving
                // PC-B at index 1 and PC-C at index 2.
                foreach (string host in new string[] { "PC-B", "PC-C" })
                    shell.SendRequest("idTest", "idRemoteDesktopConnections", "NOT_USED", true,
                        "<module><call method=\"OpenRemoteConnection\"><params><param value=\"" + host + "\"/></params></call></module>");
                Control page = shell.GetPagePart("idRemoteDesktopConnections");
                TabControl tabs = ShellTests.Find<TabControl>(page, "tcOpenRemoteDesktop");
                ToolStripItem disconnect = page.ContextMenuStrip.Items["disconnectToolStripMenuItem"];

                // Disconnecting PC-B at index 1 shifts PC-C into index 1, and the tab control must
                // stay visible while a session remains.
                tabs.SelectedIndex = 1;
                disconnect.PerformClick();
                // Lets the UI work queued by the disconnect finish before the checks.
                Application.DoEvents();
                Assert.True(tabs.Visible);
                Assert.Equal("PC-C", tabs.TabPages[1].Text);

                // Disconnecting PC-C, now at index 1, leaves only the tab at index 0.
                tabs.SelectedIndex = 1;
                disconnect.PerformClick();
                Application.DoEvents();
                Assert.Equal(1, tabs.TabCount);
            }
        }
    }
}
