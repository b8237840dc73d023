/*
 * A ListView row bound to an arbitrary data object. Its subitems are rebuilt from the owning
 * list's AColumnHeader callbacks whenever the data is set. Subitems that host WinForms controls
 * are added as children of the list view so their Draw can place them over the cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    public class AListItem : ListViewItem
    {
        public Object Data
        {
            get
            {
                return m_data;
            }
            // Setting Data rebuilds every subitem, so a change made inside the same object only
            // shows after Data is assigned again.
            set
            {
                m_data = value;
                FillWithData();
            }
        }

        public AListView ParentListView
        {
            get
            {
                return m_listView;
            }
        }

        public bool Filtered
        {
            get
            {
                return m_filtered;
            }
            set
            {
                m_filtered = value;
            }
        }

        public AListItem(AListView listView, Object data)
            : base()
        {
            m_listView = listView;
            m_data = data;
            FillWithData();
        }

        /// <summary>
        /// Hosted controls are detached from the list view before the subitems are cleared;
        /// otherwise they would remain children of the list view.
        /// </summary>
        protected void FillWithData()
        {
            // Removed old subitem controls.
            foreach(ListViewSubItem item in SubItems)
            {
                if(item is AListSubItemControl)
                {
                    m_listView.Controls.Remove(((AListSubItemControl)item).SubItemControl);
                }
            }
            SubItems.Clear();

            // Generate subitems with new data.
            foreach(AColumnHeader column in m_listView.Columns)
            {
                AListSubItem subItem = column.GetSubItemData(m_data);
                if(subItem == null)
                {
                    subItem = new AListSubItemText("");
                }

                // Hosted controls start hidden; the subitem's Draw shows and positions them when
                // the cell is painted.
                if(subItem is AListSubItemControl)
                {
                    ((AListSubItemControl)subItem).SubItemControl.Visible = false;
                    m_listView.Controls.Add(((AListSubItemControl)subItem).SubItemControl);
                }

                // The first subitem slot is the item's own cell, so column 0 replaces it instead
                // of appending.
                if(column.Index == 0) SubItems[0] = subItem;
                else SubItems.Add(subItem);
            }
        }

        /// <summary>
        /// Hosted controls are detached while the list view reference is still usable, and only
        /// then is the row removed.
        /// </summary>
        public override void Remove()
        {
            // Removed subitem controls.
            foreach(ListViewSubItem item in SubItems)
            {
                if(item is AListSubItemControl)
                {
                    m_listView.Controls.Remove(((AListSubItemControl)item).SubItemControl);
                }
            }
            SubItems.Clear();
            base.Remove();
        }

        private Object m_data;
        private AListView m_listView;
        private bool m_filtered;
    }
}
