/*
 * Label that, after a left double-click, skips the base handling of the next WM_GETTEXT, so that
 * one text request goes unanswered.
 */
using System.Windows.Forms;

namespace Ui
{
	public class DkbmLabel : Label
	{
		private static int WM_GETTEXT = 0x000D;
		private static int WM_LBUTTONDBLCLK = 0x0203;
		private bool myDoubleClickFlag;

		public DkbmLabel()
		{
			myDoubleClickFlag = false;
		}

		protected override void WndProc(ref Message m)
		{
			if( m.Msg == WM_LBUTTONDBLCLK ) 
			{
				myDoubleClickFlag = true;
			}

			if( m.Msg == WM_GETTEXT && myDoubleClickFlag ) 
			{
				myDoubleClickFlag = false;
				return;
			}

			base.WndProc (ref m);
		}
	}
}
