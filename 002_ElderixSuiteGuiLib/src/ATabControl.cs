using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    /// <summary>Suite tab control.</summary>
    public class ATabControl : TabControl
    {
    }
}
