/*
 * Concrete cell kinds for AListView. Control-backed cells (combo box, numeric up-down, check box,
 * button) keep a WinForms control that Draw moves onto the cell rectangle and makes visible, or
 * hides when the column is hidden. Text cells draw their string with the shared list font and
 * adjust bold and underline per cell. Date, link and image cells build on this: dates keep the raw
 * value for sorting, links pick a colour from the visited flag, and images are aligned like text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elderix.Suite.GuiLib
{
    public class AListSubItemControl : AListSubItem
    {
        public Control SubItemControl
        {
            get
            {
                return m_control;
            }
        }

        public AListSubItemControl(Control control)
            : base("")
        {
            m_control = control;
        }

        /// <summary>
        /// The cell is shrunk by one pixel on each side before it becomes the control's bounds. For
        /// example, a 100x20 cell at (10,40) gives bounds (11,41) of size 98x18.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
            {
                m_control.Visible = false;
                return;
            }
            rect.Inflate(-1, -1);
            m_control.Bounds = rect;
            m_control.Visible = true;
        }

        /// <summary>
        /// Protected so subclasses can reposition and resize the same control they passed to the
        /// base constructor.
        /// </summary>
        protected Control m_control;
    }

    public class AListSubItemCombo : AListSubItemControl
    {
        public AListSubItemCombo(ComboBox combo)
            : base(combo)
        {
        }

        /// <summary>
        /// Same placement as the base class: the combo fills the cell minus a one-pixel margin.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
            {
                m_control.Visible = false;
                return;
            }

            rect.Inflate(-1, -1);
            m_control.Bounds = rect;
            m_control.Visible = true;
        }
    }

    public class AListSubItemTextAndButton : AListSubItemControl
    {
        public AListSubItemTextAndButton(string text, Button btn)
            : base(btn)
        {
            Text = text;
            m_control = btn;
        }

        /// <summary>
        /// The button keeps its own width and is pinned 1 pixel from the cell's right edge, with a
        /// 2-pixel top and bottom margin. The text is drawn in the remaining space to its left.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
            {
                m_control.Visible = false;
                return;
            }

            m_control.Location = new Point(rect.Right - m_control.Width - 1, rect.Y + 2);
            m_control.Height = rect.Height - 4;
            m_control.Visible = true;

            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;

            if(m_control != null)
            {
                // With a 100-pixel cell and a 20-pixel button, the text rectangle becomes 85
                // pixels wide here. After the next two lines it is 83 pixels wide and starts 2
                // pixels in.
                rect.Width -= m_control.Width - 5;
            }

            rect.X = rect.X + 2;
            rect.Width = rect.Width - 2;

            // Uses the subitem's own Font and ForeColor, unlike AListSubItemText, which uses the
            // shared list font.
            g.DrawString(Text, Font, new SolidBrush(ForeColor), rect, format);
        }
    }

    public class AListSubItemNumUpDown : AListSubItemControl
    {
        public AListSubItemNumUpDown(NumericUpDown num)
            : base(num)
        {
        }

        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
            {
                m_control.Visible = false;
                return;
            }

            rect.Inflate(-1, -1);
            m_control.Bounds = rect;
            m_control.Visible = true;
        }
    }

    public class AListSubItemCheck : AListSubItemControl
    {
        /// <summary>
        /// Reads the hosted check box directly; the constructor only accepts a CheckBox, so the
        /// cast holds.
        /// </summary>
        public bool Value
        {
            get { return ((CheckBox)m_control).Checked; }
        }

        public AListSubItemCheck(CheckBox checkBox)
            : base(checkBox)
        {
        }

        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
            {
                m_control.Visible = false;
                return;
            }

            // The caption is cleared and the box is fixed at 13x13 so only the check box itself
            // shows, centred in the cell.
            m_control.Text = "";
            m_control.Width = 13;
            m_control.Height = 13;

            // Example: a cell with top 40 and height 20 gives 40 + (20 - 13) / 2 = 43 with integer
            // division; the left edge is centred the same way.
            m_control.Top = rect.Top + (rect.Height - m_control.Height) / 2;
            m_control.Left = rect.Left + (rect.Width - m_control.Width) / 2;
            m_control.Visible = true;
        }
    }

    public class AListSubItemText : AListSubItem
    {
        public bool Bold
        {
            get { return m_bold; }
            set { m_bold = value; }
        }

        public bool Underlined
        {
            get { return m_underlined; }
            set { m_underlined = value; }
        }

        public AListSubItemText(string text)
            : base(text)
        {
            m_bold = false;
        }

        public AListSubItemText(string text, bool bold)
            : base(text)
        {
            m_bold = bold;
        }

        /// <summary>
        /// A hidden column draws nothing; there is no control to hide here.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
                return;

            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);

            // Maps the column's alignment to the string format, so the text follows the header's
            // TextAlign. Vertically the text is always centred and trimmed with an ellipsis.
            switch(colHeader.TextAlign)
            {
                case HorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Left:
                    format.Alignment = StringAlignment.Near;
                    break;
                case HorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;

            // Starts from the shared list font and builds a new Font only when this cell's bold or
            // underline setting differs from it.
            Font font = ASDesign.FontListViewItems;

            if((m_bold && !font.Bold) || (!m_bold && font.Bold)
               || (m_underlined && !font.Underline) || (!m_underlined && font.Underline))
            {
                // The new style holds only bold and underline, so other style bits of the shared
                // font, such as italic, are dropped. For example, a non-bold cell with a bold
                // shared font is drawn Regular.
                FontStyle style = FontStyle.Regular;

                if(m_bold) style |= FontStyle.Bold;
                if(m_underlined) style |= FontStyle.Underline;

                font = new Font(font, style);
            }

            g.DrawString(Text, font, new SolidBrush(ForeColor), rect, format);
        }

        private bool m_bold;
        private bool m_underlined;
    }

    public class AListSubItemDateTime : AListSubItemText
    {
        /// <summary>
        /// The raw value is kept alongside the formatted text; ListViewItemComparer sorts these
        /// cells by its ticks.
        /// </summary>
        public DateTime Data
        {
            get
            {
                return m_dateTime;
            }
        }

        /// <summary>
        /// The text is formatted once here with the given pattern and culture and is not refreshed
        /// later.
        /// </summary>
        public AListSubItemDateTime(DateTime dateTime, string format, System.Globalization.CultureInfo culture)
            : base(dateTime.ToString(format, culture))
        {
            Bold = false;
            m_dateTime = dateTime;
        }

        public AListSubItemDateTime(DateTime dateTime, string format, System.Globalization.CultureInfo culture, bool bold)
            : base(dateTime.ToString(format, culture))
        {
            Bold = bold;
            m_dateTime = dateTime;
        }

        private DateTime m_dateTime;
    }

    public class AListSubItemLink : AListSubItemText
    {
        public bool Visited
        {
            get
            {
                return m_visited;
            }
            set
            {
                m_visited = value;
            }
        }

        public override Cursor HoverCursor
        {
            get
            {
                return Cursors.Hand;
            }
        }

        public AListSubItemLink(string text, bool bold)
            : base(text, bold)
        {
        }

        public AListSubItemLink(string text, bool bold, Color linkColor, Color visitedColor)
            : base(text, bold)
        {
            m_linkColor = linkColor;
            m_visitedColor = visitedColor;
        }

        /// <summary>
        /// The colour follows the Visited flag at each paint, and links are always underlined,
        /// whatever was set before.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            Color color = m_visited ? m_visitedColor : m_linkColor;
            // Set only on a change: under Mono every set repaints the list, which draws again.
            if (ForeColor != color)
                ForeColor = color;
            Underlined = true;
            base.Draw(g, rect, colHeader);
        }

        private bool m_visited;
        /// <summary>
        /// Default colours, kept by the two-argument constructor.
        /// </summary>
        private Color m_linkColor = Color.Blue;
        private Color m_visitedColor = Color.Magenta;
    }

    public class AListSubItemImage : AListSubItem
    {
        public Image Img
        {
            get
            {
                return m_image;
            }
        }

        public AListSubItemImage(Image img, string text)
            : base(text)
        {
            m_image = img;
        }

        /// <summary>
        /// Draws only the image, never the Text; with no image nothing is drawn.
        /// </summary>
        public override void Draw(Graphics g, Rectangle rect, AColumnHeader colHeader)
        {
            if(!colHeader.Visible)
                return;

            if(m_image != null)
            {
                int x = rect.X + 2;
                switch(colHeader.TextAlign)
                {
                    case HorizontalAlignment.Left:
                        x = rect.X + 2;
                        break;
                    case HorizontalAlignment.Center:
                        // Example: a 100-pixel cell at x=10 with a 16-pixel image gives 10 + 50 -
                        // 8 = 52. Right alignment keeps 2 pixels to the edge, as Left does.
                        x = rect.X + rect.Width / 2 - m_image.Width / 2;
                        break;
                    case HorizontalAlignment.Right:
                        x = rect.Right - m_image.Width - 2;
                        break;
                }
                // Vertically centred the same way and drawn at the image's own size, without
                // scaling.
                int y = rect.Y + rect.Height / 2 - m_image.Height / 2;
                g.DrawImage(m_image, x, y, m_image.Width, m_image.Height);
            }
        }

        private Image m_image;
    }
}
