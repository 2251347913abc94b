/*
 * Orders ListView rows by the text of one sub-item column, ascending or descending, and can be
 * used wherever a non-generic IComparer is accepted.
 */
using System.Collections;
using System.Windows.Forms;
namespace DraviLix
{
    /// <summary>
    /// ListViewItemComparer class implements the method of string comparison  for List View item.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int m_nColumn;
        private SortOrder m_Order;
        public ListViewItemComparer()
        {
            m_nColumn = 0;
            m_Order = SortOrder.Ascending;
        }
        public ListViewItemComparer(int _Column, SortOrder _Order)
        {
            m_nColumn = _Column;
            m_Order = _Order;
        }
        public int Compare(object First, object Second)
        {
            int result = -1;
            // Both arguments must be ListViewItems with a sub-item at m_nColumn. For example,
            // "apple" vs "banana" gives a negative value, which the descending branch flips to
            // positive.
            result = string.Compare(((ListViewItem)First).SubItems[m_nColumn].Text, ((ListViewItem)Second).SubItems[m_nColumn].Text);
            if (m_Order == SortOrder.Descending) result *= -1;
            return result;
        }

    }
}
