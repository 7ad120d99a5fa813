/*
 * Panel that fills its client area with the shared color table's tab-strip background, outlines it
 * in the table's border color, and on every paint gives child Labels and PictureBoxes that same
 * background so they blend in.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using GfiAppFramework.UI.ToolStrips;

namespace bralavio
{
    /// <summary>
    /// Provides a panel with a gray, rounded border around its edge.  Panel is meant to 
    /// hold buttons and Labels
    /// </summary>
    public class BorderedPanelEx : Panel
    {

        private System.ComponentModel.IContainer components = null;
        public BorderedPanelEx()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // One pixel comes off each size because DrawRectangle covers one pixel more than the
            // rectangle's width and height, so a 100×40 panel's outline ends on its last visible
            // column and row.
            Rectangle outer = new Rectangle(0, 0, Width - 1, Height - 1);

            pe.Graphics.FillRectangle(new SolidBrush(DisplayInformation.ColorTable.TabStripBackground), outer);
            pe.Graphics.DrawRectangle(new Pen(DisplayInformation.ColorTable.Border), outer);
            // Labels or PictureBoxes added later match only after the next repaint, and other
            // control types keep their own colors.
            foreach (Control control in Controls)
            {
                if (control is System.Windows.Forms.Label)
                    control.BackColor = DisplayInformation.ColorTable.TabStripBackground;

                if (control is System.Windows.Forms.PictureBox)
                    control.BackColor = DisplayInformation.ColorTable.TabStripBackground;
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
            this.SuspendLayout();
            // 
            // BorderedPanelEx
            // 
            this.ResumeLayout(false);

        }
    }
}
