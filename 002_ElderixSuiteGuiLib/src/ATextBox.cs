using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Text box in the suite font and text color.
    /// </summary>
    public class ATextBox : TextBox
    {
        public ATextBox()
        {
            Font = ASDesign.FontControls;
            ForeColor = ASDesign.ColorTextControl;
        }
    }
}
