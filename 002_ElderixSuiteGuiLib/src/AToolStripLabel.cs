using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// AToolStripLabel.
	/// </summary>
	/// <remarks>
	/// - Width never below ASDesign.ToolButtonSize width
	/// - Width in accordance to measured text length
	/// </remarks>
	public class AToolStripLabel :
	    ToolStripLabel
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public AToolStripLabel()
		{
			// The Size override below clamps the width to at least ASDesign.ToolButtonSize width,
			// so this sets the minimum.
			Size = ASDesign.ToolButtonSize;
			AutoSize = false;
			TextImageRelation = TextImageRelation.ImageAboveText;
		}


		/// <summary>
		/// Overridden label text; adapts the width to the text.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				Size size = TextRenderer.MeasureText(value, Font);
				// Adds 6 px of padding to the measured text, e.g. 40 px of text gives 46, unless
				// the minimum button width is larger.
				var width = size.Width + 6;
				if(width < ASDesign.ToolButtonSize.Width) width = ASDesign.ToolButtonSize.Width;
				// Width follows Text only; changing Font later does not resize the label.
				Width = width;
			}
		}


		/// <summary>
		/// Ensure min width.
		/// </summary>
		public override Size Size
		{
			get { return base.Size; }
			set
			{
				var width = value.Width;
				if(value.Width < ASDesign.ToolButtonSize.Width) width = ASDesign.ToolButtonSize.Width;
				base.Size = new Size(width, value.Height);
			}
		}
	}
}
