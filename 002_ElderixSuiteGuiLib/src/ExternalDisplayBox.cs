/*
 * A display box that shows lines of text in a scrolling inner panel and, below them, a set of
 * options whose form depends on Style. Message and Alarm center the text over the whole panel and
 * pass the options to SetFoxKeys. Menu stacks clickable labels that report their option through
 * FireFoxKeyClicked. Prompt stacks label-and-textbox panels whose typed text is read back by tag
 * with GetKeyOptionValue. InitControls creates the panel and label that the other members use, and
 * SetOutputText and SetOptions re-invoke themselves on the UI thread when called from another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Elderix.Suite.GuiLib.Properties;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// This control manages the top status area.
    /// This also inherits from the panel, and provides the set of functions as needed.
    /// </summary>
    [System.ComponentModel.DesignerCategory("ABaseDisplayBox")]
    public class AExternalDisplayBox : ABaseDisplayBox
    {
        #region Enumerations

        public enum ExternalDisplayStyle
        {
            /// <summary>
            /// None is the zero value and so the starting style, which makes the Message assignment
            /// in InitControls count as a change and apply its layout.
            /// </summary>
            None = 0,
            Message = 1,
            Alarm = 2,
            Menu = 3,
            Prompt = 4
        }

        #endregion

        #region Constants

        /// <summary>
        /// Pixels kept free at the right of each option and of the wrapped label, for the panel's
        /// vertical scrollbar.
        /// </summary>
        private const int SCROLLBAR_RESERVE = 20;

        #endregion

        #region Variables

        private System.Windows.Forms.Label m_lblText;
        private System.Windows.Forms.Panel m_pnlDisplay;

        /// <summary>
        /// Maps each option to the control that shows it; Add throws for an option equal to one
        /// already present, so an array with duplicates fails part way through SetOptions.
        /// </summary>
        private Dictionary<FoxKeyParams, Control> m_optionControls = new Dictionary<FoxKeyParams, Control>();
        private bool m_isLink;

        private ExternalDisplayStyle m_style;

        #endregion

        #region Properties

        public ExternalDisplayStyle Style
        {
            get { return m_style; }
            set
            {
                // Assigning the current style does nothing, not even clearing the options; a real
                // change drops all option controls before the label is laid out again.
                if (value != m_style)
                {
                    ClearOptionList();
                    switch (value)
                    {
                        case ExternalDisplayStyle.Message:
                        case ExternalDisplayStyle.Alarm:
                            m_lblText.AutoSize = false;
                            m_lblText.TextAlign = ContentAlignment.MiddleCenter;
                            // The label fills the panel and, anchored on all sides, keeps filling
                            // it on resize, so the text stays centered.
                            m_lblText.Size = new Size(m_pnlDisplay.Width, m_pnlDisplay.Height);
                            m_lblText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            break;
                        case ExternalDisplayStyle.Menu:
                            m_lblText.AutoSize = true;
                            m_lblText.TextAlign = ContentAlignment.TopLeft;
                            // The label grows with its text but wraps at the panel width minus the
                            // scrollbar reserve.
                            m_lblText.MaximumSize = new Size(m_pnlDisplay.Width - SCROLLBAR_RESERVE, DisplayBounds.Height);
                            m_lblText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            break;
                        case ExternalDisplayStyle.Prompt:
                            m_lblText.AutoSize = true;
                            m_lblText.TextAlign = ContentAlignment.TopLeft;
                            m_lblText.MaximumSize = new Size(m_pnlDisplay.Width - SCROLLBAR_RESERVE, DisplayBounds.Height);
                            m_lblText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            break;
                    }
                    m_style = value;
                }
                return;
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // m_lblText is null until InitControls has run, so before then only the box itself
                // is recolored.
                if (m_lblText != null)
                {
                    m_lblText.BackColor = value;
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                if (m_lblText != null)
                {
                    m_lblText.ForeColor = value;
                }
            }
        }

        public bool IsLink
        {
            get { return m_isLink; }
            set
            {
                m_isLink = value;
                if (m_isLink )
                {
                    this.m_lblText.Cursor = Cursors.Hand;
                    this.ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    this.m_lblText.Cursor = Cursors.Default;
                    this.ForeColor = System.Drawing.Color.DarkSlateGray;
                }
            }
        }


        #endregion

        #region Delegates

        public delegate void DisplayBoxLinkClickedEventHandler(object sender, DisplayBoxLinkEventArgs ea);
        public delegate void SetOptionsDelegate(FoxKeyParams[] options);
        #endregion

        #region Init

        /*-------------------------------------------------------------------*/
        protected override void InitControls()
        {
            base.InitControls();
            this.DoubleBuffered = true;

            // 1st line in the display area to show a state
            m_lblText = new System.Windows.Forms.Label();

            this.SuspendLayout();

            m_pnlDisplay = new System.Windows.Forms.Panel();
            m_pnlDisplay.BackColor = Color.Transparent;
            // Insets the panel 8 pixels on every side of DisplayBounds: bounds of 0,0,300,100 give
            // a panel at 8,8 sized 284 by 84.
            m_pnlDisplay.Bounds = new Rectangle(DisplayBounds.Left + 8, DisplayBounds.Top + 8, DisplayBounds.Width - 8 - 8, DisplayBounds.Height - 8 - 8);
            m_pnlDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_pnlDisplay.AutoScroll = true;
            Controls.Add(m_pnlDisplay);
            
            m_lblText.AutoEllipsis = true;
            m_pnlDisplay.Controls.Add(this.m_lblText);

            // Needs m_pnlDisplay to exist already, since the Message layout sizes the label from
            // the panel.
            Style = ExternalDisplayStyle.Message;

        	this.ResumeLayout(false);
        }

        /*-------------------------------------------------------------------*/
        public void SetOutputText(String[] lines)
        {
            // Invoke runs this same method on the UI thread and waits for it to finish.
            if (InvokeRequired)
                Invoke(new SetOutTextDelegate(SetOutputText),
                    new object[] { lines });
            else
            {
                m_lblText.Text = "";

                // Lines are joined with \n and no trailing break, so {"a","b"} becomes "a\nb"; an
                // empty array leaves the label empty.
                if( lines.Length > 0 )
                {
                    StringBuilder v_allLine = new StringBuilder();

                    for (int i = 0; i < lines.Length; i++)
                    {
                        v_allLine.Append(lines[i]);
                        if (lines.Length > (i + 1))
                        {
                            v_allLine.Append("\n");
                        }
                    }
                    m_lblText.Text = v_allLine.ToString();
                }
            }
        }

        public void SetOptions(FoxKeyParams[] options)
        {
            if (InvokeRequired)
                Invoke(new SetOptionsDelegate(SetOptions), 
                    new object[] {options } );
            else
            {
                ClearOptionList();

                // Options start at the label's bottom edge as it is at this moment.
                Point p = new Point(m_lblText.Location.X, m_lblText.Location.Y + m_lblText.Height);
                switch (Style)
                {
                    case ExternalDisplayStyle.Message:
                    case ExternalDisplayStyle.Alarm:
                        // These styles add no option controls, so m_optionControls stays empty and
                        // GetKeyOptionValue returns an empty string.
                        SetFoxKeys(options);
                        break;
                    case ExternalDisplayStyle.Menu:
                        foreach (FoxKeyParams fk in options)
                        {
                            ALabel label = new ALabel();
                            label.Text = "> " + fk.text;
                            label.BackColor = Color.Transparent;
                            label.Size = new Size(m_pnlDisplay.Width - SCROLLBAR_RESERVE, label.Font.Height);
                            label.AutoEllipsis = true;
                            label.ForeColor = Color.Blue;
                            label.Cursor = Cursors.Hand;
                            label.Click += OnOptionLabelClicked;

                            label.Location = p;
                            // Each label is one font line high and the next starts right under it:
                            // with a 13 px font, labels starting at y 30 sit at 30, 43 and 56.
                            p = new Point(label.Location.X, label.Location.Y + label.Font.Height);

                            m_pnlDisplay.Controls.Add(label);
                            // Kept so OnOptionLabelClicked can find the option behind a clicked
                            // label.
                            m_optionControls.Add(fk, label);
                        }
                        break;
                    case ExternalDisplayStyle.Prompt:
                        foreach(FoxKeyParams fk in options)
                        {
                            OptionPromptPanel promptPanel = new OptionPromptPanel(fk.text, m_pnlDisplay.Width - SCROLLBAR_RESERVE);
                            promptPanel.Location = p;
                            promptPanel.ForeColor = ForeColor;
                            // Prompt panels are taller than one line, so the next one starts at
                            // this panel's full height below.
                            p = new Point(promptPanel.Location.X, promptPanel.Location.Y + promptPanel.Height);

                            m_pnlDisplay.Controls.Add(promptPanel);
                            m_optionControls.Add(fk, promptPanel);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A linear search by tag that returns the first match's control text: the typed text for a
        /// Prompt panel, the "&gt; "-prefixed label text for a Menu option, and an empty string
        /// when no tag matches.
        /// </summary>
        public String GetKeyOptionValue( String p )
        {
            foreach( FoxKeyParams fk in m_optionControls.Keys )
            {
                if (fk.tag.Equals(p))
                {
                    return m_optionControls[fk].Text;
                }
            }
            return "";
        }

        #endregion

        #region Private methods

        private void ClearOptionList()
        {
            if (m_optionControls != null)
            {
                foreach (Control c in m_optionControls.Values)
                {
                    if ((c != null) && !c.IsDisposed)
                    {
                        m_pnlDisplay.Controls.Remove(c);
                        c.Dispose();
                    }
                }
                m_optionControls.Clear();
            }
        }

        private void OnOptionLabelClicked(object sender, EventArgs e)
        {
            foreach (FoxKeyParams option in m_optionControls.Keys)
            {
                // Matches by the sender control, then reports that option's idx, text and tag; the
                // break stops at the first match.
                if (m_optionControls[option].Equals(sender))
                {
                    FireFoxKeyClicked(option.idx, option.text, option.tag);
                    break;
                }
            }
        }

        /// <summary>
        /// Menu and Prompt labels rewrap on resize, so offset becomes the old height minus the new
        /// height, and every option moves up by it: a label shrinking from 39 to 26 px lifts each
        /// option 13 px, while a growing label gives a negative offset that moves them down.
        /// </summary>
        protected override void MyOnResizeRepaint()
        {
            int offset = m_lblText.Height;
            if( ( Style == ExternalDisplayStyle.Message ) ||
                    ( Style == ExternalDisplayStyle.Alarm ) )
            {
                offset = 0;
            }
            else
            {
                // The height cap here is the panel height, while the Style setter uses the
                // DisplayBounds height.
                m_lblText.MaximumSize = new Size(m_pnlDisplay.Width - SCROLLBAR_RESERVE, m_pnlDisplay.Height);
                offset = offset - m_lblText.Height;
            }

            // We want to gracefully resize the controls.
            foreach (Control c in m_optionControls.Values)
            {
                c.Width = m_pnlDisplay.Width - SCROLLBAR_RESERVE;
                if (offset != 0)
                {
                    Point p = c.Location;
                    p.Y = p.Y - offset;
                    c.Location = p;
                }
            }
            base.MyOnResizeRepaint();
        }
        #endregion
    }

    /// <summary>
    /// Event data that carries only an option index.
    /// </summary>
    public class DisplayBoxLinkEventArgs: EventArgs
    {
        public int idx;
    }

    /// <summary>
    /// A panel with a "&gt; " prompt line and a textbox under it, indented to start where the
    /// prompt text begins; its Text is whatever was typed.
    /// </summary>
    public class OptionPromptPanel : System.Windows.Forms.Panel
    {
        ALabel m_label;
        ATextBox m_textBox;
        private Graphics m_g;

        /// <summary>
        /// ForeColor lives on the label only; the textbox keeps its own color.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return m_label.ForeColor;
            }
            set
            {
                m_label.ForeColor = value;
            }
        }

        /// <summary>
        /// Only the getter is overridden; reading Text returns the textbox content, not the panel's
        /// own text.
        /// </summary>
        public override String Text
        {
            get
            {
                return m_textBox.Text;
            }
        }


        public OptionPromptPanel(String label, int width)
        {
            // This Graphics serves only for measuring in the constructor and is disposed in
            // Dispose.
            m_g = this.CreateGraphics();
            m_label = new ALabel();
            m_label.Text = "> " + label;
            m_label.AutoEllipsis = true;
            m_label.Size = new Size(width, this.Font.Height);
            m_label.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_label.BackColor = Color.Transparent;
            
            m_textBox = new ATextBox();
            // v is the pixel width of "> " plus one: if it measures 10.4 px, v is 11, and for a
            // width of 200 the textbox spans 187 px from x 11.
            int v = (int)m_g.MeasureString("> ", m_label.Font).Width + 1;
            // Y at the label font's height puts the textbox on the row below the label.
            m_textBox.Location = new Point(v, m_label.Font.Height);
            m_textBox.Size = new Size(width - v - 2, this.Font.Height);
            m_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.BackColor = Color.Transparent;
            this.Width = width;
            this.Height = m_label.Font.Height + m_textBox.Height + 4;

            this.Controls.Add(m_label);
            this.Controls.Add(m_textBox);
        }

        protected override void Dispose(bool disposing)
        {
        	// Each child is disposed once and its field nulled, then the measuring Graphics and
        	// the base panel follow.
        	if(m_label != null && !m_label.IsDisposed)
        	{
        		m_label.Dispose();
        		m_label = null;
        	}
        	if(m_textBox != null && !m_textBox.IsDisposed)
        	{
        		m_textBox.Dispose();
        		m_textBox = null;
        	}
        	m_g.Dispose();
        	base.Dispose(disposing);
        }
    }
}
