using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GfiAppFramework.UI;

namespace GfiAppFramework
{
    /// <summary>
    /// The console's main window and the pages' host: a list of the top-level sections on the
    /// left, the selected page filling the rest, a note bar and a status bar at the bottom.
    /// Pages are made from the page table (id -> class name in the page assembly), once each, on
    /// demand; ids whose class is not there give no page.
    /// </summary>
    public class ShellForm : Form, IFramework
    {
        private Assembly pageAssembly;
        private IDictionary<string, string> pageTable;
        private Dictionary<string, PageControl> pages = new Dictionary<string, PageControl>();
        private ListBox sectionList;
        private Panel contentPanel;
        private Label noteBar;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private PageControl currentPage;
        private EventHandler noteClick;
        private bool noteActive;
        private BottomNoteType noteType;

        public ShellForm(Assembly pageAssembly, IDictionary<string, string> pageTable, string[] sections)
        {
            this.pageAssembly = pageAssembly;
            this.pageTable = pageTable;

            sectionList = new ListBox();
            sectionList.Dock = DockStyle.Left;
            sectionList.Width = 160;
            sectionList.IntegralHeight = false;
            sectionList.Items.AddRange(sections);
            sectionList.SelectedIndexChanged += new EventHandler(sectionList_SelectedIndexChanged);
            contentPanel = new Panel();
            contentPanel.Dock = DockStyle.Fill;
            noteBar = new Label();
            noteBar.Dock = DockStyle.Bottom;
            noteBar.Height = 24;
            noteBar.TextAlign = ContentAlignment.MiddleLeft;
            noteBar.Cursor = Cursors.Hand;
            noteBar.Visible = false;
            noteBar.Click += new EventHandler(noteBar_Click);
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusStrip.MinimumSize = new Size(0, 22);
            statusLabel.Spring = true;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            statusStrip.Items.Add(statusLabel);

            SuspendLayout();
            Controls.Add(contentPanel);
            Controls.Add(sectionList);
            Controls.Add(noteBar);
            Controls.Add(statusStrip);
            ClientSize = new Size(1024, 700);
            Text = "Management Console";
            ResumeLayout(true);
        }

        /// <summary>Selects a top-level section and shows its page.</summary>
        public void SelectSection(string id)
        {
            sectionList.SelectedItem = id;
        }

        private void sectionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPage((string)sectionList.SelectedItem);
        }

        private void ShowPage(string id)
        {
            PageControl page = GetPagePart(id);
            if (page == currentPage)
                return;
            try
            {
                if (currentPage != null)
                {
                    currentPage.OnLeave();
                    currentPage.Hide();
                }
                currentPage = page;
                if (page != null)
                {
                    if (page.Parent != contentPanel)
                    {
                        page.Dock = DockStyle.Fill;
                        contentPanel.Controls.Add(page);
                    }
                    page.Show();
                    page.BringToFront();
                    page.OnSelect();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0}: {1}", id, ex);
            }
        }

        public PageControl GetPagePart(string id)
        {
            PageControl page;
            if (id == null)
                return null;
            if (pages.TryGetValue(id, out page))
                return page;

            Type type = PageType(id);
            if (type == null)
                return null;

            try
            {
                page = (PageControl)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                // A page that cannot be made leaves its area empty; the console goes on.
                Console.Error.WriteLine("{0}: {1}", id, ex);
                return null;
            }
            // The designers' ids are leftovers: the id the page is shown under wins.
            page.ID = id;
            page.Framework = this;
            pages[id] = page;
            return page;
        }

        private Type PageType(string id)
        {
            string className;
            if (pageTable.TryGetValue(id, out className))
                return pageAssembly.GetType(className);
            return null;
        }

        public object SendRequest(string senderId, string targetId, string method, bool select, params object[] args)
        {
            return SendRequest(senderId, targetId, method, select, true, args);
        }

        /// <summary>
        /// Hands a request to the target page's OnRequest. select shows the target (its section,
        /// or the loaded composite page that has it as a part); load makes the target if it does
        /// not exist yet. Returns the target's answer, or null for an unknown or unloaded target.
        /// </summary>
        public object SendRequest(string senderId, string targetId, string method, bool select, bool load, params object[] args)
        {
            if (args == null)
                args = new object[0];

            PageControl page;
            if (!pages.TryGetValue(targetId ?? "", out page) && (load || select))
                page = GetPagePart(targetId);
            if (page == null)
                return null;

            if (select)
                Navigate(targetId, page);

            try
            {
                return page.OnRequest(senderId, method, args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0} -> {1} {2}: {3}", senderId, targetId, method, ex);
                return null;
            }
        }

        private void Navigate(string id, PageControl page)
        {
            if (sectionList.Items.Contains(id))
            {
                SelectSection(id);
                return;
            }
            // A part is shown by the composite section that has it: first those already shown,
            // then the others, each shown so that it builds its parts.
            string previous = (string)sectionList.SelectedItem;
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (string section in sectionList.Items)
                {
                    PageControl owner;
                    bool shown = pages.TryGetValue(section, out owner) && owner.Created;
                    if (shown == (pass == 1) || !typeof(CompositePageControl).IsAssignableFrom(PageType(section)))
                        continue;
                    if (pass == 1)
                    {
                        SelectSection(section);
                        owner = currentPage;
                    }
                    CompositePageControl composite = (CompositePageControl)owner;
                    composite.SelectPagePart(id);
                    if (composite.ActivePagePart == page)
                    {
                        SelectSection(section);
                        return;
                    }
                }
            }
            SelectSection(previous);
        }

        public void SetStatusBar(string text, int index, bool flag)
        {
            statusLabel.Text = text;
        }

        public void SetStatusBarEx(string text, byte flags)
        {
            statusLabel.Text = text;
        }

        public void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler onClick)
        {
            noteBar.Text = text;
            noteType = type;
            noteClick = onClick;
            switch (type)
            {
                case BottomNoteType.Warning:
                    noteBar.BackColor = Color.FromArgb(255, 255, 192);
                    break;
                case BottomNoteType.Information:
                    noteBar.BackColor = SystemColors.Info;
                    break;
                default:
                    noteBar.BackColor = SystemColors.Control;
                    break;
            }
            noteBar.ForeColor = (type == BottomNoteType.Greyed) ? SystemColors.GrayText : SystemColors.ControlText;
            noteActive = true;
            noteBar.Visible = true;
        }

        public void HideBottomNoteBar()
        {
            noteActive = false;
            noteClick = null;
            noteBar.Visible = false;
        }

        public void GetBottomNoteBarInfo(out bool active, out string text, out BottomNoteType type)
        {
            active = noteActive;
            text = noteBar.Text;
            type = noteType;
        }

        private void noteBar_Click(object sender, EventArgs e)
        {
            if (noteClick != null)
                noteClick(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Pages made but never shown are not among the window's controls.
            if (disposing)
                foreach (PageControl page in pages.Values)
                    page.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (currentPage != null)
                currentPage.OnLeave();
            base.OnFormClosed(e);
        }
    }
}
