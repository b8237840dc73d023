/*
 * Wraps the rich text box so it starts with the suite's font and colors and draws its own
 * one-pixel frame. The color, font and border properties only forward to the base control or a
 * field. Hiding them from designer serialization keeps form code from storing values over the
 * constructor defaults. BorderColor feeds the frame drawn in WndProc, and setting it invalidates
 * the control so the frame is redrawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("RichTextBox")]
    public class ARichTextBox: RichTextBox
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }


        /// <summary>
        /// Forwards to the inherited BorderStyle; the visible frame itself comes from the drawing
        /// in WndProc.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        private Color m_borderColor;
        [
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
          Category("Appearance"), 
          Description("")
        ]
        public Color BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
                Invalidate();
            }
        }
        public ARichTextBox()
        {
            BorderColor = ASDesign.ColorBorderControl;
            Font = ASDesign.FontControls;
            BackColor = ASDesign.ColorBackControl;
            ForeColor = ASDesign.ColorTextControl;
        }

        /// <summary>
        /// Handles message 0x85 itself. It lets the default handler run first only when scroll bars
        /// are shown, then paints the frame on the whole-window device context and reports the
        /// message as handled. All other messages go to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x85)
            {
                if (ScrollBars != RichTextBoxScrollBars.None)
                {
                    base.WndProc(ref m);
                }
                IntPtr hdc = User32.GetWindowDC(m.HWnd);
                Graphics g = Graphics.FromHdc(hdc);
                Pen borderPen = new Pen(Enabled ? m_borderColor : ASDesign.ColorBorderControlDis);
                Pen backPen = new Pen(BackColor);
                // For a 100 by 20 control, x is 99 and y is 19. The outer rectangle then covers
                // pixel columns 0 to 99, and the inner one, in the back color, covers 1 to 98,
                // painting over the line just inside the border.
                int x = Bounds.Width - 1;
                int y = Bounds.Height - 1;
                g.DrawRectangle(borderPen, 0, 0, x, y);
                g.DrawRectangle(backPen, 1, 1, x-2, y-2);
                borderPen.Dispose();
                backPen.Dispose();
                g.Dispose();
                User32.ReleaseDC(m.HWnd, hdc);
                m.Result = (IntPtr)1;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
