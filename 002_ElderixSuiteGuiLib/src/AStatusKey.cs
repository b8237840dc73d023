/*
 * A user control drawn as a button from six shared bitmaps, one for each pairing of state (normal,
 * hover, pushed) and size (large, small), with an optional image drawn on top. The mouse handlers
 * move State between the three states, each property setter repaints only when its value actually
 * changes, and OnPaint picks the bitmap from State and Type. Hover ends through mouse capture:
 * entering captures the mouse, so moves outside the control are still reported and can return the
 * state to normal.
 */
using System;
using System.Drawing;
using Elderix.Suite.GuiLib.Properties;
using System.Windows.Forms;
using System.ComponentModel;

namespace Elderix.Suite.GuiLib
{
    [System.ComponentModel.DesignerCategory("UserControl")]
    public class AStatusKey : System.Windows.Forms.UserControl
    {
        #region Enumerations

        public enum ButtonState
        {
            Normal = 0,
            Hover,
            Pushed
        }

        public enum ButtonType
        {
            Large = 0,
            Small
        }

        #endregion

        #region Variables

        /// <summary>
        /// Static and public, so these bitmaps are loaded once and shared by every instance.
        /// </summary>
        public static Bitmap bmpNormal = Resources.status_btn_normal;
        public static Bitmap bmpHover = Resources.status_btn_hover;
        public static Bitmap bmpPushed = Resources.status_btn_pressed;
        public static Bitmap bmpNormalS = Resources.status_btn_normalS;
        public static Bitmap bmpHoverS = Resources.status_btn_hoverS;
        public static Bitmap bmpPushedS = Resources.status_btn_pressedS;

        ButtonState m_state;
        Bitmap m_Image;
        ButtonType m_Type;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AStatusKey()
        {
            //Anti-flickering
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // With AllPaintingInWmPaint and UserPaint, all drawing happens in OnPaint into an
            // off-screen buffer, which keeps state changes from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            m_state = ButtonState.Normal;
            // The size comes from the large normal bitmap only; setting Type to Small later does
            // not resize the control.
            Size = bmpNormal.Size;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AStatusKey()
        {
        }

        #endregion

        #region Properties

        public ButtonState State
        {
            get { return m_state; }
            set
            {
                // Skips Invalidate when the same state is assigned again, as the mouse handlers
                // may do.
                if (m_state != value)
                {
                    m_state = value;
                    Invalidate();
                }
            }
        }

        public ButtonType Type
        {
            get { return m_Type; }
            set
            {
                if (m_Type != value)
                {
                    m_Type = value;
                    Invalidate();
                }
            }
        }

        public Bitmap Image
        {
            get { return m_Image; }
            set
            {
                if (m_Image != value)
                {
                    m_Image = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bmp = null;
            switch (State)
            {
                // For example, Hover with Type Small picks bmpHoverS; Type starts as Large, its
                // enum's zero value.
                case ButtonState.Normal: bmp = (Type == ButtonType.Large) ? bmpNormal : bmpNormalS; break;
                case ButtonState.Hover: bmp = (Type == ButtonType.Large) ? bmpHover : bmpHoverS; break;
                case ButtonState.Pushed: bmp = (Type == ButtonType.Large) ? bmpPushed : bmpPushedS; break;
            }

            // Drawn at the bitmap's own size from the origin and not stretched to the control; any
            // part beyond Size is clipped.
            e.Graphics.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height));
            }
        }
 
        protected override void OnMouseDown(MouseEventArgs e)
        {
            State = ButtonState.Pushed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the button returns the state to Normal, not Hover, even when the pointer
            // is still over the control.
            State = ButtonState.Normal;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            State = ButtonState.Hover;
            // Capture keeps MouseMove arriving after the pointer leaves, which OnMouseMove relies
            // on to end hover.
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (State == ButtonState.Hover)
            {
                if (!ClientRectangle.Contains(e.Location))
                {
                    // Releasing capture here lets later mouse messages reach whatever is under the
                    // pointer.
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

        #endregion
    }
}
