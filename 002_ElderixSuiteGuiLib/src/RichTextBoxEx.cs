using System;
using System.Windows.Forms;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Rich text box that can keep its caret hidden, for read-only text shown as a label.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        public bool MustHideCaret { get; set; }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            HideCaretIfNeeded();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            HideCaretIfNeeded();
        }

        private void HideCaretIfNeeded()
        {
            if (MustHideCaret && Focused)
                User32.HideCaret(Handle);
        }
    }
}
