using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    /// <summary>Suite track bar: its forms give it a see-through background.</summary>
    public class ATrackBar : TrackBar
    {
        public ATrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
