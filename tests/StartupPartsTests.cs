/*
 * Checks that three startup parts keep their settings: the scan filter view, the bottom note bar
 * priorities, and the quick start dialog's show-at-startup box. Each test writes a value through
 * an engine config class into a per-test state file, then works the UI. It reads the result back
 * through a new config object or a new instance of the UI, so the value must have passed through
 * the file. Dispose clears the path and deletes the file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GfiAppFramework;
using Microsoft.Win32;
using Xunit;
using static Tests.ShellTests;
using YellowBarUtils;

namespace Tests
{
    public class StartupPartsTests : IDisposable
    {
        readonly string state = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

        public StartupPartsTests()
        {
            CRMIMODULELib.EngineStore.StatePath = state;
        }

        public void Dispose()
        {
            CRMIMODULELib.EngineStore.StatePath = null;
            File.Delete(state);
        }

        [Fact]
        public void ScanFilterIsSavedAndReadBack()
        {
            var config = new CRMIMODULELib.ScheduleScanConfigClass();
            // The stored number selects the filter: "-45" comes back as rbEarlier with 45, and
            // choosing the last 7 scans stores "7".
            config.SetProperty("NumberOfOldScansToLoad", "-45");
            // SaveUpdates writes to the state file; the view reads through its own config object,
            // so an unsaved value would not reach it.
            config.SaveUpdates();

            using (var view = new SchedScanOperations.CustomizeView())
            {
                Assert.True(Find<RadioButton>(view, "rbEarlier").Checked);
                Assert.Equal(45, Find<NumericUpDown>(view, "numericEarlier").Value);
                // The "last" count stays disabled while the "earlier" option is chosen.
                Assert.False(Find<NumericUpDown>(view, "numericLast").Enabled);

                // The view is shown before its controls are changed, so they are visible and live
                // when the new choice is made.
                view.Show();
                Find<RadioButton>(view, "rbOnlyLastX").Checked = true;
                Find<NumericUpDown>(view, "numericLast").Value = 7;
                // OK stores the choice; the using block then disposes the view.
                Find<Button>(view, "btnOk").PerformClick();
            }
            // A new config object reads straight from the file, so this checks what was saved
            // rather than what is held in memory.
            Assert.Equal("7", new CRMIMODULELib.ScheduleScanConfigClass().GetProperty("NumberOfOldScansToLoad"));
            using (var view = new SchedScanOperations.CustomizeView())
                Assert.True(Find<RadioButton>(view, "rbOnlyLastX").Checked);
        }

        [Fact]
        public void BottomBarNotesReplaceOnlyLowerOnes()
        {
            // Note texts come from the same resources the bar uses, so the comparisons match
            // exactly.
            var strings = new ResourceManager("OperationsUpdates.Properties.Resources", typeof(ManagementConsole.Program).Assembly);
            var shell = ManagementConsole.Program.CreateShell();
            YellowBar.Initialize(shell, shell);
            // The note timer that Initialize starts must not fire in later tests.
            ((System.Timers.Timer)typeof(YellowBar).GetField("ringer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Dispose();
            // Turns on the debug note through the registry; the value is removed again further
            // down.
            Registry.LocalMachine.CreateSubKey("Config").SetValue("Debug", 1, RegistryValueKind.DWord);
            bool active;
            string text;
            BottomNoteType type;

            // no attendant process runs here, so its note (800) replaces the debug note (400)
            shell.ShowBottomNoteBar(strings.GetString("IDS_Bar_Debug"), BottomNoteType.Information, null);
            // Update recomputes which note applies; the attendant note outranks the debug note
            // shown just before.
            YellowBar.Update();
            shell.GetBottomNoteBarInfo(out active, out text, out type);
            Assert.Equal(strings.GetString("IDS_Bar_Attendant"), text);

            // debug is on, but its note does not replace the higher attendant note
            YellowBar.Update();
            shell.GetBottomNoteBarInfo(out active, out text, out type);
            Assert.Equal(strings.GetString("IDS_Bar_Attendant"), text);

            Registry.LocalMachine.CreateSubKey("Config").DeleteValue("Debug");

            // the new-build note is known, so lower notes cannot take its place
            shell.ShowBottomNoteBar(strings.GetString("IDS_Bar_NewBuild"), BottomNoteType.Information, null);
            // Showing the new-build text is recognised and sets the current priority to NewBuilds.
            Assert.Equal(BarPriorities.NewBuilds, YellowBar.GetCurrentBarPriority());
            // The shell is not inside a using block, so it is disposed here.
            shell.Dispose();
        }

        [Fact]
        public void QuickStartShowAtStartupIsSavedAndReadBack()
        {
            // "1" is written first so the box opens checked, and clearing it then makes a visible
            // change.
            new CRMIMODULELib.ScannerConfigClass().SetOption("NewScanAtStartup", "1");
            using (var dialog = new QuickStartDialog.DQuickStart())
            {
                dialog.Show();
                var box = Find<CheckBox>(dialog, "chkShowDialog");
                Assert.True(box.Enabled && box.Checked);
                box.Checked = false;
                // Closing the dialog stores the cleared box as "0", which GetOption fills into
                // value by ref.
                dialog.Close();
            }
            string value = "";
            new CRMIMODULELib.ScannerConfigClass().GetOption("NewScanAtStartup", ref value);
            Assert.Equal("0", value);
            using (var dialog = new QuickStartDialog.DQuickStart())
            {
                dialog.Show();
                // A second dialog reads the stored "0" and opens with the box clear.
                Assert.False(Find<CheckBox>(dialog, "chkShowDialog").Checked);
                dialog.Close();
            }
        }
    }
}
