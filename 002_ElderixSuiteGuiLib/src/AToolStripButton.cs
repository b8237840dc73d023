/*
 * Tool strip buttons that place the image above the text and are never narrower than
 * ASDesign.ToolButtonSize.Width. Setting Text sets the width to the measured text plus padding, 6
 * pixels for buttons and 16 for drop-down buttons. The Size setters raise any smaller width to
 * that minimum.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib {

	[DesignerCategory("ToolStripButton")]
	public class AToolStripButton : ToolStripButton {

		public AToolStripButton() {
			Size = ASDesign.ToolButtonSize;
            AutoSize = true;
			TextImageRelation = TextImageRelation.ImageAboveText;
		}

        /// <summary>
        /// Hidden from designer serialization. The setter ignores the value and always writes
        /// false, so the constructor's AutoSize = true also leaves auto-sizing off.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected new bool AutoSize {
            get {
               return base.AutoSize;  
            }
            set {
                base.AutoSize = false;
            }
        }

        public override string Text {
			get {
				return base.Text;
			}
			set {
				base.Text = value;
				// Example: text measuring 50 pixels gives 56; if ToolButtonSize.Width is 60, the
				// button stays 60 wide.
				int width = TextRenderer.MeasureText(value, Font).Width
						+ 6;
				if (width < ASDesign.ToolButtonSize.Width) {
					width = ASDesign.ToolButtonSize.Width;
				}
				Width = width;
			}
		}

		public override Size Size {
			get {
				return base.Size;
			}
			set {
				int width = value.Width;
				if (value.Width < ASDesign.ToolButtonSize.Width) {
					width = ASDesign.ToolButtonSize.Width;
				}
				base.Size = new Size(width, value.Height);
			}
		}
	}

	public class AToolStripDropDownButton : ToolStripDropDownButton {

		public AToolStripDropDownButton() {
			// Starts 5 pixels wider than a standard tool button, at the standard height.
			Size = new Size(ASDesign.ToolButtonSize.Width + 5, ASDesign.ToolButtonSize.Height);
			AutoSize = false;

			TextImageRelation = TextImageRelation.ImageAboveText;
		}

		public override string Text {
			get {
				return base.Text;
			}
			set {
				base.Text = value;
				int width = TextRenderer.MeasureText(value, Font).Width + 16;
                if (width < ASDesign.ToolButtonSize.Width) {
					width = ASDesign.ToolButtonSize.Width;
				}
				Width = width;
			}
		}

		public override Size Size {
			get {
				return base.Size;
			}
			set {
				int width = value.Width;
                if (value.Width < ASDesign.ToolButtonSize.Width) {
					width = ASDesign.ToolButtonSize.Width;
				}
				base.Size = new Size(width, value.Height);
			}
		}
	}
}
