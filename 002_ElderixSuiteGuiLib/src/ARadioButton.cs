/*
 * A radio button that takes its font and text color from ASDesign when it is constructed. The
 * three color and font overrides only pass through to the base, and they hide those properties
 * from designer serialization, so designer-generated code does not write values back over the
 * ASDesign defaults.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Elderix.Suite.GuiLib.Properties;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    [System.ComponentModel.DesignerCategory("RadioButton")]
    public class ARadioButton : RadioButton
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ARadioButton()
        {
            // FontControls builds a new Font on each read, so each button gets its own instance.
            Font = ASDesign.FontControls;
            ForeColor = ASDesign.ColorTextControl;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
    }
}
