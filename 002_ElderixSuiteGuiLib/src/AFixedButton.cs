/*
 * Draws a fixed-size pad button from six shared bitmaps, picked by its mouse state (State) and by
 * ActiveState, which switches to the "active" bitmap set. Each real change of either property
 * invalidates, so OnPaint redraws with the matching image and then centers the caption text on
 * top. The mouse overrides cycle State through Hover, Pushed and Normal, capturing the mouse on
 * entry to detect the pointer leaving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderix.Suite.GuiLib.Properties;

namespace Elderix.Suite.GuiLib
{
    // Enums
    public partial class AFixedButton
    {
        public enum ButtonState
		{
			Normal,
			Hover,
			Pushed
		}

        public enum ActivationState
        {
            ACTIVE,
            INACTIVE
        }
    }

    // Statics 
    public partial class AFixedButton
    {
        /// <summary>
        /// These are static, so they load once and every instance shares them: one inactive and one
        /// active bitmap for each mouse state.
        /// </summary>
        static public Bitmap bmpNormal = Resources.button_pad_normal;
        static public Bitmap bmpHover = Resources.button_pad_hover;
        static public Bitmap bmpPushed = Resources.button_pad_pushed;
        
        static public Bitmap bmpNormalA = Resources.button_pad_active_normal;
        static public Bitmap bmpHoverA = Resources.button_pad_active_hover;
        static public Bitmap bmpPushedA = Resources.button_pad_active_pressed;
    }

    /// <summary>
    /// Summary description for AFixedButton.
    /// </summary>
    [DesignerCategory("UserControl")]
    public partial class AFixedButton : System.Windows.Forms.UserControl
    {
        #region members

        /// <summary>
        /// Both states are plain fields, so the property setters have to invalidate to get a
        /// repaint.
        /// </summary>
        ButtonState m_state;
        ActivationState m_ActiveState;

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

        public ActivationState ActiveState {
            get => m_ActiveState;
            set {
                if (m_ActiveState != value) {
                    m_ActiveState = value;
                    Invalidate();
                }
            }
        }

        #endregion

        /// <summary>
		/// Default constructor.
		/// </summary>
		public AFixedButton()
		{
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_state = ButtonState.Normal;
			// A new button shows the inactive set until ActiveState is set to ACTIVE.
			m_ActiveState = ActivationState.INACTIVE;
            // The control starts at the normal bitmap's size; the other bitmaps are assumed to
            // match it.
            this.Size = bmpNormal.Size;
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~AFixedButton()
		{
		}

		/// <summary>
		/// Handles class rendering
		/// </summary>
		/// <param name="e">Arguments to OnPaint</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
            // The bitmap is drawn as wide as the control but at its own height, so a wider control
            // stretches it only horizontally.
            Bitmap image = null;

            switch (State)
            {
                case ButtonState.Normal:
                    image = m_ActiveState == ActivationState.INACTIVE? bmpNormal : bmpNormalA;
                    break;
                case ButtonState.Hover:
                    image = m_ActiveState == ActivationState.INACTIVE ? bmpHover : bmpHoverA;
                    break;
                case ButtonState.Pushed:
                    image = m_ActiveState == ActivationState.INACTIVE ? bmpPushed : bmpPushedA;
                    break;
            }

            // Paint the background image
            e.Graphics.DrawImage(image, new Rectangle(0, 0, this.Size.Width, image.Height));

            // Paint the text
            if (Text.Length > 0)
			{
                // The caption stays on one line, centered, and is cut with an ellipsis if it is
                // too wide.
                StringFormat ctrFormat = new StringFormat(StringFormatFlags.NoWrap);
                ctrFormat.Alignment = StringAlignment.Center;
                ctrFormat.LineAlignment = StringAlignment.Center;
                ctrFormat.Trimming = StringTrimming.EllipsisCharacter;

                //  Draw the string on the label
                e.Graphics.DrawString(Text, ASDesign.FontFoxKeyText, new SolidBrush(ASDesign.ColorTextFoxKey), ClientRectangle, ctrFormat);
			}

		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			State = ButtonState.Pushed;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Releasing returns to Normal even if the pointer is still over the button.
			State = ButtonState.Normal;
			base.OnMouseUp(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			State = ButtonState.Hover;

			// Capture keeps mouse moves arriving after the pointer leaves, so OnMouseMove can see
			// the exit.
			Capture = true;
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (State == ButtonState.Hover)
			{
				// A move outside the client area ends capture and hover. A Pushed button is not
				// checked here and stays Pushed until the button is released.
				if (!ClientRectangle.Contains(e.Location))
				{
					Capture = false;
					State = ButtonState.Normal;
				}
			}
			base.OnMouseMove (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			State = ButtonState.Normal;
		}
	}
}
