using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// SplitButton with size constraint and autosize.
	/// </summary>
	/// <remarks>
	/// - Width never to reduce min. Size (which is set to ASDesign.ToolButtonSize width)
	/// - Set AutoSize to off
	/// - Set TextImageRelation to ImageAboveText
	/// - Set Text width in accordance to measured text length
	/// </remarks>
	public class AToolStripSplitButton :
	    ToolStripSplitButton
	{
		#region Construction and Destruction

		/// <summary>
		/// Constructor with default initialisation.
		/// </summary>
		public AToolStripSplitButton()
		{
			// Starts 5 px wider than a plain tool button; the Size override lifts anything
			// narrower to ASDesign.ToolButtonSize width.
			Size = new Size(
			    ASDesign.ToolButtonSize.Width + 5,
			    ASDesign.ToolButtonSize.Height);
			AutoSize = false;
			TextImageRelation = TextImageRelation.ImageAboveText;
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// Overridden control text.
		/// </summary>
		/// <remarks>
		/// - Calculate width in accordance to text width
		/// - Respect minimal width
		/// </remarks>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;

				var size = TextRenderer.MeasureText(value, Font);
				// Adds 16 px of padding, e.g. 40 px of text gives 56. The floor is the plain
				// button width, not the wider starting width, so a short text can leave the button
				// narrower than it started.
				var width = size.Width + 16;

				if(width < ASDesign.ToolButtonSize.Width) width = ASDesign.ToolButtonSize.Width;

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
				// Only the width has a lower bound; the height passes through unchanged.
				if(value.Width < ASDesign.ToolButtonSize.Width) width = ASDesign.ToolButtonSize.Width;
				base.Size = new Size(width, value.Height);
			}
		}
		#endregion
	}
}
