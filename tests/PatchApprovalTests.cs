/*
 * Tests the patch approval page, and the dialog that lists applicable scheduled scans, against a
 * temporary folder made for each test. The folder holds the engine state file and a small SQLite
 * patch catalog with two patches and one service pack. Pages are built by hand around a Recorder
 * framework that captures outgoing requests. The AnalyzeTests.Field helper reaches private fields
 * so the language list can be pointed at the catalog before a Refresh request loads it. Approvals
 * and auto-approve settings go to the engine state, so later pages in the same test see them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonUtils;
using CRMIMODULELib;
using GfiAppFramework;
using Mono.Data.Sqlite;
using RemediationDeployment;
using Xunit;
using static Tests.AnalyzeTests;

namespace Tests
{
	public class PatchApprovalTests : IDisposable
	{
		/// <summary>
		/// The folder is unique to each instance, so repeated runs do not share catalogs or state.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "patchtests_" + Guid.NewGuid().ToString("N"));
		readonly string catalog;

		public PatchApprovalTests()
		{
			Directory.CreateDirectory(dir);
			EngineStore.StatePath = Path.Combine(dir, "engine.xml");
			catalog = Path.Combine(dir, "catalog.db");
			using (SqliteConnection c = new SqliteConnection("Data Source=" + catalog))
			{
				c.Open();
				SqliteCommand cmd = c.CreateCommand();
				// MS09-001 and MS09-002 are plain patches, the second with supersedindex 1, and
				// SP3 has ServicePack 1, which the auto-approve test relies on.
				cmd.CommandText = "CREATE TABLE [Patches] ([BID] TEXT, [Severity] TEXT, [QNumber] TEXT, [DatePosted] TEXT, [Title] TEXT, [supersedindex] INTEGER, [ServicePack] INTEGER);" +
					"INSERT INTO [Patches] VALUES ('MS09-001', 'Critical', 'Q958687', '2009-01-13', 'SMB fix', 0, 0);" +
					"INSERT INTO [Patches] VALUES ('MS09-002', 'Moderate', 'Q961260', '2009-02-10', 'Browser fix', 1, 0);" +
					"INSERT INTO [Patches] VALUES ('SP3', 'Missing', 'Q936929', '2008-05-06', 'Service Pack 3', 0, 1);";
				cmd.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			// Clearing the path keeps later tests off this instance's state file; errors while
			// deleting the folder are ignored so cleanup cannot fail a test.
			EngineStore.StatePath = null;
			try { Directory.Delete(dir, true); } catch { }
		}

		/// <summary>
		/// Plays the console framework for a page built outside a shell: it records each request
		/// and ignores everything else.
		/// </summary>
		class Recorder : IFramework
		{
			public List<string> Sent = new List<string>();
			/// <summary>
			/// Records "target:first argument"; callers must pass at least one argument, because
			/// args[0] is read without a check.
			/// </summary>
			public object SendRequest(string senderId, string targetId, string method, bool select, params object[] args) { Sent.Add(targetId + ":" + args[0]); return null; }
			/// <summary>
			/// The overload that takes a load flag drops the flag and records the same way.
			/// </summary>
			public object SendRequest(string senderId, string targetId, string method, bool select, bool load, params object[] args) { return SendRequest(senderId, targetId, method, select, args); }
			public GfiAppFramework.UI.PageControl GetPagePart(string id) { return null; }
			public void SetStatusBar(string text, int index, bool flag) { }
			public void SetStatusBarEx(string text, byte flags) { }
			public void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler onClick) { }
			public void HideBottomNoteBar() { }
			public void GetBottomNoteBarInfo(out bool active, out string text, out BottomNoteType type) { active = false; text = ""; type = BottomNoteType.Information; }
		}

		// The page as the console shows it, pointed at the test's catalog and reloaded.
		CPatchApproval Page(Recorder fw)
		{
			CPatchApproval page = new CPatchApproval();
			page.ID = "idRemediationDeployment";
			page.Framework = fw;
			// The language entry and the combo item both sit at index 0, so selecting item 0 names
			// the test's catalog.
			Field<List<TLanguagesSupported>>(page, "listLanguges").Add(new TLanguagesSupported { language = "English", fileName = catalog });
			ComboBox languages = Field<ComboBox>(page, "cmbLanguages");
			languages.Items.Add("English");
			languages.SelectedIndex = 0;
			// Sent as if from the analyze section, so the page reloads its list from the selected
			// catalog.
			page.OnRequest("idAnalyzeUI", "Refresh");
			return page;
		}

		static List<string> Bids(CPatchApproval page)
		{
			// Reads the BID column (subitem 1) of every virtual row, in display order.
			VirtualListView list = Field<VirtualListView>(page, "listViewPatches");
			List<string> bids = new List<string>();
			for (int i = 0; i < list.VirtualListSize; i++)
				bids.Add(list.Items[i].SubItems[1].Text);
			return bids;
		}

		const string CheckUnapproved = "<module><call method=\"CheckUnapproved\"/></module>";

		[Fact]
		public void ListsCatalogAndApprovingAllLeavesNoneUnapproved()
		{
			Recorder fw = new Recorder();
			using (CPatchApproval page = Page(fw))
			{
				// The expected display order puts MS09-002 before MS09-001 and the service pack
				// last.
				Assert.Equal(new[] { "MS09-002", "MS09-001", "SP3" }, Bids(page));

				// With nothing approved, one check sends exactly one request carrying
				// AtLeastOneUnapproved.
				page.OnRequest("ScheduleScanUI", "from framework", CheckUnapproved);
				Assert.Single(fw.Sent);
				Assert.Contains("AtLeastOneUnapproved", fw.Sent[0]);

				VirtualListView list = Field<VirtualListView>(page, "listViewPatches");
				// The value is unused; reading Handle only forces the window to be created.
				IntPtr shown = list.Handle; // the list selects rows once it has its window, as on screen
				for (int i = 0; i < list.VirtualListSize; i++)
					list.SelectItem(i, true);
				Field<ToolStripMenuItem>(page, "mniApproveSelected").PerformClick();
				// The approval is stored in the engine state, so a new config object reads the
				// title key "SMB fix_0" back as 1.
				Assert.Equal(1, new AutoremediationConfigClass().PatchApproved("SMB fix_0"));

				// After every row is approved, the check sends nothing new, so Sent still holds
				// only the first request.
				page.OnRequest("ScheduleScanUI", "from framework", CheckUnapproved);
				Assert.Single(fw.Sent);
			}
		}

		[Fact]
		public void AutoApprovedKindIsNotListed()
		{
			AutoremediationConfig config = new AutoremediationConfigClass();
			// Set before the page is built, because the list is filled by the Refresh inside Page.
			config.SetProperty("AutoApprovePatches", "1");
			using (CPatchApproval page = Page(new Recorder()))
				Assert.Equal(new[] { "SP3" }, Bids(page));

			config.SetProperty("AutoApproveServicePacks", "1");
			// With service packs auto-approved as well, no row is left.
			using (CPatchApproval page = Page(new Recorder()))
				Assert.Empty(Bids(page));
		}

		[Fact]
		public void ScheduledScansListOnlyThoseDeployingPatchesWithAPatchCheckingProfile()
		{
			ProfileConfig profiles = new ProfileConfigClass();
			profiles.Add("Patches");
			profiles.Add("Audit");
			OptionConfig options = new OptionConfigClass();
			// Only the Patches profile gets the patch-checking option; Audit is left without it.
			options.SetProfile("Patches", 0);
			options.SetString("PMCheckSecurityPacks", "1");
			ScheduleScanConfig scans = new ScheduleScanConfigClass();
			// The four scans cover each case: host1 deploys patches, host2 deploys both under
			// Audit, host3 deploys nothing, and host4 deploys only service packs.
			foreach (string[] s in new[] { new[] { "host1", "Patches", "1", "0" }, new[] { "host2", "Audit", "1", "1" }, new[] { "host3", "Patches", "0", "0" }, new[] { "host4", "Patches", "0", "1" } })
			{
				uint id;
				scans.AddComputer(s[0], out id);
				scans.SetComputerValue(id, "profile", s[1]);
				scans.SetComputerValue(id, "autodeploy_patches", s[2]);
				scans.SetComputerValue(id, "autodeploy_SP", s[3]);
			}

			using (AutoUninstallValidation.ApplicabaleScheduleScans dialog = new AutoUninstallValidation.ApplicabaleScheduleScans())
			{
				// Expected result: host1 is listed for patches and host4 for service packs, host2
				// is dropped by its profile, and host3 is dropped because it deploys nothing.
				dialog.InitialDbCheck();
				Assert.Equal(new[] { "host1:Approved patches", "host4:Approved service packs" },
					dialog.listSchedScans.ConvertAll(s => s.scanTarget + ":" + s.deploys));
			}
		}
	}
}
