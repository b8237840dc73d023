using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("ScrollableControl")]
    public class AGridControl: ScrollableControl
    {
        public const int INVALID_GRID_IDX = -1;
        private int m_snapX = 8;
        private int m_snapY = 8;
        private bool m_snap = false;
        private int m_rows;
        private int m_cols;

        /// <summary>
        /// The order of this list decides grid placement: index i goes to row i / ColumnCount and
        /// column i % ColumnCount.
        /// </summary>
        private List<Control> m_cells = new List<Control>();

        private AGridCaret m_caret;

        public int SnapX
        {
            get { return m_snapX; }
            set 
            {
                m_snapX = value;
                RecalculateGrid();
                RecalculateLocations();
                this.Invalidate(true);
            }
        }
        
        public int SnapY
        {
            get { return m_snapY; }
            set
            {
                m_snapY = value;
                // The caret is one pixel shorter than a row, so it fits inside one cell.
                m_caret.Height = value - 1;
                RecalculateGrid();
                RecalculateLocations();
                this.Invalidate(true);
            }
        }

        public bool Snap
        {
            get { return m_snap; }
            set { m_snap = value; }
        }

        public int RowCount
        {
            get { return m_rows; }
        }

        public int ColumnCount
        {
            get { return m_cols; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public AGridControl()
        {
            m_rows = 1; 
            m_cols = 1;
            this.AutoScroll = true;
            this.AutoScrollMargin = new Size(0, 0);
            InitCaret();
            RecalculateGrid();
        }

        /// <summary>
        /// Adds a control to the collection at the end
        /// </summary>
        /// <param name="ctrl">Control to be added</param>
        public void AddControl(Control ctrl)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HandleControlDelegate(AddControl), new object[] { ctrl });
                return;
            }

            if (!this.Controls.Contains(ctrl))
            {
                this.Controls.Add(ctrl);
                ctrl.BringToFront();
                GridPos newPos = SnapToGrid(ctrl);
                if (newPos.snapped)
                {
                    // When snapping is on, the control goes into the cell list at the index it
                    // snapped to and every cell is laid out again.
                    ctrl.Location = newPos.ToPoint(this);
                    int idx = newPos.ToIndex();
                    if (idx >= m_cells.Count)
                    {
                        m_cells.Add(ctrl);
                    }
                    else
                    {
                        m_cells.Insert(idx, ctrl);
                    }
                    RecalculateLocations();
                    this.Refresh();
                }
                else
                {
                    ctrl.Location = newPos.ToPoint(this);
                }
            }
        }

        /// <summary>
        /// Remove a control from the collection. After this the collection is being packed
        /// </summary>
        /// <param name="ctrl">Control to be removed</param>
        public void RemoveControl(Control ctrl)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HandleControlDelegate(RemoveControl), new object[] { ctrl });
                return;
            }

            if (this.Controls.Contains(ctrl))
            {
                this.Controls.Remove(ctrl);
                if (m_cells.Contains(ctrl))
                {
                    m_cells.Remove(ctrl);
                    RecalculateLocations();
                }
            }
        }

        /// <summary>
        /// Insert a control at the specified index. After this the collection is being packed
        /// </summary>
        /// <param name="ctrl">Control to be inserted</param>
        /// <param name="index">Index where the control has to be inserted</param>
        public void InsertControl(Control ctrl, int index)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HandleControlIdxDelegate(InsertControl), new object[] { ctrl, index });
                return;
            }

            if (!this.Controls.Contains(ctrl))
            {
                this.Controls.Add(ctrl);
                ctrl.BringToFront();
                if (index >= m_cells.Count)
                {
                    index = m_cells.Count;
                }
                m_cells.Insert(index, ctrl);
                //Make sure the grid location is defined and paint the new collection
                GridPos pos = new GridPos(this, index);
                ctrl.Location = pos.ToPoint(this);
                RecalculateLocations();
            }
        }

        /// <summary>
        /// Put the control as near as possible to the desired index. The gridded collection isn't touched.
        /// If a location is specified, the gridded collection is updated.
        /// </summary>
        /// <param name="ctrl">Control to be inserted</param>
        /// <param name="idx">Index where the control has to be inserted</param>
        public void PutControl(Control ctrl, int idx)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HandleControlIdxDelegate(PutControl), new object[] { ctrl, idx });
                return;
            }

            if (!this.Controls.Contains(ctrl))
            {
                // An index out of range is clamped to the end of the list, so Insert cannot throw.
                if (idx < 0 || idx > m_cells.Count)
                {
                    idx = m_cells.Count;
                }
                this.Controls.Add(ctrl);
                ctrl.BringToFront();
                m_cells.Insert(idx, ctrl);
                //Make sure the grid location is defined and paint the new collection
                GridPos pos = new GridPos(this, idx);
                ctrl.Location = pos.ToPoint(this);
                RecalculateLocations();
            }
        }

        /// <summary>
        /// Get the index of the control
        /// </summary>
        /// <param name="control">Control to be checked</param>
        /// <returns>INVALID_GRID_IDX on failure else the index</returns>
        public int GetControlIndex(Control control)
        {
            if (m_cells.Contains(control))
            {
                return m_cells.IndexOf(control);
            }
            return -1;
        }

        /// <summary>
        /// Get the grid position of the control
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public GridPos GetControlGridPos(Control control)
        {
            if (m_cells.Contains(control))
            {
                return new GridPos(this, m_cells.IndexOf(control));
            }
            return new GridPos();
        }

        /// <summary>
        /// Calculates to what grid location the control will snap to, where the center of the control matters
        /// </summary>
        /// <param name="ctrl">Control to be snapped</param>
        /// <returns>The snapped to grid position</returns>
        private GridPos SnapToGrid(Control ctrl)
        {
            Point pt = this.PointToClient(ctrl.Location);
            GridPos pos = new GridPos(this);

            if (m_snap)
            {
                // The column is taken from the horizontal centre of the control and rounded to the
                // nearest column; with SnapX of 8, a centre at 13 gives 13 / 8 = 1 and a remainder
                // of 5, which is more than 4, so the column becomes 2.
                pos.col = (pt.X + ctrl.Width / 2) / m_snapX;
                pos.row = pt.Y / m_snapY;
                if ((pt.X + ctrl.Width / 2) % m_snapX > m_snapX / 2)
                {
                    pos.col += 1;
                }
                if (pt.Y % m_snapY > m_snapY / 2)
                {
                    pos.row += 1;
                }
                // A column past the last one wraps to the start of the next row, so the result
                // still turns into a valid index.
                if (pos.col >= m_cols)
                {
                    pos.col = 0;
                    pos.row += 1;
                }
                pos.snapped = true;
            }
            else
            {
                // Without snapping, col and row hold raw pixel coordinates; ToPoint gives them
                // back as they are.
                pos.col = pt.X;
                pos.row = pt.Y;
                pos.snapped = false;
            }
            return pos;
        }

        /// <summary>
        /// Repaint the layout
        /// </summary>
        private void RecalculateLocations()
        {
            if (!m_snap)
            {
                return;
            }
            // Each control is put back at the cell matching its list position, so removing a
            // control pulls the ones after it forward.
            for (int i = 0; i < m_cells.Count; i++)
            {
                Control ctrl = m_cells[i];
                GridPos pos = new GridPos(this, i);
                ctrl.Location = pos.ToPoint(this);
            }
            AdjustFormScrollbars(true);
        }

        /// <summary>
        /// Handler for the controls that are resized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalculateGrid();
            RecalculateLocations();
        }

        /// <summary>
        /// Calculate the gridsize according to the controls visible area.
        /// </summary>
        private void RecalculateGrid()
        {
            // The grid never has zero rows or columns; that keeps the index divisions in GridPos
            // from dividing by zero.
            m_rows = this.Height / m_snapY;
            m_cols = this.Width / m_snapX;
            if (m_rows == 0)
            {
                m_rows++;
            }
            if (m_cols == 0)
            {
                m_cols++;
            }
        }

        public void InitCaret()
        {
            m_caret = new AGridCaret();
            this.Controls.Add(m_caret);
            m_caret.Size = new Size(7, m_snapY - 1);
            m_caret.MinimumSize = m_caret.Size;
            m_caret.BringToFront();
            m_caret.Visible = false;
        }

        public void ShowCaret(Control ctrl)
        {
            GridPos pos = SnapToGrid( ctrl );
            if (pos.snapped)
            {
                int idx = pos.ToIndex();
                // The caret is never shown past the last filled cell plus one, which is where a
                // new control would be appended.
                if (idx > m_cells.Count)
                {
                    idx = m_cells.Count;
                    pos.FromIndex(idx);
                }
                Point location = pos.ToPoint(this);
                // The caret is 7 pixels wide, so moving it 4 pixels left lines its centre line up
                // with the left edge of the cell.
                location.Offset(-4, 0);     //Will be drawn at center
                if (m_caret.Location != location)
                {
                    m_caret.Location = location;
                }
                if (!m_caret.Visible)
                {
                    m_caret.Visible = true;
                }
            }
        }

        public void HideCaret()
        {
            m_caret.Visible = false;
        }

        #region Delegates for Cross-Thread Communication
        private delegate void HandleControlDelegate(Control ctrl);
        private delegate void HandleControlIdxDelegate(Control ctrl, int idx);
        #endregion
    }

    /// <summary>
    /// Structure representing the grid position. Can be used internally to calculate a 
    /// snapped position. x and y are calculated when initialized, and are corrected
    /// with the scrollbar value
    /// </summary>
    public struct GridPos
    {
        public int row, col;
        public int x, y;
        private int snapX, snapY;
        private int numCols;
        public bool snapped;

        public GridPos(AGridControl parent)
        {
            this.snapX = parent.SnapX;
            this.snapY = parent.SnapY;
            this.numCols = parent.ColumnCount;
            this.row = 0;
            this.col = 0;
            this.x = row + parent.AutoScrollPosition.X;
            this.y = col + parent.AutoScrollPosition.Y;
            this.snapped = false;
        }

        public GridPos(AGridControl parent, int idx)
        {
            this.snapX = parent.SnapX;
            this.snapY = parent.SnapY;
            this.numCols = parent.ColumnCount;
            this.row = idx / parent.ColumnCount;
            this.col = idx % parent.ColumnCount;
            // The one pixel of padding keeps each control off the grid line; AutoScrollPosition is
            // zero or negative, which moves the point into scrolled coordinates.
            this.x = col * snapX + 1 + parent.AutoScrollPosition.X; //+1 for padding
            this.y = row * snapY + 1 + parent.AutoScrollPosition.Y; //+1 for padding
            this.snapped = true;
        }

        public Point ToPoint(AGridControl grid)
        {
            if (this.snapped)
            {
                return new Point(col * snapX + 1 + grid.AutoScrollPosition.X,
                                 row * snapY + 1 + grid.AutoScrollPosition.Y);
            }
            return new Point(col, row);
        }
        
        public int ToIndex()
        {
            // With 10 columns, row 2 and column 3 give index 23.
            return row * this.numCols + col;
        }

        public void FromIndex(int idx)
        {
            row = idx / this.numCols;
            col = idx % this.numCols;
            snapped = true;
        }
    }

    /// <summary>
    /// Drop caret drawn as an I-beam: a centre line with bars along the top and bottom.
    /// </summary>
    public class AGridCaret : Control
    {
        public AGridCaret()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Pen blueLine = new Pen(Color.Blue, 1);
            blueLine.Alignment = System.Drawing.Drawing2D.PenAlignment.Right;

            e.Graphics.DrawLine(blueLine, 
                                ClientRectangle.Left + ClientRectangle.Width / 2, 
                                ClientRectangle.Top,
                                ClientRectangle.Left + ClientRectangle.Width / 2,
                                ClientRectangle.Bottom);
            e.Graphics.DrawLine(blueLine,
                                ClientRectangle.Left,
                                ClientRectangle.Top,
                                ClientRectangle.Right,
                                ClientRectangle.Top);
            e.Graphics.DrawLine(blueLine,
                                ClientRectangle.Left,
                                ClientRectangle.Bottom - 1,
                                ClientRectangle.Right,
                                ClientRectangle.Bottom - 1);
            blueLine.Dispose();
        }
    }
}
