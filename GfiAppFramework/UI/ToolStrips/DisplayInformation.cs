/*
 * Supplies theme colours from the WinForms ProfessionalColors, which follow the system colours.
 * Each read of ColorTable builds a new ThemeColorTable and nothing is cached, so every paint gets
 * the current values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GfiAppFramework.UI.ToolStrips
{
    /// <summary>The theme colours, taken from the current system colours on every access.</summary>
    public static class DisplayInformation
    {
        public static ThemeColorTable ColorTable
        {
            get { return new ThemeColorTable(); }
        }
    }

    public class ThemeColorTable
    {
        public Color MenuStripBackground
        {
            get { return ProfessionalColors.MenuStripGradientBegin; }
        }

        public Color TabStripBackground
        {
            get { return ProfessionalColors.ToolStripGradientBegin; }
        }

        public Color Border
        {
            get { return ProfessionalColors.ToolStripBorder; }
        }
    }
}
