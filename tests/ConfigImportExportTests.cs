/*
 * Tests the configuration import/export wizard. One test fills an engine state, exports it to a
 * file and imports it into an empty state. Another imports from a second installation folder. Both
 * compare a line-by-line snapshot of schedules, credentials, approvals and profile passwords taken
 * before and after. A third test checks that text sent in a WM_COPYDATA message appears on the
 * wizard's status line. Each test installs a Windows Forms synchronization context, and Pump
 * processes messages until the wizard re-enables Next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonUtils.Wizard;
using CRMIMODULELib;
using configieui;
using Xunit;
using static Tests.ShellTests;

namespace Tests
{
    public class ConfigImportExportTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "configie_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The starting state path and synchronization context are kept here so that Dispose can
        /// restore them after the test has switched both.
        /// </summary>
        readonly string statePath = EngineStore.StatePath;
        readonly SynchronizationContext context = SynchronizationContext.Current;

        public ConfigImportExportTests()
        {
            // The folder is created up front because the export file and the test's state files
            // are placed inside it.
            Directory.CreateDirectory(dir);
            // With this context, work that is posted back to the current thread runs while Pump
            // calls Application.DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            EngineStore.StatePath = statePath;
            SynchronizationContext.SetSynchronizationContext(context);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Processes messages and sleeps for 10 ms at a time until done() is true or 30 seconds
        /// pass; the final assertion fails the test if the deadline passes first.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>Goes through the wizard: choice, location, all configurations, run.</summary>
        static void RunWizard(string choice, string location)
        {
            using (DImportExportWizard form = new DImportExportWizard(""))
            {
                form.Show();
                Wizard wizard = Find<Wizard>(form, "wizard");
                // The choice is the name of a radio button: "rbExport" or "rbImportFromFile".
                Find<RadioButton>(form, choice).Checked = true;
                wizard.btnNext.PerformClick();
                Find<TextBox>(form, "edSelectLocation").Text = location;
                wizard.btnNext.PerformClick();
                // Waits until the configuration list has loaded and Next is enabled again, then
                // checks that at least one configuration node is listed.
                Pump(() => wizard.btnNext.Enabled);
                Assert.NotEmpty(Find<TreeView>(form, "treeView").Nodes);
                wizard.btnNext.PerformClick();
                Assert.Equal("wizardPageStatus", wizard.ActivePage.Name);
                // After the status page opens, this waits for the run to finish before the form is
                // closed.
                Pump(() => wizard.btnNext.Enabled);
                form.Close();
            }
        }

        /// <summary>The scheduled scans (with their credentials), the approvals and the computer profiles' passwords, as the engine returns them.</summary>
        static List<string> Snapshot()
        {
            List<string> lines = new List<string>();
            ScheduleScanConfig schedules = new ScheduleScanConfigClass();
            PasswordStorageConfig passwords = new PasswordStorageConfigClass();
            string target, value, user, password;
            uint id;
            int type, days;
            // Lines are added in a fixed order, and the test compares them with Assert.Equal, so a
            // change of order or of any value fails the comparison.
            for (schedules.GetFirst(out target, out id); target != null; schedules.GetNext(out target, out id))
            {
                lines.Add("scan " + target);
                foreach (string key in new[] { "enabled", "profile", "logontype", "scan_all" })
                {
                    // Reset before each key because the value is passed by ref, so a key with no
                    // value would otherwise repeat the previous one.
                    value = "";
                    schedules.GetComputerValue(id, key, ref value);
                    lines.Add(key + "=" + value);
                }
                schedules.GetDataValue(id, "Next_scan", "date", out value);
                schedules.GetRecurrenceType(id, out type);
                schedules.GetWeeklyRecurrence(id, out days, out password);
                // One line holds the next scan date, the recurrence type, the weekly days and the
                // weekly string, which is "10:00" for HOSTA. The password variable is only
                // borrowed here.
                lines.Add(value + " " + type + " " + days + " " + password);
                // The data ids are keys into password storage, and each resolves to the user name
                // or the password stored for this scan.
                schedules.GetData1Id(id, out value);
                passwords.Get(value, out user);
                schedules.GetData2Id(id, out value);
                passwords.Get(value, out password);
                lines.Add(user + "/" + password);
            }
            AutoremediationConfig approvals = new AutoremediationConfigClass();
            // Stops on null or an empty name, so the engine's end of list can be signalled either
            // way.
            for (approvals.GetFirstApplication(out value); !string.IsNullOrEmpty(value); approvals.GetNextApplication(out value))
            {
                approvals.GetCurrentApplicationPublisher(out user);
                approvals.GetValidationStatus(out type);
                lines.Add("app " + value + " " + user + " " + type);
            }
            for (approvals.GetFirstPatch(out value); !string.IsNullOrEmpty(value); approvals.GetNextPatch(out value))
                lines.Add("patch " + value);
            approvals.GetProperty("AutoApprovePatches", out value);
            lines.Add("AutoApprovePatches=" + value);
            ComputerProfileConfig profiles = new ComputerProfileConfigClass();
            for (profiles.GetFirst(out target); target != null; profiles.GetNext(out target))
            {
                // The Logon/Password value is a storage id, so HOST1 resolves from "pw1" to
                // "hostsecret".
                profiles.GetComputerValue(target, "Logon", "Password", out value);
                passwords.Get(value, out password);
                lines.Add("profile " + target + " " + password);
            }
            return lines;
        }

        [Fact]
        public void ExportThenImportIntoEmptyStateGivesSameSchedulesApprovalsAndProfilePasswords()
        {
            EngineStore.StatePath = Path.Combine(dir, "source.xml");
            ScheduleScanConfig schedules = new ScheduleScanConfigClass();
            uint id;
            schedules.AddComputer("HOSTA", out id);
            schedules.SetComputerValue(id, "enabled", "1");
            schedules.SetComputerValue(id, "profile", "Full Scan");
            schedules.SetComputerValue(id, "logontype", "1");
            schedules.SetRecurrenceType(id, 2);
            schedules.SetWeeklyRecurrence(id, 5, "10:00");
            schedules.SetDataValue(id, "Next_scan", "date", "2026-12-20 10:00");
            schedules.SetData1("", id, "DOMAIN\\admin");
            schedules.SetData2("", id, "secret");
            schedules.AddComputer("HOSTB", out id);
            schedules.SetComputerValue(id, "profile", "Quick Scan");
            schedules.SetComputerValue(id, "logontype", "0");
            schedules.SetRecurrenceType(id, 0);
            AutoremediationConfig approvals = new AutoremediationConfigClass();
            approvals.AddApplication("Editor_2.1", "2.1", "Publisher", 1);
            approvals.AddPatch("KB100_0");
            approvals.SetProperty("AutoApprovePatches", "1");
            EngineStore.Main.Set(EngineStore.Key("ComputerProfile", "HOST1", "Logon", "Password"), "pw1");
            // Stores the secret under the id that the profile key points to, so the snapshot below
            // resolves it.
            new PasswordStorageConfigClass().Modify("pw1", "hostsecret");
            List<string> before = Snapshot();
            Assert.Contains("profile HOST1 hostsecret", before);

            string file = Path.Combine(dir, "configurationsBkp.cfg");
            RunWizard("rbExport", file);
            Assert.True(File.Exists(file));

            // A new state file starts empty, which the following assertion confirms before the
            // import runs.
            EngineStore.StatePath = Path.Combine(dir, "target.xml");
            Assert.DoesNotContain("scan HOSTA", Snapshot());
            RunWizard("rbImportFromFile", file);
            Assert.Equal(before, Snapshot());
        }
        [Fact]
        public void ImportFromAnotherInstallationFolderGivesItsSchedulesAndApprovals()
        {
            string other = Path.Combine(dir, "other");
            // The other folder's state file keeps the same name as the real one, so the wizard
            // finds it when it is given that folder.
            EngineStore.StatePath = Path.Combine(other, Path.GetFileName(statePath));
            ScheduleScanConfig schedules = new ScheduleScanConfigClass();
            uint id;
            schedules.AddComputer("HOSTC", out id);
            schedules.SetComputerValue(id, "logontype", "1");
            schedules.SetRecurrenceType(id, 1);
            schedules.SetData1("", id, "operator");
            AutoremediationConfig approvals = new AutoremediationConfigClass();
            approvals.AddPatch("KB200_1");
            List<string> before = Snapshot();

            EngineStore.StatePath = Path.Combine(dir, "target", Path.GetFileName(statePath));
            using (DImportExportWizard form = new DImportExportWizard(other))
            {
                form.Show();
                Wizard wizard = Find<Wizard>(form, "wizard");
                // When the wizard is given a folder, it opens directly on the configurations page,
                // skipping the choice and location steps.
                Assert.Equal("wizardPageConfigurations", wizard.ActivePage.Name);
                Pump(() => wizard.btnNext.Enabled);
                Assert.NotEmpty(Find<TreeView>(form, "treeView").Nodes);
                wizard.btnNext.PerformClick();
                Pump(() => wizard.btnNext.Enabled);
                form.Close();
            }
            Assert.Equal(before, Snapshot());
        }

        [Fact]
        public void StatusTextSentWithCopyDataShowsOnStatusLine()
        {
            using (DImportExportWizard form = new DImportExportWizard(""))
            {
                byte[] text = Encoding.Unicode.GetBytes("Stopping the scanner");
                // 0x004A is WM_COPYDATA. lpData holds the text's UTF-16 bytes without a
                // terminator, and cbData holds their byte count.
                COPYDATASTRUCT cds = new COPYDATASTRUCT { cbData = text.Length, lpData = Marshal.AllocHGlobal(text.Length) };
                Marshal.Copy(text, 0, cds.lpData, text.Length);
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, lParam, false);
                // WndProc is called directly with a Message whose lParam points to the copied
                // structure; both buffers are freed only after it returns.
                typeof(DImportExportWizard).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { Message.Create(form.Handle, 0x004A, IntPtr.Zero, lParam) });
                Marshal.FreeHGlobal(cds.lpData);
                Marshal.FreeHGlobal(lParam);
                Assert.Equal("Stopping the scanner", Find<Label>(form, "lblStatus").Text);
            }
        }
    }
}
