/*
 * Dialog for picking a download priority: on load it checks the radio button matching
 * initialPriority, and each CheckedChanged handler writes its priority into the static
 * CAutodownloads.toBeSetPriority, which callers read after the dialog closes with OK or Cancel.
 */
using System;
using System.Windows.Forms;

namespace OperationsDownloads
{
    public partial class CChoosePriority : Form
    {
        public CChoosePriority()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting Checked here raises CheckedChanged, so opening with initialPriority 2 already
        /// writes PRIORITY_LOW to toBeSetPriority; PRIORITY_NONE or any unmatched value leaves
        /// every button unchecked and toBeSetPriority unchanged.
        /// </summary>
        private void formChoosePriority_Load(object sender, EventArgs e)
        {
            if (this.initialPriority == CChoosePriority.PRIORITY_HIGH)
            {
                this.rbHigh.Checked = true;
                return;
            }
            if (this.initialPriority == CChoosePriority.PRIORITY_NORMAL)
            {
                this.rbNormal.Checked = true;
                return;
            }
            if (this.initialPriority == CChoosePriority.PRIORITY_LOW)
            {
                this.rbLow.Checked = true;
            }
        }

        private void rbHigh_CheckedChanged(object sender, EventArgs e)
        {
            CAutodownloads.toBeSetPriority = CChoosePriority.PRIORITY_HIGH;
        }

        private void rbNormal_CheckedChanged(object sender, EventArgs e)
        {
            CAutodownloads.toBeSetPriority = CChoosePriority.PRIORITY_NORMAL;
        }

        private void rbLow_CheckedChanged(object sender, EventArgs e)
        {
            CAutodownloads.toBeSetPriority = CChoosePriority.PRIORITY_LOW;
        }

        /// <summary>
        /// Set by the caller before the dialog is shown; -1 preselects nothing.
        /// </summary>
        public int initialPriority = CChoosePriority.PRIORITY_NONE;

        public static readonly int PRIORITY_LOW = 2;

        public static readonly int PRIORITY_NORMAL = 1;

        public static readonly int PRIORITY_HIGH = 0;

        public static readonly int PRIORITY_NONE = -1;
    }
}
