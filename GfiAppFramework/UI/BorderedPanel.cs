/*
 * Two WinForms containers that draw a one-pixel border in the theme border colour unless Border is
 * None. BorderedPanel paints only that border. DashboardPanel also paints a 22-pixel header, with
 * an optional 16x16 image and then its Text in bold, and reserves that strip through Padding so
 * that the docked pnlClient fills the area under it. Both turn on ResizeRedraw so the border
 * follows every resize, and each property that changes the look calls Invalidate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GfiAppFramework.UI.ToolStrips;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// Paint code only checks for None, so any other value draws the full border.
    /// </summary>
    public enum BorderType { None, FULL_BORDER }

    /// <summary>A panel with a thin border around its edge unless Border is None.</summary>
    public class BorderedPanel : Panel
    {
        private BorderType border = BorderType.FULL_BORDER;

        public BorderedPanel()
        {
            // Without ResizeRedraw a resize repaints only the uncovered strip, and the old right
            // and bottom border lines would stay on screen.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public BorderType Border
        {
            get { return border; }
            set { border = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The rectangle ends at Width - 1 and Height - 1 so the right and bottom lines fall
            // inside the control: a 100x50 panel gets lines on columns 0 and 99 and rows 0 and 49.
            if (border != BorderType.None)
                using (Pen p = new Pen(DisplayInformation.ColorTable.Border))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>
    /// A dashboard tile: a header with an image and the tile's text, and pnlClient under it.
    /// ColoumnSpan is the number of grid columns the tile takes in its container.
    /// </summary>
    public class DashboardPanel : UserControl
    {
        protected Panel pnlClient;
        private BorderType border = BorderType.FULL_BORDER;
        private bool expanded = true;
        private int coloumnSpan = 1;
        private Image image;
        private const int HeaderHeight = 22;

        public DashboardPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            pnlClient = new Panel();
            pnlClient.Dock = DockStyle.Fill;
            pnlClient.Name = "pnlClient";
            // The top padding keeps the docked pnlClient below the painted header, and the 1-pixel
            // sides keep it off the border.
            Padding = new Padding(1, HeaderHeight, 1, 1);
            Controls.Add(pnlClient);
        }

        public BorderType Border
        {
            get { return border; }
            set { border = value; Invalidate(); }
        }

        public int ColoumnSpan
        {
            get { return coloumnSpan; }
            // Only stores the value; nothing here repaints or lays out again.
            set { coloumnSpan = value; }
        }

        /// <summary>A collapsed tile shows only its header.</summary>
        public bool Expanded
        {
            get { return expanded; }
            // Only the client panel is hidden; the height of the tile itself is not changed here.
            set { expanded = value; pnlClient.Visible = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 4;
            if (image != null)
            {
                // The 16-pixel image is centred in the 22-pixel header at y (22 - 16) / 2 = 3, and
                // the text then starts at x 24 instead of 4.
                e.Graphics.DrawImage(image, x, (HeaderHeight - 16) / 2, 16, 16);
                x += 20;
            }
            // The bold font is built from the control's current Font on each paint and disposed
            // right after drawing.
            using (Font f = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, Text, f, new Rectangle(x, 0, Width - x, HeaderHeight),
                    ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (border != BorderType.None)
                using (Pen p = new Pen(DisplayInformation.ColorTable.Border))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
        }
    }
}
