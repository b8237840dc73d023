/*
 * An owner-drawn ListView in Details view that draws its own header and selection bar, sorts by
 * the clicked column, filters rows by column and offers right-click menus on rows and on the
 * header. A nested NativeWindow subclasses the native header once the list's handle exists. It
 * blocks cursor and double-click handling over hidden columns, widens a hovered column that asks
 * to be magnified, taking the extra width from a chosen donor column, and opens the column menu on
 * right-click. Filtering moves rows that fail a column check out of Items into a private list and
 * brings back rows that pass. Sorting and filtering share the current column and order, and bulk
 * changes remove the sorter first and reinstall it afterwards so the rows are sorted once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
  [DesignerCategory("ListView")]
  public class AListView : ListView
  {
    #region Events
    /// <summary>
    /// Raised on right mouse-up after the row menu has been cleared, with null event args, so
    /// handlers can add their own items to ContextMenu before the built-in ones are appended.
    /// </summary>
    public event EventHandler ContextMenuOpening;
    /// <summary>
    /// Forwarded for every item clicked in the shared menu, before the built-in actions for that
    /// item run.
    /// </summary>
    public event ToolStripItemClickedEventHandler ContextMenuItemClicked;
    /// <summary>
    /// Raised with null args when the manage-columns item is picked; the list itself does no column
    /// management.
    /// </summary>
    public event EventHandler ManageColumnsClicked;
    /// <summary>
    /// Raised from OnDrawItem only while View is Tile, before the base drawing runs.
    /// </summary>
    public event DrawListViewItemEventHandler DrawTileItem;
    #endregion

    #region constants
    /// <summary>
    /// Flags are tested with &amp; against m_allowed to decide which column-management items the
    /// menus show; the zero default shows neither.
    /// </summary>
    [Flags]
    public enum AllowedFunctions
    {
      ManageColumns  = 1 << 5,
      ResetColumns   = 1 << 9
    }
    #endregion

    #region members
    /// <summary>
    /// Column the header arrow is drawn on and that the sorter compares; it starts at 0, so column
    /// 0 shows an arrow before any sort is chosen.
    /// </summary>
    private int m_sortingColumnIdx;
    private bool m_sortOnClick = true;
    private AListView.AllowedFunctions m_allowed;
    /// <summary>
    /// Created in OnCreateControl and null before the handle exists, which OnResize checks.
    /// </summary>
    private AListView.HeaderControl m_hdrCtrl;
    private ContextMenuStrip contextMenu = new ContextMenuStrip();
    /// <summary>
    /// Column hit by the last header right-click; the sort, align and best-fit menu handlers use
    /// it. It holds -1 when the click hit no column.
    /// </summary>
    private int m_selColumn = -1;
    /// <summary>
    /// Filter value last applied, or null when none is active; together with m_filtColumnIdx it
    /// decides whether "show all" has rows to restore.
    /// </summary>
    private object m_filter = null;
    private SortOrder m_sortingOrder = SortOrder.Ascending;
    /// <summary>
    /// One pixel wide image list set as StateImageList; RowHeight changes its image height, which
    /// is how the row height is controlled.
    /// </summary>
    private ImageList dummyList = new ImageList();
    private Color m_selectionColor = ASDesign.ColorBackListSelectionBar;
    /// <summary>
    /// Column that gives up width while another column is magnified on hover; null means no column
    /// shrinks.
    /// </summary>
    private AColumnHeader m_widthDonatingColumn = null;
    private int m_rowHeight = 18;
    private int m_filtColumnIdx = -1;
    /// <summary>
    /// Rows taken out of Items by the active filter, each with Filtered set to true.
    /// </summary>
    private List<AListItem> m_filteredItems = new List<AListItem>();
    
    private bool m_showCellToolTips = false;
    private ToolTip m_toolTip = null;
    /// <summary>
    /// Size at the previous resize, used to compute the width change passed to the header.
    /// </summary>
    private Size m_lastSize;

    internal readonly static ImageList ColumnImageList = new ImageList();
    /// <summary>
    /// Static bitmaps loaded once and shared by all instances for header drawing.
    /// </summary>
    private static Bitmap bmpTableHeader = Elderix.Suite.GuiLib.Properties.Resources.table_header;
    private static Bitmap bmpTableHeaderSpacer = Elderix.Suite.GuiLib.Properties.Resources.table_header_spacer;
    private static Bitmap bmpSortingUp = Elderix.Suite.GuiLib.Properties.Resources.sortingUp;
    private static Bitmap bmpSortingDown = Elderix.Suite.GuiLib.Properties.Resources.sortingDown;
    #endregion

    #region Context Menu
    /// <summary>
    /// OnMouseUp and ShowColumnContextMenu place these items into the one shared contextMenu.
    /// OnContextMenuItemClicked picks an action by comparing the clicked item with these
    /// references, and the three align items use their own Click handler.
    /// </summary>
    public ToolStripMenuItem tsMenuItemManageColumns = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemResetColumns = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemSortAsc = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemSortDesc = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemGroupBy = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemAlignement = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemAlignLeft = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemAlignCenter = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemAlignRight = new ToolStripMenuItem();
    public ToolStripMenuItem tsMenuItemBestFit = new ToolStripMenuItem();
    #endregion

    #region Properties

    [Browsable(false)]
    public AListView.AllowedFunctions Allowed
    {
      // Combination of AllowedFunctions flags read each time a menu is built, so a change shows up
      // on the next right-click.
      get { return m_allowed; }
      set { m_allowed = value; }
    }
    [Browsable(false)]
    public ContextMenuStrip ContextMenu
    {
      get { return this.contextMenu; }
    }
    public int SortingColumnIndex
    {
      get { return m_sortingColumnIdx; }
      set { m_sortingColumnIdx = value; }
    }

    public SortOrder SortingOrder
    {
      get { return m_sortingOrder; }
      set { m_sortingOrder = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color SelectedItemColor
    {
      get { return m_selectionColor; }
      set
      {
        // Invalidate repaints the rows so the selection bar takes the new colour at once.
        m_selectionColor = value;
        Invalidate();
      }
    }
    /// <summary>
    /// Returns the internal list itself rather than a copy.
    /// </summary>
    [Browsable(false), ReadOnly(true)]
    public ICollection<AListItem> FilteredItems
    {
      get { return m_filteredItems;  }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int RowHeight
    {
      get { return m_rowHeight; }
      set
      {
        // A value of 256 or more is ignored and the height stays the same. An accepted value
        // resizes the dummy state images and repaints.
        if (value < 256)
        {
          m_rowHeight = value;
          dummyList.ImageSize = new Size(1, m_rowHeight);
          Invalidate();
        }
      }
    }
    /// <summary>
    /// Hidden from designer serialization, so designer code does not write these values and the
    /// ASDesign values set in the constructor stay in effect.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Font Font
    {
      get { return base.Font; }
      set { base.Font = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }
    
    /// <summary>
    /// Hides the base property only to mark it as not serialized; reads and writes go straight to
    /// the base.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowColumnReorder
    {
      get { return base.AllowColumnReorder; }
      set { base.AllowColumnReorder = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool OwnerDraw
    {
      get { return base.OwnerDraw; }
      set { base.OwnerDraw = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BorderStyle BorderStyle
    {
      get { return base.BorderStyle; }
      set { base.BorderStyle = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnHeaderStyle HeaderStyle
    {
      get { return base.HeaderStyle; }
      set { base.HeaderStyle = value; }
    }

    public bool SortOnClick
    {
      get { return m_sortOnClick; }
      set { m_sortOnClick = value; }
    }
    public bool ShowCellToolTips
    {
      get { return m_showCellToolTips; }
      set { m_showCellToolTips = value; }
    }

    [Browsable(false)]
    public AColumnHeader WidthDonatingColumn
    {
      get { return m_widthDonatingColumn; }
      set
      {
        // Only a column already in Columns is accepted. Any other value, null included, is
        // ignored, so this setter cannot clear the donor once it is set.
        bool found = false;
        foreach (AColumnHeader col in this.Columns)
        {
          if (col == value)
          {
            found = true;
            break;
          }
        }
        if (found)
        {
          m_widthDonatingColumn = value;
        }
      }
    }
    #endregion

    #region Construction / destruction

    public AListView()
    {
      // Applies the ASDesign theme and forces owner-drawn Details view with full-row selection;
      // OnDrawSubItem and OnDrawColumnHeader rely on these settings.
      DoubleBuffered = true;

      this.OwnerDraw = true;
      this.AllowColumnReorder = true;
      this.FullRowSelect = true;
      this.GridLines = true;
      this.View = View.Details;
      this.ListViewItemSorter = null;
      this.BackColor = ASDesign.ColorBackContainer;
      this.ForeColor = ASDesign.ColorTextListItem;
      this.Font = ASDesign.FontListViewItems;
      this.RowHeight = ASDesign.ListViewRowHeight;
      this.BorderStyle = BorderStyle.None;
      this.HeaderStyle = ColumnHeaderStyle.Clickable;
      // The dummy list as StateImageList is what makes RowHeight take effect on the rows.
      this.StateImageList = this.dummyList;
      
      // Initialize controls
      tsMenuItemManageColumns.Text = "Select columns..!";
      tsMenuItemResetColumns.Text = "Reset columns";
      tsMenuItemSortAsc.Text = "Sort ascending";
      tsMenuItemSortDesc.Text = "Sort descending";
      tsMenuItemGroupBy.Text = "Group by this column";
      tsMenuItemAlignement.Text = "Alignement";
      tsMenuItemAlignLeft.Text = "Align left";
      tsMenuItemAlignCenter.Text = "Align center";
      tsMenuItemAlignRight.Text = "Align right";
      tsMenuItemBestFit.Text = "Best fit";
      // All three align items share one handler, which tells them apart by reference.
      tsMenuItemAlignLeft.Click += this.OnMenuItemAlignClick;
      tsMenuItemAlignRight.Click += this.OnMenuItemAlignClick;
      tsMenuItemAlignCenter.Click += this.OnMenuItemAlignClick;


      // Every item click in the shared menu goes through OnContextMenuItemClicked, whichever
      // method built that menu.
      this.contextMenu.ItemClicked += new ToolStripItemClickedEventHandler(this.OnContextMenuItemClicked);

      this.m_toolTip = new ToolTip();

      RowHeight = m_rowHeight;

      // Stores the starting size so the first resize yields the width change from the constructed
      // size.
      m_lastSize = this.Size;
      this.Resize += this.OnResize;
    }

    void OnResize(object sender, EventArgs e)
    {
      // Passes the width change to the header so a magnified column is put back when the list
      // resizes; for example, a width going from 400 to 450 passes 50. The header ignores a change
      // of zero.
      if (m_hdrCtrl != null)
      {
        int diff = this.Width - m_lastSize.Width;
        m_hdrCtrl.AddWidth(diff);
      }
      m_lastSize = this.Size;
    }

    #endregion

    protected override void OnColumnClick(ColumnClickEventArgs e)
    {
      base.OnColumnClick(e);
      if (m_sortOnClick)
      {
        // A different column, or the same column while it is sorted descending, sorts ascending;
        // only the column already sorted ascending flips to descending. For example, with column 2
        // ascending, clicking 2 gives descending and clicking 3 gives column 3 ascending.
        if ((m_sortingColumnIdx != e.Column) ||
            (m_sortingOrder == SortOrder.Descending))
        {
          SortByColumn(e.Column, SortOrder.Ascending);
        }
        else
        {
          SortByColumn(e.Column, SortOrder.Descending);
        }
        // After the sort, the list scrolls so the first selected row is at the top.
        if (this.SelectedItems.Count > 0)
        {
          TopItem = SelectedItems[0];
        }
      }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      Form frm = this.FindForm();
      if (frm != null)
      {
        // Acts only while a cell tooltip is showing on the form.
        if (m_toolTip.GetToolTip(frm) != null &&
           (m_toolTip.GetToolTip(frm).Length > 0))
        {
          Point mousePos = Control.MousePosition;
          Point frmLoc = frm.Location;

          // Shifts the screen position by the form's location before asking the form which child
          // lies under the pointer.
          mousePos.X = mousePos.X - frmLoc.X;
          mousePos.Y = mousePos.Y - frmLoc.Y;
          // Check whether the list view control is the child; if it's not, hide the tooltip
          if (frm.GetChildAtPoint(mousePos) != this)
          {
            m_toolTip.Hide(frm);
          }
          else
          {
            frmLoc = this.Location;

            mousePos.X = mousePos.X - frmLoc.X;
            mousePos.Y = mousePos.Y - frmLoc.Y;

            // The header area is taken as the first RowHeight pixels of the list; the tooltip is
            // hidden when the pointer leaves through it.
            if (mousePos.Y <= this.RowHeight)
            {
              m_toolTip.Hide(frm);
            }
          }
        }
      }
      else
      {
        m_toolTip.Hide(frm);
      }
      base.OnMouseLeave(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Right)
      {
        // The row menu is rebuilt on every right-click, so items added by ContextMenuOpening
        // subscribers last for one opening only.
        contextMenu.Items.Clear();

        if (ContextMenuOpening != null)
        {
          ContextMenuOpening(this, null);
        }

        // A separator is added only when subscribers added items, so the built-in part never
        // starts the menu with one.
        if (contextMenu.Items.Count > 0)
        {
          contextMenu.Items.Add("-");
        }
        if ((m_allowed & AllowedFunctions.ManageColumns) != 0)
        {
          contextMenu.Items.Add(tsMenuItemManageColumns);
        }
        
        contextMenu.Show(this, e.X, e.Y);
      }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // A cell's click is passed on only when its row is selected and is the only selection, so
        // clicks during multi-selection do not fire cell actions. The casts require every item to
        // be an AListItem and every subitem an AListSubItem.
        ListViewHitTestInfo info = this.HitTest(e.Location);
        if ((info.Item != null) &&
            (info.SubItem != null) &&
            ((AListItem)info.Item).Selected &&
            (this.SelectedIndices.Count == 1))
        {
          ((AListSubItem)info.SubItem).InvokeClicked();
        }
      }
      base.OnMouseClick(e);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // Uses the same single-selection rule as OnMouseClick, passing the double click to the hit
        // subitem.
        ListViewHitTestInfo info = this.HitTest(e.Location);
        if ((info.Item != null) &&
            (info.SubItem != null)&&
            ((AListItem)info.Item).Selected &&
            (this.SelectedIndices.Count == 1))
        {
          ((AListSubItem)info.SubItem).InvokeDoubleClicked();
        }
      }

      base.OnMouseDoubleClick(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if (ShowCellToolTips)
      {
        int column;
        // The native LVM_SUBITEMHITTEST reports the column under the point in iSubItem, which
        // GetItemAt does not give.
        Win32.LVHITTESTINFO localInfo = new Win32.LVHITTESTINFO();

        // Get the index of the column being hovered
        localInfo.pt.x = e.X;
        localInfo.pt.y = e.Y;
        // A negative result means no row lies at the point, and the tooltip is hidden.
        if (User32.SendMessage(this.Handle, (int)Win32.LVM.SUBITEMHITTEST, 0, ref localInfo) >= 0)
        {
          // The tip is shown only when the hit is on an item and not above the client area.
          bool overBounds = ((localInfo.flags & ((uint)Win32.LVHTF.ABOVE)) != 0);
          if (((localInfo.flags & ((uint)Win32.LVHTF.ONITEM)) != 0) 
            && !overBounds)
          {
            column = localInfo.iSubItem;
            AListItem item = (AListItem)this.GetItemAt(e.X, e.Y);
            if (item != null)
            {
              AListSubItem subitem = (AListSubItem)item.GetSubItemAt(e.X, e.Y);
              if (subitem != null)
              {
                // Retrieves the column's text
                string text = this.Columns[column].Text;

                if (text.Length > 0)
                {
                  text += ": ";
                }
                if (subitem is AListSubItemCheck)
                {
                  text += ((AListSubItemCheck)subitem).Value.ToString();
                }
                else
                {
                  text += subitem.Text;
                }

                Form frm = this.FindForm();
                if (frm != null)
                {
                  // Compare tooltips, so we don't flash it all the time
                  if (!m_toolTip.GetToolTip(frm).Equals(text))
                  {
                    Point p = new Point(e.X, e.Y);
                    // The point is moved by the list's Location because the tooltip is shown on
                    // the form, not on the list.
                    p.Offset(this.Location);
                    m_toolTip.Show(text, frm, p);
                  }
                }
              }
            }
          }
          else
          {
            // Hide the tooltip
            m_toolTip.Hide(this.FindForm());
          }
        }
        else
        {
          // Hide the tooltip
          m_toolTip.Hide(this.FindForm());
        }
      }
      base.OnMouseMove(e);
    }

    protected void OnContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // The menu is closed before subscribers run, so a handler that opens a dialog does not leave
      // the menu open behind it.
      contextMenu.Close(ToolStripDropDownCloseReason.ItemClicked);

      if (ContextMenuItemClicked != null)
      {
        ContextMenuItemClicked(sender, e);
      }

      if (e.ClickedItem == tsMenuItemManageColumns)     // manage columns
      {
        if (ManageColumnsClicked != null)
        {
          ManageColumnsClicked(this, null);
        }
      }
      else if (e.ClickedItem == tsMenuItemSortAsc)     // sort asc
      {
        // Sort and best fit act on m_selColumn, the column from the last header right-click.
        SortByColumn(m_selColumn, SortOrder.Ascending);
      }
      else if (e.ClickedItem == tsMenuItemSortDesc)    // sort desc
      {
        SortByColumn(m_selColumn, SortOrder.Descending);
      }
      else if (e.ClickedItem == tsMenuItemBestFit)      // best fit
      {
        ((AColumnHeader)Columns[m_selColumn]).AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
      }
    }
    private void OnMenuItemAlignClick(object sender, EventArgs e)
    {
      // Sets the text alignment of the column last right-clicked in the header.
      ToolStripMenuItem tsm = (ToolStripMenuItem)sender;
      if (tsm == tsMenuItemAlignCenter)
        Columns[m_selColumn].TextAlign = HorizontalAlignment.Center;
      else if (tsm == tsMenuItemAlignLeft)
        Columns[m_selColumn].TextAlign = HorizontalAlignment.Left;
      else if (tsm == tsMenuItemAlignRight)
        Columns[m_selColumn].TextAlign = HorizontalAlignment.Right;
    }

    protected override void OnDrawItem(DrawListViewItemEventArgs e)
    {
      if (View == View.Tile)
      {
        if (DrawTileItem != null)
        {
          DrawTileItem.Invoke(this, e);
        }
      }
      base.OnDrawItem(e);
    }

    protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
    {
      // The selection bar is filled before the subitem draws, column 0 at its moved place
      // included, so the cell content lands on top of it. Each call creates a new brush.
      if (e.Item.Selected)
      {
        // Each selected cell gets its own rectangle filled with the selection colour.
        e.Graphics.FillRectangle(new SolidBrush(m_selectionColor), e.Bounds);
      }

      // if first virtual sub item => draw parent
      if (e.ColumnIndex == 0)
      {
        // When column 0 is not shown first, cell 0 is drawn at header item 0's own rectangle (from
        // HDM_GETITEMRECT), shifted by the row's X and kept to the cell height. Drawing is skipped
        // when that rectangle lies fully to the left of the view.
        if (this.Columns[0].DisplayIndex != 0)
        {
          // get the virtual item rectangle
          Win32.RECT rcParent = new Win32.RECT();
          // Uses m_hdrCtrl, so this path needs OnCreateControl to have run.
          User32.SendMessage(m_hdrCtrl.Handle, (int)Win32.HDM.GETITEMRECT, 0, ref rcParent);
          // build correct rectangle
          Rectangle rc = new Rectangle(rcParent.left + e.Item.Bounds.X, e.Item.Bounds.Y,
            rcParent.right - rcParent.left,
            e.Bounds.Height);

          if (rc.Right > 0)
          {
            ((AListSubItem)e.Item.SubItems[0]).Draw(e.Graphics, rc, (AColumnHeader)Columns[0]);
          }
        }
      }


      // Subitems that are not AListSubItem fall back to default system drawing.
      AListSubItem subItem = e.SubItem as AListSubItem;
      if (subItem != null)
      {
        AColumnHeader col = (AColumnHeader)this.Columns[e.ColumnIndex];
        // do not draw first Virtual Sub Item
        if ((e.ColumnIndex == 0) &&
            (col.DisplayIndex != 0) )
        {
          return;  // do not invoke default drawing
        }
        Control hosted = (subItem as AListSubItemControl)?.SubItemControl;
        // Records whether a hosted control was hidden before Draw, so the check below can tell
        // whether Draw just made it visible.
        bool wasHidden = hosted != null && !hosted.Visible;
        subItem.Draw(e.Graphics, e.Bounds, col);
        // Mono stacks a child first shown under the list's own item window and raises the added
        // controls above it only when one is added, so a hosted control just shown is added again.
        if (wasHidden && hosted.Visible)
        {
          Controls.Remove(hosted);
          Controls.Add(hosted);
        }
      }
      else
      {
        e.DrawDefault = true;
      }
    }

    protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
    {
      // Zero-width columns draw nothing at all.
      if (e.Bounds.Width == 0)
        return;
      Rectangle rect = e.Bounds;
      Graphics g = e.Graphics;
      g.InterpolationMode = InterpolationMode.NearestNeighbor;
      g.PixelOffsetMode = PixelOffsetMode.Half;

      // Draw the column header background
      g.DrawImage(bmpTableHeader, rect);

      // Draw a spacer first, since the last is already part of the background
      g.DrawImage(bmpTableHeaderSpacer, new Rectangle(rect.X, rect.Y, bmpTableHeaderSpacer.Width, rect.Height));
      int offsetX = 0;

      // With 4 px padding: bounds at x=100 with width 120 and an 8 px arrow move the rect to 104
      // (width 116) for the arrow, then to 116 (width 104) for the text, keeping the right edge at
      // 220.
      if (e.ColumnIndex == m_sortingColumnIdx)
      {
        offsetX = 4;
        rect.Offset(offsetX, 0);
        rect.Width -= offsetX;
        // We've determined we need to draw an arrow which denotes the sort order
        Bitmap img = (m_sortingOrder == SortOrder.Ascending) ? bmpSortingUp : bmpSortingDown;
        e.Graphics.DrawImageUnscaled(img, rect.X, rect.Y + ((e.Bounds.Height - img.Height) / 2));
        rect.Width -= img.Width + offsetX;
        rect.Offset(img.Width + offsetX, 0);
      }

      // The image is centred in the space that remains, and the text rectangle then starts the
      // image width plus offsetX further right.
      if ((e.Header is AColumnHeader) && 
          ((AColumnHeader)e.Header).HeaderImage != null &&
          ((AColumnHeader)e.Header).ShowImage)
      {
        Bitmap img = ((AColumnHeader)e.Header).HeaderImage;
        e.Graphics.DrawImageUnscaled(img, 
          rect.X + (rect.Width - img.Width) / 2,
          rect.Y + (rect.Height - img.Height) / 2);

        rect.Width -= img.Width + offsetX;
        rect.Offset(img.Width + offsetX, 0);
      }

      // A column without a sort arrow gets its 4 px left padding here instead.
      if (offsetX == 0)
      {
        offsetX = 4;
        rect.Offset(offsetX, 0);
        rect.Width -= offsetX;
      }

      Font fontUsed = e.Font;
      Color textColor = e.ForeColor;
      // An AColumnHeader supplies its own font and its normal and hover text colours; other
      // headers use the event's defaults.
      if (e.Header is AColumnHeader)
      {
        fontUsed = ((AColumnHeader)e.Header).Font;
        if ((e.State & ListViewItemStates.Hot) != 0)
        {
          textColor = ((AColumnHeader)e.Header).TextColorHover;
        }
        else
        {
          textColor = ((AColumnHeader)e.Header).TextColor;
        }
      }

      if (!string.IsNullOrEmpty(e.Header.ToString()))
      {
        using (StringFormat sf = new StringFormat())
        {
          // Store the column text alignment
          sf.Alignment = StringAlignment.Near;

          // Center the text vertically
          sf.LineAlignment = StringAlignment.Center;

          // Add ellipsis to clipped text
          sf.Trimming = StringTrimming.EllipsisCharacter;

          // Turn off word wrap
          sf.FormatFlags = StringFormatFlags.NoWrap;

          // Draw the text
          using (SolidBrush brush = new SolidBrush(textColor))
          {
            e.Graphics.DrawString(e.Header.Text, fontUsed, brush, rect, sf);
          }
        }
      }
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      // The header is subclassed here because LVM_GETHEADER needs the list's window handle, which
      // exists only once the control is created.
      this.m_hdrCtrl = new HeaderControl(this);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // overriden here, to avoid this control to go off check for CTRL+Plus
      if ((e.KeyValue == (int)Keys.Add) && (e.Modifiers == Keys.Control))
      {
        // Handle this!
        e.Handled = true;
      }
      else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
      {
        // Ctrl+A selects every row through SelectAll and is marked handled so the base does not
        // process it again.
        SelectAll();
        e.Handled = true;
      }
      else
      {
        base.OnKeyDown(e);
      }
    }

    //--- message handler
    protected override void WndProc(ref Message message)
    {
      // Header notifications reach the list as WM_NOTIFY. Answering HDN_BEGINTRACK with 1 and
      // skipping the base cancels the resize drag, so a column whose Visible is false cannot be
      // dragged wider. The other header codes only read the structure and go to the base.
      bool doCallBase = true;
      switch (message.Msg)
      {
        case (int)Win32.WM.NOTIFY:
          {
            Win32.NMHDR nmhdr = (Win32.NMHDR)message.GetLParam(typeof(Win32.NMHDR));
            switch ((Win32.HdnMsg)nmhdr.code)
            {
              case Win32.HdnMsg.HDN_BEGINTRACKA:
              case Win32.HdnMsg.HDN_BEGINTRACKW:
                {
                  Win32.NMHEADER nmheader = (Win32.NMHEADER)message.GetLParam(typeof(Win32.NMHEADER));
                  if (!((AColumnHeader)this.Columns[nmheader.iItem]).Visible)
                  {
                    message.Result = (System.IntPtr)1;
                    doCallBase = false;
                  }
                }
                break;

              case Win32.HdnMsg.HDN_ITEMCHANGEDA:
              case Win32.HdnMsg.HDN_ITEMCHANGEDW:
                Win32.NMHEADER nmheader0 = (Win32.NMHEADER)message.GetLParam(typeof(Win32.NMHEADER));
                break;


              case Win32.HdnMsg.HDN_ITEMCHANGINGA:
              case Win32.HdnMsg.HDN_ITEMCHANGINGW:
                Win32.NMHEADER nmheader1 = (Win32.NMHEADER)message.GetLParam(typeof(Win32.NMHEADER));
                break;


              case Win32.HdnMsg.HDN_ENDDRAG:
              case Win32.HdnMsg.HDN_OVERFLOWCLICK:
              case Win32.HdnMsg.HDN_DIVIDERDBLCLICKA:
              case Win32.HdnMsg.HDN_DIVIDERDBLCLICKW:
                Win32.NMHEADER nmheader2 = (Win32.NMHEADER)message.GetLParam(typeof(Win32.NMHEADER));
                
                break;
            }
          }
          break;
      }

      if (doCallBase)
      {
        base.WndProc(ref message);
      }
    }

    private int GetHotColumn(int x, int y)
    {
      Win32.HDHITTESTINFO info = new Win32.HDHITTESTINFO();
      info.pt.x = x;
      info.pt.y = y;

      return User32.SendMessage(this.Handle, (int)Win32.HDM.HITTEST, 0, ref info);
    }

    public void DisableSorting()
    {
      // With no sorter, added rows are not sorted on each insert; EnableSorting installs one
      // again.
      ListViewItemSorter = null;
    }

    public void EnableSorting()
    {
      // Reinstalls a sorter for the stored column and order, which sorts the rows again.
      SortByColumn(m_sortingColumnIdx, m_sortingOrder);
    }

    public void SortByColumn (int colIndex, SortOrder order)
    {
      // The column and order are stored first so the header arrow and later EnableSorting calls
      // use them.
      this.m_sortingColumnIdx = colIndex;
      m_sortingOrder = order;
      // Invalidate(true) repaints the child windows too, so the header redraws its arrow.
      Invalidate(true);
      // Assigning a new comparer to ListViewItemSorter makes the ListView sort its rows.
      ListViewItemSorter = new ListViewItemComparer(colIndex, order);
    }

    public void PopulateData(object[] data)
    {
      // A null array changes nothing. Otherwise each element becomes an AListItem bound to this
      // list, and sorting is reinstalled at the end even if it was off before.
      if (data != null)
      {
        this.DisableSorting();
        this.BeginUpdate();
        foreach(object rowData in data)
        {
          AListItem item = new AListItem(this, rowData);
          item.Tag = false;
          this.Items.Add(item);
        }
        this.EndUpdate();
        this.EnableSorting();
      }

    }
    public void DeleteItem(AListItem item)
    {
      if (item != null)
      {
        // A hidden row is only dropped from the filtered list, since it is not in Items.
        if (item.Filtered)
        {
          m_filteredItems.Remove(item);
        }
        else
        {
          int selIndex = -1;
          // Selection moves only when the deleted row is the sole selection and other rows remain.
          // It goes to the row that takes its index, or the previous row if it was last. With 5
          // rows, deleting index 4 selects index 3; deleting index 2 selects the former row 3.
          if (item.Selected && (Items.Count > 1) && (SelectedItems.Count == 1))
          {
            selIndex = item.Index;
            if (item.Index == Items.Count - 1)
            {
              selIndex--;
            }
          }

          Items.Remove(item);

          if (selIndex >= 0)
          {
            Items[selIndex].Selected = true;
            Items[selIndex].EnsureVisible();
          }
        }
      }
    }

    internal void ShowColumnContextMenu(int selColumn, int x, int y)
    {
      // The raw index is stored even when it is -1 or out of range, and such a value adds no
      // column-specific items.
      m_selColumn = selColumn;
      AColumnHeader col = null;
      if ((selColumn != -1) && (selColumn < Columns.Count))
      {
        col = (AColumnHeader)Columns[selColumn];
      }

      contextMenu.Items.Clear();

      // Sections are built in order: sort items, management items as allowed, then alignment and
      // best fit. Each section is followed by a separator only when it added something.
      bool needSeparator = false;
      if (col != null)
      {
        contextMenu.Items.Add(tsMenuItemSortAsc);
        contextMenu.Items.Add(tsMenuItemSortDesc);
        needSeparator = true;
      }
      if (needSeparator)
        contextMenu.Items.Add("-");

      needSeparator = false;
      if ((m_allowed & AllowedFunctions.ManageColumns) != 0)
      {
        contextMenu.Items.Add(tsMenuItemManageColumns);
        needSeparator = true;
      }
      if ((m_allowed & AllowedFunctions.ResetColumns) != 0)
      {
        contextMenu.Items.Add(tsMenuItemResetColumns);
        needSeparator = true;
      }
      if (needSeparator)
        contextMenu.Items.Add("-");

      if (col != null)
      {
        tsMenuItemAlignement.DropDownItems.AddRange(new ToolStripItem[] {tsMenuItemAlignLeft,
          tsMenuItemAlignRight, tsMenuItemAlignCenter});
        contextMenu.Items.Add(tsMenuItemAlignement);
        contextMenu.Items.Add(tsMenuItemBestFit);
      }

      contextMenu.Show(this, x, y); 
    }

    public void FilterByColumn(int colIndex, object filter)
    {
      // Only one filter is active at a time: applying one to a column retests rows hidden earlier
      // against this filter alone. A column that is not AColumnHeaderFilterable or has no
      // FilterCheckCallback leaves the rows as they are.
      this.BeginUpdate();
      if ((filter != null) && (colIndex > -1))
      {
        this.DisableSorting();
        AColumnHeader col = this.Columns[colIndex] as AColumnHeader;
        if (col != null)
        {
          if (col is AColumnHeaderFilterable)
          {
            AColumnHeaderFilterable colF = col as AColumnHeaderFilterable;

            if (colF.FilterCheckCallback != null)
            {
              AListItem item = null;
              List<AListItem> filteredItems = new List<AListItem>();

              // loop current items to hide unselected items
              for (int i = 0; i < this.Items.Count; i++)
              {
                item = (AListItem)this.Items[i];
                if (!colF.FilterCheck(item.Data, filter))
                {
                  item.Filtered = true;
                  filteredItems.Add(item);
                  // Decrementing i makes the loop revisit this index, which now holds the next
                  // row.
                  this.Items.RemoveAt(i--);
                }
              }

              // loop the filtered item and show the ones that may be displayed
              for (int i = 0; i < m_filteredItems.Count; i++)
              {
                item = m_filteredItems[i];
                if (colF.FilterCheck(item.Data, filter))
                {
                  item.Filtered = false;
                  this.Items.Add(item);
                  m_filteredItems.RemoveAt(i--);
                }
              }   
              this.EnableSorting();
              // Newly hidden rows join the list only after the second pass, so they are not
              // retested against the filter they just failed.
              m_filteredItems.AddRange(filteredItems);
              filteredItems.Clear();

              m_filtColumnIdx = colIndex;
              m_filter = filter;   
            }
          }
        }        
      }
      else if ((filter == null) || (colIndex == -1))  // show all
      {
        // Rows are restored only when a filter was recorded; otherwise there is nothing to bring
        // back.
        if ((m_filter != null) && (m_filtColumnIdx > -1) )
        {
          this.DisableSorting();
          foreach (AListItem item in m_filteredItems)
          {
            item.Filtered = false;
            this.Items.Add(item);
          }
          this.EnableSorting();

          m_filteredItems.Clear();
          m_filtColumnIdx = -1;
          m_filter = null;
        }
      }
      this.EndUpdate();
    }

    public void SelectAll()
    {
      // Selects every row one at a time.
      foreach (var item in Items)
      {
        ((ListViewItem) item).Selected = true;
      }
    }

    #region subclasses

    /// <summary>
    /// Tracks which column is magnified and the values needed to undo it: its saved ShowText,
    /// ShowImage and width, and the donor's width before it shrank.
    /// </summary>
    private class HeaderControl : NativeWindow     // handles messages related to ListView's header control
    {
      private AListView m_parentListView;
      private AColumnHeader lastHotColumn = null;
      private int lastColumnWidth;
      private bool lastColumnShowText;
      private bool lastColumnShowImage;
      private int donatorWidth = 0;

      public HeaderControl(AListView clv)
      {
        m_parentListView = clv;

        // find the handle of the header control
        IntPtr hwndHdr = User32.SendMessage(clv.Handle, (int)Win32.LVM.GETHEADER, IntPtr.Zero, IntPtr.Zero);
        // AssignHandle routes the header's messages through the WndProc below.
        this.AssignHandle(hwndHdr);
      }

      private int GetHotColumn()
      {
        Win32.HDHITTESTINFO info = new Win32.HDHITTESTINFO();
        // HDM_HITTEST uses the current cursor position in list client coordinates and returns the
        // header item index, or -1 when no item is hit.
        info.pt.x = m_parentListView.PointToClient(Control.MousePosition).X;
        info.pt.y = m_parentListView.PointToClient(Control.MousePosition).Y;

        return User32.SendMessage(this.Handle, (int)Win32.HDM.HITTEST, 0, ref info);
      }

      internal void AddWidth(int widthDiff)
      {
        // Any non-zero size change restores a magnified column, unless it is the donor, along with
        // the donor's width, and forgets it, so the next hover magnifies it again.
        if (widthDiff != 0)
        {
          if (lastHotColumn != null)
          {
            if (lastHotColumn != m_parentListView.WidthDonatingColumn)
            {
              lastHotColumn.ShowText = this.lastColumnShowText;
              lastHotColumn.ShowImage = this.lastColumnShowImage;
              lastHotColumn.Width = this.lastColumnWidth;
              lastHotColumn = null;
              if (m_parentListView.WidthDonatingColumn != null)
              {
                m_parentListView.WidthDonatingColumn.Width = this.donatorWidth;
              }
            }
          }
        }
      }
      

      //--- protected
      protected override void WndProc(ref Message message)
      {
        bool doCallBase = true;
        AColumnHeader col = null;

        switch (message.Msg)
        {
          case (int)Win32.WM.SETCURSOR:
          case (int)Win32.WM.LBUTTONDBLCLK:
            // Runs on each cursor update or double-click over the header. A hidden column gets
            // result 1 with the base skipped, so it shows no resize cursor and ignores the
            // double-click.
            int h = this.GetHotColumn();
            if ((h != -1) && (h < m_parentListView.Columns.Count))
            {
              col = (AColumnHeader)m_parentListView.Columns[h];

              if (!col.Visible)
              {
                message.Result = (System.IntPtr)1;
                doCallBase = false;
              }
              else
              {
                m_parentListView.BeginUpdate();
                // Work happens only when the pointer reaches a different column; the previous
                // magnified column is restored before the new one is handled.
                if (col != lastHotColumn)
                {
                  if (lastHotColumn != null)
                  {
                    lastHotColumn.ShowText = this.lastColumnShowText;
                    lastHotColumn.ShowImage = this.lastColumnShowImage;
                    lastHotColumn.Width = this.lastColumnWidth;
                    // A donatorWidth of 0 means no donor width was saved yet, so the donor is left
                    // alone.
                    if ((m_parentListView.WidthDonatingColumn != null) && (donatorWidth != 0))
                    {
                      m_parentListView.WidthDonatingColumn.Width = this.donatorWidth;
                    }
                  }

                  // A column with MagnifyOnHover shows its text without its image and is sized to
                  // fit the header. The donor shrinks by the width gained: a column going from 40
                  // to 90 takes a 200 px donor to 150, and 200 is saved for the restore.
                  if (col.MagnifyOnHover)
                  {
                    lastHotColumn = col;
                    this.lastColumnShowImage = col.ShowImage;
                    this.lastColumnShowText = col.ShowText;
                    this.lastColumnWidth = col.Width;

                    col.ShowText = true;
                    col.ShowImage = false;
                    col.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                    if (m_parentListView.WidthDonatingColumn != null)
                    {
                      this.donatorWidth = m_parentListView.WidthDonatingColumn.Width;
                      m_parentListView.WidthDonatingColumn.Width -= (
                        col.Width - this.lastColumnWidth);
                    }
                  }
                  else
                  {
                    // A column without magnification clears the hot column, so nothing is restored
                    // the next time.
                    lastHotColumn = null;
                  }
                }
                m_parentListView.EndUpdate();
              }
            }
            break;

          case (int)Win32.WM.RBUTTONDOWN:
            {
              // Right-button down never reaches the native header. The column menu opens at the
              // cursor instead, with the hit column index, or -1 when no column is hit.
              doCallBase = false;
              m_parentListView.ShowColumnContextMenu(GetHotColumn(), m_parentListView.PointToClient(Control.MousePosition).X,
                m_parentListView.PointToClient(Control.MousePosition).Y);
            }
            break;
        }

        if (doCallBase)
        {
          base.WndProc(ref message);
        }

      }

    }
    #endregion
  }
}
