/*
 * Lays out key items as a scrollable grid of equal cells, filled row by row, so an item's place in
 * the cell list alone decides where it is drawn. The cell size is the item size plus one pixel,
 * and the column count comes from the control width. A change to either, and any insert or
 * removal, re-places items from their list indexes. SnapToGrid rounds an item's current location
 * to a cell index, which ShowCaret marks with the caret and GetInsertIndex returns. Order and
 * colours can be written to a string and read back, even before every item exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Common;

namespace Ui
{
	/// <summary>
	/// Summary description for DkbmGrid.
	/// </summary>
	public class DkbmGrid : ScrollableControl
	{
		/// <summary>
		/// Saved placement of one item: its id and its colour, where Transparent means no colour
		/// was stored.
		/// </summary>
		private struct CellData
		{
			public int id;

			public Color color;

			public CellData(int id, Color color)
			{
				this.id = id;
				this.color = color;
			}
		}

		/// <summary>
		/// A cell address in row-major order; pixel positions include the scroll offset, because
		/// AutoScrollPosition is negative while scrolled.
		/// </summary>
		private class GridPos
		{
			public DkbmGrid parent;

			public int row;

			public int col;

			public int x;

			public int y;

			public GridPos(DkbmGrid parent, int idx)
			{
				this.parent = parent;
				int cols = parent.m_cols;
				row = idx / cols;
				col = idx % cols;
				Point scrollPosition = parent.AutoScrollPosition;
				// Example: with 4 columns, snap width 8 and no scrolling, index 6 gives row 1,
				// column 2 and x = 8 * 2 + 1 = 17; the extra pixel leaves a one-pixel gap before
				// each cell.
				x = parent.m_snapX * col + scrollPosition.X + 1;
				scrollPosition = parent.AutoScrollPosition;
				y = parent.m_snapY * row + scrollPosition.Y + 1;
			}

			/// <summary>
			/// Starts at cell zero with x and y set to the bare scroll offset and no one-pixel
			/// margin; SnapToGrid then overwrites row and column.
			/// </summary>
			public GridPos(DkbmGrid parent)
			{
				this.parent = parent;
				row = 0;
				col = 0;
				Point scrollPosition = parent.AutoScrollPosition;
				x = scrollPosition.X;
				scrollPosition = parent.AutoScrollPosition;
				y = scrollPosition.Y;
			}

			/// <summary>
			/// Recomputes the position from row and column on each call, so it stays right after
			/// FromIndex or a scroll change; the x and y fields are not read here.
			/// </summary>
			public Point ToPoint()
			{
				Point point = parent.AutoScrollPosition;
				Point scrollPosition = parent.AutoScrollPosition;
				int rowOffset = parent.m_snapY * row;
				int colOffset = parent.m_snapX * col;
				return new Point(colOffset + scrollPosition.X + 1, rowOffset + point.Y + 1);
			}

			public int ToIndex()
			{
				return parent.m_cols * row + col;
			}

			public void FromIndex(int idx)
			{
				DkbmGrid dkbmGrid = parent;
				row = idx / dkbmGrid.m_cols;
				col = idx % dkbmGrid.m_cols;
			}
		}

		public static int INVALID_GRID_IDX = -1;

		private int m_snapX;

		private int m_snapY;

		private int m_rows;

		/// <summary>
		/// Columns that fit the width, never below 1, so the divisions in GridPos never divide by
		/// zero.
		/// </summary>
		private int m_cols;

		private DkbmGridCaret m_caret;

		/// <summary>
		/// Items in display order; the list index is the cell index that every layout pass uses.
		/// </summary>
		private List<DkbmItem> m_cells;

		/// <summary>
		/// Order and colours parsed from the last saved string, kept after restoring so items that
		/// appear later can still be put in place.
		/// </summary>
		private List<CellData> m_cell_positions;

		private delegate void HandleItemDelegate(DkbmItem item);

		private delegate void HandleItemIdxDelegate(DkbmItem item, int idx);

		public DkbmGrid()
		{
			m_snapX = 8;
			m_snapY = 8;
			m_rows = 1;
			m_cols = 1;
			InitializeComponent();
			// The caret is created before any Snap call, because Snap sets its height; the snap of
			// 8 holds only until onChangeItemSizeLevel sets the item size.
			InitCaret();
			RecalculateGrid();
			m_cells = new List<DkbmItem>();
			m_cell_positions = new List<CellData>();
		}

		public void onChangeItemSizeLevel()
		{
			Size size = DkbmItem.getSize(DkbmItem.ourSizeLevel);
			// One extra pixel in each direction gives the one-pixel gap between items.
			Snap(size.Width + 1, size.Height + 1);
			int i = 0;
			if (0 < m_cells.Count)
			{
				do
				{
					m_cells[i].InitControlLocations();
					i++;
				}
				while (i < m_cells.Count);
			}
		}

		/// <summary>
		/// Builds a comma-separated list of ids in display order, adding :ARGB only for coloured
		/// items; for example, 1001 without colour and 1002 in red give 1001,1002:-65536. The first
		/// entry's leading comma is removed at the end, and no items give an empty string.
		/// </summary>
		public string getItemPositions()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (DkbmItem cell in m_cells)
			{
				stringBuilder.Append(",");
				stringBuilder.Append(cell.id);
				if (cell.color.ToArgb() != Color.Transparent.ToArgb())
				{
					stringBuilder.Append(":");
					stringBuilder.Append(cell.color.ToArgb());
				}
			}
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Remove(0, 1);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Puts saved ids first, in saved order, and the other items after them in their current
		/// order. Ids with no item are skipped, and a repeated id is placed once, because the first
		/// match is removed from m_cells and later lookups find nothing.
		/// </summary>
		private void restoreItemPositions()
		{
			List<DkbmItem> list = new List<DkbmItem>();
			foreach (CellData cell_position in m_cell_positions)
			{
				DkbmItem item = GetItem(cell_position.id);
				if (item != null)
				{
					item.color = cell_position.color;
					list.Add(item);
					m_cells.Remove(item);
				}
			}
			foreach (DkbmItem cell in m_cells)
			{
				list.Add(cell);
			}
			m_cells = list;
			RecalculateLocations();
		}

		/// <summary>
		/// An empty string changes nothing and keeps the previous saved order.
		/// </summary>
		public void restoreItemPositions(string positions)
		{
			if (positions.Length != 0)
			{
				Color color;
				string[] array = positions.Split(',');
				m_cell_positions.Clear();
				string[] array2 = array;
				foreach (string text in array2)
				{
					char[] separator = new char[1] { ':' };
					string[] array3 = text.Split(separator);
					try
					{
						// A part with no colour suffix gets Transparent, the case getItemPositions
						// leaves out.
						color = ((array3.Length <= 1) ? Color.Transparent : Color.FromArgb(Convert.ToInt32(array3[1])));
						CellData item = new CellData(Convert.ToInt32(array3[0]), color);
						m_cell_positions.Add(item);
					}
					catch (InvalidCastException)
					{
					}
				}
				restoreItemPositions();
			}
		}

		public int GetItemIndex(DkbmItem item)
		{
			if (m_cells.Contains(item))
			{
				return m_cells.IndexOf(item);
			}
			return -1;
		}

		public DkbmItem GetItem(int id)
		{
			for (int i = 0; i < m_cells.Count; i++)
			{
				if (m_cells[i].id == id)
				{
					return m_cells[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The index may exceed the item count; InsertItem treats such an index as appending.
		/// </summary>
		public int GetInsertIndex(DkbmItem item)
		{
			return SnapToGrid(item).ToIndex();
		}

		public void AddItem(DkbmItem item)
		{
			// Calls from other threads are repeated on the control's UI thread through Invoke.
			if (InvokeRequired)
			{
				Invoke(new HandleItemDelegate(AddItem), item);
			}
			else if(!this.Controls.Contains(item))
			{
				this.Controls.Add(item);
				m_cells.Add(item);
				// Appending shifts no other item, so only the new one is placed.
				Point point = new GridPos(this, m_cells.Count - 1).ToPoint();
				item.Location = point;
			}
		}

		public void InsertItem(DkbmItem item, int index)
		{
			if (InvokeRequired)
			{
				Invoke(new HandleItemIdxDelegate(InsertItem), item, index);
			}
			else if(!this.Controls.Contains(item))
			{
				this.Controls.Add(item);
				item.BringToFront();
				// An out-of-range index, such as -1, appends at the end.
				if (index < 0 || index > m_cells.Count)
				{
					index = m_cells.Count;
				}
				m_cells.Insert(index, item);
				Point point = new GridPos(this, index).ToPoint();
				item.Location = point;
				// Items after the insert point each move one cell, so all locations are
				// recomputed.
				RecalculateLocations();
			}
		}

		public void RemoveItem(DkbmItem item)
		{
			if (InvokeRequired)
			{
				Invoke(new HandleItemDelegate(RemoveItem), item);
			}
			else if(this.Controls.Contains(item))
			{
				this.Controls.Remove(item);
				if (m_cells.Contains(item))
				{
					m_cells.Remove(item);
					RecalculateLocations();
				}
			}
		}

		public void ShowCaret(DkbmItem item)
		{
			GridPos gridPos = SnapToGrid(item);
			int insertIndex = gridPos.ToIndex();
			// Clamps to the append position, so the caret never goes past the cell after the last
			// item.
			if (insertIndex > m_cells.Count)
			{
				insertIndex = m_cells.Count;
				gridPos.FromIndex(insertIndex);
			}
			Point location = gridPos.ToPoint();
			// Cells start one pixel after their grid line, so moving 4 left puts the caret's
			// middle line, 3 pixels in, on the gap: col * snapX + 1 - 4 + 3 = col * snapX.
			location.Offset(-4, 0);
			if (m_caret.Location != location)
			{
				m_caret.Location = location;
			}
			if (!m_caret.Visible)
			{
				m_caret.Visible = true;
			}
		}

		public void HideCaret()
		{
			m_caret.Visible = false;
		}

		public void globalizeText()
		{
			foreach (DkbmItem cell in m_cells)
			{
				cell.globalizeText();
			}
		}

		private void InitCaret()
		{
			DkbmGridCaret dkbmGridCaret = new DkbmGridCaret();
			m_caret = dkbmGridCaret;
			Controls.Add(dkbmGridCaret);
			m_caret.Size = new Size(7, m_snapY - 1);
			m_caret.MinimumSize = m_caret.Size;
			m_caret.BringToFront();
			m_caret.Visible = false;
		}

		private void Snap(int x, int y)
		{
			m_snapX = x;
			m_snapY = y;
			// A snap of 1 or less gives a zero-height caret instead of a negative one.
			m_caret.Height = ((y <= 1) ? 0 : (y - 1));
			RecalculateGrid();
			RecalculateLocations();
			Invalidate(invalidateChildren: true);
		}

		private void RecalculateGrid()
		{
			m_rows = base.Height / m_snapY;
			m_cols = base.Width / m_snapX;
			if (m_rows == 0)
			{
				m_rows = 1;
			}
			if (m_cols == 0)
			{
				m_cols = 1;
			}
		}

		private void RecalculateLocations()
		{
			int i = 0;
			if (0 < m_cells.Count)
			{
				do
				{
					DkbmItem dkbmItem = m_cells[i];
					Point point = new GridPos(this, i).ToPoint();
					dkbmItem.Location = point;
					i++;
				}
				while (i < m_cells.Count);
			}
			AdjustFormScrollbars(displayScrollbars: true);
		}

		/// <summary>
		/// Rounds to the nearest cell: the column from x plus half the item width, the row from y,
		/// each rounded up when the remainder exceeds half a cell. For example, snap width 8 and a
		/// sum of 21 give 21 / 8 = 2 with remainder 5 &gt; 4, so column 3. A column past the last
		/// wraps to the start of the next row.
		/// </summary>
		private GridPos SnapToGrid(DkbmItem item)
		{
			GridPos gridPos = new GridPos(this);
			Point location = item.Location;
			Point point = PointToClient(location);
			point.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
			gridPos.col = (item.Width / 2 + point.X) / m_snapX;
			gridPos.row = point.Y / m_snapY;
			if ((item.Width / 2 + point.X) % m_snapX > m_snapX / 2)
			{
				gridPos.col++;
			}
			if (point.Y % m_snapY > m_snapY / 2)
			{
				gridPos.row++;
			}
			if (gridPos.col >= m_cols)
			{
				gridPos.col = 0;
				gridPos.row++;
			}
			return gridPos;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A new width can change the column count, so items are placed again in list order.
			RecalculateGrid();
			RecalculateLocations();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScroll = true;
			Dock = System.Windows.Forms.DockStyle.Fill;
			ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
