/*
 * Page header that, when a main image is set, lays out the image, title and description itself and
 * then sets its own height to fit them, plus a one-pixel sunken label docked at the bottom as a
 * separator; with no image the base layout is used unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace bralavio
{
    /// <summary>
    /// Provides the standard page header used throughout the application framework.  The header
    /// will dock to the top of its parent container.
    /// </summary>
    public class PageHeaderEx : GfiAppFramework.UI.PageHeader
    {
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public PageHeaderEx()
        {
            InitializeComponent();
        }

        protected override void CalculateRects()
        {

            if (ImageMain == null)
            {
                base.CalculateRects();
            }
            else
            {
                Graphics g = Graphics.FromHwnd(Handle);

                Rectangle textBoundsRect = new Rectangle(Padding.Left, Padding.Top, 0, 0);

                textBoundsRect.Width = Width - textBoundsRect.Left - Padding.Right;

                // This height is only provisional and is replaced near the end, once the
                // description's real bottom is known.
                textBoundsRect.Height = Height + 9 - textBoundsRect.Top - Padding.Bottom;

                imageRect = new Rectangle(textBoundsRect.Left, textBoundsRect.Top,
                    (ImageMain == null) ? 32 : ImageMain.Width, (ImageMain == null) ? 32 : ImageMain.Height);

                Size titleSize = TextRenderer.MeasureText(Title, TitleFont);

                // The title sits 10 pixels right of the image and 1 pixel below the top padding,
                // and its width is clamped to the bounds' width minus the title's left edge.
                titleRect = new Rectangle(imageRect.Right + 10, textBoundsRect.Top + 1, titleSize.Width, titleSize.Height);
                titleRect.Width = Math.Min(titleSize.Width, textBoundsRect.Width - titleRect.Left);

                //  Calculate the size of the description.
                SizeF descriptionSize = g.MeasureString(Description, DescriptionFont,
                    textBoundsRect.Width);

                // The description's top is the image bottom less its measured height, counted as
                // at most 24. With a 32-pixel image, top padding 3 and a 15-pixel description, the
                // top is 20. A taller description starts at 11, and its height is capped at
                // maxHeight.
                descriptionRect = new Rectangle(titleRect.Left, (int)(imageRect.Height + Padding.Top - Math.Min(24f, descriptionSize.Height)),
                    textBoundsRect.Width - titleRect.Left, Math.Min((int)Math.Ceiling(descriptionSize.Height), maxHeight));

                // The new Height adds the padding, the separator label's height and 9 pixels to
                // this measured text height.
                textBoundsRect.Height = descriptionRect.Bottom - textBoundsRect.Top;

                // Deduct the painted offsets and recalcualte
                Height = Padding.Top + textBoundsRect.Height + Padding.Bottom + label1.Height + 9;

                this.Refresh();

            }  

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(13, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1017, 1);
            this.label1.TabIndex = 0;
            // 
            // PageHeaderEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "PageHeaderEx";
            this.Size = new System.Drawing.Size(1043, 67);
            this.ResumeLayout(false);
        }
    }
}
