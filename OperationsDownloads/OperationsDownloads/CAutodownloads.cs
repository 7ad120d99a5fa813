using System;

namespace OperationsDownloads
{
    /// <summary>
    /// The downloads page's share with CChoosePriority (the page itself is not in this folder):
    /// the priority chosen in the dialog, to be set on the selected downloads.
    /// </summary>
    public class CAutodownloads
    {
        public static int toBeSetPriority = CChoosePriority.PRIORITY_NONE;
    }
}
