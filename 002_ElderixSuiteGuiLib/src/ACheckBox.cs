/*
 * Sets the check box's font and text color from ASDesign when it is constructed, and hides Font,
 * BackColor and ForeColor from designer serialization so those values are not written into form
 * designer code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("CheckBox")]
    public class ACheckBox : CheckBox
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            set { base.Font = value; }
            get { return base.Font; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            set { base.BackColor = value; }
            get { return base.BackColor; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            set { base.ForeColor = value; }
            get { return base.ForeColor; }
        }

        /// <summary>
        /// Runs after the base constructor, so these values replace the CheckBox defaults.
        /// </summary>
        public ACheckBox()
        {
            Font = ASDesign.FontControls;
            ForeColor = ASDesign.ColorTextControl;
        }
    }
}
