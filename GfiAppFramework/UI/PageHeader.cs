/*
 * Draws a header made of an image, a one-line title and a word-wrapped description. Setting the
 * text, the fonts or the image calls Recalculate, which records the current size and calls
 * CalculateRects. CalculateRects lays out the three rectangles inside Padding and invalidates.
 * OnPaint only draws into those stored rectangles. OnResize recalculates only when the size
 * differs from the one recorded at the last Recalculate. TitleColor does not affect layout, so it
 * only repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GfiAppFramework.UI
{
    /// <summary>
    /// The header of a page or dialog: an optional image, a title and a description under it.
    /// Docks to the top of its parent.
    /// </summary>
    public class PageHeader : UserControl
    {
        /// <summary>
        /// Set by CalculateRects and read by OnPaint; an override of CalculateRects has to fill all
        /// three.
        /// </summary>
        protected Rectangle imageRect;
        protected Rectangle titleRect;
        protected Rectangle descriptionRect;
        // Cap on the description height.
        protected int maxHeight = 60;

        private string title = "";
        private string description = "";
        private Font titleFont = new Font("Microsoft Sans Serif", 14F);
        private Font descriptionFont = new Font("Microsoft Sans Serif", 8F);
        private Color titleColor = SystemColors.ControlText;
        private Image imageMain;
        /// <summary>
        /// The size at the last Recalculate, which OnResize compares against.
        /// </summary>
        private Size calculatedSize;

        public PageHeader()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Dock = DockStyle.Top;
            // 13 pixels of inset on the left, top and right, and 3 at the bottom.
            Padding = new Padding(13, 13, 13, 3);
            MinimumSize = new Size(100, 50);
            BackColor = Color.White;
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; Recalculate(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value ?? ""; Recalculate(); }
        }

        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; Recalculate(); }
        }

        public Font DescriptionFont
        {
            get { return descriptionFont; }
            set { descriptionFont = value; Recalculate(); }
        }

        public Color TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; Invalidate(); }
        }

        public Image ImageMain
        {
            get { return imageMain; }
            set { imageMain = value; Recalculate(); }
        }

        /// <summary>
        /// Places the image at the top left inside the padding, the title to its right (or at the
        /// left without an image) and the description under the title.
        /// </summary>
        protected virtual void CalculateRects()
        {
            int left = Padding.Left;
            int top = Padding.Top;
            // Clamped at zero so a control narrower than its padding does not give negative
            // widths.
            int width = Math.Max(0, Width - Padding.Left - Padding.Right);
            imageRect = (ImageMain == null) ? new Rectangle(left, top, 0, 0)
                : new Rectangle(left, top, ImageMain.Width, ImageMain.Height);
            // With a left padding of 13 and a 32-pixel image, the image spans x 13 to 45 and the
            // text starts at 55.
            int textLeft = (ImageMain == null) ? left : imageRect.Right + 10;
            // With a control width of 300, width is 274, so textWidth is 13 + 274 - 55 = 232; it
            // reaches the inner right edge.
            int textWidth = Math.Max(0, left + width - textLeft);
            Size titleSize = TextRenderer.MeasureText(Title, TitleFont);
            // The title is measured as one line, and its width is capped at the room to the right.
            titleRect = new Rectangle(textLeft, top, Math.Min(titleSize.Width, textWidth), titleSize.Height);
            Size descriptionSize = TextRenderer.MeasureText(Description, DescriptionFont,
                new Size(Math.Max(1, textWidth), int.MaxValue), TextFormatFlags.WordBreak);
            descriptionRect = new Rectangle(textLeft, titleRect.Bottom + 2, textWidth,
                Math.Min(descriptionSize.Height, maxHeight));
            Invalidate();
        }

        private void Recalculate()
        {
            // The size is recorded before CalculateRects runs, so a resize made during the
            // calculation differs from it and triggers OnResize again.
            calculatedSize = Size;
            CalculateRects();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Only a real change of size recalculates: CalculateRects may set the height itself.
            if (Size != calculatedSize)
                Recalculate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ImageMain != null)
                e.Graphics.DrawImage(ImageMain, imageRect);
            TextRenderer.DrawText(e.Graphics, Title, TitleFont, titleRect, TitleColor,
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
            TextRenderer.DrawText(e.Graphics, Description, DescriptionFont, descriptionRect, ForeColor,
                TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }
    }
}
