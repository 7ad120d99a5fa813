// Stand-in for DotNetLib.Windows.Forms (a third-party tree-list control, locally modified): a small
// owner-drawn list with columns and rows that expand to their child rows; only the members the console calls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DotNetLib.Windows.Forms
{
	public enum SortDataType { Default, String, ContainsInteger, UnauthorizedPorfilesList }

	public class ContainerListViewColumnHeader
	{
		public string Text { get; set; } = "";
		public int Width { get; set; } = 90;
		/// <summary>
		/// MinimumWidth and DisplayIndex are kept but not used in this stub. Columns are drawn in
		/// collection order at their Width, and their headers cannot be dragged to resize or
		/// reorder them.
		/// </summary>
		public int MinimumWidth { get; set; }
		public int DisplayIndex { get; set; }
		public Image Image { get; set; }
		/// <summary>
		/// SortDataType and CustomSortTag are stored only. This stub never sorts rows, and a click
		/// on a header does nothing.
		/// </summary>
		public SortDataType SortDataType { get; set; }
		public object Tag { get; set; }
		public object CustomSortTag { get; set; }
	}

	public class ContainerListViewColumnHeaderCollection : Collection<ContainerListViewColumnHeader>
	{
		public void AddRange(ContainerListViewColumnHeader[] columns)
		{
			foreach (ContainerListViewColumnHeader c in columns)
				Add(c);
		}
	}

	public class ContainerListViewSubItem
	{
		public string Text { get; set; } = "";
	}

	/// <summary>Cells of a row by column; index 0 is the row's own text column. Grows on use.</summary>
	public class ContainerListViewSubItemCollection
	{
		readonly Collection<ContainerListViewSubItem> cells = new Collection<ContainerListViewSubItem>();

		public ContainerListViewSubItem this[int index]
		{
			get
			{
				while (cells.Count <= index)
					cells.Add(new ContainerListViewSubItem());
				return cells[index];
			}
		}

		public int Count { get { return cells.Count; } }
	}

	public class ContainerListViewItem
	{
		internal ContainerListView listView;
		internal ContainerListViewItem parent;

		public ContainerListViewItem()
		{
			Items = new ContainerListViewItemCollection(null, this);
		}

		public string Text { get; set; } = "";
		public object Tag { get; set; }
		public int ImageIndex { get; set; } = -1;
		public int SelectedImageIndex { get; set; } = -1;
		public bool Expanded { get; set; }
		public ContainerListViewItemCollection Items { get; private set; }
		public ContainerListViewSubItemCollection SubItems { get; } = new ContainerListViewSubItemCollection();

		internal ContainerListView ListView { get { return parent != null ? parent.ListView : listView; } }
	}

	public class ContainerListViewItemCollection : Collection<ContainerListViewItem>
	{
		readonly ContainerListView view;
		readonly ContainerListViewItem owner;

		internal ContainerListViewItemCollection(ContainerListView view, ContainerListViewItem owner)
		{
			this.view = view;
			this.owner = owner;
		}

		public ContainerListViewItem Add(string text, int imageIndex, int selectedImageIndex)
		{
			ContainerListViewItem item = new ContainerListViewItem();
			item.Text = text;
			item.ImageIndex = imageIndex;
			item.SelectedImageIndex = selectedImageIndex;
			Add(item);
			return item;
		}

		protected override void InsertItem(int index, ContainerListViewItem item)
		{
			item.parent = owner;
			item.listView = view;
			base.InsertItem(index, item);
			Changed();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			Changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			Changed();
		}

		void Changed()
		{
			ContainerListView v = owner != null ? owner.ListView : view;
			if (v != null)
				v.ItemsChanged();
		}
	}

	/// <summary>Columns over rows; a click on a row's box (or a double click) shows or hides its child rows.</summary>
	public class ContainerListView : Control
	{
		const int HeaderHeight = 20, Indent = 16;
		readonly VScrollBar scroll = new VScrollBar();
		int updating;
		ContainerListViewItem selected, tracked;

		public ContainerListView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			Columns = new ContainerListViewColumnHeaderCollection();
			Items = new ContainerListViewItemCollection(this, null);
			scroll.Dock = DockStyle.Right;
			scroll.Visible = false;
			scroll.ValueChanged += delegate { Invalidate(); };
			Controls.Add(scroll);
		}

		public ContainerListViewColumnHeaderCollection Columns { get; private set; }
		public ContainerListViewItemCollection Items { get; private set; }
		public BorderStyle BorderStyle { get; set; }
		public bool ColumnTracking { get; set; }
		public int DefaultItemHeight { get; set; } = 18;
		public bool ItemTracking { get; set; }
		public Color ItemTrackingColor { get; set; } = SystemColors.ControlLight;
		public ImageList SmallImageList { get; set; }
		public ImageList SelectedImageList { get; set; }
		public bool ShowPlusMinus { get; set; }
		/// <summary>
		/// ShowTreeLines and ShowRootTreeLines are stored only. OnPaint draws no tree lines, just
		/// the plus/minus box when ShowPlusMinus is set, so rows show their depth only by indent.
		/// </summary>
		public bool ShowRootTreeLines { get; set; }
		public bool ShowTreeLines { get; set; }

		public void BeginUpdate() { updating++; }

		public void EndUpdate()
		{
			if (updating > 0 && --updating == 0)
				ItemsChanged();
		}

		internal void ItemsChanged()
		{
			if (updating > 0)
				return;
			UpdateScroll();
			Invalidate();
		}

		/// <summary>The rows on show, parents before their expanded children, with their depth.</summary>
		System.Collections.Generic.List<Tuple<ContainerListViewItem, int>> VisibleRows()
		{
			var rows = new System.Collections.Generic.List<Tuple<ContainerListViewItem, int>>();
			AddRows(Items, 0, rows);
			return rows;
		}

		static void AddRows(ContainerListViewItemCollection items, int depth, System.Collections.Generic.List<Tuple<ContainerListViewItem, int>> rows)
		{
			foreach (ContainerListViewItem item in items) {
				rows.Add(Tuple.Create(item, depth));
				if (item.Expanded)
					AddRows(item.Items, depth + 1, rows);
			}
		}

		void UpdateScroll()
		{
			int rows = VisibleRows().Count, fit = Math.Max(1, (ClientSize.Height - HeaderHeight) / DefaultItemHeight);
			scroll.Visible = rows > fit;
			scroll.Maximum = Math.Max(0, rows - 1);
			scroll.LargeChange = fit;
			if (!scroll.Visible)
				scroll.Value = 0;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScroll();
		}

		int RowAt(int y)
		{
			return y < HeaderHeight ? -1 : (y - HeaderHeight) / DefaultItemHeight + scroll.Value;
		}

		/// <summary>
		/// Only the mouse selects or expands rows in this stub. There is no keyboard navigation,
		/// and no event is raised when the selection or an expansion changes.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			var rows = VisibleRows();
			int r = RowAt(e.Y);
			if (r < 0 || r >= rows.Count)
				return;
			ContainerListViewItem item = rows[r].Item1;
			int box = rows[r].Item2 * Indent;
			if (item.Items.Count > 0 && (e.Clicks > 1 || (e.X >= box && e.X < box + Indent)))
				item.Expanded = !item.Expanded;
			selected = item;
			ItemsChanged();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var rows = VisibleRows();
			int r = RowAt(e.Y);
			ContainerListViewItem item = r >= 0 && r < rows.Count ? rows[r].Item1 : null;
			if (ItemTracking && item != tracked) {
				tracked = item;
				Invalidate();
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (scroll.Visible)
				scroll.Value = Math.Max(0, Math.Min(scroll.Maximum - scroll.LargeChange + 1, scroll.Value - Math.Sign(e.Delta) * 3));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int x = 0;
			foreach (ContainerListViewColumnHeader c in Columns) {
				Rectangle cell = new Rectangle(x, 0, c.Width, HeaderHeight);
				ControlPaint.DrawButton(g, cell, ButtonState.Normal);
				int tx = x + 4;
				if (c.Image != null) {
					g.DrawImage(c.Image, tx, 2, 16, 16);
					tx += 18;
				}
				TextRenderer.DrawText(g, c.Text, Font, new Rectangle(tx, 0, c.Width - (tx - x), HeaderHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				x += c.Width;
			}
			var rows = VisibleRows();
			for (int r = scroll.Value, y = HeaderHeight; r < rows.Count && y < ClientSize.Height; r++, y += DefaultItemHeight) {
				ContainerListViewItem item = rows[r].Item1;
				int depth = rows[r].Item2;
				if (item == selected)
					g.FillRectangle(SystemBrushes.Highlight, 0, y, ClientSize.Width, DefaultItemHeight);
				else if (ItemTracking && item == tracked)
					using (Brush b = new SolidBrush(ItemTrackingColor))
						g.FillRectangle(b, 0, y, ClientSize.Width, DefaultItemHeight);
				Color fore = item == selected ? SystemColors.HighlightText : ForeColor;
				int left = depth * Indent;
				if (ShowPlusMinus && item.Items.Count > 0) {
					Rectangle box = new Rectangle(left + 4, y + (DefaultItemHeight - 9) / 2, 8, 8);
					g.DrawRectangle(SystemPens.ControlDark, box);
					g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
					if (!item.Expanded)
						g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
				}
				left += Indent;
				ImageList images = item == selected && SelectedImageList != null ? SelectedImageList : SmallImageList;
				int image = item == selected ? item.SelectedImageIndex : item.ImageIndex;
				if (images != null && image >= 0 && image < images.Images.Count) {
					g.DrawImage(images.Images[image], left, y + (DefaultItemHeight - 16) / 2, 16, 16);
					left += 18;
				}
				x = 0;
				for (int c = 0; c < Columns.Count; c++) {
					string text = c == 0 ? item.Text : (c < item.SubItems.Count ? item.SubItems[c].Text : "");
					int from = c == 0 ? left : x + 4;
					TextRenderer.DrawText(g, text, Font, new Rectangle(from, y, x + Columns[c].Width - from, DefaultItemHeight), fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
					x += Columns[c].Width;
				}
			}
			if (BorderStyle != BorderStyle.None)
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
