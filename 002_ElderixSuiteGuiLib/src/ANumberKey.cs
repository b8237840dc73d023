/*
 * A keypad-style button control that paints one of three shared bitmaps for its mouse state, then
 * an optional image and a caption centred on top. Mouse events move State between normal, hover
 * and pushed. Each change of State invalidates the control, so a repaint follows only when the
 * state really differs. On mouse enter the control captures the mouse, so it keeps receiving moves
 * and can notice when the pointer leaves its client area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("UserControl")]
    public class ANumberKey : UserControl
    {
        public enum ButtonState
        {
            NORMAL, Hover, Pushed
        }

        ~ANumberKey()
        {
        }

        /// <summary>
        /// Static and shared by every key, so replacing one of these bitmaps changes all keys at
        /// their next paint.
        /// </summary>
        public static Bitmap bmpNormal = GuiLib.Properties.Resources.num_pad_normal;
        public static Bitmap bmpHover = GuiLib.Properties.Resources.num_pad_hover;
        public static Bitmap bmpPushed = GuiLib.Properties.Resources.num_pad_pressed;

        public ButtonState State
        {
            get
            {
                return m_state;
            }
            set
            {
                if(m_state != value)
                {
                    m_state = value;
                    Invalidate();
                }
            }
        }

        public string Caption
        {
            get
            {
                return Text;
            }
            set
            {
                // Repaints only when the text actually changes.
                if(Text.CompareTo(value) != 0)
                {
                    Text = value;
                    Invalidate();
                }
            }
        }

        public Bitmap Image
        {
            get
            {
                return m_Img;
            }
            set
            {
                m_Img = value;
            }
        }

        public ANumberKey()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_state = ButtonState.NORMAL;
            // Every key starts at the size of the normal-state bitmap.
            Size = bmpNormal.Size;
        }

        private ButtonState m_state;
        private Bitmap m_Img;

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap b = null;

            switch(State)
            {
                case ButtonState.NORMAL:
                    b = bmpNormal;
                    break;
                case ButtonState.Hover:
                    b = bmpHover;
                    break;
                case ButtonState.Pushed:
                    b = bmpPushed;
                    break;
            }

            // The state bitmap is stretched to the control's width but drawn at its own height.
            e.Graphics.DrawImage(b, new Rectangle(0, 0, Size.Width, b.Height));

            if(m_Img != null)
            {
                int x = (Width - m_Img.Width) / 2;
                int y = (Height - m_Img.Height) / 2;
                e.Graphics.DrawImage(m_Img, new Rectangle(x, y, m_Img.Width, m_Img.Height));
            }

            if(Text.Length > 0)
            {
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                // The caption uses the shared ASDesign font and colour, not the control's Font and
                // ForeColor.
                e.Graphics.DrawString(Text, ASDesign.FontNumberKeyText, new SolidBrush(ASDesign.ColorTextFoxKey), ClientRectangle, format);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            State = ButtonState.Pushed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing returns to NORMAL, not Hover, even when the pointer is still over the key.
            State = ButtonState.NORMAL;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            State = ButtonState.Hover;
            // Capturing the mouse keeps move events coming after the pointer leaves, which
            // OnMouseMove needs to detect the exit.
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only the hover state checks for leaving; while pushed, the key stays pushed until
            // the button is released.
            if(State == ButtonState.Hover)
            {
                if(!ClientRectangle.Contains(e.Location))
                {
                    Capture = false;
                    State = ButtonState.NORMAL;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            State = ButtonState.NORMAL;
        }
    }
}
