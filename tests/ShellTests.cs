/*
 * Exercises the shell form, which builds pages by id, routes requests between them and shows
 * sections. RecordingPage logs every select, leave and request the host makes, so tests can check
 * both order and arguments. Recorder builds a shell with two such pages under "a" and "b", while
 * other tests use the console's real shell. Each test gets a fresh engine state file, and Dispose
 * deletes it together with any shell the test built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GfiAppFramework;
using GfiAppFramework.UI;
using Xunit;

namespace Tests
{
    /// <summary>A page that records what the host calls on it.</summary>
    public class RecordingPage : CompositePageControl
    {
        /// <summary>
        /// Public so tests can read the order of calls directly.
        /// </summary>
        public List<string> Calls = new List<string>();
        public object[] LastArgs;

        /// <summary>
        /// The call is recorded before base runs, so the entry comes first whatever base does.
        /// </summary>
        public override void OnSelect() { Calls.Add("select"); base.OnSelect(); }
        public override void OnLeave() { Calls.Add("leave"); base.OnLeave(); }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            Calls.Add(senderId + ":" + method);
            LastArgs = list;
            // Returning the argument count shows how the shell passed arguments on: a lone null
            // arrives as an empty array and gives 0.
            return list.Length;
        }
    }

    public class ShellTests : IDisposable
    {
        /// <summary>
        /// Holds whichever shell a test builds, so Dispose can release it.
        /// </summary>
        ShellForm shell;

        public ShellTests()
        {
            CRMIMODULELib.EngineStore.StatePath = Path.Combine(Path.GetTempPath(), "shelltests-" + Guid.NewGuid() + ".xml");
        }

        public void Dispose()
        {
            if (shell != null)
                shell.Dispose();
            // File.Delete does not throw when the file is missing, so tests that never write state
            // still clean up.
            File.Delete(CRMIMODULELib.EngineStore.StatePath);
        }

        ShellForm Recorder()
        {
            // Both ids map to the same type name, which is resolved in this test assembly, so "a"
            // and "b" are two independent RecordingPage instances.
            var table = new Dictionary<string, string> { { "a", "Tests.RecordingPage" }, { "b", "Tests.RecordingPage" } };
            return shell = new ShellForm(Assembly.GetExecutingAssembly(), table, new[] { "a", "b" });
        }

        internal static T Find<T>(Control page, string name) where T : Control
        {
            // Searches all descendants and takes the first match; no match throws and fails the
            // test.
            return (T)page.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ConsoleShowsConfigurationSectionWithItsTree()
        {
            shell = ManagementConsole.Program.CreateShell();
            shell.Show();
            shell.SelectSection("idConfiguration");
            // DoEvents lets the queued selection and layout messages run before the page is
            // inspected.
            Application.DoEvents();

            PageControl page = shell.GetPagePart("idConfiguration");
            Assert.IsType<cproxy.CompositeProxy>(page);
            Assert.True(page.Visible);
            var tree = Find<bralavio.TreeNavigationPanelEx>(page, "treeNavigationPanelEx1");
            Assert.Equal("IDS_Configurations", tree.Title);
            // Both the order and the members of the tree's top-level page ids are asserted.
            Assert.Equal(new[] { "idScanProfiles", "ScheduleScanUI", "ComputerProfilesUI", "idAppsInventory",
                "idRemediationMsUpdates", "AlerterOptionsUI", "MaintenanceUI", "ProgramUpdatesUI" },
                Array.ConvertAll(Nodes(tree), n => (string)n.Tag));
            Assert.Equal("IDS_CompleteCombinationScans", tree.Nodes["idScanProfiles"].Nodes[0].Text);
        }

        static TreeNode[] Nodes(TreeNavigationPanel tree)
        {
            // The node collection is copied to an array so Array.ConvertAll can map each node to
            // its tag.
            var nodes = new TreeNode[tree.Nodes.Count];
            tree.Nodes.CopyTo(nodes, 0);
            return nodes;
        }

        [Fact]
        public void SendRequestReachesTargetWithEmptyArgsForNull()
        {
            Recorder();
            // This overload is given a single trailing null; page "b" sees an empty array and
            // answers 0.
            Assert.Equal(0, shell.SendRequest("a", "b", "Refresh", false, null));
            var b = (RecordingPage)shell.GetPagePart("b");
            Assert.Equal(new object[0], b.LastArgs);
            // A null array passed explicitly also reaches the page as empty.
            Assert.Equal(0, shell.SendRequest("a", "b", "", false, false, (object[])null));
            Assert.Equal(2, shell.SendRequest("a", "b", "x", false, false, "one", 2));
            // Each entry is the sender id, a colon and the method, so the empty method name shows
            // as "a:".
            Assert.Equal(new[] { "a:Refresh", "a:", "a:x" }, b.Calls.ToArray());
            // Not loaded and not to be loaded: no answer, no page.
            Assert.Null(shell.SendRequest("b", "a", "x", false, false, null));
            // An unknown id gives null even when both flags are true.
            Assert.Null(shell.SendRequest("b", "idNotInThisRepo", "x", true, true, null));
        }

        [Fact]
        public void SendRequestWithSelectShowsTheTargetSection()
        {
            Recorder();
            // With the select flag set, the target is selected before the request arrives, as the
            // "select", "a:" order shows.
            shell.SendRequest("a", "b", "", true, null);
            Assert.Equal(new[] { "select", "a:" }, ((RecordingPage)shell.GetPagePart("b")).Calls.ToArray());
        }

        [Fact]
        public void SendRequestWithSelectShowsAPartInItsSection()
        {
            shell = ManagementConsole.Program.CreateShell();
            shell.Show();
            // The target is a part inside the configuration section, so selecting it shows that
            // section and makes the part its active one.
            shell.SendRequest("idOperationsUpdates", "idRemediationDeployment", "NOT_USED", true, null);
            Application.DoEvents();
            var configuration = (CompositePageControl)shell.GetPagePart("idConfiguration");
            Assert.True(configuration.Visible);
            Assert.Same(shell.GetPagePart("idRemediationDeployment"), configuration.ActivePagePart);
        }

        [Fact]
        public void ShellMakesEachPageOnceUnderItsOwnId()
        {
            shell = ManagementConsole.Program.CreateShell();
            // The analysis page's designer calls it "idConfigurations".
            PageControl analyze = shell.GetPagePart("idAnalyzeUI");
            Assert.Equal("idAnalyzeUI", analyze.ID);
            Assert.Same(shell, analyze.Framework);
            // The second lookup returns the same instance, so pages are made once and then reused.
            Assert.Same(analyze, shell.GetPagePart("idAnalyzeUI"));
            Assert.NotSame(shell.GetPagePart("idTools"), shell.GetPagePart("idGeneral"));
            Assert.Null(shell.GetPagePart("idNotInThisRepo"));
        }

        [Fact]
        public void ActivePagePartLeavesTheOldPartAndSelectsTheNewOne()
        {
            Recorder();
            var host = (RecordingPage)shell.GetPagePart("a");
            var one = new RecordingPage();
            var two = new RecordingPage();
            host.ActivePagePart = one;
            // Assigning the part that is already active records nothing: one logs a single
            // "select".
            host.ActivePagePart = one;
            host.ActivePagePart = two;
            Assert.Equal(new[] { "select", "leave" }, one.Calls.ToArray());
            Assert.Equal(new[] { "select" }, two.Calls.ToArray());
            // The new part is hosted in the host's panelPageContent, and the old one is detached,
            // so its Parent is null.
            Assert.Same(two.Parent, host.Controls.Find("panelPageContent", false)[0]);
            Assert.Null(one.Parent);
            // Null leaves the current part and selects nothing in its place.
            host.ActivePagePart = null;
            Assert.Equal(new[] { "select", "leave" }, two.Calls.ToArray());
        }

        [Fact]
        public void SelectingASectionClearsTheStatusBar()
        {
            shell = ManagementConsole.Program.CreateShell();
            shell.Show();
            // Single() fails if the shell has more than one status strip; the first item holds the
            // status text.
            ToolStripItem status = shell.Controls.OfType<StatusStrip>().Single().Items[0];
            shell.SetStatusBar("Scanning", 0, true);
            Assert.Equal("Scanning", status.Text);
            shell.SelectSection("idRemediate");
            Application.DoEvents();
            Assert.Equal("", status.Text);
        }
    }
}
