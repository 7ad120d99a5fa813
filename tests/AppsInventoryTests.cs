/*
 * Tests the applications inventory page. Each test writes scanned apps straight into the SQLite
 * scan database, then adds profiles and per-profile app listings through the engine's
 * configuration classes. It then builds a CAppApproval page and checks the entries that page
 * builds in listApps and listProfs. Wizards and private handlers are run through reflection, and
 * the Answer and Find helpers answer any dialog the page opens itself. Every test points
 * EngineStore at a state file and a database inside its own random temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppsInventory;
using CRMIMODULELib;
using Mono.Data.Sqlite;
using StatisticsUI;
using Xunit;
using static Tests.ScanProfilesTests;
using static Tests.ShellTests;

namespace Tests
{
	/// <summary>The applications inventory page (AppsInventory) over a scan database and engine state made here.</summary>
	public class AppsInventoryTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public AppsInventoryTests()
		{
			EngineStore.StatePath = Path.Combine(dir, "engine.xml");
			EngineStore.DatabasePath = Path.Combine(dir, "scans.db");
		}

		public void Dispose()
		{
			// Both paths are cleared so that no later test opens this folder's state file or
			// database.
			EngineStore.StatePath = EngineStore.DatabasePath = null;
			Directory.Delete(dir, true);
		}

		static void Detected(params string[] nameVersionPublisher)
		{
			// A GenericDbConnection is opened and closed at EngineStore.DatabasePath before the
			// raw SQLite insert below, which needs the [AppsInstalled] table to exist.
			GenericDbConnection db = new GenericDbConnection();
			db.Connect();
			db.Close();
			using (SqliteConnection con = new SqliteConnection("Data Source=" + EngineStore.DatabasePath))
			using (SqliteCommand cmd = con.CreateCommand()) {
				con.Open();
				// Every row goes into scan 1 with Unauthorized set to 0; the three "?"
				// placeholders take the name, version and publisher in that order.
				cmd.CommandText = "INSERT INTO [AppsInstalled] ([ScanID], [AppName], [AppVersion], [AppPublisher], [Unauthorized]) VALUES (1, ?, ?, ?, 0)";
				// The arguments are read as flat triples, so
				// ("Editor","2.1","Acme","Viewer","1.0","Other") inserts two rows; a length that
				// is not a multiple of three would index past the end of the array.
				for (int i = 0; i < nameVersionPublisher.Length; i += 3) {
					// The same command is reused for every row, so the previous row's parameters
					// must be removed first.
					cmd.Parameters.Clear();
					for (int j = 0; j < 3; j++)
						cmd.Parameters.Add(new SqliteParameter { Value = nameVersionPublisher[i + j] });
					cmd.ExecuteNonQuery();
				}
			}
		}

		static void Profile(string name, bool listsAuthorized)
		{
			// The profile is added first, and the operation and option settings below are then
			// made on it by name.
			new ProfileConfigClass().Add(name);
			OperationConfig op = new OperationConfigClass();
			op.SetProfile(name, 0);
			op.SetEnabled("EnumerateInstalledApps", "1");
			OptionConfig opt = new OptionConfigClass();
			opt.SetProfile(name, 0);
			// The value "1" marks a profile that lists authorized apps; the tests below show that
			// on such a profile any scanned app that no listing matches is unauthorized.
			opt.SetString("ApplicationListAuthorized", listsAuthorized ? "1" : "0");
		}

		static void Listed(string name, string version, string publisher, string profile)
		{
			ApplicationsConfig apps = new ApplicationsConfigClass();
			apps.AddApplicationByProfile(name, profile);
			apps.SetCurrentApplicationVersion(version);
			apps.SetCurrentApplicationPublisher(publisher);
		}

		static TAppItem App(CAppApproval page, string name, string version)
		{
			// Single also checks that the page holds exactly one entry with this name and version.
			return page.listApps.Single(a => a.name == name && a.version == version);
		}

		[Fact]
		public void PageListsScannedAppsMergedWithProfileListsAndTheirMatches()
		{
			Detected("Editor", "2.1", "Acme", "Viewer", "1.0", "Other");
			Profile("Default", false);
			Profile("NoApps", false);
			OperationConfig op = new OperationConfigClass();
			op.SetProfile("NoApps", 0);
			// Turning the enumeration off for NoApps keeps that profile out of listProfs, leaving
			// only "Default".
			op.SetEnabled("EnumerateInstalledApps", "0");
			Listed("Editor", "2", "Acme", "Default");

			using (CAppApproval page = new CAppApproval()) {
				Assert.Equal(new[] { "Default" }, page.listProfs.Select(p => p.profileName));
				// Three entries: the two scanned apps plus the listed "Editor 2", which matches no
				// scanned version exactly and so gets its own entry.
				Assert.Equal(3, page.listApps.Count);
				Assert.Equal(IconsIndices.PofileApps, App(page, "Editor", "2").iind);
				Assert.Equal(new[] { "Default" }, App(page, "Editor", "2").unauthorizedList);
				// The detected Editor 2.1 is matched by the listed "Editor 2" and inherits its profile.
				Assert.Equal(IconsIndices.DetectedApps, App(page, "Editor", "2.1").iind);
				Assert.Equal(new[] { "Default" }, App(page, "Editor", "2.1").unauthorizedList);
				Assert.Empty(App(page, "Viewer", "1.0").unauthorizedList);
			}
		}

		[Fact]
		public void AuthorizedListingKeepsItsMatchesAndItselfWhenAnotherListingIsAppliedToTheProfile()
		{
			// On a profile that lists authorized apps, every scanned app that no listing matches is unauthorized.
			Detected("Alpha", "1.0", "", "Gamma", "2.0", "", "Delta", "3", "");
			Profile("White", true);
			// A listing with an empty version matches the scanned Alpha 1.0. Beta is listed but
			// never scanned, and Gamma is scanned but matched by no listing.
			Listed("Alpha", "", "", "White");
			Listed("Beta", "", "", "White");
			Listed("Delta", "3", "", "White");

			using (CAppApproval page = new CAppApproval()) {
				Assert.Empty(App(page, "Alpha", "1.0").unauthorizedList);
				Assert.Empty(App(page, "Delta", "3").unauthorizedList);
				Assert.Equal(new[] { "White" }, App(page, "Gamma", "2.0").unauthorizedList);
				Assert.True(page.listProfs[0].appliedToApplications);
			}
		}

		[Fact]
		public void ConfigureWizardUnauthorizesAnAppOnTheCheckedProfile()
		{
			Detected("Viewer", "1.0", "Other");
			Profile("Default", false);

			using (CAppApproval page = new CAppApproval())
			using (ConfigureAppWizard wiz = new ConfigureAppWizard()) {
				// The parent page and the app are set before Show, while the wizard is still
				// hidden.
				wiz.parent = page;
				wiz.app = App(page, "Viewer", "1.0");
				wiz.Show();
				((CheckedListBox)wiz.Controls.Find("ckListUnauthorized", true)[0]).SetItemChecked(0, true);
				CommonUtils.Wizard.Wizard steps = (CommonUtils.Wizard.Wizard)wiz.Controls.Find("wizardAddApp", true)[0];
				steps.Next();
				// Two Next steps finish the wizard, which then reports OK.
				steps.Next();
				Assert.Equal(DialogResult.OK, wiz.DialogResult);
			}

			// The final argument of 1 asks for an unauthorized listing. The fresh page below then
			// shows Viewer with the profile-listing icon.
			Assert.Equal(1, new ApplicationsConfigClass().ExistsApplication("Default", "Viewer", "1.0", "Other", 1));
			using (CAppApproval page = new CAppApproval()) {
				Assert.Equal(IconsIndices.PofileApps, App(page, "Viewer", "1.0").iind);
				Assert.Equal(new[] { "Default" }, App(page, "Viewer", "1.0").unauthorizedList);
			}
		}

		[Fact]
		public void AddWizardLeavesAnAppUnlistedOnAProfileListingAuthorizedApps()
		{
			Profile("Default", false);
			Profile("Workstations", true);

			using (CAppApproval page = new CAppApproval()) {
				// The page opens the wizard itself (ShowDialog); it is answered as a user would.
				Answer(delegate(Form wiz) {
					Find<TextBox>(wiz, "textBoxAppName").Text = "Chat";
					// Item 0 is Default and item 1 is Workstations, in the order the profiles were
					// added; both are ticked.
					Find<CheckedListBox>(wiz, "ckListUnauthorized").SetItemChecked(0, true);
					Find<CheckedListBox>(wiz, "ckListUnauthorized").SetItemChecked(1, true);
					// This wizard path needs five Next steps to finish.
					for (int i = 0; i < 5; i++)
						Find<CommonUtils.Wizard.Wizard>(wiz, "wizardAddApp").Next();
				}, delegate { Handle(page, "AddNewApp"); });
				Assert.Empty(App(page, "Chat", "").authorizedList);
			}

			ApplicationsConfig apps = new ApplicationsConfigClass();
			Assert.Equal(1, apps.ExistsApplication("Default", "Chat", "", "", 1));
			// Even though Workstations was ticked, no unauthorized listing is stored on it,
			// because that profile lists authorized apps.
			Assert.Equal(0, apps.ExistsApplication("Workstations", "Chat", "", "", 1));
		}

		[Fact]
		public void ConfigureWizardKeepsAnInheritedProfileTicked()
		{
			Detected("Editor", "2.1", "Acme");
			Profile("Default", false);
			Profile("Workstations", true);
			Listed("Editor", "2", "Acme", "Default");
			Listed("Editor", "2.1", "Acme", "Default");
			Listed("Editor", "2.1", "Acme", "Workstations");

			using (CAppApproval page = new CAppApproval())
				Answer(delegate(Form wiz) {
					// Only Workstations (item 1) is ticked by hand. Default stays ticked because
					// the page's Editor 2.1 entry carries Default from the Editor listings.
					Find<CheckedListBox>(wiz, "ckListUnauthorized").SetItemChecked(1, true);
					Find<CommonUtils.Wizard.Wizard>(wiz, "wizardAddApp").Next();
					Find<CommonUtils.Wizard.Wizard>(wiz, "wizardAddApp").Next();
				}, delegate { Handle(page, "ConfigureApp", page.listApps.IndexOf(App(page, "Editor", "2.1"))); });

			ApplicationsConfig apps = new ApplicationsConfigClass();
			Assert.Equal(1, apps.ExistsApplication("Default", "Editor", "2.1", "Acme", 1));
			// The final check shows that the profile ticked by hand gets no unauthorized Editor
			// 2.1 listing.
			Assert.Equal(0, apps.ExistsApplication("Workstations", "Editor", "2.1", "Acme", 1));
		}

		static void Handle(CAppApproval page, string handler, params object[] args)
		{
			// Calls a private instance handler by name. The args array is passed as the handler's
			// parameters, so an empty array suits handlers that take none.
			typeof(CAppApproval).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, args);
		}

		[Fact]
		public void ColumnClickSortsInsideEachKindOfEntry()
		{
			Detected("Zeta", "1", "Acme", "Alpha", "2", "Zed", "Mid", "3", "Bravo");
			Profile("Default", false);
			Listed("Tool", "", "Omega", "Default");

			using (CAppApproval page = new CAppApproval()) {
				// A click on the Publisher column keeps the listed entry "Tool" (Omega) first. It
				// then orders the scanned apps by publisher: Zeta (Acme), Mid (Bravo), Alpha
				// (Zed).
				Handle(page, "listViewApps_ColumnClick", null, new ColumnClickEventArgs((int)ColumnsIndices.Publisher));
				Assert.Equal(new[] { "Tool", "Zeta", "Mid", "Alpha" }, page.listApps.Select(a => a.name));
				// A second click reverses only the scanned apps, giving Alpha, Mid, Zeta, while
				// Tool stays first.
				Handle(page, "listViewApps_ColumnClick", null, new ColumnClickEventArgs((int)ColumnsIndices.Publisher));
				Assert.Equal(new[] { "Tool", "Alpha", "Mid", "Zeta" }, page.listApps.Select(a => a.name));
			}
		}

		[Fact]
		public void FindSelectsTheNextNameThatContainsTheTextAndWraps()
		{
			Detected("Editor", "1", "", "Viewer", "1", "", "Image viewer", "1", "");

			using (Form form = new Form())
			using (CAppApproval page = new CAppApproval()) {
				form.Controls.Add(page);
				form.Show();
				TextBox find = (TextBox)page.Controls.Find("textBoxFind", true)[0];
				CommonUtils.VirtualListView list = (CommonUtils.VirtualListView)page.Controls.Find("listViewApps", true)[0];
				// Upper-case "VIEW" still matches "Viewer" and "Image viewer".
				find.Text = "VIEW";
				// The third Enter goes back to "Image viewer", which shows the search wraps past
				// the last match.
				foreach (string expected in new[] { "Image viewer", "Viewer", "Image viewer" }) {
					Handle(page, "textBoxFind_KeyDown", find, new KeyEventArgs(Keys.Return));
					Assert.Equal(expected, page.listApps[list.GetNextSelectedItem(-1)].name);
				}
			}
		}
	}
}
