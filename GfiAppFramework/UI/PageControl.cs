using System;
using System.Drawing;
using System.Windows.Forms;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// Base of every page: a navigation column on the left (its panels dock to the top under a
    /// place holder), a splitter, and the page content filling the rest.
    /// </summary>
    public class PageControl : UserControl
    {
        protected Panel navigationControl;
        protected Panel panelPlaceHolder;
        protected Splitter splitter;
        protected Panel panelPageContent;
        protected bool isActive;
        private string id;
        private string caption;
        private Icon icon;
        private IFramework framework;

        public PageControl()
        {
            navigationControl = new Panel();
            panelPlaceHolder = new Panel();
            splitter = new Splitter();
            panelPageContent = new Panel();
            SuspendLayout();
            panelPlaceHolder.Dock = DockStyle.Top;
            panelPlaceHolder.Height = 8;
            panelPlaceHolder.Name = "panelPlaceHolder";
            navigationControl.Dock = DockStyle.Left;
            navigationControl.Width = 200;
            navigationControl.AutoScroll = true;
            navigationControl.Name = "navigationControl";
            navigationControl.Controls.Add(panelPlaceHolder);
            splitter.Dock = DockStyle.Left;
            splitter.Width = 3;
            splitter.Name = "splitter";
            panelPageContent.Dock = DockStyle.Fill;
            panelPageContent.Name = "panelPageContent";
            // Added content first so that the navigation column docks first, then the splitter.
            Controls.Add(panelPageContent);
            Controls.Add(splitter);
            Controls.Add(navigationControl);
            ResumeLayout(false);
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }

        /// <summary>Width of the navigation column.</summary>
        public int SplitterPosition
        {
            get { return navigationControl.Width; }
            set { navigationControl.Width = value; }
        }

        /// <summary>Called by the host when the page becomes the visible one.</summary>
        public virtual void OnSelect()
        {
            isActive = true;
        }

        /// <summary>Called by the host when the page stops being the visible one.</summary>
        public virtual void OnLeave()
        {
            isActive = false;
        }

        /// <summary>Receives a request sent to this page through the framework.</summary>
        public virtual object OnRequest(string senderId, string method, params object[] list)
        {
            return null;
        }

        /// <summary>Hands this page's navigation panels to a host column, or takes them back.</summary>
        internal Panel NavigationColumn
        {
            get { return navigationControl; }
        }

        internal Panel PlaceHolder
        {
            get { return panelPlaceHolder; }
        }

        internal Splitter PageSplitter
        {
            get { return splitter; }
        }
    }
}
