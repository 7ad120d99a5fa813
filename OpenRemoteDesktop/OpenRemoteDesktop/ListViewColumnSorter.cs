/*
 * IComparer for a ListView sorter that compares the text of the SortColumn subitem of two items,
 * ignoring case, and reverses the result for descending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace OpenRemoteDesktop
{
    /// <summary>
    /// Sorts list view items by the text of one column, in the given order.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();

        public int SortColumn = 0;
        public SortOrder Order = SortOrder.None;

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            // SortColumn must be a valid subitem index in both items.
            int result = comparer.Compare(itemX.SubItems[SortColumn].Text, itemY.SubItems[SortColumn].Text);
            if (Order == SortOrder.Ascending)
                return result;
            if (Order == SortOrder.Descending)
                return -result;
            // With SortOrder.None every pair compares equal.
            return 0;
        }
    }
}
