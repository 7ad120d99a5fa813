using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// A page that shows one of several page parts in its content area. The active part's
    /// navigation panels join this page's navigation column, below this page's own panels.
    /// </summary>
    public class CompositePageControl : PageControl
    {
        private PageControl activePagePart;
        private List<Control> borrowedPanels = new List<Control>();

        public PageControl ActivePagePart
        {
            get { return activePagePart; }
            set
            {
                if (value == activePagePart)
                    return;

                PageControl old = activePagePart;
                if (old != null)
                {
                    old.OnLeave();
                    ReturnPanels(old);
                    panelPageContent.Controls.Remove(old);
                }

                activePagePart = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    BorrowPanels(value);
                    panelPageContent.Controls.Add(value);
                    value.Show();
                    value.OnSelect();
                }
            }
        }

        /// <summary>Shows the part with the given id.</summary>
        public virtual void SelectPagePart(string id)
        {
            ActivePagePart = Framework.GetPagePart(id);
        }

        public override void OnSelect()
        {
            PageControl current = ActivePagePart;
            ActivePagePart = null;
            ActivePagePart = current;
            isActive = true;
        }

        public override void OnLeave()
        {
            if (ActivePagePart != null)
                ActivePagePart.OnLeave();
            isActive = false;
        }

        private void BorrowPanels(PageControl part)
        {
            Panel column = part.NavigationColumn;
            navigationControl.SuspendLayout();
            // Top-docked panels are laid out from the highest index down, so that order is top to bottom.
            for (int i = column.Controls.Count - 1; i >= 0; i--)
            {
                Control c = column.Controls[i];
                if (c == part.PlaceHolder)
                    continue;
                borrowedPanels.Add(c);
            }
            foreach (Control c in borrowedPanels)
            {
                navigationControl.Controls.Add(c);
                navigationControl.Controls.SetChildIndex(c, 0);
            }
            navigationControl.ResumeLayout(true);
            column.Visible = false;
            part.PageSplitter.Visible = false;
        }

        private void ReturnPanels(PageControl part)
        {
            Panel column = part.NavigationColumn;
            foreach (Control c in borrowedPanels)
            {
                // The page may have removed a panel itself meanwhile.
                if (c.Parent != navigationControl)
                    continue;
                column.Controls.Add(c);
                column.Controls.SetChildIndex(c, 0);
            }
            borrowedPanels.Clear();
            column.Visible = true;
            part.PageSplitter.Visible = true;
        }
    }
}
