using System.Drawing;
using System.Windows.Forms;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Flat combo box that shows a grey cue text while no item is selected.
    /// </summary>
    public class ACueComboBox : AComboBox
    {
        private string m_cueText;

        public string CueText
        {
            get { return m_cueText; }
            set
            {
                m_cueText = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == (int)Win32.Msg.WM_PAINT && SelectedIndex < 0 && !string.IsNullOrEmpty(m_cueText))
            {
                using (Graphics g = CreateGraphics())
                {
                    Rectangle r = new Rectangle(2, 0, Width - SystemInformation.VerticalScrollBarWidth - 4, Height);
                    TextRenderer.DrawText(g, m_cueText, Font, r, SystemColors.GrayText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}
