/*
 * Builds the extension-module window: a tab control with three key pages, a context menu shared by
 * the title bar, the tab strip and every page, and persisted settings for window state, key size,
 * selected page and page names. Device events from GarlaviaMMI and language changes can arrive at
 * any time and are queued onto the form's thread with BeginInvoke, then routed to a page by ID
 * range. The constructor subscribes to these events, and doBeforeShutdown must run before the form
 * goes away to save settings and unsubscribe. Key size is held in the static
 * DkbmItem.ourSizeLevel, so it applies to all pages at once.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elderix.Suite.GuiLib;
using Elderix.Suite.GuiLib.Styling;
using Elderix.Suite.CrossDevice;
using Common;
using Language = Ui.Language;
using App;
using GuiLib;

namespace Ui
{
	public partial class DkbmForm : ASuiteForm
	{
		public DkbmForm() : base(FormManager.getInstance().getFormManager())
		{
      // Stays false until every step has run; if any step throws, the finally block disposes the
      // base form so a partly built form does not stay alive.
      bool flag = false;
			try
			{
				this.InitializeComponent();
				this.AutoScaleMode = AutoScaleMode.Font;
				this.tabControl.Multiline = true;
				this.KeyPreview = true;
				// KeyPreview lets the form-level KeyboardHandler handlers see key events before
				// the focused control does.
				this.KeyPress += new KeyPressEventHandler(KeyboardHandler.keyPressed);
				this.KeyDown += new KeyEventHandler(KeyboardHandler.keyEvent);
				this.Text = Language.getInstance().getString("DKBM.Title");
				DkbmItem.InitBitmaps();
				// The menu is built in code and assigned to the title bar, each page and the tab
				// strip, so a single set of items and check marks serves every place it opens
				// from.
				this.contextMenuStrip = new ContextMenuStrip();
				this.menuItemAdd = new ToolStripMenuItem();
				this.menuItemAdd.Text = Language.getInstance().getString("DKBM.Menu.AddKey");
				this.menuItemAdd.Click += new EventHandler(this.OnMenuAdd);
				this.menuItemSize = new ToolStripMenuItem();
				this.menuItemSize.Text = Language.getInstance().getString("DKBM.Menu.KeySize");
				this.menuItemSizeSmall = new ToolStripMenuItem();
				this.menuItemSizeSmall.Text = Language.getInstance().getString("DKBM.Menu.KeySizeSmall");
				this.menuItemSizeSmall.Click += new EventHandler(this.OnMenuSizeSmall);
				this.menuItemSizeLarge = new ToolStripMenuItem();
				this.menuItemSizeLarge.Text = Language.getInstance().getString("DKBM.Menu.KeySizeLarge");
				this.menuItemSizeLarge.Click += new EventHandler(this.OnMenuSizeLarge);
				this.menuItemRenamePage = new ToolStripMenuItem();
				this.menuItemRenamePage.Text = Language.getInstance().getString("DKBM.Menu.RenamePage");
				this.menuItemRenamePage.Click += new EventHandler(this.OnMenuRenamePage);
				this.menuItemSize.DropDownItems.AddRange(new ToolStripItem[]
				{
					this.menuItemSizeSmall,
					this.menuItemSizeLarge
				});
				this.contextMenuStrip.Items.AddRange(new ToolStripItem[]
				{
					this.menuItemAdd,
					this.menuItemSize,
					this.menuItemRenamePage
				});
        this.TitleBarMenu = this.contextMenuStrip;
        // Pages are added in order 1, 2, 3, giving tab indexes 0, 1 and 2, which getPageWithKeyId,
        // getPageWithLedIndicatorId and onLanguage rely on.
        DkbmPage dkbmPage = new DkbmPage(1);
				DkbmPage dkbmPage2 = new DkbmPage(2);
				DkbmPage dkbmPage3 = new DkbmPage(3);
				dkbmPage.ContextMenuStrip = this.contextMenuStrip;
				dkbmPage2.ContextMenuStrip = this.contextMenuStrip;
				dkbmPage3.ContextMenuStrip = this.contextMenuStrip;
				this.tabControl.Controls.Add(dkbmPage);
				this.tabControl.Controls.Add(dkbmPage2);
				this.tabControl.Controls.Add(dkbmPage3);
				this.tabControl.ImageList = this.tabImageList;
				this.tabControl.Multiline = true;
				// Overrides the AllowDrop = true set in InitializeComponent.
				this.tabControl.AllowDrop = false;
				this.tabControl.ContextMenuStrip = this.contextMenuStrip;
				// Reading Handle forces the window handle to exist now; BeginInvoke in the event
				// handlers needs it, so events raised before the form is first shown can still be
				// queued.
				IntPtr handle = this.Handle;
				App.GarlaviaMMI.getInstance().onDkbmEvent += new GarlaviaMMI.DkbmHandler(this.onDkbmDisplayChanged);
				App.GarlaviaMMI.getInstance().onLedEvent += new GarlaviaMMI.LedHandler(this.onLedChanged);
				Language.getInstance().onLanguageEvent += new Language.LanguageHandler(this.onLanguage);
        flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Applies a key size to every page and keeps the menu check marks and the minimum window
		/// size in step; callers persist the level themselves.
		/// </summary>
		public void setItemSizeLevel(DkbmItem.SizeLevel sizeLevel)
		{
			DkbmItem.ourSizeLevel = sizeLevel;
			foreach (object obj in this.tabControl.Controls)
			{
				DkbmPage dkbmPage = (DkbmPage)obj;
				dkbmPage.onChangeItemSizeLevel();
			}
			byte b = (byte)((sizeLevel == DkbmItem.SizeLevel.Large) ? 1 : 0);
      this.menuItemSizeLarge.Checked = ((b == 1) ? true : false);
			byte b2 = (byte)((sizeLevel == DkbmItem.SizeLevel.Small) ? 1 : 0);
      this.menuItemSizeSmall.Checked = ((b2 == 1) ? true : false);

      // The minimum form size is one item plus this margin; for example, an item size of 100x80
      // gives a minimum of 115x132.
      int xyMargin = 15;
      int titleBarHeight = 52;
			Size minClientSize = new Size(xyMargin, titleBarHeight);
			Size minFormSize = DkbmItem.getSize(sizeLevel) + minClientSize;
			this.MinimumSize = minFormSize;
    }

		/// <summary>
		/// Called when the rename dialog closes; only OK applies the name, to the page at the index
		/// captured when the dialog was opened.
		/// </summary>
		public void onRenameDialogEnd(DkbmRenameDialog dialog)
		{
			if (dialog.DialogResult == DialogResult.OK)
			{
				DkbmPage dkbmPage = (DkbmPage)this.tabControl.Controls[dialog.pageIndex];
				if (dkbmPage != null)
				{
					// Each "&" is stored with a backslash in front; OnMenuRenamePage removes it
					// again before showing the name for editing.
					dkbmPage.Text = dialog.pageName.Replace("&", "\\&");
					dkbmPage.saveSettings();
				}
			}
			// Clearing the field makes the next rename request create a new dialog for the
			// then-selected page.
			this.renameDialog = null;
		}

		/// <summary>
		/// Saves window settings, the selected page and every page's settings, then unsubscribes
		/// from the events added in the constructor.
		/// </summary>
		public void doBeforeShutdown()
		{
			FormUtil.saveSettings(this);
      Properties.setProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, DkbmForm.PAGEINDEX_KEY, this.tabControl.SelectedIndex);
			foreach (object obj in this.tabControl.Controls)
			{
				DkbmPage dkbmPage = (DkbmPage)obj;
				dkbmPage.saveSettings();
			}
			// A new delegate still removes the original subscription, because delegates compare
			// equal by target and method.
			App.GarlaviaMMI.getInstance().onDkbmEvent -= new GarlaviaMMI.DkbmHandler(this.onDkbmDisplayChanged);
			App.GarlaviaMMI.getInstance().onLedEvent -= new GarlaviaMMI.LedHandler(this.onLedChanged);
			Language.getInstance().onLanguageEvent -= new Language.LanguageHandler(this.onLanguage);
		}

		private void disposeComponents()
		{
			IDisposable disposable = this.components;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		private void OnMenuAdd(object sender, EventArgs e)
		{
			DkbmPage dkbmPage = (DkbmPage)this.tabControl.Controls[this.tabControl.SelectedIndex];
			if (dkbmPage != null)
			{
				dkbmPage.onMenuAddItem();
			}
		}

		private void OnMenuSizeSmall(object sender, EventArgs e)
		{
			// The check stops a redundant relayout and settings write when the current level is
			// chosen again.
			if (DkbmItem.ourSizeLevel != DkbmItem.SizeLevel.Small)
			{
				this.setItemSizeLevel(DkbmItem.SizeLevel.Small);
        Properties.setProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, DkbmForm.SIZELEVEL_KEY, (int)DkbmItem.ourSizeLevel);
			}
		}

		private void OnMenuSizeLarge(object sender, EventArgs e)
		{
			if (DkbmItem.ourSizeLevel != DkbmItem.SizeLevel.Large)
			{
				this.setItemSizeLevel(DkbmItem.SizeLevel.Large);
        Properties.setProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, DkbmForm.SIZELEVEL_KEY, (int)DkbmItem.ourSizeLevel);
			}
		}

		private void OnMenuRenamePage(object sender, EventArgs e)
		{
			// Only one rename dialog exists at a time; a second request reuses it and brings it
			// back into view.
			if (this.renameDialog == null)
			{
				int selectedIndex;
				string text;
				selectedIndex = this.tabControl.SelectedIndex;
				text = "";
				DkbmPage dkbmPage = (DkbmPage)this.tabControl.Controls[selectedIndex];
				if (dkbmPage != null)
				{
					text = dkbmPage.Text;
				}
				text = text.Replace("\\&", "&");
				this.renameDialog = new DkbmRenameDialog(this, selectedIndex, text);
			}
			if (!this.renameDialog.Visible)
			{
				Point mousePosition = Control.MousePosition;
				this.renameDialog.Location = mousePosition;
				this.renameDialog.Show(this);
				return;
			}
			if (this.renameDialog.WindowState == FormWindowState.Minimized)
			{
				this.renameDialog.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// May be raised off the form's thread; BeginInvoke queues UpdateDkbmDisplay on the form's
		/// thread and returns without waiting.
		/// </summary>
		private void onDkbmDisplayChanged(DkbmDisplayInfo dispInfo)
		{
			object[] array = new object[1];
			array[0] = dispInfo;
			this.BeginInvoke(new DisplayInfoHandler(this.UpdateDkbmDisplay), array);
		}

		private void UpdateDkbmDisplay(DkbmDisplayInfo dispInfo)
		{
			DkbmPage pageWithKeyId = this.getPageWithKeyId(dispInfo.id);
			if (pageWithKeyId != null)
			{
				pageWithKeyId.updateDkbmDisplay(dispInfo);
			}
		}

		private void onLedChanged(LedInfo ledInfo)
		{
			ushort ledId = ledInfo.ledId;
			// The unsigned cast makes IDs below 1001 wrap to large values, so the single test
			// accepts exactly 1001 to 1045; for example, 1000 becomes 65535 and is ignored.
			if ((ushort)(ledId - 1001) <= 44)
			{
				object[] array = new object[1];
				array[0] = ledInfo;
				this.BeginInvoke(new LedInfoHandler(this.UpdateKeyLed), array);
				return;
			}
			// IDs 1050 to 1052 are page indicator LEDs, one per page; any other ID is dropped.
			if (ledId == 1050 || ledId == 1051 || ledId == 1052)
			{
				object[] array2 = new object[1];
				array2[0] = ledInfo;
				this.BeginInvoke(new LedInfoHandler(this.UpdatePageIndicatorLed), array2);
			}
		}

		private void UpdateKeyLed(LedInfo ledInfo)
		{
			DkbmPage pageWithKeyId = this.getPageWithKeyId((int)ledInfo.ledId);
			if (pageWithKeyId != null)
			{
				pageWithKeyId.updateKeyLed(ledInfo);
			}
		}

		private void UpdatePageIndicatorLed(LedInfo ledInfo)
		{
			DkbmPage pageWithLedIndicatorId = this.getPageWithLedIndicatorId((int)ledInfo.ledId);
			if (pageWithLedIndicatorId != null)
			{
				pageWithLedIndicatorId.updatePageIndicatorLed(ledInfo);
			}
		}

		private void onLanguage()
		{
			// Re-posts itself onto the form's thread when called from another thread, then
			// returns.
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new MethodInvoker(this.onLanguage));
				return;
			}
			this.globalizeText();
			this.Invalidate();
			// Refreshes exactly three pages by index, matching the three pages created in the
			// constructor.
			int num = 0;
			do
			{
				DkbmPage dkbmPage = (DkbmPage)this.tabControl.Controls[num];
				if (dkbmPage != null)
				{
					dkbmPage.globalizeText();
				}
				num++;
			}
			while (num < 3);
		}

		private void globalizeText()
		{
			this.Text = Language.getInstance().getString("DKBM.Title");
			this.menuItemAdd.Text = Language.getInstance().getString("DKBM.Menu.AddKey");
			this.menuItemSize.Text = Language.getInstance().getString("DKBM.Menu.KeySize");
			this.menuItemSizeSmall.Text = Language.getInstance().getString("DKBM.Menu.KeySizeSmall");
			this.menuItemSizeLarge.Text = Language.getInstance().getString("DKBM.Menu.KeySizeLarge");
			this.menuItemRenamePage.Text = Language.getInstance().getString("DKBM.Menu.RenamePage");
		}

		/// <summary>
		/// Keys are numbered 15 per page: 1001 to 1015 go to page 0, 1016 to 1030 to page 1, and
		/// 1031 to 1045 to page 2. For example, 1020 - 1016 = 4 falls in the second range, so page
		/// 1 is returned. Other IDs return null.
		/// </summary>
		private DkbmPage getPageWithKeyId(int keyId)
		{
			if ((uint)(keyId - 1001) <= 14u)
			{
				return (DkbmPage)this.tabControl.Controls[0];
			}
			if ((uint)(keyId - 1016) <= 14u)
			{
				return (DkbmPage)this.tabControl.Controls[1];
			}
			if ((uint)(keyId - 1031) <= 14u)
			{
				return (DkbmPage)this.tabControl.Controls[2];
			}
			return null;
		}

		/// <summary>
		/// Maps 1050, 1051 and 1052 to pages 0, 1 and 2; any other ID returns null.
		/// </summary>
		private DkbmPage getPageWithLedIndicatorId(int ledId)
		{
			if (ledId <= 1050)
			{
				if (ledId != 1050)
				{
					return null;
				}
				return (DkbmPage)this.tabControl.Controls[0];
			}
			else
			{
				if (ledId == 1051)
				{
					return (DkbmPage)this.tabControl.Controls[1];
				}
				if (ledId != 1052)
				{
					return null;
				}
				return (DkbmPage)this.tabControl.Controls[2];
			}
		}

		/// <summary>
		/// Restores the window, the key size, the selected page and the page names saved before.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			FormUtil.loadAndApplySettings(this);
			// The current static level is the default when no size level has been saved yet.
			this.setItemSizeLevel((DkbmItem.SizeLevel)Properties.getProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, DkbmForm.SIZELEVEL_KEY, (int)DkbmItem.ourSizeLevel).toInt());
			this.tabControl.SelectedIndex = Properties.getProperty(Properties.UI_KEY + DkbmForm.DKBM_SUBKEY, DkbmForm.PAGEINDEX_KEY, 0).toInt();
			// Called directly so the page texts reflect the current language once settings are
			// loaded.
			this.onLanguage();
		}

		private void onTabSelected(object sender, TabControlEventArgs e)
		{
			// Reports the newly selected tab's index to GarlaviaMMI.
			App.GarlaviaMMI.getInstance().setDKBMPage(e.TabPageIndex);
		}

		/// <summary>
		/// Designer layout; the constructor later changes Multiline, AllowDrop, ImageList and the
		/// context menu on top of these values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ui.DkbmForm));
			this.tabControl = new Elderix.Suite.GuiLib.ATabControl();
			this.tabImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.AllowDrop = true;
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(1, 20);
			this.tabControl.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(300, 200);
			this.tabControl.TabIndex = 0;
			this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.onTabSelected);
			// 
			// tabImageList
			// 
			this.tabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImageList.ImageStream")));
			this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.tabImageList.Images.SetKeyName(0, "led_tab_grey.png");
			this.tabImageList.Images.SetKeyName(1, "led_tab_red.png");
			// 
			// DkbmForm
			// 
			this.ClientSize = new System.Drawing.Size(302, 242);
			this.Controls.Add(this.tabControl);
			this.DoNotClose = true;
			this.MaximizeBox = false;
			this.Name = "DkbmForm";
			this.Resizable = true;
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Sticky = true;
			this.Text = "Extension module";
			this.Load += new System.EventHandler(this.onLoad);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.ResumeLayout(false);
		}

    /// <summary>
    /// Tracks whether the user has the form open: set by FormOpenedByUser and cleared by
    /// FormClosedByUser.
    /// </summary>
    public bool On { [return: MarshalAs(UnmanagedType.U1)] get { return this.myOn; } [param: MarshalAs(UnmanagedType.U1)] set { this.myOn = value; } }

    protected override void FormOpenedByUser()
    {
      On = true;
    }

    protected override void FormClosedByUser()
    {
      On = false;
    }

    [HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.disposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		private System.Windows.Forms.ImageList tabImageList;
		private DkbmRenameDialog renameDialog;
		private Elderix.Suite.GuiLib.ATabControl tabControl;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem menuItemAdd;
		private ToolStripMenuItem menuItemSize;
		private ToolStripMenuItem menuItemSizeSmall;
		private ToolStripMenuItem menuItemSizeLarge;
		private ToolStripMenuItem menuItemRenamePage;
		private System.ComponentModel.IContainer components;
		private bool myOn;

		/// <summary>
		/// Appended to Properties.UI_KEY to form the settings key under which the size level and
		/// page index are stored.
		/// </summary>
		public static string DKBM_SUBKEY = "\\DKBM";
		private static string SIZELEVEL_KEY = "SizeLevel";
		private static string PAGEINDEX_KEY = "PageIndex";

	}
}
