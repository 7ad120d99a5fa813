// CommonUtils.HeaderPanel: the band at the top of a page: its Text in large bold type over a
// gradient from the window colour to the page's colour. The page's .resx gives text, place and size.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CommonUtils.HeaderPanel
{
	public class HeaderPanel : Panel
	{
		public HeaderPanel()
		{
			Dock = DockStyle.Top;
			Height = 48;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Width > 0 && Height > 0)
				using (Brush brush = new LinearGradientBrush(ClientRectangle, SystemColors.Window, SystemColors.Control, LinearGradientMode.Horizontal))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			using (Font font = new Font(Font.FontFamily, Font.Size + 4, FontStyle.Bold))
				TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(12, 0, Width - 24, Height), ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
			base.OnPaint(e);
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}
	}
}
