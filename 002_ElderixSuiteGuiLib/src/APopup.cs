/*
 * A form that paints its whole client area with one bitmap resource, stretched to fit; the
 * background pass is left empty so nothing is drawn beneath the image.
 */
using System.Windows.Forms;
using System.Drawing;
using Elderix.Suite.GuiLib.Properties;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    [System.ComponentModel.DesignerCategory("Form")]
    public class APopup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so every popup shares one loaded bitmap.
        /// </summary>
        static System.Drawing.Bitmap bmpBg = Resources.popup_bg;

        //--------------------------------------------------
        public APopup()
        {
        }

        //--------------------------------------------------
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        //--------------------------------------------------
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawImage(bmpBg, this.ClientRectangle);
        }
    }
}
