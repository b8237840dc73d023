/*
 * Draws the grid's insertion caret as a blue I-beam: a vertical line down the middle with bars
 * along the top and bottom edges. DkbmGrid creates it seven pixels wide and one pixel shorter than
 * a row, then moves and shows it between cells.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ui
{
	/// <summary>
	/// Summary description for DkbmGridCaret.
	/// </summary>
	public class DkbmGridCaret : UserControl
	{
		public DkbmGridCaret()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Pen pen = new Pen(Color.Blue, 1f);
			pen.Alignment = PenAlignment.Right;
			// Both ends of the vertical line use half the width, so the line is vertical.
			int middleBottom = this.ClientRectangle.Width / 2;
			int middleTop = this.ClientRectangle.Width / 2;
			e.Graphics.DrawLine(pen, this.ClientRectangle.Left + middleTop, this.ClientRectangle.Top, this.ClientRectangle.Left + middleBottom, this.ClientRectangle.Bottom);
			e.Graphics.DrawLine(pen, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Top);
			// Bottom lies one past the last pixel row, so the lower bar is drawn at Bottom - 1 to
			// stay inside the control.
			e.Graphics.DrawLine(pen, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
			pen.Dispose();
		}

		private void InitializeComponent()
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
