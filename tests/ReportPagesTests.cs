/*
 * Tests how the report pack page follows the registry. After the installer process exits, the page
 * shows Install or Open depending on whether the ReportPacks key exists. Open starts the report
 * center from the folder that the key's path value names. SetKeys writes the keys an installer
 * would leave and is shared with ReportsTests; each test deletes the report center key tree in a
 * finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ReportPagesTests
    {
        /// <summary>
        /// Shared with ReportsTests, which also deletes this tree after use.
        /// </summary>
        internal const string ReportCenterKey = @"Software\LANDETRO\EndpointSecurity\ReportCenter";

        /// <summary>
        /// Invokes a private instance method by name; a wrong name makes GetMethod return null, and
        /// the call then throws NullReferenceException.
        /// </summary>
        static void Call(object page, string method, params object[] args)
        {
            page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        /// <summary>What an installer leaves: .NET 1.1, the report center (with its folder) and, when given, the report pack.</summary>
        internal static void SetKeys(string reportCenterPath, bool reportPack)
        {
            // Cleanup deletes only the report center tree, so this key stays after the tests.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v1.1.4322").Close();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ReportCenterKey))
                key.SetValue("path", reportCenterPath);
            if (reportPack)
                Registry.LocalMachine.CreateSubKey(ReportCenterKey + @"\ReportPacks").Close();
            else
                Registry.LocalMachine.DeleteSubKeyTree(ReportCenterKey + @"\ReportPacks", false);
        }

        static ReportPackUI.MainForm ReportPackPage()
        {
            // Each call builds a new shell and returns its report pack page part.
            return (ReportPackUI.MainForm)ManagementConsole.Program.CreateShell().GetPagePart("idReportPackUI");
        }

        [Fact]
        public void ReportPackPageShowsTheStepTheRegistryGivesWhenTheInstallerExits()
        {
            try
            {
                ReportPackUI.MainForm page = ReportPackPage();
                Button install = AnalyzeTests.Field<Button>(page, "installBtn");
                Label status = AnalyzeTests.Field<Label>(page, "statusLabel");
                // runPath and client are set by hand so that ProcExited finds them filled in.
                page.GetType().GetField("runPath", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(page, Path.GetTempPath() + "LANDETRO Executive Reports.exe");
                page.GetType().GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new WebClient());

                // Without the ReportPacks key, the page stays on the install step.
                SetKeys("/nowhere/", false);
                Call(page, "ProcExited", null, EventArgs.Empty);
                Assert.Equal("Install...", status.Text);
                Assert.Equal("Install", install.Text);

                // With the key present, the same handler switches the button to Open and hides the
                // status label.
                SetKeys("/nowhere/", true);
                Call(page, "ProcExited", null, EventArgs.Empty);
                Assert.Equal("Open", install.Text);
                Assert.False(status.Visible);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(ReportCenterKey, false);
            }
        }

        [Fact]
        public void OpenStartsTheReportCenterNamedByTheDetectedKey()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            // A shell script under the .exe name writes its working directory and arguments into
            // ran.txt in that directory.
            File.WriteAllText(folder + "repcenter.exe", "#!/bin/sh\necho \"$PWD $*\" > ran.txt\n");
            // Marked executable so the page can start the script as a program.
            System.Diagnostics.Process.Start("chmod", "+x \"" + folder + "repcenter.exe\"").WaitForExit();
            try
            {
                SetKeys(folder, true);
                Call(ReportPackPage(), "installBtn_Click", null, EventArgs.Empty);
                // Polls up to 50 times at 100 ms, about five seconds, for a non-empty file; the
                // shell's redirection creates the file before writing to it, so its existence
                // alone is not enough.
                for (int i = 0; i < 50 && !(File.Exists(folder + "ran.txt") && new FileInfo(folder + "ran.txt").Length > 0); i++)
                    System.Threading.Thread.Sleep(100);
                // The working directory is the key's folder without the trailing slash, and the
                // only argument is /select:mainPluginLNSS9Id.
                Assert.Equal(folder.TrimEnd('/') + " /select:mainPluginLNSS9Id", File.ReadAllText(folder + "ran.txt").Trim());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(ReportCenterKey, false);
                Directory.Delete(folder, true);
            }
        }
    }
}
