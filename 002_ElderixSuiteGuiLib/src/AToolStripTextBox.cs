using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// AToolStripTextBox.
	/// </summary>
	public class AToolStripTextBox :
	    ToolStripTextBox
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public AToolStripTextBox()
		{
		}


		/// <summary>
		/// Keeps the set width and fits only the height, as under Windows; Mono sizes the box to its
		/// text, so an empty box is 0 pixels wide.
		/// </summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
		{
			return new System.Drawing.Size(Width, base.GetPreferredSize(constrainingSize).Height);
		}


		/// <summary>
		/// Clears the text when Escape is pressed.
		/// </summary>
		/// <param name="m">Window message</param>
		/// <param name="keyData">Key data</param>
		/// <returns>True if the key was handled</returns>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			// WParam 27 is Escape (Keys.Escape); returning true marks the key handled so it goes
			// no further.
			if(m.WParam.ToInt32() == 27)
			{
				Text = "";
				return true;
			}
			return base.ProcessCmdKey(ref m, keyData);
		}
	}
}
