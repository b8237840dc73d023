using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Label in the suite font and text color.
    /// </summary>
    public class ALabel : Label
    {
        public ALabel()
        {
            Font = ASDesign.FontControls;
            ForeColor = ASDesign.ColorTextControl;
        }
    }
}
