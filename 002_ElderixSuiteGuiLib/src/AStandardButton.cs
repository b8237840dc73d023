/*
 * A button that keeps the standard look and then paints a solid border over it after every
 * WM_PAINT. It draws through the window DC, so the frame covers the full window rectangle. The
 * border takes BorderColor while the button is enabled and ASDesign's disabled gray otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elderix.Lib.Utils;
using System.ComponentModel;

namespace Elderix.Suite.GuiLib
{
    [System.ComponentModel.DesignerCategory("Button")]
    public class AStandardButton : Button   
    {
        private Color m_borderColor;

        [Description("")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor
        {
            get { return m_borderColor; }
            // Invalidate makes the new color show on the next paint.
            set { m_borderColor = value; Invalidate(); }
        }

        public AStandardButton()
        {
            BorderColor = ASDesign.ColorBorderControl;
        }
        
        protected override void WndProc(ref Message m)
        {
            IntPtr hdc = IntPtr.Zero;
            Graphics g = null;

            Win32.Msg msg = (Win32.Msg) m.Msg;
            if (msg == Win32.Msg.WM_PAINT)
            {
                // The base paint runs first, so the border lands on top of it rather than being
                // painted over.
                base.WndProc(ref m);

                // GetWindowDC, unlike a client-area DC, includes the non-client area, with its
                // origin at the window's top-left corner.
                hdc = User32.GetWindowDC(Handle);
                g = Graphics.FromHdc(hdc);
                this.PaintFlatControlBorder(this, g);

                User32.ReleaseDC(m.HWnd, hdc);
                g.Dispose();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private void SendPrintClientMsg()
        {
            Graphics g = CreateGraphics();
            IntPtr hdc = g.GetHdc();
            User32.SendMessage(Handle, (uint)Win32.Msg.WM_PRINTCLIENT, hdc, IntPtr.Zero);
            g.ReleaseHdc(hdc);
            g.Dispose();
        }

        private void PaintFlatControlBorder(Control ctrl, Graphics g)
        {
            // Spans the control's full size from the origin, matching the window DC's coordinates.
            Rectangle rect = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
            if (!ctrl.Enabled)
            {
                ControlPaint.DrawBorder(g, rect, ASDesign.ColorBorderControlDis, ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawBorder(g, rect, m_borderColor, ButtonBorderStyle.Solid);
            }
        }
    }
}
