/*
 * Builds the blocks of a navigation column. NavigationPanel docks to the top, reserves a 20-pixel
 * title bar through its top padding, and paints the bar, a divider line, an optional 16x16 image
 * and the bold title there. TreeNavigationPanel fills its client area with a borderless TreeView,
 * exposes its settings and raises AfterSelect again with the panel as sender.
 * ActionsNavigationPanel stacks ActionLinkLabel controls in a filling panel. ActionLinkCollection
 * keeps its list and that panel's child controls in step and asks for a layout on each change. The
 * layout handler then places the links in collection order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GfiAppFramework.UI.ToolStrips;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// A titled block of the navigation column. Docks to the top; the title bar is painted above
    /// the client area, which starts TitleHeight pixels down.
    /// </summary>
    public class NavigationPanel : UserControl
    {
        /// <summary>
        /// AutoResize also counts this title height when it sizes a tree panel.
        /// </summary>
        protected const int TitleHeight = 20;
        private string title = "";
        protected Image titleImage;

        public NavigationPanel()
        {
            Dock = DockStyle.Top;
            // The top padding pushes docked children, such as the tree or the links panel, below
            // the painted bar.
            Padding = new Padding(0, TitleHeight, 0, 0);
            BackColor = SystemColors.Window;
            // Double buffering avoids flicker, because each paint fills the bar and then draws
            // over it.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Title
        {
            get { return title; }
            // A null title becomes an empty string, so OnPaint never draws null.
            set { title = value ?? ""; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bar = new Rectangle(0, 0, Width, TitleHeight);
            using (Brush b = new SolidBrush(DisplayInformation.ColorTable.MenuStripBackground))
                e.Graphics.FillRectangle(b, bar);
            using (Pen p = new Pen(DisplayInformation.ColorTable.Border))
                e.Graphics.DrawLine(p, 0, TitleHeight - 1, Width, TitleHeight - 1);
            int x = 4;
            if (titleImage != null)
            {
                // The image is centred in the bar at y (20 - 16) / 2 = 2, and the title then
                // starts at x 24.
                e.Graphics.DrawImage(titleImage, x, (TitleHeight - 16) / 2, 16, 16);
                x += 20;
            }
            using (Font f = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, title, f, new Rectangle(x, 0, Width - x, TitleHeight),
                    SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A navigation panel holding a tree of page parts.</summary>
    public class TreeNavigationPanel : NavigationPanel
    {
        protected TreeView navigationTree;

        public event TreeViewEventHandler AfterSelect;

        public TreeNavigationPanel()
        {
            navigationTree = new TreeView();
            navigationTree.Dock = DockStyle.Fill;
            navigationTree.BorderStyle = BorderStyle.None;
            // With HideSelection off, the selected node stays highlighted while the tree does not
            // have focus.
            navigationTree.HideSelection = false;
            navigationTree.Name = "navigationTree";
            navigationTree.AfterSelect += new TreeViewEventHandler(navigationTree_AfterSelect);
            Controls.Add(navigationTree);
        }

        private void navigationTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Subscribers get the panel as sender, not the inner TreeView; the event arguments
            // pass through unchanged.
            if (AfterSelect != null)
                AfterSelect(this, e);
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            // The tree covers the whole client area, so a menu set on the panel is also copied to
            // the tree to take effect there. TreeContextMenu sets the tree's menu alone.
            navigationTree.ContextMenuStrip = ContextMenuStrip;
        }

        public TreeNodeCollection Nodes
        {
            get { return navigationTree.Nodes; }
        }

        public TreeNode SelectedNode
        {
            get { return navigationTree.SelectedNode; }
            set { navigationTree.SelectedNode = value; }
        }

        public ImageList Images
        {
            get { return navigationTree.ImageList; }
            set { navigationTree.ImageList = value; }
        }

        public bool HotTracking
        {
            get { return navigationTree.HotTracking; }
            set { navigationTree.HotTracking = value; }
        }

        public bool LabelEdit
        {
            get { return navigationTree.LabelEdit; }
            set { navigationTree.LabelEdit = value; }
        }

        public bool ShowLines
        {
            get { return navigationTree.ShowLines; }
            set { navigationTree.ShowLines = value; }
        }

        public bool ShowRootLines
        {
            get { return navigationTree.ShowRootLines; }
            set { navigationTree.ShowRootLines = value; }
        }

        public System.Collections.IComparer NodeSorter
        {
            get { return navigationTree.TreeViewNodeSorter; }
            set { navigationTree.TreeViewNodeSorter = value; }
        }

        public ContextMenuStrip TreeContextMenu
        {
            get { return navigationTree.ContextMenuStrip; }
            set { navigationTree.ContextMenuStrip = value; }
        }

        /// <summary>Fits the height to the visible nodes, within the given bounds.</summary>
        public void AutoResize(int minHeight, int maxHeight)
        {
            // Counts one more row than the visible nodes. With 3 root nodes, one of them expanded
            // with 2 children, and an ItemHeight of 16, there are 5 visible nodes, so the height
            // is 20 + 6 * 16 = 116 before clamping.
            int height = TitleHeight + (CountVisible(navigationTree.Nodes) + 1) * navigationTree.ItemHeight;
            // Max is applied last, so if minHeight is larger than maxHeight the result is
            // minHeight.
            Height = Math.Max(minHeight, Math.Min(maxHeight, height));
        }

        /// <summary>
        /// Counts the children of expanded nodes only, recursively; a collapsed subtree counts as
        /// its top node alone.
        /// </summary>
        private static int CountVisible(TreeNodeCollection nodes)
        {
            int count = 0;
            foreach (TreeNode node in nodes)
            {
                count++;
                if (node.IsExpanded)
                    count += CountVisible(node.Nodes);
            }
            return count;
        }
    }

    /// <summary>A navigation panel holding a column of action links.</summary>
    public class ActionsNavigationPanel : NavigationPanel
    {
        private Panel linksPanel;
        private ActionLinkCollection actionsList;

        public ActionsNavigationPanel()
        {
            linksPanel = new Panel();
            linksPanel.Dock = DockStyle.Fill;
            linksPanel.Layout += new LayoutEventHandler(linksPanel_Layout);
            // The collection gets linksPanel so that adding or removing a link also adds or
            // removes its control there.
            actionsList = new ActionLinkCollection(linksPanel);
            Controls.Add(linksPanel);
        }

        public ActionLinkCollection ActionsList
        {
            get { return actionsList; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Layout depends on linksPanel.Visible, so it runs again whenever visibility changes.
            linksPanel.PerformLayout();
        }

        /// <summary>
        /// Links go from (10, 5) down, 15 pixels apart, 5 more before a link that starts a group.
        /// Links hidden by the page take no room; a link without text leaves an empty line.
        /// </summary>
        private void linksPanel_Layout(object sender, LayoutEventArgs e)
        {
            int y = 5;
            bool first = true;
            foreach (ActionLinkLabel link in actionsList)
            {
                // A child of a hidden panel reports Visible false. While linksPanel is hidden, the
                // check is skipped so that the links still get positions; once it is shown, only
                // links hidden by the page are skipped.
                if (linksPanel.Visible && !link.Visible)
                    continue;
                // For links A, B (StartsGroup) and C: A goes at y 5, B at 5 + 15 + 5 = 25, and C
                // at 40. The first link placed never gets the extra gap.
                if (link.StartsGroup && !first)
                    y += 5;
                link.Location = new Point(10, y);
                // The step is a fixed 15 pixels, whatever the actual height of a link.
                y += 15;
                first = false;
            }
        }
    }

    /// <summary>The links of an ActionsNavigationPanel, in display order.</summary>
    public class ActionLinkCollection : System.Collections.ObjectModel.Collection<ActionLinkLabel>
    {
        private Control owner;

        internal ActionLinkCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ActionLinkLabel item)
        {
            base.InsertItem(index, item);
            // The position in Controls does not matter; layout goes by the order of the
            // collection.
            owner.Controls.Add(item);
            owner.PerformLayout();
        }

        protected override void SetItem(int index, ActionLinkLabel item)
        {
            // The old link's control is removed before the slot is replaced, so the panel never
            // keeps both.
            owner.Controls.Remove(this[index]);
            base.SetItem(index, item);
            owner.Controls.Add(item);
            owner.PerformLayout();
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
            owner.PerformLayout();
        }

        protected override void ClearItems()
        {
            // Controls are removed while the list still holds them, and only then is the list
            // cleared.
            foreach (ActionLinkLabel link in this)
                owner.Controls.Remove(link);
            base.ClearItems();
            owner.PerformLayout();
        }
    }

    /// <summary>A link of an actions panel.</summary>
    public class ActionLinkLabel : LinkLabel
    {
        private bool startsGroup;

        public ActionLinkLabel()
        {
            AutoSize = true;
            LinkBehavior = LinkBehavior.AlwaysUnderline;
            LinkColor = Color.RoyalBlue;
            // Visited links keep the same colour, so a clicked link looks like the others.
            VisitedLinkColor = Color.RoyalBlue;
        }

        /// <summary>Leaves a gap above this link in its panel.</summary>
        public bool StartsGroup
        {
            get { return startsGroup; }
            set
            {
                startsGroup = value;
                // Changing the gap lays out the parent again. Before the link has a parent,
                // InsertItem triggers the layout instead.
                if (Parent != null)
                    Parent.PerformLayout();
            }
        }
    }
}
