// CommonUtils.Wizard: the wizard controls the product's wizards are built from. A Wizard shows one
// WizardPage at a time above a Back / Next (Finish) / Cancel button bar and asks each page before it
// leaves it (CloseFromNext / CloseFromBack); a handler may point PageEventArgs.Page at another page.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Wizard
{
	public delegate void PageEventHandler(object sender, PageEventArgs e);

	public class PageEventArgs : EventArgs
	{
		/// <summary>
		/// A CloseFromNext or CloseFromBack handler may replace this to send the wizard elsewhere
		/// or, with the current page, keep it where it is.
		/// </summary>
		private WizardPage page;

		public PageEventArgs(WizardPage page)
		{
			this.page = page;
		}

		/// <summary>The page the wizard goes to; null on the last page means the wizard ends.</summary>
		public WizardPage Page {
			get { return page; }
			set { page = value; }
		}
	}

	public class PageCollection : CollectionBase
	{
		/// <summary>
		/// Used by Remove to move the wizard off a removed active page.
		/// </summary>
		private Wizard owner;

		public PageCollection(Wizard owner)
		{
			this.owner = owner;
		}

		public WizardPage this[int index] {
			get { return (WizardPage)List[index]; }
		}

		public int Add(WizardPage page)
		{
			// Adding only records the page; it becomes a child control the first time ActivatePage
			// shows it.
			return List.Add(page);
		}

		public void AddRange(WizardPage[] pages)
		{
			foreach (WizardPage page in pages)
				Add(page);
		}

		public int IndexOf(WizardPage page)
		{
			return List.IndexOf(page);
		}

		public void Remove(WizardPage page)
		{
			List.Remove(page);
			// The page is hidden but stays among the wizard's controls; if it was active and pages
			// remain, the first page takes over.
			page.Visible = false;
			if (owner.ActivePage == page && Count > 0)
				owner.ActivatePage(this[0]);
		}
	}

	public class Wizard : UserControl
	{
		public Button btnBack;
		public Button btnNext;
		public Button btnCancel;
		private Panel pnlButtons;
		private PageCollection pages;
		private WizardPage activePage;

		public Wizard()
		{
			pages = new PageCollection(this);
			pnlButtons = new Panel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 48;
			pnlButtons.BackColor = SystemColors.Control;
			btnBack = new Button();
			btnBack.Text = "< &Back";
			btnNext = new Button();
			btnNext.Text = "&Next >";
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			// Anchors are set, but positions come from pnlButtons_Layout on each layout of the
			// bar.
			foreach (Button btn in new Button[] { btnBack, btnNext, btnCancel }) {
				btn.Size = new Size(75, 23);
				btn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				btn.FlatStyle = FlatStyle.System;
				pnlButtons.Controls.Add(btn);
			}
			btnBack.Click += new EventHandler(btnBack_Click);
			btnNext.Click += new EventHandler(btnNext_Click);
			btnCancel.Click += new EventHandler(btnCancel_Click);
			pnlButtons.Paint += new PaintEventHandler(pnlButtons_Paint);
			pnlButtons.Layout += new LayoutEventHandler(pnlButtons_Layout);
			// Pages are added later and brought to front by ActivatePage, which makes WinForms
			// dock them after this bar so they fill only the area above it.
			Controls.Add(pnlButtons);
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Lets the designer write the pages into the collection rather than replace it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PageCollection Pages {
			get { return pages; }
		}

		public WizardPage ActivePage {
			get { return activePage; }
		}

		/// <summary>
		/// A page handler can disable Back; ActivatePage sets it again from the page's index on
		/// each page change.
		/// </summary>
		public bool BackEnabled {
			get { return btnBack.Enabled; }
			set { btnBack.Enabled = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shows the first page at load unless a page was activated before.
			if (activePage == null && pages.Count > 0)
				ActivatePage(pages[0]);
		}

		/// <summary>Shows the page, hides the others and sets Back and the Next/Finish text for its place.</summary>
		public void ActivatePage(WizardPage page)
		{
			activePage = page;
			// Every other WizardPage child is hidden, removed pages included, so only one page is
			// visible.
			foreach (Control c in Controls)
				if (c is WizardPage && c != page)
					c.Visible = false;
			if (page.Parent != this)
				Controls.Add(page);
			page.Visible = true;
			page.BringToFront();
			// A page not in Pages has index -1: Back is disabled and Finish shows only for
			// IsFinishPage. Example: 3 pages, index 2 shows Finish, index 0 disables Back.
			int index = pages.IndexOf(page);
			btnBack.Enabled = index > 0;
			btnNext.Text = (page.IsFinishPage || index == pages.Count - 1) ? "&Finish" : "&Next >";
			page.Focus();
		}

		public void Next()
		{
			int index = pages.IndexOf(activePage);
			// On the last or a finish page the proposed target is null, meaning finish, unless a
			// handler names a page.
			bool last = activePage.IsFinishPage || index == pages.Count - 1;
			PageEventArgs e = new PageEventArgs(last ? null : pages[index + 1]);
			// Next is enabled again on leaving a page; a handler may disable it for the next page.
			btnNext.Enabled = true;
			activePage.OnCloseFromNext(e);
			// A handler that set Page to the current page keeps the wizard there.
			if (e.Page == activePage)
				return;
			if (e.Page == null) {
				Form form = FindForm();
				if (form != null) {
					// A result already set, for example by a handler, is kept; a modeless form is
					// closed here, a modal one closes on its DialogResult.
					if (form.DialogResult == DialogResult.None)
						form.DialogResult = DialogResult.OK;
					if (!form.Modal)
						form.Close();
				}
				return;
			}
			ActivatePage(e.Page);
			// Only forward moves raise ShowFromNext; Back raises no show event on its target.
			e.Page.OnShowFromNext(EventArgs.Empty);
		}

		public void Back()
		{
			int index = pages.IndexOf(activePage);
			// Nothing happens on the first page or on a page not in Pages.
			if (index <= 0)
				return;
			PageEventArgs e = new PageEventArgs(pages[index - 1]);
			btnNext.Enabled = true;
			activePage.OnCloseFromBack(e);
			// A handler that set Page to null or to the current page keeps the wizard where it is.
			if (e.Page != null && e.Page != activePage)
				ActivatePage(e.Page);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			// Before OnLoad or a first ActivatePage there is no active page to leave.
			if (activePage != null)
				Next();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			if (activePage != null)
				Back();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Form form = FindForm();
			if (form != null) {
				// A modal form closes on this result; a modeless one needs Close.
				form.DialogResult = DialogResult.Cancel;
				if (!form.Modal)
					form.Close();
			}
		}

		private void pnlButtons_Layout(object sender, LayoutEventArgs e)
		{
			// Right-aligned, vertically centred: Cancel 10 pixels from the edge, Next 10 to its
			// left, Back touching Next. Example: width 400, height 48: top 12, Cancel at 315, Next
			// at 230, Back at 155.
			int top = (pnlButtons.Height - btnNext.Height) / 2;
			btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 10, top);
			btnNext.Location = new Point(btnCancel.Left - btnNext.Width - 10, top);
			btnBack.Location = new Point(btnNext.Left - btnBack.Width, top);
		}

		private void pnlButtons_Paint(object sender, PaintEventArgs e)
		{
			// A dark line over a light one gives an etched edge above the buttons.
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, pnlButtons.Width, 0);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, pnlButtons.Width, 1);
		}
	}

	public class WizardPage : Panel
	{
		/// <summary>
		/// Makes Next show Finish and end the wizard on this page even if later pages follow.
		/// </summary>
		private bool isFinishPage;

		public event PageEventHandler CloseFromNext;
		public event PageEventHandler CloseFromBack;
		public event EventHandler ShowFromNext;

		public WizardPage()
		{
			Dock = DockStyle.Fill;
			Visible = false;
		}

		public bool IsFinishPage {
			get { return isFinishPage; }
			set { isFinishPage = value; }
		}

		/// <summary>
		/// Virtual, so a derived page can act before or instead of raising the event; Wizard calls
		/// these three methods, never the events directly.
		/// </summary>
		public virtual void OnCloseFromNext(PageEventArgs e)
		{
			if (CloseFromNext != null)
				CloseFromNext(this, e);
		}

		public virtual void OnCloseFromBack(PageEventArgs e)
		{
			if (CloseFromBack != null)
				CloseFromBack(this, e);
		}

		public virtual void OnShowFromNext(EventArgs e)
		{
			if (ShowFromNext != null)
				ShowFromNext(this, e);
		}
	}

	/// <summary>A page's top band: bold title, indented description and an image at the right.</summary>
	public class Header : Control
	{
		/// <summary>
		/// Empty defaults keep OnPaint from drawing null text.
		/// </summary>
		private string title = "";
		private string description = "";
		private Image image;

		public Header()
		{
			Dock = DockStyle.Top;
			Height = 64;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public string Title {
			get { return title; }
			set { title = value; Invalidate(); }
		}

		public string Description {
			get { return description; }
			set { description = value; Invalidate(); }
		}

		public Image Image {
			get { return image; }
			set { image = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The image keeps 8 pixels on each side and the texts end before it. Example: width
			// 500, 48-pixel image: image at 444, texts end at 436, title 424 wide.
			int right = Width - 8;
			if (image != null) {
				right -= image.Width;
				e.Graphics.DrawImage(image, right, (Height - image.Height) / 2, image.Width, image.Height);
				right -= 8;
			}
			using (Font bold = new Font(Font, FontStyle.Bold)) {
				TextRenderer.DrawText(e.Graphics, title, bold, new Rectangle(12, 8, right - 12, bold.Height), ForeColor, TextFormatFlags.EndEllipsis);
				// The description starts under the title, indented 24 pixels, and wraps in the
				// height left above the bottom lines.
				TextRenderer.DrawText(e.Graphics, description, Font, new Rectangle(24, 10 + bold.Height, right - 24, Height - 12 - bold.Height), ForeColor, TextFormatFlags.WordBreak);
			}
			// The two lines form an etched edge between the header and the page.
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 2, Width, Height - 2);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, Height - 1, Width, Height - 1);
			base.OnPaint(e);
		}
	}
}
