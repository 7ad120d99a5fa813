using System;
using System.Drawing;

namespace StatisticsUI.DashboardPanels
{
    /// <summary>
    /// The colours of the vulnerability level categories that the dashboard tiles share. (The
    /// computers by vulnerability level tile itself is not in this folder.)
    /// </summary>
    public class ComputersByVulnLevelPanel
    {
        public static readonly Color HIGH_VULNLEVEL_COLOR = Color.FromArgb(204, 0, 0);
        public static readonly Color MEDIUM_VULNLEVEL_COLOR = Color.FromArgb(255, 153, 0);
        public static readonly Color LOW_VULNLEVEL_COLOR = Color.FromArgb(51, 153, 51);
        public static readonly Color NA_VULNLEVEL_COLOR = Color.Gray;
    }
}
