/*
 * Draws a soft key button whose bitmap is chosen by its position (Type: Left, Mid, Right) and
 * mouse state (State), with a centered caption and an optional icon placed just left of the
 * caption text. Changes to State, Type, Image or Caption invalidate the control, so OnPaint
 * redraws it. The mouse overrides move State between Normal, Hover and Pushed, capturing the mouse
 * on entry so an exit can be detected from move events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    // Enums
    public partial class AFlexKey
    {
        public enum ButtonState
		{
			Normal,
			Hover,
			Pushed
		}

        public enum KeyType
        {
            Left,
            Mid,
            Right
        }
    }

    // Statics 
    public partial class AFlexKey
    {
        /// <summary>
        /// These are static, so they load once and every instance shares them: three bitmaps per
        /// key position, one for each mouse state.
        /// </summary>
        public static Bitmap bmpNormalL = Properties.Resources.fox_left_normal;
        public static Bitmap bmpHoverL = Properties.Resources.fox_left_hover;
        public static Bitmap bmpPushedL = Properties.Resources.fox_left_pressed;

        public static Bitmap bmpNormalM = Properties.Resources.fox_mid_normal;
        public static Bitmap bmpHoverM = Properties.Resources.fox_mid_hover;
        public static Bitmap bmpPushedM = Properties.Resources.fox_mid_pressed;

        public static Bitmap bmpNormalR = Properties.Resources.fox_right_normal;
        public static Bitmap bmpHoverR = Properties.Resources.fox_right_hover;
        public static Bitmap bmpPushedR = Properties.Resources.fox_right_pressed;
    }

    /// <summary>
    /// Summary description for AFlexKey.
    /// </summary>
    [DesignerCategory("UserControl")]
    public partial class AFlexKey : System.Windows.Forms.UserControl
    {
        #region members

        private ButtonState m_state;
        /// <summary>
        /// Keeps the enum default, Left, until Type is assigned.
        /// </summary>
        private KeyType m_Type;
        /// <summary>
        /// An optional icon; it is drawn only when the caption is not empty.
        /// </summary>
        private Bitmap m_Image;
        #endregion

        #region properties

        public ButtonState State {
            get => m_state;
            set {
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

        public Bitmap Image {
            get => m_Image;
            set {
                // Images are compared by reference, so assigning the same Bitmap object again
                // causes no repaint.
                if (m_Image != value) {
                    m_Image = value;

                    Invalidate();
                }
            }
        }

        public string Caption {
            get => Text;
            set {
                // Caption is another way to reach Text; the control invalidates only when the new
                // text differs.
                if (Text.CompareTo(value) != 0) {
                    Text = value;
                    Invalidate();
                }
            }
        }

        #endregion
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AFlexKey() {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_state = ButtonState.Normal;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~AFlexKey()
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

            // First pick the three bitmaps for the key position, then the one for the current
            // state; the bitmap is drawn at its own size from the top-left corner.
            switch (Type) {
                case KeyType.Left:
                    bmpImageNormal = bmpNormalL;
                    bmpImageHover = bmpHoverL;
                    bmpImagePushed = bmpPushedL;
                    break;
                case KeyType.Mid:
                    bmpImageNormal = bmpNormalM;
                    bmpImageHover = bmpHoverM;
                    bmpImagePushed = bmpPushedM;
                    break;
                case KeyType.Right:
                    bmpImageNormal = bmpNormalR;
                    bmpImageHover = bmpHoverR;
                    bmpImagePushed = bmpPushedR;
                    break;
            }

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
            if (Text.Length > 0)
            {
                // The caption stays on one line, centered, and is cut with an ellipsis if it is
                // too wide.
                StringFormat ctrFormat = new StringFormat(StringFormatFlags.NoWrap);
                ctrFormat.Alignment = StringAlignment.Center;
                ctrFormat.LineAlignment = StringAlignment.Center;
                ctrFormat.Trimming = StringTrimming.EllipsisCharacter;
                //if the image is not null then paint the image and then the text
                if (Image != null)
                {
                    SizeF textRec;
                    textRec = new SizeF();
                    // The text is measured with the same font used to draw it, so the icon's right
                    // edge lines up with where the centered text starts.
                    textRec = e.Graphics.MeasureString(Text, ASDesign.FontNumberKeyText);
                    Rectangle imageRec;
                    imageRec = new Rectangle();

                    // Example: a client area of 100x40, text 30 wide and a 16x16 icon give X =
                    // (100 - 30) / 2 - 16 = 19 and Y = (40 - 16) / 2 = 12.
                    imageRec.X = (ClientRectangle.Width - (int)textRec.Width)/2 - Image.Width;
                    imageRec.Y = (ClientRectangle.Height - Image.Height)/2;
                    imageRec.Width = Image.Width;
                    imageRec.Height = Image.Height;
                    e.Graphics.DrawImage(Image,imageRec);
                }
                //  Draw the string on the lable
                e.Graphics.DrawString(Text, ASDesign.FontNumberKeyText, new SolidBrush(ASDesign.ColorTextFoxKey), ClientRectangle, ctrFormat);
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Pushed lasts until release; OnMouseUp returns to Normal even if the pointer is still
            // over the key.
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
            
            // Capture keeps mouse moves arriving after the pointer leaves, which OnMouseMove uses
            // to end the hover.
            Capture = true;
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (State == ButtonState.Hover)
            {
                // A move outside the client area releases capture and shows Normal again; only
                // Hover is checked, so a Pushed key keeps its state here.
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
