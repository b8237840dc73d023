/*
 * Sorts list view rows by the cell in one column, in ascending or descending order. Each cell
 * first becomes a string: combo-box cells use the selected item's text, and date cells use their
 * tick count. The pair is then compared as decimals if both parse, else as dates if both parse,
 * else as plain strings.
 */
using System;
using System.Collections;

using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    public class ListViewItemComparer : IComparer
    {
        public ListViewItemComparer(int column, SortOrder order)
        {
            m_col = column;
            m_order = order;
        }
        public int Compare(object x, object y)
        {
            int returnVal = 0;
            try
            {

                String str1 = ((ListViewItem)x).SubItems[m_col].Text;
                String str2 = ((ListViewItem)y).SubItems[m_col].Text;

                // Only x's cell type picks the branch, and y's cell is cast to the same kind. If
                // it is not that kind, the exception is caught below and the pair counts as equal.
                if(((ListViewItem)x).SubItems[m_col] is AListSubItemControl)
                {
                    Control control = ((AListSubItemControl)((ListViewItem)x).SubItems[m_col]).SubItemControl;
                    if((control is ComboBox) && (((ComboBox)control).SelectedItem != null))
                    {
                        str1 = ((ComboBox)control).SelectedItem.ToString();
                    }
                    control = ((AListSubItemControl)((ListViewItem)y).SubItems[m_col]).SubItemControl;
                    if((control is ComboBox) && (((ComboBox)control).SelectedItem != null))
                    {
                        str2 = ((ComboBox)control).SelectedItem.ToString();
                    }
                }
                else if(((ListViewItem)x).SubItems[m_col] is AListSubItemDateTime)
                {
                    // Tick counts parse as decimals, so dates sort chronologically whatever their
                    // display format.
                    str1 = ((AListSubItemDateTime)((ListViewItem)x).SubItems[m_col]).Data.Ticks.ToString();
                    str2 = ((AListSubItemDateTime)((ListViewItem)y).SubItems[m_col]).Data.Ticks.ToString();
                }

                decimal d1, d2;
                DateTime t1, t2;

                // Numeric parsing comes first, so "9" sorts before "10" instead of after it, as
                // plain string order would put it.
                if(decimal.TryParse(str1, out d1) && decimal.TryParse(str2, out d2))
                {
                    returnVal = decimal.Compare(d1, d2);
                }
                else if(DateTime.TryParse(str1, out t1) && DateTime.TryParse(str2, out t2))
                {
                    returnVal = DateTime.Compare(t1, t2);
                }
                else
                {
                    returnVal = String.Compare(str1, str2);
                }

                // Descending order simply negates the result.
                if(m_order == SortOrder.Descending)
                    returnVal = -returnVal;
            }
            catch(Exception e)
            {
                // Any failure, such as a column index beyond the row's subitems, is printed to the
                // console, and the pair is treated as equal by returning 0.
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
            return returnVal;
        }

        private int m_col;
        private SortOrder m_order;
    }
}
