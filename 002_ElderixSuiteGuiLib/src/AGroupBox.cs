/*
 * A GroupBox subclass that adds only a designer category.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("GroupBox")]
    public class AGroupBox : GroupBox
    {
        public AGroupBox()
        {
        }
    }
}
