/*
 * Draws a button entirely by hand. The Enabled flag and the State value pick one of four
 * three-part bitmap sets. These are stretched across the button in an off-screen bitmap together
 * with the text and an optional centered image, then copied to the screen in one step. Mouse
 * enter, move, leave, down and up handlers drive State, and each real change of State triggers a
 * repaint. Mouse capture is taken on enter so that moving outside the bounds is still reported and
 * can end the hover state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("Button")]
    public class AButton : Button
    {
        private AButtonState m_state;
        private StringAlignment m_stringAlgnment = StringAlignment.Center;

        /// <summary>
        /// Redeclared only to carry designer attributes; it reads and writes the base text.
        /// </summary>
        [Category("Appearance"), Description("")]
        public string Text
        {
            set { base.Text = value; }
            get { return base.Text; }
        }

        [Category("Appearance"), Description("")]
        public StringAlignment StringAlignment
        {
            set { m_stringAlgnment = value; }
            get { return m_stringAlgnment; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            set { base.BackgroundImage = value; }
            get { return base.BackgroundImage; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            set { base.BackgroundImageLayout = value; }
            get { return base.BackgroundImageLayout; }
        }

        /// <summary>
        /// Always reports None, and with no setter it cannot be changed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BorderStyle BorderStyle
        {
            get { return BorderStyle.None; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            set { base.Font = value; }
            get { return base.Font; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            set { base.ForeColor = value; }
            get { return base.ForeColor; }
        }

        /// <summary>
        /// Assigning an equal value does nothing; a new value invalidates the control so OnPaint
        /// picks the matching bitmaps.
        /// </summary>
        [Browsable(false)]
        public AButtonState State
        {
            get { return m_state; }
            set
            {
                if (m_state != value)
                {
                    m_state = value;
                    this.Invalidate();
                }
            }
        }

        public AButton()
        {
            // User painting with double buffering and redraw on resize, so the stretched bitmaps
            // are redrawn at every size.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            State = AButtonState.Normal;
            Height = Properties.Resources.app_btn_normal_left.Height;

            Font = ASDesign.FontControls;
            ForeColor = ASDesign.ColorTextControl;
            // Overrides the bitmap-based height set above, so the final height comes from
            // ASDesign.ButtonHeight.
            Height = ASDesign.ButtonHeight;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.InvokePaintBackground(this, new PaintEventArgs(e.Graphics, ClientRectangle));

            Bitmap bmpLeft = null;
            Bitmap bmpRight = null;
            Bitmap bmpMid = null;

            // Disabled takes priority over State; Normal bitmaps are the fallback for any other
            // state.
            if (!Enabled)
            {
                bmpLeft = Properties.Resources.app_btn_disabled_left;
                bmpRight = Properties.Resources.app_btn_disabled_right;
                bmpMid = Properties.Resources.app_btn_disabled_mid;
            }
            else if (m_state == AButtonState.Hover)
            {
                bmpLeft = Properties.Resources.app_btn_hover_left;
                bmpRight = Properties.Resources.app_btn_hover_right;
                bmpMid = Properties.Resources.app_btn_hover_mid;
            }
            else if (m_state == AButtonState.Pushed)
            {
                bmpLeft = Properties.Resources.app_btn_pressed_left;
                bmpRight = Properties.Resources.app_btn_pressed_right;
                bmpMid = Properties.Resources.app_btn_pressed_mid;
            }
            else
            {
                bmpLeft = Properties.Resources.app_btn_normal_left;
                bmpRight = Properties.Resources.app_btn_normal_right;
                bmpMid = Properties.Resources.app_btn_normal_mid;
            }

            Bitmap offScreen = new Bitmap(Width, Height);

            Graphics offScreenGraphics = Graphics.FromImage(offScreen);
            // Nearest-neighbor sampling with a half-pixel offset keeps the stretched bitmap edges
            // from blending.
            offScreenGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            offScreenGraphics.PixelOffsetMode = PixelOffsetMode.Half;

            // The end caps keep their native width and stretch only vertically, while the middle
            // fills the gap. Example: a width of 100 with 4 px caps puts the middle at x 4 with
            // width 92.
            offScreenGraphics.DrawImage(bmpLeft, new Rectangle(0, 0, bmpLeft.Width, Height));
            offScreenGraphics.DrawImage(bmpRight, new Rectangle(Width - bmpRight.Width, 0, bmpRight.Width, Height));
            offScreenGraphics.DrawImage(bmpMid, new Rectangle(bmpLeft.Width, 0, Width - bmpLeft.Width - bmpRight.Width, Height));

            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            {
                sf.Alignment = m_stringAlgnment;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                // An ampersand in Text is drawn as an underlined mnemonic rather than shown.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                Rectangle rect = ClientRectangle;
                // The text area is inset one pixel on each side.
                rect.X += 1;
                rect.Width -= 2;
                if (Enabled)
                    offScreenGraphics.DrawString(this.Text, Font, new SolidBrush(ForeColor), rect, sf);
                else
                    offScreenGraphics.DrawString(this.Text, Font, new SolidBrush(ASDesign.ColorTextControlDis), rect, sf);
            }
            if (Image != null)
            {
                // Centers the image over the text; for example, a 16 px image on a 100 px wide
                // button lands at x 42.
                int xPos = (Width - Image.Width) / 2;
                int yPos = (Height - Image.Height) / 2;
                offScreenGraphics.DrawImage(Image, new Rectangle(xPos, yPos, Image.Width, Image.Height));
            }

            offScreenGraphics.Dispose();
            e.Graphics.DrawImageUnscaled(offScreen, 0, 0);
            offScreen.Dispose();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            State = AButtonState.Hover;
            // Capture keeps move events coming after the pointer leaves, so OnMouseMove can detect
            // the exit.
            Capture = true;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (State == AButtonState.Hover)
            {
                // Checked only while hovering; leaving the client area releases capture and
                // returns to Normal.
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
            base.OnMouseLeave(e);
            State = AButtonState.Normal;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            State = AButtonState.Pushed;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Returns to Normal on release even if the pointer is still over the button.
            State = AButtonState.Normal;
        }
    }
}
