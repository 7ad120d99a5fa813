/*
 * Tests the Analyze page that the shell creates. Each test points the engine state at its own
 * temporary file, stores filters or registry keys, and then reads the page's private trees by
 * reflection. The filtering tree places each filter stored as "Filter|<name>|Category" under the
 * top-level node picked by its category: 0 gives "Complete Scans", 1 gives "Vulnerability
 * Assessment" and 2 gives the third node. The tree changes only on a Refresh or an AddNewFilter
 * request. The reporting tree shows either two report pack links or five executive reports,
 * depending on the keys that ReportPagesTests.SetKeys writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CRMIMODULELib;
using GfiAppFramework;
using GfiAppFramework.UI;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class AnalyzeTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own random folder and
        /// state file.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public AnalyzeTests()
        {
            // Only the path is set here; nothing creates the folder, which is why Dispose checks
            // that it exists before deleting it.
            EngineStore.StatePath = Path.Combine(dir, "engine.xml");
        }

        public void Dispose()
        {
            // Clearing the path keeps a later test from reading this test's state file.
            EngineStore.StatePath = null;
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        /// <summary>
        /// GetField returns null for a name that does not exist, so a wrong field name fails here
        /// with a NullReferenceException rather than returning a default value.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Flattens only the second level, as "Parent/Child" such as "Vulnerability
        /// Assessment/Missing patches"; top-level nodes with no children and any deeper nodes are
        /// left out.
        /// </summary>
        static string[] Filters(TreeNavigationPanel tree)
        {
            return tree.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>()).Select(n => n.Parent.Text + "/" + n.Text).ToArray();
        }

        /// <summary>The Analyze page as the shell makes it, loaded (its trees built).</summary>
        static CompositePageControl AnalyzePage()
        {
            // CreateControl builds the page's handle and child controls, and the trees the
            // assertions read depend on that.
            CompositePageControl page = (CompositePageControl)ManagementConsole.Program.CreateShell().GetPagePart("idAnalyzeUI");
            page.CreateControl();
            return page;
        }

        [Fact]
        public void FilteringTreeListsTheEngineFiltersAndFollowsChanges()
        {
            EngineStore.Main.Set("Filter|Missing patches|Category", "1");
            CompositePageControl page = AnalyzePage();
            TreeNavigationPanel tree = Field<TreeNavigationPanel>(page, "treeNavPanelReports");
            Assert.Equal(new[] { "Vulnerability Assessment/Missing patches" }, Filters(tree));

            EngineStore.Main.Set("Filter|All hosts|Category", "0");
            // The page lists the "All hosts" filter only after this Refresh, even though it is
            // already stored in the engine.
            page.OnRequest("idTest", "Refresh");
            Assert.Equal(new[] { "Complete Scans/All hosts", "Vulnerability Assessment/Missing patches" }, Filters(tree));

            // A null value removes the filter; after the next Refresh the filter's node and its
            // parent entry are gone.
            EngineStore.Main.Set("Filter|Missing patches|Category", null);
            page.OnRequest("idTest", "Refresh");
            Assert.Equal(new[] { "Complete Scans/All hosts" }, Filters(tree));

            // The filters page saves a filter and tells the page; a Refresh then finds the tree up to date.
            EngineStore.Main.Set("Filter|Servers|Category", "2");
            // The AddNewFilter call names type 2 and "Servers", so the node appears under the
            // third top-level node without any Refresh.
            page.OnRequest("idScanFilters", "from framework", "<module><call caller=\"ScanFiltersUI\" method=\"AddNewFilter\"><params>" +
                "<param name=\"p_strNewFilterType\" value=\"2\"/><param name=\"p_strNewFilterName\" value=\"Servers\"/></params></call></module>");
            TreeNode added = tree.Nodes[2].Nodes[0];
            Assert.Equal("Servers", added.Text);
            page.OnRequest("idTest", "Refresh");
            // Assert.Same proves that the Refresh kept the existing TreeNode object instead of
            // building a new one.
            Assert.Same(added, tree.Nodes[2].Nodes[0]);

            // Deep link to the auto-remediation filter: Results Filtering, then that filter's node.
            EngineStore.Main.Set("Filter|Auto-Remediation|Category", "1");
            page.OnRequest("idTest", "Refresh");
            page.SelectPagePart("ScanFilter_AutoRemediation");
            // A single SelectPagePart call both moves the Analyze tree to Results Filtering and
            // selects the filter's own node.
            Assert.Equal("AnalyzeUI_ResultsFiltering", Field<TreeNavigationPanel>(page, "treeNavPanelAnalyze").SelectedNode.Tag);
            Assert.Equal("Vulnerability Assessment/Auto-Remediation", tree.SelectedNode.Parent.Text + "/" + tree.SelectedNode.Text);
        }

        [Fact]
        public void ReportingTreeShowsTheReportPackLinksOrTheExecutiveReports()
        {
            // The finally block removes the registry key even when an assertion fails, so the next
            // test starts without it.
            try
            {
                // When the second argument is false, the reporting tree holds exactly two link
                // nodes, and selecting the report pack part makes a ReportPackUI form the active
                // part.
                ReportPagesTests.SetKeys("", false);
                CompositePageControl page = AnalyzePage();
                TreeNavigationPanel reporting = Field<TreeNavigationPanel>(page, "treeNavPanelReportPack");
                Assert.Equal(new[] { "idReportPackUI", "idReportCenterWebUI" }, reporting.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).ToArray());
                page.SelectPagePart("AnalyzeUI_ReportPack");
                Assert.IsType<ReportPackUI.MainForm>(page.ActivePagePart);
                Assert.Equal("idReportPackUI", page.ActivePagePart.ID);

                ReportPagesTests.SetKeys("", true);
                reporting = Field<TreeNavigationPanel>(AnalyzePage(), "treeNavPanelReportPack");
                Assert.Equal("Executive Reports", reporting.Title);
                // When the second argument is true, the tree is titled "Executive Reports" and
                // five of its node tags start with "ExecutiveReport_".
                Assert.Equal(5, reporting.Nodes.Cast<TreeNode>().Count(n => ((string)n.Tag).StartsWith("ExecutiveReport_")));
            }
            finally
            {
                // Passing false means no exception is thrown if the key was never created.
                Registry.LocalMachine.DeleteSubKeyTree(ReportPagesTests.ReportCenterKey, false);
            }
        }
    }
}
