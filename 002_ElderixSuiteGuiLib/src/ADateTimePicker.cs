/*
 * Extends the standard date picker with an empty state and a flat look. DateTime.MinValue serves
 * as "no date": setting it saves the current format and shows a blank custom format, and the
 * getter then returns MinValue. Setting a real date, or closing the drop-down, restores the saved
 * format. Delete and Backspace clear the value. WndProc paints over the native frame after each
 * paint with a flat border and a gradient drop-down button, and focus, resize and value changes
 * invalidate so that drawing is refreshed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("DateTimePicker")]
    public partial class ADateTimePicker : DateTimePicker
    {
        #region overrides

        /// <summary>
        /// These are hidden from designer serialization, so the form designer does not write them
        /// into form code and the ASDesign values set in the constructor apply.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        #endregion

        #region members

        /// <summary>
        /// True while the control shows no date; only then does the Value getter hide base.Value.
        /// </summary>
        bool m_isEmpty;
        string m_oldCustomFormat;
        /// <summary>
        /// Only read after a save: restores happen only while m_isEmpty is true, and m_isEmpty is
        /// set only right after the formats are saved.
        /// </summary>
        private DateTimePickerFormat m_oldFormat = DateTimePickerFormat.Long;
        private Color m_borderColor;

        #endregion

        #region properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("")]
        public Color BorderColor {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        #endregion

        #region constructors

        public ADateTimePicker()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);

            BorderColor = ASDesign.ColorBorderControl;
            Font = ASDesign.FontControls;
            BackColor = ASDesign.ColorBackControl;
            ForeColor = ASDesign.ColorTextControl;
        }
        #endregion

        #region overrides

        public new DateTime Value
        {
            get
            {
                return m_isEmpty ? DateTime.MinValue : base.Value;
            }

            set
            {
                if (value == DateTime.MinValue)
                {
                    // Save only on the first change to empty, so a second clear can't overwrite
                    // the saved format with the blank custom one.
                    if (!m_isEmpty)
                    {
                        m_oldFormat = Format;
                        m_oldCustomFormat = CustomFormat;
                        m_isEmpty = true;
                    }

                    // A single-space custom format makes the control show nothing; base.Value
                    // itself stays unchanged.
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                }
                else
                {
                    if (m_isEmpty)
                    {
                        // The saved formats come back before the new date is stored, so it shows
                        // in the format used before the clear.
                        Format = m_oldFormat;
                        CustomFormat = m_oldCustomFormat;
                        m_isEmpty = false;
                    }

                    base.Value = value;
                }
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                Value = DateTime.MinValue;
            base.OnKeyDown(e);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            // Closing the calendar with no mouse button held leaves the empty state and shows
            // base.Value again, so Value stops returning MinValue.
            if (MouseButtons == 0 && m_isEmpty)
            {
                Format = m_oldFormat;
                CustomFormat = m_oldCustomFormat;
                m_isEmpty = false;
            }
            base.OnCloseUp(eventargs);
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_PAINT = 0x000F;
            const int WM_NCPAINT = 0x0085;

            IntPtr hDC = IntPtr.Zero;
            Graphics canvas = null;

            switch ((Win32.Msg)m.Msg)
            {
                case (Win32.Msg)WM_PAINT:
                    // The base paints first; the custom frame is then drawn on the whole-window DC
                    // so it stays on top.
                    base.WndProc(ref m);
                    hDC = User32.GetWindowDC(Handle);
                    canvas = Graphics.FromHdc(hDC);

                    // A 2-pixel rectangle in BackColor covers the native edge. Example: for a
                    // 120x24 control it is drawn at (2, 2, 117, 21).
                    Pen newpen = new Pen(BackColor, 2);
                    canvas.DrawRectangle(newpen, new Rectangle(2, 2, Width - 3, Height - 3));

                    PaintFlatControlBorder(this, canvas);
                    PaintFlatDropDown(this, canvas);
                    User32.ReleaseDC(m.HWnd, hDC);
                    canvas.Dispose();
                    break;

                case (Win32.Msg)WM_NCPAINT:
                    // The base does not handle this message: the background is erased, the client
                    // area is asked to print itself, and the flat border is drawn.
                    hDC = User32.GetWindowDC(Handle);
                    canvas = Graphics.FromHdc(hDC);

                    User32.SendMessage(Handle, 0x0014, hDC, IntPtr.Zero);  // WM_ERASEBKGND
                    SendPrintClientMsg();

                    PaintFlatControlBorder(this, canvas);

                    // Marks the message as handled.
                    m.Result = (IntPtr)1;
                    User32.ReleaseDC(m.HWnd, hDC);
                    canvas.Dispose();
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void SendPrintClientMsg()
        {
            Graphics canvas = CreateGraphics();
            IntPtr hDC = canvas.GetHdc();
            User32.SendMessage(Handle, 0x318, hDC, IntPtr.Zero);  // WM_PRINTCLIENT
            canvas.ReleaseHdc(hDC);
            canvas.Dispose();
        }

        private void PaintFlatControlBorder(Control ctrl, Graphics g)
        {
            // The rectangle covers the full control, and the border color is the disabled one when
            // the control is disabled.
            Rectangle r = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
            if (!ctrl.Enabled)
            {
                ControlPaint.DrawBorder(g, r, ASDesign.ColorBorderControlDis, ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawBorder(g, r, m_borderColor, ButtonBorderStyle.Solid);
            }
        }

        public static void PaintFlatDropDown(Control ctrl, Graphics g)
        {
            // A 17-pixel column at the right edge is shrunk by 2 pixels at the top and bottom and
            // moved 2 pixels left. Example: a 120x24 control gives (103, 0, 17, 24), then (103, 2,
            // 17, 20), then (101, 2, 17, 20).
            Rectangle dropArea = new Rectangle(ctrl.Width - 17, 0, 17, ctrl.Height);
            dropArea.Inflate(0, -2);
            dropArea.Offset(-2, 0);

            // Enabled controls get a 45-degree blue gradient; disabled ones fade from white to the
            // disabled border color.
            LinearGradientBrush b = new LinearGradientBrush(dropArea, ctrl.Enabled ?
                Color.FromArgb(225, 234, 254) : Color.White,
                ctrl.Enabled ? Color.FromArgb(174, 200, 247) : ASDesign.ColorBorderControlDis, 45);
            g.FillRectangle(b, dropArea);
            b.Dispose();

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // The glyph is shifted 1 pixel right and down, to (102, 3) in the example, and
            // centered in that area in Marlett.
            dropArea.Offset(1, 1);
            g.DrawString(new string('6', 1), new Font("Marlett", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel),
                new SolidBrush(ctrl.Enabled ? Color.FromArgb(77, 97, 133) : ASDesign.ColorTextControlDis), dropArea, sf);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // A focus change causes a repaint, so the custom frame is drawn again.
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Border and drop-down positions depend on Width and Height, so a resize needs a
            // repaint.
            Invalidate();
        }

        #endregion
    }

}
