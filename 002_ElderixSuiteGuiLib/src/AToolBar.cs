/*
 * Gives tool strips a fixed look. AToolBar sets a stretched background image, a hidden grip,
 * 32-pixel images and a 100x57 size, and installs AToolBarRenderer. The renderer skips hot-item
 * backgrounds and the strip border. For selected or pressed buttons, drop-down buttons and split
 * buttons it draws a raised 3D frame, and otherwise defers to the system renderer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Elderix.Suite.GuiLib.Properties;

namespace Elderix.Suite.GuiLib
{
	[DesignerCategory("ToolStrip")]
	public class AToolBar : ToolStrip
	{
		public AToolBar()
			: base()
		{
			// With auto-sizing off, the fixed Size set below is kept.
			AutoSize = false;
			BackgroundImage = Resources.Iconbar_bgc;
			BackgroundImageLayout = ImageLayout.Stretch;
			GripStyle = ToolStripGripStyle.Hidden;
			ImageScalingSize = new Size(32, 32);
			Location = new Point(1, 20);
			Size = new Size(100, 57);
			Renderer = new AToolBarRenderer();
		}
	}

	public class AToolBarRenderer : ToolStripSystemRenderer
	{

		protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
		{
			// do nothing, this prevents the hot item from being rendered.
		}

		protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
		{
			ToolStripDropDownButton b = (ToolStripDropDownButton)e.Item;
			// A drop-down button is framed while it is selected or pressed; its frame is 1 pixel
			// larger all round and 10 pixels wider.
			if (!(b.Selected || b.Pressed))
			{
				base.OnRenderDropDownButtonBackground(e);
			}
			else
			{
				Rectangle r = e.Item.ContentRectangle;
				r.Inflate(1, 1);
				r.Width += 10;
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
			}
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			// Plain buttons are framed only while selected, not while pressed.
			if (!e.Item.Selected)
			{
				base.OnRenderButtonBackground(e);
			}
			else
			{
				Rectangle r = e.Item.ContentRectangle;
				r.Inflate(1, 1);
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
			}
		}

		protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
		{
			ToolStripSplitButton b = (ToolStripSplitButton)e.Item;
			if (!(b.Selected || b.DropDownButtonPressed))
			{
				base.OnRenderSplitButtonBackground(e);
			}
			else
			{
				Rectangle r = e.Item.ContentRectangle;
				// The frame for the main part leaves out the drop-down width. A second frame of
				// that width starts at the first one's right edge, and a Marlett glyph is centred
				// in it one pixel to the right.
				r.Width -= b.DropDownButtonWidth;

				r.Inflate(1, 1);
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);

				Rectangle r2 = new Rectangle(r.Right, r.Top, b.DropDownButtonWidth, r.Height);
				ControlPaint.DrawBorder3D(e.Graphics, r2, Border3DStyle.RaisedInner);

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;

				r2.Offset(1, 0);
				e.Graphics.DrawString("6", new Font("Marlett", 8, FontStyle.Regular, GraphicsUnit.Pixel), Brushes.Black, r2, sf);
			}
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			// do nothing, prevents border being drawn on check buttons.
		}
	}

}
