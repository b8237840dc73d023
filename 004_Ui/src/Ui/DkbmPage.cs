/*
 * Hosts one key grid as a tab page and keeps it in step with display and LED updates. Display info
 * with no text and no symbol removes a key, and other info creates or updates it; a newly created
 * key makes the saved order apply again. Order and page name are stored through Properties under
 * keys ending in the page index. The tab image blinks from a 16-bit LED pattern that is turned
 * into signed run lengths and played back by a timer in steps of 125 ms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App;
using Common;

namespace Ui
{
	/// <summary>
	/// Summary description for DkbmPage.
	/// </summary>
	public partial class DkbmPage : TabPage
	{
		protected static string KEYORDER_KEY = "KeyOrderPage";

		protected static string PAGENAME_KEY = "PageName";

		private DkbmGrid grid;

		/// <summary>
		/// Page number, used in the tab text, in the setting keys and to choose the range of key
		/// ids.
		/// </summary>
		private int index;

		private static int LedTimerResolution = 125;

		private Timer ledTimer;

		/// <summary>
		/// Signed run lengths in 125 ms units, positive for lit and negative for dark; the last
		/// entry is the step now showing.
		/// </summary>
		private List<int> ledSequence;

		private LedInfo ledInfo;

		private ContextMenuStrip contextMenuStrip;

		private ToolStripMenuItem menuItemAdd;

		private ToolStripMenuItem menuItemSize;

		private ToolStripMenuItem menuItemSizeSmall;

		private ToolStripMenuItem menuItemSizeLarge;

		private enum IndicatorLedColor
		{
			Grey = 0,
			Red = 1
		}

		public DkbmPage(int pageIdx)
		{
			InitializeComponent();
			index = pageIdx;
			base.Text = "Page" + pageIdx;
			base.ImageIndex = 0;
			DkbmGrid dkbmGrid = new DkbmGrid();
			grid = dkbmGrid;
			Controls.Add(dkbmGrid);
		}

		public DkbmItem AddNewItem(int id)
		{
			DkbmItem dkbmItem = new DkbmItem(id, grid, this);
			grid.AddItem(dkbmItem);
			dkbmItem.Show();
			return dkbmItem;
		}

		public void updateDkbmDisplay(DkbmDisplayInfo info)
		{
			DkbmItem item = grid.GetItem(info.id);
			if (info.text.Length == 0 && info.symbolId == 0)
			{
				if (item != null)
				{
					grid.RemoveItem(item);
				}
			}
			else
			{
				if (item == null)
				{
					item = AddNewItem(info.id);
					// Reapplying the saved order moves a key that appears late to its stored place
					// instead of the end.
					RestoreItemPositions();
				}
				item.text = info.text;
				item.symbolId = info.symbolId;
				item.Refresh();
			}
		}

		public void updateKeyLed(LedInfo info)
		{
			DkbmItem item = grid.GetItem(info.ledId);
			if (item != null)
			{
				item.updateLed(info);
			}
		}

		public void updatePageIndicatorLed(LedInfo info)
		{
			ledInfo = info;
			// Any running blink is stopped before the new pattern is built, so only one timer
			// drives the tab.
			if (ledTimer != null)
			{
				ledTimer.Stop();
				ledTimer.Dispose();
				ledTimer = null;
			}
			if (ledSequence != null)
			{
				(ledSequence as IDisposable)?.Dispose();
				ledSequence = null;
			}
			if (info.color == LedInfo.ColorEnu.ColorOff)
			{
				RefreshIndicatorLed();
				return;
			}
			ledSequence = new List<int>();
			// Splits the pattern bits, from bit 0 upward, into runs of equal bits; for example,
			// 0xFF00 gives -8 for the eight low zero bits and then +8 for the eight high one bits.
			int i = 0;
			while (true)
			{
				ushort ledPattern = info.ledPattern;
				int bit = ledPattern >> i & 1;
				int runLength = 1;
				if (i < 16)
				{
					while (bit == (ledPattern >> i + 1 & 1))
					{
						i++;
						runLength++;
						if (i >= 16)
						{
							break;
						}
					}
				}
				int step = ((bit != 0) ? runLength : (-runLength));
				ledSequence.Add(step);
				if (++i >= 16)
				{
					break;
				}
			}
			// A single run is a steady state and needs no timer; otherwise the first interval is
			// the last run's length, 8 * 125 = 1000 ms in the example.
			if (ledSequence.Count > 1)
			{
				ledTimer = new Timer();
				ledTimer.Tick += ledTimerTick;
				int lastStep = ledSequence[ledSequence.Count - 1];
				ledTimer.Interval = Math.Abs(lastStep) * LedTimerResolution;
				ledTimer.Start();
			}
			RefreshIndicatorLed();
		}

		public void onChangeItemSizeLevel()
		{
			grid.onChangeItemSizeLevel();
		}

		public void onMenuAddItem()
		{
			OnMenuAdd(null, null);
			saveSettings();
		}

		public void saveSettings()
		{
			string itemPositions = grid.getItemPositions();
			// An empty order is not written, so an earlier saved order outlives an empty grid.
			if (itemPositions.Length > 0)
			{
				Properties.setProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, KEYORDER_KEY + index, itemPositions);
			}
			Properties.setProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, PAGENAME_KEY + index, base.Text);
		}

		/// <summary>
		/// Puts the page's keys in the order (and colours) saved for it.
		/// </summary>
		private void RestoreItemPositions()
		{
			grid.restoreItemPositions(Properties.getProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, KEYORDER_KEY + index, "").toString());
		}

		public void globalizeText()
		{
			// A stored page name is used if present; otherwise the localized page word plus the
			// index.
			base.Text = Properties.getProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, PAGENAME_KEY + index, Language.getInstance().getString("DKBM.Page") + index).toString();
			grid.globalizeText();
		}

		private void OnMenuAdd(object sender, EventArgs e)
		{
			int firstId;
			int lastId;
			// Pages 1 to 3 each own fifteen key ids; any other page uses only id 0.
			switch (index)
			{
			case 1:
				firstId = 1001;
				lastId = 1015;
				break;
			case 2:
				firstId = 1016;
				lastId = 1030;
				break;
			case 3:
				firstId = 1031;
				lastId = 1045;
				break;
			default:
				firstId = 0;
				lastId = 0;
				break;
			}
			int i;
			// Stops at the lowest id in the range with no item; if all are taken, i ends at lastId
			// + 1 and the message box is shown.
			for (i = firstId; i <= lastId && grid.GetItem(i) != null; i++)
			{
			}
			if (i <= lastId)
			{
				GarlaviaMMI.getInstance().executeKey(i, 3, 0);
				Main main = Main.getInstance();
				main.WindowState = FormWindowState.Normal;
				main.Activate();
			}
			else
			{
				MessageBox.Show(Language.getInstance().getString("DKBM.MessageBox.AddItemNotAllowed"), Language.getInstance().getString("DKBM.Menu.AddKey"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void RefreshIndicatorLed()
		{
			// Lit only when the current step is positive and a colour is set: image 1 for lit,
			// image 0 otherwise.
			if (ledInfo != null && ledSequence != null && ledSequence.Count > 0 && ledSequence[ledSequence.Count - 1] > 0 && ledInfo.color != 0)
			{
				base.ImageIndex = 1;
			}
			else
			{
				base.ImageIndex = 0;
			}
		}

		private void ledTimerTick(object sender, EventArgs e)
		{
			if (ledSequence != null && ledSequence.Count > 0)
			{
				// Rotates the last step to the front, so the list plays from its end backwards and
				// then repeats, and times the new current step. With [-8, 8] the tab shows lit for
				// 1000 ms, then dark for 1000 ms.
				int step = ledSequence[ledSequence.Count - 1];
				ledSequence.RemoveAt(ledSequence.Count - 1);
				ledSequence.Insert(0, step);
				int lastStep = ledSequence[ledSequence.Count - 1];
				ledTimer.Interval = Math.Abs(lastStep) * LedTimerResolution;
				RefreshIndicatorLed();
			}
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			base.BackColor = Color.FromArgb(217, 229, 235);
			ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
