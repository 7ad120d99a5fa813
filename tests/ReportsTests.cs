/*
 * Each test gets a report pack in its own work folder, registry keys that name that pack and the
 * data folder, and two scan sessions with random ids in the shared scans database; Dispose removes
 * all three. The pack defines one report whose query joins Scans with Scan and sorts hosts in
 * descending order. CheckReport therefore expects beta before alpha and no host from the other
 * session. One test runs the exporter executable directly; the other drives the executive reports
 * page inside a console shell and waits for its background worker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The report exporter (HtmlExport) and the executive report page's generator (ExecutiveReportsUI), on a small report pack
	/// and scan session that each test makes in the data folder's database.
	/// </summary>
	public class ReportsTests : IDisposable
	{
		/// <summary>
		/// The tool id ties together the pack's tools tree, its saved filter and the exported
		/// folder and file names.
		/// </summary>
		const string ReportId = "repPlugInLNSS9[E01]_NetworkVulnerability_Summary";
		/// <summary>
		/// The test assembly's folder, which also holds HtmlExport.exe, the schema script and the
		/// Data folder.
		/// </summary>
		static readonly string Home = Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location);
		readonly string work = Path.Combine(Path.GetTempPath(), "reportstests" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A random session keeps this run's rows apart from others in the shared database; the
		/// upper bound leaves room for session + 1 without overflow.
		/// </summary>
		readonly int session = new Random().Next(100000, 1000000000);

		public ReportsTests()
		{
			string pack = Path.Combine(work, "pack");
			Directory.CreateDirectory(Path.Combine(pack, "Data"));
			Directory.CreateDirectory(Path.Combine(pack, "Reports"));
			File.WriteAllText(Path.Combine(pack, "Data/pluginConfig.xml"),
				"<Configuration><ToolsTree><tool id='" + ReportId + "' reportFile='exec.dfr' queryId='hosts'/></ToolsTree></Configuration>");
			File.WriteAllText(Path.Combine(pack, "Data/pluginQueries.xml"),
				"<Configuration><SqlQueries><SqlQuery id='hosts' sqlstring='SELECT [Scan].[Hostname],[Scan].[OS] FROM [Scans] INNER JOIN [Scan] ON [Scan].[ScansID]=[Scans].[ScansID] [%wherecondition] ORDER BY [%sortcondition]'/></SqlQueries></Configuration>");
			File.WriteAllText(Path.Combine(pack, "Data/pluginData.xml"),
				"<Configuration><Tools><tool toolId='" + ReportId + "'><filter><tabGeneral sortDirection='descending' selectedSortField='[Scan].[Hostname]' labels='IDS_Host'/></filter></tool></Tools></Configuration>");
			File.WriteAllText(Path.Combine(pack, "Data/pluginStrings.xml"),
				"<modulestrings><module id='ReportLabels'><string id='IDS_Host'>Host</string></module></modulestrings>");
			// 1500 bytes make two pieces, 1024 and 476 bytes long.
			WriteTemplate(Path.Combine(pack, "Reports/exec.dfr"), Encoding.ASCII.GetBytes(new string('r', 1500)));

			// What the report pack's installer and the product's installer would have set.
			string pluginId = (string)Assembly.LoadFrom(Path.Combine(Home, "HtmlExport.exe")).GetType("HtmlExport.HtmlExport")
				.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.Name.EndsWith("_PLUGINID")).GetValue(null);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANDETRO\ReportCenter\V3.5\ReportPacks\ReportsTests"))
			{
				key.SetValue("PluginId", pluginId);
				key.SetValue("Path", pack + "/");
				key.Flush();
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Config"))
			{
				// Points the data folder at the Data folder beside the test assembly, the same one
				// Database opens.
				key.SetValue("DataDir", Path.Combine(Home, "Data"));
				key.Flush();
			}

			// A scan of another session in the data folder's database, then the newest: a finished scan of two hosts.
			using (SqliteConnection connection = Database())
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = File.ReadAllText(Path.Combine(Home, "database/schema.sql"));
				// Opening the connection creates an empty file when none exists, so a length of
				// zero means the schema has not been applied yet; an existing database keeps its
				// rows.
				if (new FileInfo(Path.Combine(Home, "Data/scans.db")).Length == 0)
					command.ExecuteNonQuery();
				// Each Scan insert uses MAX(ScansID), the Scans row just added, so gamma belongs
				// to session + 1 and alpha and beta belong to session. Host names and the target
				// carry the session number, so checks match only this run's rows.
				command.CommandText = "INSERT INTO [Scans] ([Session],[CreatedOn],[ScanTarget]) VALUES (@o, '2026-03-04 05:06:07', 'other');" +
					"INSERT INTO [Scan] ([ScansID],[Hostname],[OS]) SELECT MAX([ScansID]), 'gamma' || @s, 'Windows 8' FROM [Scans];" +
					"INSERT INTO [Scans] ([Session],[CreatedOn],[ScanTarget]) VALUES (@s, '2026-03-04 05:06:07', 'net' || @s);" +
					"INSERT INTO [Scan] ([ScansID],[Hostname],[OS]) SELECT MAX([ScansID]), 'alpha' || @s, 'Windows 7' FROM [Scans] UNION ALL SELECT MAX([ScansID]), 'beta' || @s, 'Windows 10' FROM [Scans];";
				command.Parameters.AddWithValue("@s", session);
				command.Parameters.AddWithValue("@o", session + 1);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>A report template in the pack's format: 1024-byte pieces, each encrypted on its own.</summary>
		static void WriteTemplate(string file, byte[] plain)
		{
			// A new encryptor for each piece restarts the chain, and TransformFinalBlock pads
			// every piece separately. With the default 16-byte blocks and PKCS7 padding, 1024
			// bytes become 1040 and 476 become 480.
			using (RijndaelManaged aes = new RijndaelManaged())
			using (FileStream output = File.Create(file))
				for (int i = 0; i < plain.Length; i += 1024)
				{
					byte[] piece = aes.CreateEncryptor(new byte[32], new byte[16]).TransformFinalBlock(plain, i, Math.Min(1024, plain.Length - i));
					output.Write(piece, 0, piece.Length);
				}
		}

		/// <summary>The database that the SQL helper DLL's stand-in names.</summary>
		static SqliteConnection Database()
		{
			// Opened fresh on each call; callers dispose the connection.
			SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Home, "Data/scans.db") + ";Version=3;");
			connection.Open();
			return connection;
		}

		public void Dispose()
		{
			Directory.Delete(work, true);
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\LANDETRO\ReportCenter\V3.5\ReportPacks\ReportsTests", false);
			using (SqliteConnection connection = Database())
			using (SqliteCommand command = connection.CreateCommand())
			{
				// Scan rows go first because they are found through their Scans rows, which the
				// second statement deletes.
				command.CommandText = "DELETE FROM [Scan] WHERE [ScansID] IN (SELECT [ScansID] FROM [Scans] WHERE [Session] IN (@s, @o));" +
					"DELETE FROM [Scans] WHERE [Session] IN (@s, @o);";
				command.Parameters.AddWithValue("@s", session);
				command.Parameters.AddWithValue("@o", session + 1);
				command.ExecuteNonQuery();
			}
		}

		static void CheckReport(string report, int session)
		{
			string html = File.ReadAllText(report);
			// The title must carry the session's scan target and its scan time in underscore form.
			Assert.StartsWith("<head>", html);
			Assert.Contains("_net" + session + "_2026_03_04_050607</TITLE>", html);
			// IndexOf returns -1 for a missing host, so the > 0 checks also catch absence; passing
			// html shows the report when the check fails.
			int alpha = html.IndexOf("alpha" + session), beta = html.IndexOf("beta" + session);
			Assert.True(alpha > 0 && beta > 0 && beta < alpha, html);
			Assert.DoesNotContain("gamma" + session, html);
		}

		[Fact]
		public void HtmlExportWritesTheSessionsRows()
		{
			// The space and braces in the path check that the quoted /outputDir argument reaches
			// the exporter whole.
			string output = Path.Combine(work, "out {x}");
			Process exporter = Process.Start(new ProcessStartInfo(Path.Combine(Home, "HtmlExport.exe"),
				"/reportId:" + ReportId + " /session:" + session + " \"/outputDir:" + output + "\"") { UseShellExecute = false });
			// Waits for the exporter to finish so the report is complete before it is read.
			exporter.WaitForExit();

			// The exporter writes the report into a subfolder named after the report id.
			CheckReport(Path.Combine(output, ReportId + "/" + ReportId + ".htm"), session);
		}

		[Fact]
		public void ExecutiveReportPageShowsTheReportOfTheNewestScan()
		{
			// The report center keys, with ReportPacks present, are written before the shell is
			// built.
			ReportPagesTests.SetKeys("", true);
			GfiAppFramework.ShellForm shell = ManagementConsole.Program.CreateShell();
			try
			{
				shell.Show();
				shell.SelectSection("idAnalyzeUI");
				GfiAppFramework.UI.CompositePageControl analyze = (GfiAppFramework.UI.CompositePageControl)shell.GetPagePart("idAnalyzeUI");
				analyze.SelectPagePart("AnalyzeUI_ReportPack");
				GfiAppFramework.UI.TreeNavigationPanel reporting = AnalyzeTests.Field<GfiAppFramework.UI.TreeNavigationPanel>(analyze, "treeNavPanelReportPack");
				// Node 0's Tag holds the page part id of the executive reports page.
				reporting.SelectedNode = reporting.Nodes[0];

				// The page enables Print once it shows a report of its Rpexportop folder.
				ExecutiveReportsUI.MainForm page = (ExecutiveReportsUI.MainForm)shell.GetPagePart((string)reporting.Nodes[0].Tag);
				Control print = AnalyzeTests.Field<Control>(page, "actionLinkLabelPrintReport");
				BackgroundWorker worker = AnalyzeTests.Field<BackgroundWorker>(page, "backgroundWorkerGenerateReport");
				ConfigImportExportTests.Pump(() => print.Enabled);
				// Single fails if Rpexportop folders from earlier runs are left in the temp
				// folder.
				string folder = Directory.GetDirectories(Path.GetTempPath(), "Rpexportop*").Single();
				CheckReport(Path.Combine(folder, ReportId + "/" + ReportId + ".htm"), session);

				// A scan that finishes while another scan's report is generated gets its report next.
				foreach (int finished in new[] { session + 1, session })
					page.OnRequest("idSecurityScannerUI", "BroadcastFromDelphiPlugin", "<module name='SecurityScannerUI'><call method='BroadcastFromDelphiPlugin'><params>" +
						"<param name='ScanStarted' value='0'/><param name='SessionID' value='" + finished + "'/></params></call></module>");
				// Waiting for the worker to go idle as well ensures the queued report is done, not
				// only the first one.
				ConfigImportExportTests.Pump(() => print.Enabled && !worker.IsBusy);
				// The most recently created folder holds the last report generated.
				folder = Directory.GetDirectories(Path.GetTempPath(), "Rpexportop*").OrderBy(Directory.GetCreationTimeUtc).Last();
				CheckReport(Path.Combine(folder, ReportId + "/" + ReportId + ".htm"), session);
			}
			finally
			{
				// The pack's own key is removed by Dispose; only the report center tree is deleted
				// here.
				shell.Dispose();
				Registry.LocalMachine.DeleteSubKeyTree(ReportPagesTests.ReportCenterKey, false);
			}
		}
	}
}
