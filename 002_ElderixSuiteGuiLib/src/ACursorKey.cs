/*
 * Draws a direction key button from shared bitmaps, picked by the key's direction (Type) and its
 * mouse state (State), with optional centered caption text. The mouse overrides move State between
 * Normal, Hover and Pushed. Each real change to State or Type invalidates the control, so OnPaint
 * redraws it with the matching bitmap. On entering, the control captures the mouse, so moves
 * outside its bounds still arrive and can drop the state back to Normal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    // Enums
    public partial class ACursorKey
    {
        public enum ButtonState
        {
            Normal,
            Hover,
            Pushed
        }

        public enum KeyType
        {
            Up,
            Down,
            Left,
            Right
        }
    }

    // Statics 
    public partial class ACursorKey
    {
        /// <summary>
        /// These are static, so they load once for the class and every instance shares them: three
        /// bitmaps (normal, hover, pressed) for each of the four directions U, D, L, R.
        /// </summary>
        public static Bitmap bmpNormalU = Properties.Resources.cursor_up_normal;
        public static Bitmap bmpHoverU = Properties.Resources.cursor_up_hover;
        public static Bitmap bmpPushedU = Properties.Resources.cursor_up_pressed;

        public static Bitmap bmpNormalD = Properties.Resources.cursor_down_normal;
        public static Bitmap bmpHoverD = Properties.Resources.cursor_down_hover;
        public static Bitmap bmpPushedD = Properties.Resources.cursor_down_pressed;

        public static Bitmap bmpNormalL = Properties.Resources.cursor_left_normal;
        public static Bitmap bmpHoverL = Properties.Resources.cursor_left_hover;
        public static Bitmap bmpPushedL = Properties.Resources.cursor_left_pressed;
        
        public static Bitmap bmpNormalR = Properties.Resources.cursor_right_normal;
        public static Bitmap bmpHoverR = Properties.Resources.cursor_right_hover;
        public static Bitmap bmpPushedR = Properties.Resources.cursor_right_pressed;

    }

    /// <summary>
    /// Summary description for ACursorKey.
    /// </summary>
    [DesignerCategory("UserControl")]
    public partial class ACursorKey : System.Windows.Forms.UserControl
    {
        #region members

        /// <summary>
        /// The constructor sets Normal; m_Type keeps the enum default, Up, until Type is assigned.
        /// </summary>
        private ButtonState m_state;
        private KeyType m_Type;

        #endregion

        #region properties

        public ButtonState State {
            get => m_state;
            set {
                // Assigning the current value does nothing, so repeated mouse events don't queue
                // extra repaints.
                if (m_state != value) {
                    m_state = value;
                    Invalidate();
                }
            }
        }

        public KeyType Type {
            get => m_Type;
            set {
                if (m_Type != value) {
                    m_Type = value;
                    Invalidate();
                }
            }
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ACursorKey() {
            // All drawing is done in OnPaint into an off-screen buffer, and a transparent
            // BackColor is allowed.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_state = ButtonState.Normal;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ACursorKey()
        {
        }

        /// <summary>
        /// Handles class rendering
        /// </summary>
        /// <param name="e">Arguments to OnPaint</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Bitmap bmpImageNormal = null;
            Bitmap bmpImageHover = null;
            Bitmap bmpImagePushed = null;

            // First pick the three bitmaps for the direction, then the one for the current state.
            switch (Type) {
                case KeyType.Up:
                    bmpImageNormal = bmpNormalU;
                    bmpImageHover = bmpHoverU;
                    bmpImagePushed = bmpPushedU;
                    break;
                case KeyType.Down:
                    bmpImageNormal = bmpNormalD;
                    bmpImageHover = bmpHoverD;
                    bmpImagePushed = bmpPushedD;
                    break;
                case KeyType.Left:
                    bmpImageNormal = bmpNormalL;
                    bmpImageHover = bmpHoverL;
                    bmpImagePushed = bmpPushedL;
                    break;
                case KeyType.Right:
                    bmpImageNormal = bmpNormalR;
                    bmpImageHover = bmpHoverR;
                    bmpImagePushed = bmpPushedR;
                    break;
            }

            // The chosen bitmap is drawn at its own size from the top-left corner and is not
            // scaled to the control; the caption is centered on the whole client area on top of
            // it.
            Bitmap image = null;
            switch (State)
            {
                case ButtonState.Normal:
                    image = bmpImageNormal;
                    break;
                case ButtonState.Hover:
                    image = bmpImageHover;
                    break;
                case ButtonState.Pushed:
                    image = bmpImagePushed;
                    break;
            }

            // Paint the background image
            e.Graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));

            // Paint the text
            if (Text.Length > 0) {
                // The caption stays on one line; text wider than the control is cut with an
                // ellipsis instead of wrapping.
                StringFormat ctrFormat = new StringFormat(StringFormatFlags.NoWrap);
                ctrFormat.Alignment = StringAlignment.Center;
                ctrFormat.LineAlignment = StringAlignment.Center;
                ctrFormat.Trimming = StringTrimming.EllipsisCharacter;

                //  Draw the string on the lable
                e.Graphics.DrawString(Text, ASDesign.FontNumberKeyText, new SolidBrush(ASDesign.ColorTextFoxKey), ClientRectangle, ctrFormat);
            }

        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Pushed lasts until the button is released; OnMouseUp returns to Normal even if the
            // pointer is still over the key.
            State = ButtonState.Pushed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            State = ButtonState.Normal;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            State = ButtonState.Hover;
            
            // Capture keeps mouse moves arriving after the pointer leaves the control, which
            // OnMouseMove relies on to detect the exit.
            Capture = true;
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (State == ButtonState.Hover)
            {
                // Example: on a 40x40 key a move to (45, 10) is outside ClientRectangle, so
                // capture is released and the key shows Normal again. Only Hover is checked, so a
                // Pushed key stays Pushed here.
                if (!ClientRectangle.Contains(e.Location))
                {
                    Capture = false;
                    State = ButtonState.Normal;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            State = ButtonState.Normal;
        }

    }
}
