/*
 * Checks that the Remediate section's credential panel keeps what is typed into it. Each test gets
 * its own engine state file, and reopening the section builds a new shell that must read the
 * values back from that file. The second test changes the stored user name and logon type through
 * the configuration objects, then sends an UpdateCredentials request and expects the open page to
 * show the new values.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CRMIMODULELib;
using GfiAppFramework;
using GfiAppFramework.UI;
using Xunit;

namespace Tests
{
    public class CredentialsTests : IDisposable
    {
        /// <summary>
        /// The shell from the last OpenRemediate call; each call replaces it, and Dispose releases
        /// the last one.
        /// </summary>
        ShellForm shell;

        public CredentialsTests()
        {
            // A new state file for each test instance keeps saved credentials from carrying over
            // between tests; Dispose deletes it.
            EngineStore.StatePath = Path.Combine(Path.GetTempPath(), "credtests-" + Guid.NewGuid() + ".xml");
        }

        public void Dispose()
        {
            if (shell != null)
                shell.Dispose();
            File.Delete(EngineStore.StatePath);
        }

        /// <summary>A fresh console showing the Remediate section, where the panel is shown.</summary>
        PageControl OpenRemediate()
        {
            // Only one shell exists at a time, so the old one is disposed before a new one reads
            // the saved state.
            if (shell != null)
                shell.Dispose();
            shell = ManagementConsole.Program.CreateShell();
            shell.Show();
            shell.SelectSection("idRemediate");
            // Runs queued window messages so the section's page is built before it is looked up.
            Application.DoEvents();
            return shell.GetPagePart("idRemediate");
        }

        static T Get<T>(Control page, string name) where T : Control
        {
            return ShellTests.Find<T>(page, name);
        }

        [Fact]
        public void TypedCredentialsAreReadBackByAFreshPage()
        {
            PageControl page = OpenRemediate();
            Get<ComboBox>(page, "cbUsing").SelectedIndex = 1;
            Get<TextBox>(page, "edUsername").Text = "scanadmin";
            Get<TextBox>(page, "edPassword").Text = "s3cret";
            Get<CheckBox>(page, "ckSaveCredentials").Checked = true;
            Get<CheckBox>(page, "ckUseComputerProfiles").Checked = true;

            // Reopening builds a new shell, so these values can only come from the saved state.
            page = OpenRemediate();
            Assert.Equal(1, Get<ComboBox>(page, "cbUsing").SelectedIndex);
            Assert.Equal("scanadmin", Get<TextBox>(page, "edUsername").Text);
            Assert.Equal("s3cret", Get<TextBox>(page, "edPassword").Text);
            Assert.True(Get<TextBox>(page, "edUsername").Enabled);
            Assert.True(Get<CheckBox>(page, "ckSaveCredentials").Checked);
            Assert.True(Get<CheckBox>(page, "ckUseComputerProfiles").Checked);

            // A key file logon keeps the path in the key file box.
            Get<ComboBox>(page, "cbUsing").SelectedIndex = 3;
            Get<TextBox>(page, "edKeyFile").Text = "/home/scan/id_rsa";
            page = OpenRemediate();
            Assert.Equal(3, Get<ComboBox>(page, "cbUsing").SelectedIndex);
            Assert.Equal("/home/scan/id_rsa", Get<TextBox>(page, "edKeyFile").Text);
            Assert.Equal("IDS_Keyfile", Get<Label>(page, "lbPassword").Text);
            Assert.False(Get<TextBox>(page, "edPassword").Visible);
        }

        [Fact]
        public void UpdateCredentialsRequestReloadsThePanel()
        {
            PageControl page = OpenRemediate();
            // A new state file starts with the user name box disabled, which gives the later check
            // something to change.
            Assert.False(Get<TextBox>(page, "edUsername").Enabled);
            OptionConfig options = new OptionConfigClass();
            options.SetString("User", "changedelsewhere");
            PasswordStorageConfig passwords = new PasswordStorageConfigClass();
            // Both changes go to the stored configuration only and do not pass through the page.
            passwords.LogonType = 1;

            // The request makes the page reload from storage, so the stored name and the enabled
            // box appear without reopening the section.
            shell.SendRequest("idSecurityScanner", "idRemediate", "UpdateCredentials", false, null);
            Assert.Equal("changedelsewhere", Get<TextBox>(page, "edUsername").Text);
            Assert.True(Get<TextBox>(page, "edUsername").Enabled);
        }
    }
}
