/*
 * Restyles a combo box as flat by intercepting its paint messages: after the native painting it
 * draws a solid border and its own gradient drop-down button over the window's device context.
 * Colors and font come from ASDesign, FlatStyle is pinned to Flat, and focus, resize and selection
 * changes invalidate so the custom parts are redrawn. The Simple drop-down style is left entirely
 * to native drawing. Static helpers read the native drop-down button width through
 * GetComboBoxInfo, and SetHeight changes the height of the selection field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("ComboBox")]
    [ToolboxBitmap(typeof(ComboBox))]
    public class AComboBox : ComboBox
    {
        private Color m_borderColor;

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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance"), Description("")]
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hidden from outside callers; the setter ignores the value and always sets Flat.
        /// </summary>
        protected new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = FlatStyle.Flat; }
        }

        /// <summary>
        /// Values from -1 (no selection) to Items.Count - 1 are applied, and any other value is
        /// ignored without error. Example: with 3 items, both 3 and -2 leave the selection
        /// unchanged.
        /// </summary>
        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                if (value < Items.Count && value > -2)
                    base.SelectedIndex = value;
            }
        }

        public AComboBox()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);

            BorderColor = ASDesign.ColorBorderControl;
            Font = ASDesign.FontControls;
            BackColor = ASDesign.ColorBackControl;
            ForeColor = ASDesign.ColorTextControl;
            FlatStyle = FlatStyle.Flat;
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            if (DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }
            IntPtr hDC = IntPtr.Zero;
            Graphics g = null;

            switch ((Win32.Msg)m.Msg)
            {
                case Win32.Msg.WM_PAINT:
                {
                    // The native painting runs first, and the custom parts are then drawn over it
                    // on the window DC, which includes the non-client edge.
                    base.WndProc(ref m);
                    hDC = User32.GetWindowDC(Handle);
                    g = Graphics.FromHdc(hDC);

                    // A 2 px rectangle in the back color covers the native inner edge before the
                    // flat border is drawn.
                    Pen borderPen = new Pen(BackColor, 2);
                    g.DrawRectangle(borderPen, new Rectangle(2, 2, Width - 3, Height - 3));
                    PaintFlatControlBorder(this, g);
                    PaintFlatDropDown(this, g);

                    User32.ReleaseDC(m.HWnd, hDC);
                    g.Dispose();
                    break;
                }
                case Win32.Msg.WM_NCPAINT:
                    hDC = User32.GetWindowDC(Handle);
                    g = Graphics.FromHdc(hDC);

                    // The background is erased and the client area repainted through
                    // WM_PRINTCLIENT before the border is drawn on top.
                    User32.SendMessage(Handle, Win32.Msg.WM_ERASEBKGND, hDC, IntPtr.Zero);
                    SendPrintClientMsg();
                    PaintFlatControlBorder(this, g);

                    // Tell windows not to erase the background.  We did it in WM_PRINTCLIENT.
                    m.Result = (IntPtr)1;
                    User32.ReleaseDC(m.HWnd, hDC);
                    g.Dispose();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        private void SendPrintClientMsg()
        {
            Graphics g = CreateGraphics();
            IntPtr hDC = g.GetHdc();
            User32.SendMessage(Handle, Win32.Msg.WM_PRINTCLIENT, hDC, IntPtr.Zero);
            g.ReleaseHdc(hDC);
            g.Dispose();
        }
        private void PaintFlatControlBorder(Control ctrl, Graphics g)
        {
            Rectangle bounds = new Rectangle(0, 0, ctrl.Width, ctrl.Height);

            if (!ctrl.Enabled)
                ControlPaint.DrawBorder(g, bounds, ASDesign.ColorBorderControlDis, ButtonBorderStyle.Solid);
            else
                ControlPaint.DrawBorder(g, bounds, m_borderColor, ButtonBorderStyle.Solid);
        }
        /// <summary>
        /// Fills a 16 px gradient strip at the right edge and draws a Marlett glyph centered in it.
        /// Example: for a 120 x 24 control, the strip ends up at x 102 and y 2, 16 wide and 20
        /// high, after the vertical inset and the 2 px shift left.
        /// </summary>
        public static void PaintFlatDropDown(Control ctrl, Graphics g)
        {
            Rectangle gradientRect = new Rectangle(ctrl.Width - 16, 0, 16, ctrl.Height);
            gradientRect.Inflate(0, -2);
            gradientRect.Offset(-2, 0);

            LinearGradientBrush gradientBrush = new LinearGradientBrush(
                gradientRect,
                ctrl.Enabled ? Color.FromArgb(225, 234, 254) : Color.White,
                ctrl.Enabled ? Color.FromArgb(174, 200, 247) : ASDesign.ColorBorderControlDis,
                45.0f
            );
            g.FillRectangle(gradientBrush, gradientRect);
            gradientBrush.Dispose();

            String ch = ((char)54).ToString();
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // The glyph is shifted one pixel right and down within the strip.
            gradientRect.Offset(1, 1);
            g.DrawString(ch, new Font("Marlett", 12, FontStyle.Regular, GraphicsUnit.Pixel), new SolidBrush(ctrl.Enabled ? Color.FromArgb(77, 97, 133) : ASDesign.ColorTextControlDis), gradientRect, sf);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }
        /// <summary>
        /// Creates a throwaway ComboBox only to get a native handle, measures its button and
        /// disposes it, giving the default button width.
        /// </summary>
        public static int GetComboDropDownWidth()
        {
            ComboBox cbx = new ComboBox();
            int result = GetComboDropDownWidth(cbx.Handle);
            cbx.Dispose();
            return result;
        }
        public static int GetComboDropDownWidth(IntPtr handle)
        {
            Win32.ComboBoxInfo cbi = new Win32.ComboBoxInfo();
            // GetComboBoxInfo requires cbSize to hold the structure size before the call.
            cbi.cbSize = Marshal.SizeOf(cbi);
            User32.GetComboBoxInfo(handle, ref cbi);
            return (cbi.rcButton.right - cbi.rcButton.left);
        }
        public void SetHeight(int height)
        {
            // A wParam of -1 targets the selection field rather than the list items.
            User32.SendMessage(Handle, Win32.Msg.CB_SETITEMHEIGHT, new IntPtr(-1), new IntPtr((Int32)height));
        }
    }
}
