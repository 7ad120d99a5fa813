/*
 * Tests the auto-uninstall validation page. The constructor seeds two scans: Editor is
 * unauthorized only in the older scan, while Tracker is unauthorized and Viewer authorized in the
 * latest one. The tests check that the page lists the latest scan's unauthorized apps together
 * with stored approvals, that approving an app with the Space key is stored and shown again by a
 * new page, and that clicking a column sorts the rows. Each row's cells are read through the
 * page's list view.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CRMIMODULELib;
using Mono.Data.Sqlite;
using RemediationApplications;
using StatisticsUI;
using Xunit;

namespace Tests
{
	/// <summary>The auto-uninstall validation page (RemediationApplications) over a scan database and engine state made here.</summary>
	public class AutoUninstallTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public AutoUninstallTests()
		{
			EngineStore.StatePath = Path.Combine(dir, "engine.xml");
			EngineStore.DatabasePath = Path.Combine(dir, "scans.db");
			// The database is opened once through GenericDbConnection before the raw SQLite insert
			// into [Scans] and [AppsInstalled].
			GenericDbConnection db = new GenericDbConnection();
			db.Connect();
			db.Close();
			using (SqliteConnection con = new SqliteConnection("Data Source=" + EngineStore.DatabasePath))
			using (SqliteCommand cmd = con.CreateCommand()) {
				con.Open();
				// Editor is unauthorized in the older scan only; Tracker in the latest one.
				cmd.CommandText = "INSERT INTO [Scans] ([ScansID], [CreatedOn]) VALUES (1, '2024-01-01 10:00:00'), (2, '2024-02-01 10:00:00');" +
					"INSERT INTO [AppsInstalled] ([ScanID], [AppName], [AppVersion], [Unauthorized]) VALUES " +
					"(1, 'Editor', '2.1', 1), (2, 'Editor', '2.1', 0), (2, 'Tracker', '5', 1), (2, 'Viewer', '1.0', 0);";
				cmd.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			EngineStore.StatePath = EngineStore.DatabasePath = null;
			Directory.Delete(dir, true);
		}

		static VirtualListViewRows Rows(CAppApproval page)
		{
			// Wraps the page's listViewApps list so that tests can read cell text. Column 0 holds
			// the approval status, column 1 the name and column 2 the version.
			return new VirtualListViewRows((ListView)page.Controls.Find("listViewApps", true)[0]);
		}

		class VirtualListViewRows
		{
			public readonly ListView List;
			public VirtualListViewRows(ListView list) { List = list; }
			public string Cell(int row, int col) { return List.Items[row].SubItems[col].Text; }
		}

		[Fact]
		public void ApprovingAnUnauthorizedAppIsStoredAndShownByAFreshPage()
		{
			// A stored approval has the form "<name>_<version>": "Old_3" appears as name "Old"
			// with version "3", and approving Tracker 5 stores "Tracker_5".
			new AutoremediationConfigClass().AddApplication("Old_3");

			using (Form form = new Form())
			using (CAppApproval page = new CAppApproval()) {
				form.Controls.Add(page);
				form.Show();
				VirtualListViewRows rows = Rows(page);
				// The latest scans' unauthorized app, then the stored approval that no scan lists.
				Assert.Equal(2, rows.List.VirtualListSize);
				Assert.Equal("Tracker", rows.Cell(0, 1));
				Assert.Equal("Not Approved", rows.Cell(0, 0));
				Assert.Equal("Old", rows.Cell(1, 1));
				Assert.Equal("Approved", rows.Cell(1, 0));

				((CommonUtils.VirtualListView)rows.List).SelectItem(0, true);
				typeof(CAppApproval).GetMethod("listViewApps_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(page, new object[] { rows.List, new KeyEventArgs(Keys.Space) });
			}

			// A result of 1 shows the Space key stored Tracker 5 as approved, and a new page built
			// on the same state then shows it as "Approved".
			Assert.Equal(1, new AutoremediationConfigClass().ApplicationApproved("Tracker_5"));
			using (CAppApproval page = new CAppApproval())
				Assert.Equal("Approved", Rows(page).Cell(0, 0));
		}

		[Fact]
		public void ColumnClickSortsAndClickingAgainReverses()
		{
			new AutoremediationConfigClass().AddApplication("Old_3");

			using (CAppApproval page = new CAppApproval()) {
				VirtualListViewRows rows = Rows(page);
				MethodInfo click = typeof(CAppApproval).GetMethod("listViewApps_ColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
				// Sorting on the version column puts "3" (Old) before "5" (Tracker); the second
				// click turns this into "5", "3".
				click.Invoke(page, new object[] { rows.List, new ColumnClickEventArgs(2) });
				Assert.Equal(new[] { "3", "5" }, new[] { rows.Cell(0, 2), rows.Cell(1, 2) });
				click.Invoke(page, new object[] { rows.List, new ColumnClickEventArgs(2) });
				Assert.Equal(new[] { "5", "3" }, new[] { rows.Cell(0, 2), rows.Cell(1, 2) });
			}
		}
	}
}
