/*
 * A TreeView that paints node text itself. The constructor turns on owner-drawn text, removes the
 * border and sets the container back colour. OnDrawNode fills each visible node's row with a
 * selection bar or the parent's back colour, then draws the text in a fixed font and colour. It
 * then raises NodeDrawn with the same arguments.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// GuiLib.ATreeView.
	/// </summary>
	[System.ComponentModel.DesignerCategory("TreeView")]
	public class ATreeView :
	    TreeView
	{
		#region Public Events

		/// <summary>
		/// Event occuring on each drawn node
		/// </summary>
		public event DrawTreeNodeEventHandler NodeDrawn;

		#endregion


		#region Public Properties

		/// <summary>
		/// Overriden.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(
		    System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		#endregion


		#region Construction and Destruction

		/// <summary>
		/// Constructor with default initialisation.
		/// </summary>
		public ATreeView()
		{
			DrawMode = TreeViewDrawMode.OwnerDrawText;
			BorderStyle = BorderStyle.None;
			BackColor = ASDesign.ColorBackContainer;
		}
		#endregion


		#region Private Protected Methods

		/// <summary>
		/// Draws the node text with selection bar.
		/// </summary>
		/// <param name="e">Draw event arguments</param>
		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			// Nodes with empty bounds are skipped, so NodeDrawn is not raised for them either.
			if(!e.Node.Bounds.IsEmpty)
			{
				var backgroundRectangle = e.Bounds;
				backgroundRectangle.Width += 1;

				// Focused, marked or selected nodes get the bar; others are filled with the
				// parent's back colour, not the tree's own.
				if((e.State & (TreeNodeStates.Focused | TreeNodeStates.Marked | TreeNodeStates.Selected)) != 0)
					e.Graphics.FillRectangle(new SolidBrush(ASDesign.ColorBackListSelectionBar), backgroundRectangle);
				else
					e.Graphics.FillRectangle(new SolidBrush(Parent.BackColor), backgroundRectangle);


				// Text starts 2 pixels right and 1 down; the width loses the extra pixel added
				// above.
				var textRectangle = backgroundRectangle;
				textRectangle.Offset(2, 1);
				textRectangle.Width -= 1;
				var format = new StringFormat(StringFormatFlags.NoWrap);
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Near;
				format.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString(
				    e.Node.Text,
				    ASDesign.FontListViewItems,
				    new SolidBrush(ASDesign.ColorTextControl),
				    textRectangle.Location,
				    format);
				// Raised after painting, so handlers draw over the node.
				if(NodeDrawn != null) NodeDrawn(this, e);
			}
		}
		#endregion
	}
}
