/*
 * Implements a clickable control that paints itself from up to four state images, or as a standard
 * button face when no released image is set, with a centered background image and caption on top.
 * Mouse handlers move State between Normal, Hover and Pushed. Each real change of State or Enabled
 * repaints through the parent, so a transparent background shows what lies behind. OnPaint picks
 * the image, then calls DrawBackgroundImage and DrawButtonText in that order, so the caption is
 * drawn last.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("UserControl")]
    public class ImageButton : UserControl
    {
        #region Properties

        private Image m_imageReleased;
        /// <summary>
        /// Setting a non-null released image also resizes the control to that image. Whether it is
        /// set decides in OnPaint between image drawing and the standard face, so the other state
        /// images are ignored while it is null.
        /// </summary>
        public Image ImageReleased
        {
            get
            {
                return m_imageReleased;
            }
            set
            {
                m_imageReleased = value;
                if (m_imageReleased != null)
                {
                    Size = m_imageReleased.Size;
                }
            }
        }

        private Image m_imagePushed;
        public Image ImagePushed
        {
            get
            {
                return m_imagePushed;
            }
            set
            {
                m_imagePushed = value;
            }
        }

        /// <summary>
        /// Replaces every other image while disabled; without it, a disabled button falls back to
        /// the hover, pushed or released image according to State.
        /// </summary>
        private Image m_imageDisabled;
        public Image ImageDisabled
        {
            get
            {
                return m_imageDisabled;
            }
            set
            {
                m_imageDisabled = value;
            }
        }

        private Image m_imageHover;
        public Image ImageHover
        {
            get
            {
                return m_imageHover;
            }
            set
            {
                m_imageHover = value;
            }
        }

        public String Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Used instead of BackgroundImage while disabled; if it is null, the normal
        /// BackgroundImage is drawn even when disabled.
        /// </summary>
        private Image m_backImageDisabled;
        public Image BackImageDisabled
        {
            get { return m_backImageDisabled; }
            set { m_backImageDisabled = value; }
        }

        /// <summary>
        /// Hides the inherited Enabled so that a real change also repaints through InvalidateEx;
        /// setting the same value does nothing.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (value != base.Enabled)
                {
                    base.Enabled = value;
                    InvalidateEx();
                }
            }
        }

        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private AButtonState m_state;
        /// <summary>
        /// Only a different value is stored and repainted, so repeated mouse events with the same
        /// state cause no extra drawing.
        /// </summary>
        public AButtonState State
        {
            get { return m_state; }
            set
            {
                if (m_state != value)
                {
                    m_state = value;
                    InvalidateEx();
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Adds the extended transparent style when BackColor is Transparent at the time
                // the window parameters are read, letting the parent's drawing show through.
                CreateParams cp = base.CreateParams;
                Color c = BackColor;
                if (BackColor.Equals(Color.Transparent))
                {
                    cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                }
                return cp;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Color m_disabledTextColor;

        #region Constructors

        public ImageButton()
        {
            // Needed for BackColor to accept Color.Transparent, which CreateParams and OnPaint
            // test for.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_state = AButtonState.Normal;
            ForeColor = ASDesign.ColorTextControl;
            m_disabledTextColor = ASDesign.ColorTextControlDis;
        }

        #endregion

        /// <summary>
        /// Invalidates the button's area on the parent, including child controls, so the parent
        /// repaints what lies behind a transparent button. Without a parent, nothing is
        /// invalidated.
        /// </summary>
        protected void InvalidateEx()
        {
            if (Parent == null)
                return;

            Rectangle rc = new Rectangle(Location, Size);
            Parent.Invalidate(rc, true);
        }

        /// <summary>
        /// Left empty to skip the default background fill; OnPaint fills the background itself only
        /// when BackColor is not transparent.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color c;
            if (m_imageReleased != null)
            {
                Image image = null;
                // Priority runs disabled, hover, pushed, released, each taken only if set. For
                // example, a pushed button with no pushed image shows the released image,
                // stretched to the control size.
                if (!Enabled && m_imageDisabled != null)
                {
                    image = m_imageDisabled;
                }
                else
                {
                    if (m_state == AButtonState.Hover && m_imageHover != null)
                    {
                        image = m_imageHover;
                    }
                    else
                    {
                        if (m_state == AButtonState.Pushed && m_imagePushed != null)
                        {
                            image = m_imagePushed;
                        }
                        else
                        {
                            image = m_imageReleased;
                        }
                    }
                }

                c = BackColor;
                if(!c.Equals(Color.Transparent))
                {
                    e.Graphics.FillRectangle(new SolidBrush(BackColor), e.ClipRectangle);
                }
                e.Graphics.DrawImage(image, 0, 0, Width, Height);
                DrawBackgroundImage(e.Graphics);
                DrawButtonText(e.Graphics);
            }
            else
            {
                // Without a released image the standard button face is drawn; hover has no face of
                // its own and looks like Normal.
                ButtonState state = ButtonState.Normal;

                if (!Enabled)
                {
                    state = ButtonState.Inactive;
                }
                else
                {
                    if (m_state == AButtonState.Pushed)
                    {
                        state = ButtonState.Pushed;
                    }
                }

                ControlPaint.DrawButton(e.Graphics, ClientRectangle, state);
                DrawBackgroundImage(e.Graphics);
                DrawButtonText(e.Graphics);
            }
        }

        protected void DrawBackgroundImage(Graphics g)
        {
            Image img = null;

            if (!Enabled && m_backImageDisabled != null)
            {
                img = m_backImageDisabled;
            }
            else
            {
                if (BackgroundImage != null)
                {
                    img = BackgroundImage;
                }
            }

            if (img != null)
            {
                // Centers the image without scaling: in an 80 by 30 client area a 16 by 16 image
                // starts at (32, 7), and at (33, 8) while pushed.
                Rectangle rcImage = new Rectangle(ClientRectangle.X + (ClientRectangle.Width - img.Width) / 2, 
                                                  ClientRectangle.Y + (ClientRectangle.Height - img.Height) / 2, 
                                                  img.Width, img.Height);
                if (m_state == AButtonState.Pushed)
                {
                    rcImage.Offset(1, 1);
                }
                g.DrawImage(img, rcImage);
            }
        }

        protected void DrawButtonText(Graphics gr)
        {
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            StringFormat stringFormat = new StringFormat();
            // Center the text but allow more than 1 line. The line-spacing looks odd between lines of
            // mixed height text, but this is probably an edge case we don't have on UIS at the moment
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            // Long captions are not wrapped but cut with an ellipsis at the rectangle edge.
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;

            Rectangle rcText = new Rectangle(ClientRectangle.Location, ClientRectangle.Size);
            // The text rectangle starts one pixel above the client area. Pushing moves it one
            // right and one down, so pushed text ends up offset by (1, 0) from the client area.
            rcText.Offset(0, -1);
            if (Enabled)
            {
                if (State == AButtonState.Pushed)
                {
                    rcText.Offset(1, 1);
                }

                gr.DrawString(this.Text,
                               this.Font,
                               new SolidBrush(ForeColor),
                               rcText,
                               stringFormat
                               );
            }
            else
            {
                // A disabled caption is drawn twice: first in the disabled text color one pixel
                // right and down, then in the system gray text color at the normal place on top,
                // giving a shadowed look.
                rcText.Offset(1, 1);
                gr.DrawString(
                               this.Text,
                               this.Font,
                               new SolidBrush(m_disabledTextColor),
                               rcText,
                               stringFormat
                               );

                rcText.Offset(-1, -1);
                gr.DrawString(
                               this.Text,
                               this.Font,
                               new SolidBrush(Color.FromKnownColor(KnownColor.GrayText)),
                               rcText,
                               stringFormat
                               );
            }
            gr.SmoothingMode = SmoothingMode.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            State = AButtonState.Pushed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release always returns to Normal, even with the pointer still over the button, so
            // hover shows again only after the next mouse enter.
            State = AButtonState.Normal;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Capturing the mouse on hover keeps move events arriving after the pointer leaves, so
            // OnMouseMove can notice the exit.
            if (Enabled && State == AButtonState.Normal)
            {
                State = AButtonState.Hover;
                Capture = true;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (State == AButtonState.Hover)
            {
                // This check ends hover and releases the capture once a captured move lands
                // outside the client area.
                if (!ClientRectangle.Contains(e.Location))
                {
                    Capture = false;
                    State = AButtonState.Normal;
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (State == AButtonState.Hover)
            {
                State = AButtonState.Normal;
            }
            base.OnMouseLeave(e);
        }

        public void PerformClick()
        {
            // Raises the Click event as if the user had clicked, without changing State or
            // repainting.
            InvokeOnClick(this, new EventArgs());
        }
    }
}
