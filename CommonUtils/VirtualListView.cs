// CommonUtils.VirtualListView: a details ListView in virtual mode that pulls every cell from its
// owner through the QueryItem* events and draws it (text, image, colours, font style) itself.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	public delegate void QueryItemTextHandler(int item, int subItem, out string text);
	public delegate void QueryItemImageHandler(int item, int subItem, out int imageIndex);
	public delegate void QueryItemColorHandler(int item, int subItem, out Color textColor, out Color textBackground);
	public delegate void QueryItemFontStyleHandler(int item, int subItem, out FontStyle fontStyle);
	public delegate void QueryItemToolTipHandler(int item, int subItem, out string text);

	public class VirtualListView : ListView
	{
		public event QueryItemTextHandler QueryItemText;
		public event QueryItemImageHandler QueryItemImage;
		public event QueryItemColorHandler QueryItemColor;
		public event QueryItemFontStyleHandler QueryItemFontStyle;
		public event QueryItemToolTipHandler QueryItemToolTip;

		/// <summary>
		/// One Font per FontStyle, each derived from the control's Font and made on first use by
		/// GetFont. It is emptied when Font changes so later styles follow the new font, and
		/// disposed in Dispose.
		/// </summary>
		private Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();

		public VirtualListView()
		{
			// Virtual mode gives the control no items of its own: the owner sets VirtualListSize
			// and rows are built on demand in OnRetrieveVirtualItem.
			VirtualMode = true;
			OwnerDraw = true;
			View = View.Details;
		}

		/// <summary>Builds the row from the QueryItemText / QueryItemToolTip answers.</summary>
		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			// Without a QueryItemText handler the RetrieveVirtualItem event is raised instead, so
			// the owner must then fill e.Item there itself.
			if (QueryItemText == null) {
				base.OnRetrieveVirtualItem(e);
				return;
			}
			// Column 0 is the item's own text and each further column adds one subitem; the
			// tooltip is asked for column 0 only and covers the whole row.
			ListViewItem item = new ListViewItem(GetText(e.ItemIndex, 0));
			for (int col = 1; col < Columns.Count; col++)
				item.SubItems.Add(GetText(e.ItemIndex, col));
			if (QueryItemToolTip != null) {
				string tip;
				QueryItemToolTip(e.ItemIndex, 0, out tip);
				item.ToolTipText = tip;
			}
			e.Item = item;
		}

		private string GetText(int item, int subItem)
		{
			string text;
			QueryItemText(item, subItem, out text);
			// A handler answering null gets an empty string, so the item and the drawing code
			// never see null text.
			return text ?? "";
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawBackground();
			Rectangle bounds = e.Bounds;
			int x = bounds.X + 4;
			// The image is drawn only for an index inside SmallImageList, at the header's right
			// edge, and the width is cut so the text ends before it. Example: header X=0, width
			// 100, 16-pixel images: image at x=80, text from 4 to 80.
			if (e.Header.ImageIndex >= 0 && SmallImageList != null && e.Header.ImageIndex < SmallImageList.Images.Count) {
				Size sz = SmallImageList.ImageSize;
				SmallImageList.Draw(e.Graphics, bounds.Right - sz.Width - 4, bounds.Y + (bounds.Height - sz.Height) / 2, e.Header.ImageIndex);
				bounds.Width -= sz.Width + 4;
			}
			TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height), ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
			base.OnDrawColumnHeader(e);
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			// Nothing is drawn per row; every cell, including column 0, is painted in
			// OnDrawSubItem.
			e.DrawDefault = false;
			base.OnDrawItem(e);
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			int row = e.ItemIndex;
			int col = e.ColumnIndex;
			// The control's colours are the defaults; a handler may answer Color.Empty, which
			// falls back to them when painting.
			Color fore = ForeColor;
			Color back = BackColor;
			if (QueryItemColor != null)
				QueryItemColor(row, col, out fore, out back);
			// Selection overrides the handler's colours: the whole row with FullRowSelect,
			// otherwise only column 0, and grey instead of highlight when the control lacks focus.
			if (e.Item.Selected && (FullRowSelect || col == 0)) {
				back = Focused ? SystemColors.Highlight : SystemColors.Control;
				fore = Focused ? SystemColors.HighlightText : SystemColors.ControlText;
			}
			using (Brush brush = new SolidBrush(back.IsEmpty ? BackColor : back))
				e.Graphics.FillRectangle(brush, e.Bounds);

			int x = e.Bounds.X + 2;
			// A QueryItemImage handler is asked for every column; without one only column 0 shows
			// the item's ImageIndex.
			int imageIndex = -1;
			if (QueryItemImage != null)
				QueryItemImage(row, col, out imageIndex);
			else if (col == 0)
				imageIndex = e.Item.ImageIndex;
			// An out-of-range index draws nothing and leaves the text in place; otherwise the text
			// moves right. Example: cell at X=100, 16-pixel images: image at 102, text from 120.
			if (imageIndex >= 0 && SmallImageList != null && imageIndex < SmallImageList.Images.Count) {
				Size sz = SmallImageList.ImageSize;
				SmallImageList.Draw(e.Graphics, x, e.Bounds.Y + (e.Bounds.Height - sz.Height) / 2, imageIndex);
				x += sz.Width + 2;
			}

			FontStyle style = FontStyle.Regular;
			if (QueryItemFontStyle != null)
				QueryItemFontStyle(row, col, out style);
			// The text is asked again at paint time, so the painted text comes from QueryItemText,
			// not from the item built in OnRetrieveVirtualItem.
			string text = QueryItemText != null ? GetText(row, col) : e.SubItem.Text;
			// Math.Max keeps the text width at zero or more when the image is wider than a narrow
			// column.
			TextRenderer.DrawText(e.Graphics, text, GetFont(style), new Rectangle(x, e.Bounds.Y, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height),
				fore.IsEmpty ? ForeColor : fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
			base.OnDrawSubItem(e);
		}

		private Font GetFont(FontStyle style)
		{
			Font font;
			if (!fonts.TryGetValue(style, out font)) {
				font = new Font(Font, style);
				fonts[style] = font;
			}
			return font;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			fonts.Clear();
			base.OnFontChanged(e);
		}

		/// <summary>The selected index that follows <paramref name="after"/> (-1 to start), or -1 at the end.</summary>
		public int GetNextSelectedItem(int after)
		{
			// SelectedIndices is not taken as sorted: the loop keeps the smallest index above
			// after. Example: selected {7, 2, 5}; after=-1 gives 2, after=2 gives 5, after=7 gives
			// -1.
			int next = -1;
			foreach (int index in SelectedIndices)
				if (index > after && (next == -1 || index < next))
					next = index;
			return next;
		}

		public void SelectItem(int index, bool select)
		{
			// Indices outside 0..VirtualListSize-1 are ignored without error.
			if (index < 0 || index >= VirtualListSize)
				return;
			if (select)
				SelectedIndices.Add(index);
			else
				SelectedIndices.Remove(index);
		}

		/// <summary>Redraws one row after its data changed; with <paramref name="now"/> the paint happens at once.</summary>
		public void RepaintItem(int index, bool now)
		{
			if (index < 0 || index >= VirtualListSize)
				return;
			// Only that row's rectangle is invalidated; Update then paints it before returning
			// instead of on the next paint message.
			Invalidate(GetItemRect(index));
			if (now)
				Update();
		}

		/// <summary>The row under the point (-1 for none) and its column; onStateImage is true over the row's first image.</summary>
		public int HitTest(int x, int y, out bool onStateImage, out int column)
		{
			onStateImage = false;
			column = -1;
			ListViewHitTestInfo info = HitTest(x, y);
			if (info.Item == null)
				return -1;
			int left = info.Item.Bounds.Left;
			// Columns are found by adding widths in Columns order from the row's left edge; a
			// point past the last column leaves column at -1. Example: widths 100 and 80, row left
			// 0, x=130 gives column 1.
			for (int col = 0; col < Columns.Count; col++) {
				if (x >= left && x < left + Columns[col].Width) {
					column = col;
					break;
				}
				left += Columns[col].Width;
			}
			// The image area starts 2 pixels into column 0, as in OnDrawSubItem, and is 16 wide
			// without an image list. Example: row left 0, x=10: 2 <= 10 < 18, so onStateImage is
			// true.
			int imageWidth = SmallImageList != null ? SmallImageList.ImageSize.Width : 16;
			int start = info.Item.Bounds.Left + 2;
			onStateImage = column == 0 && x >= start && x < start + imageWidth;
			return info.Item.Index;
		}

		/// <summary>
		/// Same hit test, with the column dropped.
		/// </summary>
		public int HitTest(int x, int y, ref bool onStateImage)
		{
			int column;
			return HitTest(x, y, out onStateImage, out column);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				foreach (Font font in fonts.Values)
					font.Dispose();
				fonts.Clear();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>Sort-arrow images in a VirtualListView's column headers.</summary>
	public static class ListViewUtils
	{
		public static void Initialize(VirtualListView listView, ImageList imageList)
		{
			// The same image list serves the header arrows and the rows' images in OnDrawSubItem.
			listView.SmallImageList = imageList;
			ClearHeaderImages(listView);
		}

		public static void SetHeaderImage(ColumnHeader column, int imageIndex)
		{
			column.ImageIndex = imageIndex;
			// The whole list is invalidated because headers are painted by the list's
			// OnDrawColumnHeader.
			if (column.ListView != null)
				column.ListView.Invalidate();
		}

		public static void ClearHeaderImages(VirtualListView listView)
		{
			foreach (ColumnHeader column in listView.Columns)
				column.ImageIndex = -1;
			listView.Invalidate();
		}
	}
}
