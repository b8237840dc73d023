/*
 * Abstract base for custom-drawn list cells. Subclasses paint themselves in Draw from the cell
 * rectangle and the column header and may supply a hover cursor. The owner raises the click and
 * double-click events through the Invoke methods.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elderix.Suite.GuiLib
{
    public abstract class AListSubItem : ListViewItem.ListViewSubItem
    {
        public event EventHandler Clicked;
        public event EventHandler DoubleClicked;

        public virtual Cursor HoverCursor
        {
            get
            {
                return Cursors.Default;
            }
        }

        public AListSubItem(string text)
        {
            Text = text;
        }

        public abstract void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader);
        public virtual void OnMouseOver() { }

        /// <summary>
        /// Raises the event with null EventArgs, so handlers must not use that argument.
        /// </summary>
        public void InvokeClicked()
        {
            if(Clicked != null) Clicked(this, null);
        }

        public void InvokeDoubleClicked()
        {
            if(DoubleClicked != null) DoubleClicked(this, null);
        }
    }
}
