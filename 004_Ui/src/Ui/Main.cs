/*
 * Main phone window of the client: a single shared form that shows the display panel, soft keys,
 * call keys, an optional keypad and volume sliders, and connects them to the GarlaviaMMI, Media
 * and Session singletons. The constructor builds the controls, the child windows, help topics and
 * global hotkeys. init() must run afterwards to subscribe to device, session and language events
 * and to install the message filter; the Shown handler then restores child windows and starts the
 * session. Most event handlers re-post themselves with BeginInvoke when raised off the UI thread.
 * doBeforeShutdown unhooks everything and saves window state, and Dispose releases the child
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Elderix.Suite.GuiLib;
using System.Diagnostics;
using System.Timers;
using System.Threading;
using System.Text.RegularExpressions;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Net.NetworkInformation;
using App;
using NLog;

namespace Ui
{
	/// <summary>
	/// Only one instance is meant to exist: getInstance creates it on first use and shutDown
	/// disposes it and clears the reference, so a later getInstance builds a fresh form.
	/// </summary>
	public class Main : ASuiteForm
	{
		private static Logger ourLogger = LogManager.GetCurrentClassLogger();
		private static Main ourInstance = null;
		private static int MAX_VOLUME = 65535;
		/// <summary>
		/// Pixel heights for the two layouts; they are not constant because the Shown handler adds
		/// 20 to both when the display panel comes out taller than designed, and every later toggle
		/// uses the enlarged values.
		/// </summary>
		private int EXTENDED_HEIGHT = 400;
		private int COMPACT_HEIGHT = 226;
		/// <summary>
		/// Minimum form width enforced once in the Shown handler.
		/// </summary>
		private int GLOBAL_WIDTH = 264;
		private static int POP_DOWN_INTERVAL = 2000;
		private System.Timers.Timer myPopdownTimer = null;
		/// <summary>
		/// Set just before the code moves a slider, so that the ValueChanged handler drops that one
		/// event instead of sending the level back to Media.
		/// </summary>
		private bool mySkipInputEvent = false;
		private bool mySkipOutputEvent = false;
		private HotKey myHotkey = null;
		private IMessageFilter myMessageFilter = null;
		/// <summary>
		/// Static re-entry guard for the copy-paste hotkey: its handler pumps messages with
		/// DoEvents, so a second hotkey press can arrive while the first is still polling the
		/// clipboard and is ignored while this is true.
		/// </summary>
		private static bool ourCopyPending = false;
		/// <summary>
		/// Caret state for the display panel, kept so the caret can be rebuilt at the same spot
		/// when the form is activated again.
		/// </summary>
		private bool myCursorVisible = false;
		private bool myRecordStarted = false;
		private Point myCursorposition;
		private Dialpad myDialpad;
		private Settings mySettings;
		private ReConnecting myReConnecting;
		private CallRecording myCallRecording;
		private VolumeControl myVolumeControl;
		private LcdPanel myLcdPanel;
		private DkbmForm myDkbm;
		private FixedKey myJournalKey;
		private FixedKey myContactsKey;
		private FixedKey myRedKey;
		private FixedKey myGreenKey;
		private FixedKey myAbsenceKey;
		private ContextMenuStrip myMenuStrip;
		private ToolStripMenuItem myDialpadMenuItem;
		private ToolStripMenuItem myDkbmMenuItem;
		private ToolStripMenuItem mySettingsMenuItem;
		private ToolStripMenuItem myExitMenuItem;
		private NotifyIcon myTrayIcon;
		private FlexKey myFoxkey1;
		private FlexKey myFoxkey2;
		private FlexKey myFoxkey3;
		private FlexKey myFoxkeyArrow;
		private NumberKey myNumberOne;
		private NumberKey myNumberTwo;
		private NumberKey myNumberThree;
		private NumberKey myNumberFour;
		private NumberKey myNumberFive;
		private NumberKey myNumberSix;
		private NumberKey myNumberSeven;
		private NumberKey myNumberEight;
		private NumberKey myNumberNine;
		private NumberKey myNumberZero;
		private NumberKey myNumberStar;
		private NumberKey myNumberHash;
		private NumberKey myClearKey;
		private CursorKey myCursorUpKey;
		private CursorKey myCursorLeftKey;
		private CursorKey myCursorDownKey;
		private CursorKey myCursorRightKey;
		private ToolStripMenuItem myAboutMenuItem;
		private PictureBox myInputPictureBox;
		private PictureBox myOutputPictureBox;
		private ATrackBar myInputTrackBar;
		private ATrackBar myOutputTrackBar;
		private HelpProvider myHelpProvider;
		private ToolStripMenuItem myHelpMenuItem;
		private ToolStripMenuItem myCallRecordingMenuItem;
		private Panel myExtKeyPanel;
		private AStatusKey myKeypadButton;
		private AStatusKey myMuteButton;
		private AStatusKey myVolumeButton;
		private AStatusKey myRecordButton;
		private ToolTip myTooltip;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Short one-shot timer that delays device-removal handling by one second after a device
		/// event.
		/// </summary>
		private System.Timers.Timer myDeviceRemovedTimer;

		/// <summary>
		/// Used to synthesize Ctrl+C in the active window; the flags value 2 marks a key release.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, IntPtr dwExtraInfo);

		/// <summary>
		/// Win32 caret calls that draw the text cursor inside the display panel at positions
		/// reported by GarlaviaMMI.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);

		[DllImport("user32.dll")]
		private static extern bool ShowCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool HideCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool SetCaretPos(int x, int y);

		public delegate void ShowHandler();
		public static event ShowHandler onShowForm;

		/// <summary>
		/// Copies the delegate to a local first, so a subscriber removed on another thread between
		/// the null check and the call cannot cause a null invocation.
		/// </summary>
		protected new static void raise_onShowForm()
		{
			ShowHandler handler = onShowForm;
			if(null != handler)
				handler();
		}

		/// <summary>
		/// Lets other code ask the main form to show itself; onShowRequest, subscribed in init,
		/// moves the request onto the UI thread.
		/// </summary>
		public static void fireShowForm()
		{
			raise_onShowForm();
		}

		public Main() :
			base(FormManager.getInstance().getFormManager())
		{
			// Stays true unless every setup step finishes; the finally block then releases the
			// base form so a half-built window is not left behind, and the exception still reaches
			// the caller.
			bool threw = true;

			try
			{
				// Registered as master before InitializeComponent so the form manager knows the
				// main window while controls are created.
				FormManager.getInstance().getFormManager().MasterForm = this;
				InitializeComponent();

				// Setup UI
				bool alwaysClose = !Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.CloseToSysTray, SettingsKeys.CloseToSysTray_Default).toBool();
				// AlwaysClose is the inverse of the close-to-tray setting: when true, closing the
				// window stops the whole application in onMainClosing.
				AlwaysClose = alwaysClose;
				// The status-line buttons are created here rather than in InitializeComponent,
				// after the designer controls exist, because they are placed relative to the
				// status area width.
				setStatusLine();

				ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
				Icon inputIcon;

				// The microphone icon starts in the current mute state; later changes arrive
				// through onMute.
				if(Media.getInstance().getMute())
					inputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("mic_mute"))), 24, 24);
				else
					inputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("mic"))), 24, 24);

				myInputPictureBox.Image = inputIcon.ToBitmap();
				Icon outputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("spkr"))), 24, 24);
				myOutputPictureBox.Image = outputIcon.ToBitmap();
				mySkipInputEvent = false;
				mySkipOutputEvent = false;

				// Each key gets the code it sends to the phone logic; InitializeComponent leaves
				// all ids at 0, so these assignments must follow it.
				myFoxkey1.id = KeyCodes.FOXKEY_1;
				myFoxkey2.id = KeyCodes.FOXKEY_2;
				myFoxkey3.id = KeyCodes.FOXKEY_3;
				myFoxkeyArrow.id = KeyCodes.FOXKEY_ARROW;

				myGreenKey.id = KeyCodes.FIXED_KEY_GREEN;
				myRedKey.id = KeyCodes.FIXED_KEY_RED;
				myContactsKey.id = KeyCodes.FIXED_KEY_CONTACTS;
				myJournalKey.id = KeyCodes.FIXED_KEY_JOURNAL;

				myNumberOne.id = KeyCodes.NUMBER_KEY_1;
				myNumberTwo.id = KeyCodes.NUMBER_KEY_2;
				myNumberThree.id = KeyCodes.NUMBER_KEY_3;
				myNumberFour.id = KeyCodes.NUMBER_KEY_4;
				myNumberFive.id = KeyCodes.NUMBER_KEY_5;
				myNumberSix.id = KeyCodes.NUMBER_KEY_6;
				myNumberSeven.id = KeyCodes.NUMBER_KEY_7;
				myNumberEight.id = KeyCodes.NUMBER_KEY_8;
				myNumberNine.id = KeyCodes.NUMBER_KEY_9;
				myNumberStar.id = KeyCodes.NUMBER_KEY_STAR;
				myNumberZero.id = KeyCodes.NUMBER_KEY_0;
				myNumberHash.id = KeyCodes.NUMBER_KEY_HASH;

				myAbsenceKey.id = KeyCodes.FIXED_KEY_ABSENCE;
				myClearKey.id = KeyCodes.NUMBER_KEY_CLEAR;

				myCursorUpKey.id = KeyCodes.CURSOR_KEY_UP;
				myCursorRightKey.id = KeyCodes.CURSOR_KEY_RIGHT;
				myCursorDownKey.id = KeyCodes.CURSOR_KEY_DOWN;
				myCursorLeftKey.id = KeyCodes.CURSOR_KEY_LEFT;

				// Globalize texts
				globalizeText();

				// Setup forms
				myDialpad = new Dialpad();
				// Owned windows follow the main form, and the Shown handler hides them through
				// OwnedForms when starting minimised.
				myDialpad.Owner = this;
				mySettings = new Settings(this);
				myReConnecting = new ReConnecting();
				myDkbm = new DkbmForm();
				myCallRecording = new CallRecording();
				// init() is only called on the call-recording window here; the Settings window is
				// initialised later in Main.init().
				myCallRecording.init();
				myCallRecording.Owner = this;

				myRecordStarted = false;

				// Setup UI things
				bool tooltips = Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.TooltipsEnabled, SettingsKeys.TooltipsEnabled_Default).toBool();
				myTooltip.Active = tooltips;

				// Setup garlavia events
				GarlaviaMMI.getInstance().onLedEvent += onLed;

				// The pop-down behaviour is fixed at construction: the audio-state handler is only
				// attached when the setting is on, so changing it later has no effect until the
				// form is rebuilt.
				if(Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.PopDown, SettingsKeys.PopDown_Default).toBool())
					GarlaviaMMI.getInstance().onAudioStateEvent += onAudioState;

				myVolumeControl = new VolumeControl();
				
				// Setup help stuff
				myHelpProvider.HelpNamespace = Language.getInstance().getOnlineHelpFilename();

				// Each window gets its own help topic, so F1 in that window opens the matching
				// page.
				myHelpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
				myHelpProvider.SetHelpKeyword(this, OnlineHelpRef.MAIN);

				myHelpProvider.SetHelpNavigator(mySettings, HelpNavigator.TopicId);
				myHelpProvider.SetHelpKeyword(mySettings, OnlineHelpRef.SETTINGS);

				myHelpProvider.SetHelpNavigator(myDkbm, HelpNavigator.TopicId);
				myHelpProvider.SetHelpKeyword(myDkbm, OnlineHelpRef.DKBM);

				myHelpProvider.SetHelpNavigator(myCallRecording, HelpNavigator.TopicId);
				myHelpProvider.SetHelpKeyword(myCallRecording, OnlineHelpRef.CALLRECORDING);

				// Hotkeys are registered last, once the form and its child windows exist to
				// receive the resulting actions.
				setHotkeys();

				threw = false;
			}
			finally
			{
				if(threw)
					base.Dispose(true);
			}
		}

		/// <summary>
		/// Can be called again after the hotkey settings change: the first call creates the HotKey
		/// object and hooks its event once, and later calls only unregister the old keys before
		/// registering the stored ones.
		/// </summary>
		public void setHotkeys()
		{
			// Setup hotkeys
			if(null == myHotkey)
			{
				myHotkey = new HotKey();
				myHotkey.onHotkey += handleHotkey;
			}
			else
			{
				myHotkey.unregisterKeys();
			}

			HotKey.HotKeyData hotkeyData = new HotKey.HotKeyData();
			hotkeyData.load();
			// The stored values are cast straight to Keys, so each holds a key code with modifier
			// bits in Windows Forms form.
			myHotkey.registerKey((Keys)hotkeyData.copyPaste, HotKey.Actions.COPY_PASTE);
			myHotkey.registerKey((Keys)hotkeyData.greenKey, HotKey.Actions.GREEN);
			myHotkey.registerKey((Keys)hotkeyData.redKey, HotKey.Actions.RED);
			IDisposable disposable = hotkeyData as IDisposable;
			if(null != disposable)
				disposable.Dispose();
		}

		public void doBeforeShutdown()
		{
			// Removes the filter that init() installed; shutdown is expected to follow init.
			Application.RemoveMessageFilter(myMessageFilter);

			if(null != myTrayIcon)
				myTrayIcon.Dispose();

			// Child windows shut down before their On flags are read and saved below, so the flags
			// record what was open at exit and are restored in the Shown handler.
			mySettings.doBeforeShutdown();
			myDkbm.doBeforeShutdown();
			myDialpad.doBeforeShutdown();
			myVolumeControl.doBeforeShutdown();

			if(null != myCallRecording)
				myCallRecording.doBeforeShutdown();

			myReConnecting.doBeforeShutdown();

			if(myHotkey != null)
				myHotkey.Dispose();

			Common.Properties.setProperty(Common.Properties.UI_KEY, "DkbmOn", myDkbm.On);
			Common.Properties.setProperty(Common.Properties.UI_KEY, "DialpadOn", myDialpad.On);
			Common.Properties.setProperty(Common.Properties.UI_KEY, "CallRecordingOn", myCallRecording.On);

			// Saves the main form's own window settings, which onLoad reapplies at the next start.
			FormUtil.saveSettings(this);
		}

		/// <summary>
		/// The dialpad counts as part of the main window, so true is returned when either of them
		/// is the active form.
		/// </summary>
		public bool isMainActive()
		{
			if(Form.ActiveForm != null && Form.ActiveForm == this)
				return true;
			if(myDialpad != null && Form.ActiveForm != null && Form.ActiveForm == myDialpad)
				return true;

			return false;
		}

		public bool isDkbmActive()
		{
			if(Form.ActiveForm != null && myDkbm != null)
				return myDkbm == Form.ActiveForm;
			else
				return false;
		}

		/// <summary>
		/// Must be called once after construction and before the Shown event, because Shown starts
		/// the session whose events these handlers receive.
		/// </summary>
		public void init()
		{
			// Garlavia events
			GarlaviaMMI.getInstance().onTmUnmarshallingProblem += onInvalidTmModel;
			GarlaviaMMI.getInstance().onRingEvent += onRing;
			GarlaviaMMI.getInstance().onMessageEvent += onNewMessage;
			GarlaviaMMI.getInstance().onCursorEvent += onCursor;
			GarlaviaMMI.getInstance().onMuteEvent += onMute;

			// Media events
			Media.getInstance().onHookEvent += onHook;
			Media.getInstance().onSpeakerEvent += onSpeaker;
			Media.getInstance().onDeviceEvent += onDevice;
			Media.getInstance().onMixerEvent += onMixer;
			Media.getInstance().onVoiceEvent += onVoice;
			Media.getInstance().onRecordEvent += onRecord;
			onShowForm += onShowRequest;

			// Session events
			Session.getInstance().onConnectionLost += onLostConnection;
			Session.getInstance().onShutdownRequest += onShutdownRequest;

			// Setup UI events
			FormClosing += onMainClosing;
			// KeyPreview lets the form's keyboard handlers see keys before the focused child
			// control does.
			KeyPreview = true;
			KeyPress += KeyboardHandler.keyPressed;
			KeyDown += KeyboardHandler.keyEvent;
			myInputTrackBar.ValueChanged += onInputVolumeChanged;
			myOutputTrackBar.ValueChanged += onOutputVolumeChanged;
			myMenuStrip.Opening += onMenuOpening;

			mySettings.init();

			// Kept in a field so doBeforeShutdown can remove the same instance.
			MessageFilter filter = new MessageFilter();
			myMessageFilter = filter;
			Application.AddMessageFilter(filter);

			Language.getInstance().onLanguageEvent += onLanguage;
		}

		/// <summary>
		/// Lazy creation with no locking, so the first call is expected on the UI thread.
		/// </summary>
		public static Main getInstance()
		{
			if(null == ourInstance)
				ourInstance = new Main();
			return ourInstance;
		}

		public static void shutDown()
		{
			if(null != ourInstance)
			{
				ourInstance.Dispose();
				ourInstance = null;
			}
		}

		public static bool isCreated()
		{
			// True only between the first getInstance and shutDown.
			return null != ourInstance ? true : false;
		}

		public void setTooltip(bool active)
		{
			myTooltip.Active = active;
			if(myCallRecording != null)
				myCallRecording.setTooltip(active);
		}

		public void setOpacity(double opacity)
		{
		}

		/// <summary>
		/// Disposes each child window and then the designer components; every field is
		/// null-checked, so this is safe to reach after a partly finished construction.
		/// </summary>
		private void disposeMembers()
		{
			if(null != myDialpad)
				myDialpad.Dispose();
			myDialpad = null;

			if(null != mySettings)
				mySettings.Dispose();
			mySettings = null;

			if(null != myDkbm)
				myDkbm.Dispose();
			myDkbm = null;

			if(null != myVolumeControl)
				myVolumeControl.Dispose();
			myVolumeControl = null;

			if(null != myCallRecording)
			{
				myCallRecording.Dispose();
				myCallRecording = null;
			}

			if(null != myReConnecting)
				myReConnecting.Dispose();
			myReConnecting = null;

			if(null != components)
				components.Dispose();
		}

		/// <summary>
		/// With disposing true, child windows are released first, and the finally block disposes
		/// the base form even if one of them throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					disposeMembers();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void handleHotkey(int keyId)
		{
			// The key id from HotKey is mapped back to one of the three actions registered in
			// setHotkeys.
			switch((HotKey.Actions)keyId)
			{
				case HotKey.Actions.COPY_PASTE:
					if(!ourCopyPending)
					{
						ourCopyPending = true;
						// Presses Ctrl, presses C, releases C, releases Ctrl, so whatever window
						// has focus copies its selection to the clipboard.
						keybd_event((byte)KeyCodes.VK_CONTROL, 0, 0, IntPtr.Zero);
						keybd_event((byte)KeyCodes.VK_C, 0, 0, IntPtr.Zero);
						keybd_event((byte)KeyCodes.VK_C, 0, 2, IntPtr.Zero);
						keybd_event((byte)KeyCodes.VK_CONTROL, 0, 2, IntPtr.Zero);
						// Lets the target application handle the synthetic keystrokes before the
						// clipboard is polled.
						Application.DoEvents();
						HotKey.HotKeyData hotkeyData = new HotKey.HotKeyData();
						hotkeyData.load();
						bool copyError = false;
						// Polls the clipboard up to 20 times, 100 ms apart, about two seconds in
						// total. copyError here means stop polling: it is set after one successful
						// read, even when no text is found, or after the 20th failed try, while an
						// exception (for example a clipboard held by another process) moves on to
						// the next try.
						for(int copyCounter = 1;!copyError;copyCounter++)
						{
							if(copyCounter > 20)
							{
								copyError = true;
								break;
							}

							Application.DoEvents();
							Thread.Sleep(100);
							try
							{
								if(Clipboard.ContainsText(TextDataFormat.Text))
								{
									string text = Clipboard.GetText(TextDataFormat.Text);
									// With external identification on, text of at least
									// externalLength characters that does not already start with +
									// or (+ and that begins, after optional spaces, with a digit,
									// +, (, * or # gets externalPrefix put in front. For example,
									// with length 6 and prefix P, "0301234" becomes "P0301234",
									// while "+4930" and "abc123" are left as they are.
									if(hotkeyData.identifyExternal)
									{
										// Extract a number with at least <minLength>-chars...
										if(text.Length >= hotkeyData.externalLength)
										{
											bool alreadyExternal = text.StartsWith("+") ||  text.StartsWith("(+");
											if(!alreadyExternal)
											{
												// ...make sure it is a number with the cursed cut&paste from PJ-EO4000...
												Regex r = new Regex("^[ ]*[0-9\\+\\(\\*\\#]");
												if(r.Match(text).Success)
													text = text.Insert(0, hotkeyData.externalPrefix);	// ...and add the external prefix.
											}
										}
									}

									// Every character is fed to the phone logic as if typed on its
									// keypad; after the first character of a longer text there is
									// a 300 ms pause before the rest follow.
									for(int i = 0;i < text.Length;i++)
									{
										GarlaviaMMI.getInstance().handleKeyboardChar((sbyte)text[i]);

										if(i == 0 && text.Length > 1)
											Thread.Sleep(300);
									}

									// With autodial on, a non-empty paste is followed by the green
									// key, which dials the number at once.
									if(text.Length > 0 && hotkeyData.autodialPaste)
										GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_GREEN);
								}

								copyError = true;
							}
							catch(Exception)
							{
								Application.DoEvents();
							}
						}

						// Whether or not the copy worked, the window is raised, and the guard is
						// cleared only after that.
						BringFormToFront(true);
						Show(null, false, true);
						ourCopyPending = false;
					}
					break;

				// The green and red hotkeys raise the window and then press the matching call key.
				case HotKey.Actions.GREEN:
					BringFormToFront(true);
					Show(null, false, true);
					GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_GREEN);
					break;

				case HotKey.Actions.RED:
					BringFormToFront(true);
					Show(null, false, true);
					GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_RED);
					break;
			}
		}

		private int getCompactHeight()
		{
			return COMPACT_HEIGHT;
		}

		private void updateBitmap()
		{
			// Queues a repaint of the display on its owning thread, so this can be called from any
			// thread.
			myLcdPanel.BeginInvoke(new MethodInvoker(myLcdPanel.Refresh));
		}

		private void onMainClosing(object sender, FormClosingEventArgs e)
		{
			// When closing to the tray is off, closing the window ends the application.
			if(AlwaysClose)
				MileTraContext.getInstance().stopApplication();
		}

		private void onLostConnection()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onLostConnection));
			else
				myReConnecting.start(this);
		}

		private void onShutdownRequest()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onShutdownRequest));
			else
			{
				ourLogger.Info("Shutdown request received from pbx");
				// Any reconnect attempt is stopped before the user chooses. Cancel ends the
				// session and the application; OK restarts the session.
				if(null != myReConnecting)
					myReConnecting.stop();

				if(DialogResult.Cancel == MessageBox.Show(this, Language.getInstance().getString("ConnectionShutdownByPbx.Message"), Language.getInstance().getString("ConnectionShutdownByPbx.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					Session.getInstance().stop();
					MileTraContext.getInstance().stopApplication();
				}
				else
				{
					Session.getInstance().restart();
				}
			}
		}

		private void onInvalidTmModel()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onInvalidTmModel));
			else
			{
				ourLogger.Warn("Invalid tm model");

				MessageBox.Show(Language.getInstance().getString("WrongPbxVersion.Message"),
					Language.getInstance().getString("WrongPbxVersion.Title"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				// Before exiting, the saved login data is reloaded and saved again with storeThem
				// cleared.
				LoginInfo info = new LoginInfo();
				info.load();
				info.storeThem = false;
				info.save();
				MileTraContext.getInstance().stopApplication();
			}
		}

		/// <summary>
		/// Called at construction and again on every language change, so every text set here must
		/// be safe to set more than once.
		/// </summary>
		private void globalizeText()
		{
			Text = Language.getInstance().getString("Main.Title");
			Title = Language.getInstance().getString("Main.Title");
			FormManager.getInstance().getFormManager().MasterFormTitle = Language.getInstance().getString("Main.Title");

			// Buttons
			myTooltip.SetToolTip(myGreenKey, Language.getInstance().getString("Main.Button.Green"));
			myTooltip.SetToolTip(myRedKey, Language.getInstance().getString("Main.Button.Red"));
			myTooltip.SetToolTip(myJournalKey, Language.getInstance().getString("Main.Button.Journal"));
			myTooltip.SetToolTip(myContactsKey, Language.getInstance().getString("Main.Button.Contacts"));
			myTooltip.SetToolTip(myAbsenceKey, Language.getInstance().getString("Main.Button.Absence"));
			myTooltip.SetToolTip(myKeypadButton, Language.getInstance().getString("Main.Button.Keypad"));
			myTooltip.SetToolTip(myMuteButton, Language.getInstance().getString("Main.Button.Volume"));
			myTooltip.SetToolTip(myVolumeButton, Language.getInstance().getString("Main.Button.Volume"));

			// Menu items
			myDialpadMenuItem.Text = Language.getInstance().getString("Main.MenuItem.Dialpad");
			myDkbmMenuItem.Text = Language.getInstance().getString("Main.MenuItem.Dkbm");
			myCallRecordingMenuItem.Text = Language.getInstance().getString("Main.MenuItem.CallRecording");
			// Hidden here when recording is disabled; onMenuOpening checks again each time the
			// menu opens.
			if(!CallRecording.isEnabled())
				myCallRecordingMenuItem.Visible = false;
			mySettingsMenuItem.Text = Language.getInstance().getString("Main.MenuItem.Settings");
			myAboutMenuItem.Text = Language.getInstance().getString("Main.MenuItem.About");
			myHelpMenuItem.Text = Language.getInstance().getString("Main.MenuItem.Help");
			myExitMenuItem.Text = Language.getInstance().getString("Main.MenuItem.Exit");

			// Tray
			myTrayIcon.BalloonTipText = Language.getInstance().getString("Main.TrayIcon.BalloonTip");
			myTrayIcon.Text = Language.getInstance().getString("Main.TrayIcon.Title");
		}

		private delegate void RingDelegate(bool on);
		private void onRing(bool on)
		{
			if(InvokeRequired)
				BeginInvoke(new RingDelegate(onRing), on);
			else
			{
				// A ring or a new message raises the window only when auto-raise is on, and only
				// on the turn-on edge.
				if(on && autoRaise())
					Show(null, false, false);
			}
		}

		private delegate void MessageDelegate(bool on);
		private void onNewMessage(bool on)
		{
			if(InvokeRequired)
				BeginInvoke(new MessageDelegate(onNewMessage), on);
			else
			{
				if(on && autoRaise())
					Show(null, false, false);
			}
		}

		private delegate void HookDelegate(bool on);
		private void onHook(bool on)
		{
			if(InvokeRequired)
				BeginInvoke(new HookDelegate(onHook), on);
			else
			{
				// The hook event raises the window when on is false; the speaker event raises it
				// on every notification.
				if(!on && autoRaise())
					Show(null, false, true);
			}
		}

		private void onSpeaker()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onSpeaker));
			else
			{
				if(autoRaise())
					Show(null, false, true);
			}
		}

		private void onDevice()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onDevice));
			else
			{
				// Device changes are handled one second later on the timer's thread.
				myDeviceRemovedTimer = new System.Timers.Timer();
				myDeviceRemovedTimer.Elapsed += onDeviceRemovedTimeout;
				myDeviceRemovedTimer.Interval = 1000;
				myDeviceRemovedTimer.Start();
			}
		}

		private void onDeviceRemovedTimeout(object sender, ElapsedEventArgs e)
		{
			// Null check plus clearing the field makes a second elapse of the same timer do
			// nothing. The using block disposes the old timer after the field is cleared.
			if(null != myDeviceRemovedTimer)
			{
				myDeviceRemovedTimer.Stop();
				using(IDisposable o = myDeviceRemovedTimer)
					myDeviceRemovedTimer = null;
				// The warning balloon appears only when Media reports that it handled a removed
				// device.
				if(Media.getInstance().handleDeviceRemoved())
					myTrayIcon.ShowBalloonTip(5 * 1000, Language.getInstance().getString("Main.BalloonTips.DeviceRemoved.Title"),
						Language.getInstance().getString("Main.BalloonTips.DeviceRemoved.Text"),
						ToolTipIcon.Warning);
			}
		}

		/// <summary>
		/// Scales the 0–65535 device levels to the 0–100 sliders: 32768 gives 32768 / 65535 × 100 ≈
		/// 50.0, truncated to 50. Each skip flag is set just before its slider changes so the
		/// change is not sent back.
		/// </summary>
		private void onMixer(int levelIn, int levelOut)
		{
			mySkipInputEvent	= true;
			myInputTrackBar.Value = (int)(((float)levelIn / 65535.0) * 100);
			mySkipOutputEvent	= true;
			myOutputTrackBar.Value = (int)(((float)levelOut / 65535.0) * 100);
		}

		private delegate void MuteDelegate(bool mute);
		private void onMute(bool mute)
		{
			if(InvokeRequired)
				BeginInvoke(new MuteDelegate(onMute), mute);
			else
			{
				ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
				Icon inputIcon;
				Icon outputIcon;

				// The mute button shows a 16-pixel handset and the input label a 24-pixel
				// microphone, both in mute or normal form, and the volume pop-up is kept in step.
				if(mute)
				{
					outputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("handset_mute"))), 16, 16);
					inputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("mic_mute"))), 24, 24);
				}
				else
				{
					outputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("handset"))), 16, 16);
					inputIcon = new Icon(((System.Drawing.Icon)(resources.GetObject("mic"))), 24, 24);
				}

				myMuteButton.Image = outputIcon.ToBitmap();
				myInputPictureBox.Image = inputIcon.ToBitmap();
				if(null != myVolumeControl)
					myVolumeControl.setMute(mute);
			}
		}

		/// <summary>
		/// Builds the status-line buttons from the right edge leftwards. With a status width of
		/// 264, the volume arrow (11 wide) sits at x 253, the mute button at 253 − 3 − 16 = 234 and
		/// the record button at 234 − 5 − 16 = 213.
		/// </summary>
		private void setStatusLine()
		{
			// Setup buttons in the status line
			myKeypadButton = new AStatusKey();
			myRecordButton  = new AStatusKey();
			myMuteButton = new AStatusKey();
			myVolumeButton = new AStatusKey();
			getStatus().Controls.Add(myKeypadButton);
			getStatus().Controls.Add(myRecordButton);
			getStatus().Controls.Add(myMuteButton);
			getStatus().Controls.Add(myVolumeButton);

			ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());

			Bitmap keypad = (Bitmap)resources.GetObject("keypad");
			myKeypadButton.Text = "";
			myTooltip.SetToolTip(myKeypadButton, "Toggle compact or full mode");
			myKeypadButton.Image = keypad;
			myKeypadButton.Size = new Size(16, 16);
			myKeypadButton.Margin = new Padding(0);
			myKeypadButton.Type = AStatusKey.ButtonType.Large;
			myKeypadButton.Click += onToggleKeypad;

			int parentWidth = getStatus().Width;
			Bitmap arrow = (Bitmap)resources.GetObject("arrow");
			myVolumeButton.Text = "";
			myVolumeButton.Image = arrow;
			myVolumeButton.Size = new Size(11, 16);
			myVolumeButton.Margin = new Padding(0);
			myVolumeButton.Type = AStatusKey.ButtonType.Small;
			myVolumeButton.Click += onVolumeOpening;
			myVolumeButton.Location = new Point(parentWidth - myVolumeButton.Width, 0);

			Icon icon;
			if(Media.getInstance().getMute())
				icon = new Icon(((System.Drawing.Icon)(resources.GetObject("handset_mute"))), 16, 16);
			else
				icon = new Icon(((System.Drawing.Icon)(resources.GetObject("handset"))), 16, 16);
			myMuteButton.Text = "";
			myMuteButton.Image = icon.ToBitmap();
			myMuteButton.Size = new Size(16, 16);
			myMuteButton.Margin = new Padding(0);
			myMuteButton.Type = AStatusKey.ButtonType.Large;
			myMuteButton.Click += onMuteClick;
			myMuteButton.Location = new Point(myVolumeButton.Location.X - 3 - (int)myMuteButton.Width, 0);
			Bitmap record = (Bitmap)resources.GetObject("recording_start");
			myRecordButton.Text = "";
			myRecordButton.Image = record;
			// The record button starts hidden; onVoice shows it only while voice is active and
			// recording is enabled.
			myRecordButton.Visible = false;
			myRecordButton.Size = new Size(16, 16);
			myRecordButton.Margin = new Padding(0);
			myRecordButton.Type = AStatusKey.ButtonType.Large;
			myRecordButton.Click += onRecordClick;
			myRecordButton.Location = new Point(myMuteButton.Location.X - 5 - (int)myMuteButton.Width, 0);
		}

		private delegate void LedDelegate(LedInfo ledInfo);
		private void onLed(LedInfo ledInfo)
		{
			if(InvokeRequired)
				BeginInvoke(new LedDelegate(onLed), ledInfo);
			else
			{
				// Only the absence LED is handled: green means present (key inactive, presence
				// false), and any other colour marks the key active and sets presence true.
				if(ledInfo.ledId == (int)LedInfo.Led.ABSENCE)
				{
					if(ledInfo.color == LedInfo.ColorEnu.Green)
					{
						myAbsenceKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
						Media.getInstance().setPresence(false);
					}
					else
					{
						myAbsenceKey.ActiveState = AFixedButton.ActivationState.ACTIVE;
						Media.getInstance().setPresence(true);
					}
				}
			}
		}

		private void onExit(object sender, EventArgs e)
		{
			onExit();
		}

		/// <summary>
		/// Returns whether the application is being stopped. If shutdown is not allowed, which the
		/// prompt texts tie to a running call, confirming stops the voice path and exits without
		/// also asking the general exit question; otherwise that question is asked only when the
		/// exit-confirmation setting is on.
		/// </summary>
		private bool onExit()
		{
			ourLogger.Info("onExit called");
			if(!Session.getInstance().isShutDownAllowed())
			{
				if(DialogResult.Cancel == MessageBox.Show(Language.getInstance().getString("ExitDuringCall.Message"),
					Language.getInstance().getString("ExitDuringCall.Title"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question))
					return false;
				else
				{
					Media.getInstance().stopVoice();
					MileTraContext.getInstance().stopApplication();
					return true;
				}
			}

			if(Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.ExitConfirmation, SettingsKeys.ExitConfirmation_Default).toBool())
			{
				if(DialogResult.Cancel == MessageBox.Show(Language.getInstance().getString("ExitConfirmation.Message"),
					Language.getInstance().getString("ExitConfirmation.Title"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question))
					return false;
			}

			MileTraContext.getInstance().stopApplication();
			return true;
		}

		private bool autoRaise()
		{
			// Read on every event rather than cached, so a change in Settings applies at once.
			bool autoRaise = Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.AutoRaise, SettingsKeys.AutoRaise_Default).toBool();

			return autoRaise;
		}

		private void onLanguage()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onLanguage));
			else
			{
				// The help file can depend on the language, so it is swapped before the texts are
				// rebuilt.
				myHelpProvider.HelpNamespace = Language.getInstance().getOnlineHelpFilename();
				globalizeText();
				Invalidate();
			}
		}

		private delegate void VoiceDelegate(bool on);
		private void onVoice(bool on)
		{
			if(InvokeRequired)
				BeginInvoke(new VoiceDelegate(onVoice), on);
			else
			{
				// The record button follows voice activity only when recording is enabled; when
				// disabled it stays hidden.
				if(CallRecording.isEnabled())
					myRecordButton.Visible = on;
			}
		}

		/// <summary>
		/// This only asks Media to start or stop; myRecordStarted and the button image change only
		/// when Media confirms through onRecord, so a failed start leaves the button as it was.
		/// </summary>
		private void onRecordClick(object sender, EventArgs e)
		{
			if(CallRecording.isEnabled())
			{
				if(!myRecordStarted)
				{
					string path = CallRecording.getRecordPath();
					string extraPath = Window.getCachedText();
				
					// Replace space with _
					extraPath = extraPath.Replace(" ", "_");

					Media.getInstance().startRecordVoice(path, extraPath);
				}
				else
				{
					Media.getInstance().stopRecordVoice();
				}
			}
		}

		private delegate void RecordDelegate(bool on);
		private void onRecord(bool on)
		{
			if(InvokeRequired)
				BeginInvoke(new RecordDelegate(onRecord), on);
			else
			{
				if(CallRecording.isEnabled())
				{
					Bitmap b;
					ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
					if(on)
						b = (Bitmap)resources.GetObject("recording_stop");
					else
						b = (Bitmap)resources.GetObject("recording_start");

					myRecordButton.Image = b;
					myRecordStarted = on;
				}
			}
		}

		private void onShowRequest()
		{
			if(InvokeRequired)
				BeginInvoke(new MethodInvoker(onShowRequest));
			else
				Show(null, false, true);
		}

		/// <summary>
		/// Runs on whatever thread raises the audio-state event. Audio turning on cancels a pending
		/// pop-down; audio turning off starts a 2000 ms timer whose elapse hides the window through
		/// onPopDown.
		/// </summary>
		private void onAudioState(bool on)
		{
			if(on)
			{
				if(null != myPopdownTimer)
				{
					myPopdownTimer.Elapsed -= onPopDown;
					myPopdownTimer.Stop();
					myPopdownTimer = null;
				}
			}
			else
			{
				if(null == myPopdownTimer)
					myPopdownTimer = new System.Timers.Timer();

				myPopdownTimer.Elapsed += onPopDown;
				myPopdownTimer.Interval = 2000;
				myPopdownTimer.Start();
			}
		}

		/// <summary>
		/// Designer-style layout of the 264×400 client area: display at y 30, soft keys at 128,
		/// call keys at 160 and the keypad panel at 205, which falls below the compact height of
		/// 226 and is hidden in compact mode. The number panel flows right to left, so adding 3, 2,
		/// 1 shows 1 2 3 from left to right. Key ids are left at 0 here and set by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			myGreenKey = new FixedKey();
			myRedKey = new FixedKey();
			myJournalKey = new FixedKey();
			myContactsKey = new FixedKey();
			myAbsenceKey = new FixedKey();
			myNumberThree = new NumberKey();
			myNumberTwo = new NumberKey();
			myNumberOne = new NumberKey();
			myNumberSix = new NumberKey();
			myNumberFive = new NumberKey();
			myNumberFour = new NumberKey();
			myNumberNine = new NumberKey();
			myNumberEight = new NumberKey();
			myNumberSeven = new NumberKey();
			myNumberHash = new NumberKey();
			myNumberZero = new NumberKey();
			myNumberStar = new NumberKey();
			myFoxkey1 = new FlexKey();
			myFoxkey2 = new FlexKey();
			myFoxkey3 = new FlexKey();
			myFoxkeyArrow = new FlexKey();
			myMenuStrip = new ContextMenuStrip(components);
			myDialpadMenuItem = new ToolStripMenuItem();
			myDkbmMenuItem = new ToolStripMenuItem();
			myCallRecordingMenuItem = new ToolStripMenuItem();
			mySettingsMenuItem = new ToolStripMenuItem();
			myHelpMenuItem = new ToolStripMenuItem();
			myAboutMenuItem = new ToolStripMenuItem();
			myExitMenuItem = new ToolStripMenuItem();
			myTrayIcon = new NotifyIcon(components);
			myTooltip = new ToolTip(components);
			myInputPictureBox = new PictureBox();
			myInputTrackBar = new ATrackBar();
			myOutputPictureBox = new PictureBox();
			myOutputTrackBar = new ATrackBar();
			myHelpProvider = new HelpProvider();
			myExtKeyPanel = new Panel();
			myClearKey = new NumberKey();
			myCursorLeftKey = new CursorKey();
			myCursorDownKey = new CursorKey();
			myCursorRightKey = new CursorKey();
			myCursorUpKey = new CursorKey();
			myLcdPanel = new LcdPanel();
			ToolStripSeparator separatorMenuItem = new ToolStripSeparator();
			FlowLayoutPanel fixedKeyPanel = new FlowLayoutPanel();
			FlowLayoutPanel numberKeyPanel = new FlowLayoutPanel();
			FlowLayoutPanel foxkeyPanel = new FlowLayoutPanel();
			fixedKeyPanel.SuspendLayout();
			numberKeyPanel.SuspendLayout();
			foxkeyPanel.SuspendLayout();
			myMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)myInputPictureBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)myOutputPictureBox).BeginInit();
			myExtKeyPanel.SuspendLayout();
			SuspendLayout();

			// Separator
			separatorMenuItem.Name = "mySeparatorMenuItem";
			separatorMenuItem.Size = new Size(145, 6);

			// Fixed keys
			fixedKeyPanel.Controls.Add(myGreenKey);
			fixedKeyPanel.Controls.Add(myRedKey);
			fixedKeyPanel.Controls.Add(myJournalKey);
			fixedKeyPanel.Controls.Add(myContactsKey);
			fixedKeyPanel.Controls.Add(myAbsenceKey);
			fixedKeyPanel.Location = new Point(10, 160);
			fixedKeyPanel.Name = "fixedKeyPanel";
			fixedKeyPanel.Size = new Size(244, 39);
			fixedKeyPanel.TabIndex = 12;

			myGreenKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
			myGreenKey.Anchor = AnchorStyles.None;
			myGreenKey.BackgroundImage = (Image)resources.GetObject("myGreenKey.BackgroundImage");
			myGreenKey.BackgroundImageLayout = ImageLayout.Center;
			myGreenKey.ForeColor = Color.Black;
			myGreenKey.id = 0;
			myGreenKey.Location = new Point(0, 0);
			myGreenKey.Margin = new Padding(0, 0, 3, 3);
			myGreenKey.Name = "myGreenKey";
			myGreenKey.Size = new Size(44, 36);
			myGreenKey.State = AFixedButton.ButtonState.Normal;
			myGreenKey.TabIndex = 0;
			myGreenKey.TabStop = false;
			myTooltip.SetToolTip(myGreenKey, "Go off hook");

			myRedKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
			myRedKey.Anchor = AnchorStyles.None;
			myRedKey.BackColor = Color.Transparent;
			myRedKey.BackgroundImage = (Image)resources.GetObject("myRedKey.BackgroundImage");
			myRedKey.BackgroundImageLayout = ImageLayout.Center;
			myRedKey.ForeColor = Color.Black;
			myRedKey.id = 0;
			myRedKey.ImeMode = ImeMode.NoControl;
			myRedKey.Location = new Point(50, 1);
			myRedKey.Margin = new Padding(3, 0, 3, 0);
			myRedKey.Name = "myRedKey";
			myRedKey.Size = new Size(44, 36);
			myRedKey.State = AFixedButton.ButtonState.Normal;
			myRedKey.TabIndex = 1;
			myRedKey.TabStop = false;
			myTooltip.SetToolTip(myRedKey, "Hang up or go back");

			myJournalKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
			myJournalKey.Anchor = AnchorStyles.None;
			myJournalKey.BackColor = Color.Transparent;
			myJournalKey.BackgroundImage = (Image)resources.GetObject("myJournalKey.BackgroundImage");
			myJournalKey.BackgroundImageLayout = ImageLayout.Center;
			myJournalKey.ForeColor = Color.Black;
			myJournalKey.id = 0;
			myJournalKey.ImeMode = ImeMode.NoControl;
			myJournalKey.Location = new Point(100, 1);
			myJournalKey.Margin = new Padding(3, 0, 3, 0);
			myJournalKey.Name = "myJournalKey";
			myJournalKey.Size = new Size(44, 36);
			myJournalKey.State = AFixedButton.ButtonState.Normal;
			myJournalKey.TabIndex = 3;
			myJournalKey.TabStop = false;
			myTooltip.SetToolTip(myJournalKey, "View and select recently dialled numbers");

			myContactsKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
			myContactsKey.Anchor = AnchorStyles.None;
			myContactsKey.BackColor = Color.Transparent;
			myContactsKey.BackgroundImage = (Image)resources.GetObject("myContactsKey.BackgroundImage");
			myContactsKey.BackgroundImageLayout = ImageLayout.Center;
			myContactsKey.ForeColor = Color.Black;
			myContactsKey.id = 0;
			myContactsKey.ImeMode = ImeMode.NoControl;
			myContactsKey.Location = new Point(150, 1);
			myContactsKey.Margin = new Padding(3, 0, 3, 0);
			myContactsKey.Name = "myContactsKey";
			myContactsKey.Size = new Size(44, 36);
			myContactsKey.State = AFixedButton.ButtonState.Normal;
			myContactsKey.TabIndex = 2;
			myContactsKey.TabStop = false;
			myTooltip.SetToolTip(myContactsKey, "View the telephone directory");

			myAbsenceKey.ActiveState = AFixedButton.ActivationState.INACTIVE;
			myAbsenceKey.Anchor = AnchorStyles.None;
			myAbsenceKey.BackColor = Color.Transparent;
			myAbsenceKey.BackgroundImage = (Image)resources.GetObject("myAbsenceKey.BackgroundImage");
			myAbsenceKey.BackgroundImageLayout = ImageLayout.Center;
			myAbsenceKey.ForeColor = Color.Black;
			myAbsenceKey.id = 0;
			myAbsenceKey.Location = new Point(200, 1);
			myAbsenceKey.Margin = new Padding(3, 0, 0, 0);
			myAbsenceKey.Name = "myAbsenceKey";
			myAbsenceKey.Size = new Size(44, 36);
			myAbsenceKey.State = AFixedButton.ButtonState.Normal;
			myAbsenceKey.TabIndex = 4;
			myAbsenceKey.TabStop = false;
			myTooltip.SetToolTip(myAbsenceKey, "Toggle presence function");

			// Number keys
			numberKeyPanel.Controls.Add(myNumberThree);
			numberKeyPanel.Controls.Add(myNumberTwo);
			numberKeyPanel.Controls.Add(myNumberOne);
			numberKeyPanel.Controls.Add(myNumberSix);
			numberKeyPanel.Controls.Add(myNumberFive);
			numberKeyPanel.Controls.Add(myNumberFour);
			numberKeyPanel.Controls.Add(myNumberNine);
			numberKeyPanel.Controls.Add(myNumberEight);
			numberKeyPanel.Controls.Add(myNumberSeven);
			numberKeyPanel.Controls.Add(myNumberHash);
			numberKeyPanel.Controls.Add(myNumberZero);
			numberKeyPanel.Controls.Add(myNumberStar);
			numberKeyPanel.FlowDirection = FlowDirection.RightToLeft;
			numberKeyPanel.Location = new Point(131, 12);
			numberKeyPanel.Margin = new Padding(0);
			numberKeyPanel.Name = "numberKeyPanel";
			numberKeyPanel.Size = new Size(113, 148);
			numberKeyPanel.TabIndex = 0;

			myNumberThree.Anchor = AnchorStyles.None;
			myNumberThree.Caption = "3";
			myNumberThree.ForeColor = Color.Black;
			myNumberThree.id = 0;
			myNumberThree.Image = null;
			myNumberThree.Location = new Point(83, 3);
			myNumberThree.Margin = new Padding(3, 3, 0, 3);
			myNumberThree.Name = "myNumberThree";
			myNumberThree.Size = new Size(30, 30);
			myNumberThree.State = ANumberKey.ButtonState.NORMAL;
			myNumberThree.TabIndex = 2;
			myNumberThree.TabStop = false;

			myNumberTwo.Anchor = AnchorStyles.None;
			myNumberTwo.Caption = "2";
			myNumberTwo.ForeColor = Color.Black;
			myNumberTwo.id = 0;
			myNumberTwo.Image = null;
			myNumberTwo.Location = new Point(47, 3);
			myNumberTwo.Name = "myNumberTwo";
			myNumberTwo.Size = new Size(30, 30);
			myNumberTwo.State = ANumberKey.ButtonState.NORMAL;
			myNumberTwo.TabIndex = 1;
			myNumberTwo.TabStop = false;

			myNumberOne.Anchor = AnchorStyles.None;
			myNumberOne.Caption = "1";
			myNumberOne.ForeColor = Color.Black;
			myNumberOne.id = 0;
			myNumberOne.Image = null;
			myNumberOne.Location = new Point(11, 3);
			myNumberOne.Name = "myNumberOne";
			myNumberOne.Size = new Size(30, 30);
			myNumberOne.State = ANumberKey.ButtonState.NORMAL;
			myNumberOne.TabIndex = 0;
			myNumberOne.TabStop = false;

			myNumberSix.Anchor = AnchorStyles.None;
			myNumberSix.Caption = "6";
			myNumberSix.ForeColor = Color.Black;
			myNumberSix.id = 0;
			myNumberSix.Image = null;
			myNumberSix.Location = new Point(83, 39);
			myNumberSix.Margin = new Padding(3, 3, 0, 3);
			myNumberSix.Name = "myNumberSix";
			myNumberSix.Size = new Size(30, 30);
			myNumberSix.State = ANumberKey.ButtonState.NORMAL;
			myNumberSix.TabIndex = 5;
			myNumberSix.TabStop = false;

			myNumberFive.Anchor = AnchorStyles.None;
			myNumberFive.Caption = "5";
			myNumberFive.ForeColor = Color.Black;
			myNumberFive.id = 0;
			myNumberFive.Image = null;
			myNumberFive.Location = new Point(47, 39);
			myNumberFive.Name = "myNumberFive";
			myNumberFive.Size = new Size(30, 30);
			myNumberFive.State = ANumberKey.ButtonState.NORMAL;
			myNumberFive.TabIndex = 4;
			myNumberFive.TabStop = false;

			myNumberFour.Anchor = AnchorStyles.None;
			myNumberFour.Caption = "4";
			myNumberFour.ForeColor = Color.Black;
			myNumberFour.id = 0;
			myNumberFour.Image = null;
			myNumberFour.Location = new Point(11, 39);
			myNumberFour.Name = "myNumberFour";
			myNumberFour.Size = new Size(30, 30);
			myNumberFour.State = ANumberKey.ButtonState.NORMAL;
			myNumberFour.TabIndex = 3;
			myNumberFour.TabStop = false;

			myNumberNine.Anchor = AnchorStyles.None;
			myNumberNine.Caption = "9";
			myNumberNine.ForeColor = Color.Black;
			myNumberNine.id = 0;
			myNumberNine.Image = null;
			myNumberNine.Location = new Point(83, 75);
			myNumberNine.Margin = new Padding(3, 3, 0, 3);
			myNumberNine.Name = "myNumberNine";
			myNumberNine.Size = new Size(30, 30);
			myNumberNine.State = ANumberKey.ButtonState.NORMAL;
			myNumberNine.TabIndex = 8;
			myNumberNine.TabStop = false;

			myNumberEight.Anchor = AnchorStyles.None;
			myNumberEight.Caption = "8";
			myNumberEight.ForeColor = Color.Black;
			myNumberEight.id = 0;
			myNumberEight.Image = null;
			myNumberEight.Location = new Point(47, 75);
			myNumberEight.Name = "myNumberEight";
			myNumberEight.Size = new Size(30, 30);
			myNumberEight.State = ANumberKey.ButtonState.NORMAL;
			myNumberEight.TabIndex = 7;
			myNumberEight.TabStop = false;

			myNumberSeven.Anchor = AnchorStyles.None;
			myNumberSeven.Caption = "7";
			myNumberSeven.ForeColor = Color.Black;
			myNumberSeven.id = 0;
			myNumberSeven.Image = null;
			myNumberSeven.Location = new Point(11, 75);
			myNumberSeven.Name = "myNumberSeven";
			myNumberSeven.Size = new Size(30, 30);
			myNumberSeven.State = ANumberKey.ButtonState.NORMAL;
			myNumberSeven.TabIndex = 6;
			myNumberSeven.TabStop = false;

			myNumberHash.Anchor = AnchorStyles.None;
			myNumberHash.Caption = "#";
			myNumberHash.ForeColor = Color.Black;
			myNumberHash.id = 0;
			myNumberHash.Image = null;
			myNumberHash.Location = new Point(83, 111);
			myNumberHash.Margin = new Padding(3, 3, 0, 3);
			myNumberHash.Name = "myNumberHash";
			myNumberHash.Size = new Size(30, 30);
			myNumberHash.State = ANumberKey.ButtonState.NORMAL;
			myNumberHash.TabIndex = 11;
			myNumberHash.TabStop = false;

			myNumberZero.Anchor = AnchorStyles.None;
			myNumberZero.Caption = "0";
			myNumberZero.ForeColor = Color.Black;
			myNumberZero.id = 0;
			myNumberZero.Image = null;
			myNumberZero.Location = new Point(47, 111);
			myNumberZero.Name = "myNumberZero";
			myNumberZero.Size = new Size(30, 30);
			myNumberZero.State = ANumberKey.ButtonState.NORMAL;
			myNumberZero.TabIndex = 10;
			myNumberZero.TabStop = false;

			myNumberStar.Anchor = AnchorStyles.None;
			myNumberStar.Caption = "";
			myNumberStar.ForeColor = Color.Black;
			myNumberStar.id = 0;
			myNumberStar.Image = (Bitmap)resources.GetObject("myNumberStar.Image");
			myNumberStar.Location = new Point(11, 111);
			myNumberStar.Name = "myNumberStar";
			myNumberStar.Size = new Size(30, 30);
			myNumberStar.State = ANumberKey.ButtonState.NORMAL;
			myNumberStar.TabIndex = 9;
			myNumberStar.TabStop = false;

			// Foxkeys
			foxkeyPanel.Controls.Add(myFoxkey1);
			foxkeyPanel.Controls.Add(myFoxkey2);
			foxkeyPanel.Controls.Add(myFoxkey3);
			foxkeyPanel.Controls.Add(myFoxkeyArrow);
			foxkeyPanel.Location = new Point(10, 128);
			foxkeyPanel.Name = "foxkeyPanel";
			foxkeyPanel.Size = new Size(246, 27);
			foxkeyPanel.TabIndex = 14;

			myFoxkey1.Anchor = AnchorStyles.None;
			myFoxkey1.Caption = "";
			myFoxkey1.id = 0;
			myFoxkey1.Image = null;
			myFoxkey1.ImeMode = ImeMode.NoControl;
			myFoxkey1.Location = new Point(0, 0);
			myFoxkey1.Margin = new Padding(0);
			myFoxkey1.Name = "myFoxkey1";
			myFoxkey1.Size = new Size(72, 24);
			myFoxkey1.State = AFlexKey.ButtonState.Normal;
			myFoxkey1.TabIndex = 4;
			myFoxkey1.TabStop = false;
			myFoxkey1.Type = AFlexKey.KeyType.Left;

			myFoxkey2.Anchor = AnchorStyles.None;
			myFoxkey2.Caption = "";
			myFoxkey2.id = 0;
			myFoxkey2.Image = null;
			myFoxkey2.ImeMode = ImeMode.NoControl;
			myFoxkey2.Location = new Point(72, 0);
			myFoxkey2.Margin = new Padding(0);
			myFoxkey2.Name = "myFoxkey2";
			myFoxkey2.Size = new Size(72, 24);
			myFoxkey2.State = AFlexKey.ButtonState.Normal;
			myFoxkey2.TabIndex = 5;
			myFoxkey2.TabStop = false;
			myFoxkey2.Type = AFlexKey.KeyType.Mid;

			myFoxkey3.Anchor = AnchorStyles.None;
			myFoxkey3.Caption = "";
			myFoxkey3.id = 0;
			myFoxkey3.Image = null;
			myFoxkey3.ImeMode = ImeMode.NoControl;
			myFoxkey3.Location = new Point(144, 0);
			myFoxkey3.Margin = new Padding(0);
			myFoxkey3.Name = "myFoxkey3";
			myFoxkey3.Size = new Size(72, 24);
			myFoxkey3.State = AFlexKey.ButtonState.Normal;
			myFoxkey3.TabIndex = 6;
			myFoxkey3.TabStop = false;
			myFoxkey3.Type = AFlexKey.KeyType.Mid;

			myFoxkeyArrow.Anchor = AnchorStyles.None;
			myFoxkeyArrow.Caption = "";
			myFoxkeyArrow.id = 0;
			myFoxkeyArrow.Image = null;
			myFoxkeyArrow.ImeMode = ImeMode.NoControl;
			myFoxkeyArrow.Location = new Point(216, 0);
			myFoxkeyArrow.Margin = new Padding(0);
			myFoxkeyArrow.Name = "myFoxkeyArrow";
			myFoxkeyArrow.Size = new Size(28, 24);
			myFoxkeyArrow.State = AFlexKey.ButtonState.Normal;
			myFoxkeyArrow.TabIndex = 7;
			myFoxkeyArrow.TabStop = false;
			myFoxkeyArrow.Type = AFlexKey.KeyType.Right;

			// Context menu
			myMenuStrip.Items.AddRange(new ToolStripItem[] {
				myDialpadMenuItem,
				myDkbmMenuItem,
				myCallRecordingMenuItem,
				mySettingsMenuItem,
				separatorMenuItem,
				myHelpMenuItem,
				myAboutMenuItem,
				myExitMenuItem});
			myMenuStrip.Name = "contextMenuStrip1";
			myMenuStrip.Size = new Size(149, 164);

			myDialpadMenuItem.Name = "myDialpadMenuItem";
			myDialpadMenuItem.Size = new Size(148, 22);
			myDialpadMenuItem.Text = "Dialpad";
			myDialpadMenuItem.Click += onDialpad;

			myDkbmMenuItem.Name = "myDkbmMenuItem";
			myDkbmMenuItem.Size = new Size(148, 22);
			myDkbmMenuItem.Text = "DKBM";
			myDkbmMenuItem.Click += onDkbm;

			myCallRecordingMenuItem.Name = "myCallRecordingMenuItem";
			myCallRecordingMenuItem.Size = new Size(148, 22);
			myCallRecordingMenuItem.Text = "Call recording";
			myCallRecordingMenuItem.Click += onCallRecording;

			mySettingsMenuItem.Name = "mySettingsMenuItem";
			mySettingsMenuItem.Size = new Size(148, 22);
			mySettingsMenuItem.Text = "Settings...";
			mySettingsMenuItem.Click += onSettings;

			myHelpMenuItem.Name = "myHelpMenuItem";
			myHelpMenuItem.Size = new Size(148, 22);
			myHelpMenuItem.Text = "Help";
			myHelpMenuItem.Click += onHelp;

			myAboutMenuItem.Name = "myAboutMenuItem";
			myAboutMenuItem.Size = new Size(148, 22);
			myAboutMenuItem.Text = "About...";
			myAboutMenuItem.Click += onAbout;

			myExitMenuItem.Name = "myExitMenuItem";
			myExitMenuItem.Size = new Size(148, 22);
			myExitMenuItem.Text = "Exit";
			myExitMenuItem.Click += onExit;

			// Tray icon
			myTrayIcon.BalloonTipText = "TelviTec 2380";
			myTrayIcon.ContextMenuStrip = myMenuStrip;
			myTrayIcon.Icon = (Icon)resources.GetObject("myTrayIcon.Icon");
			myTrayIcon.Text = "TelviTec 2380";
			myTrayIcon.Visible = true;
			myTrayIcon.MouseClick += onTrayIconClick;
			myTrayIcon.MouseDoubleClick += onTrayIconDblClick;

			// Tooltip
			myTooltip.AutoPopDelay = 5000;
			myTooltip.InitialDelay = 2000;
			myTooltip.ReshowDelay = 1000;

			// Volume
			myInputPictureBox.Location = new Point(4, 94);
			myInputPictureBox.Margin = new Padding(0);
			myInputPictureBox.Name = "myInputPictureBox";
			myInputPictureBox.Size = new Size(24, 24);
			myInputPictureBox.TabIndex = 0;
			myInputPictureBox.TabStop = false;
			myInputPictureBox.Click += onMuteClick;

			myInputTrackBar.LargeChange = 10;
			myInputTrackBar.Location = new Point(28, 94);
			myInputTrackBar.Margin = new Padding(0);
			myInputTrackBar.Maximum = 100;
			myInputTrackBar.Name = "myInputTrackBar";
			myInputTrackBar.Size = new Size(100, 25);
			myInputTrackBar.SmallChange = 5;
			myInputTrackBar.TabIndex = 1;
			myInputTrackBar.TabStop = true;
			myInputTrackBar.TickStyle = TickStyle.None;

			myOutputPictureBox.Location = new Point(4, 119);
			myOutputPictureBox.Margin = new Padding(0);
			myOutputPictureBox.Name = "myOutputPictureBox";
			myOutputPictureBox.Size = new Size(24, 24);
			myOutputPictureBox.TabIndex = 0;
			myOutputPictureBox.TabStop = false;

			myOutputTrackBar.LargeChange = 10;
			myOutputTrackBar.Location = new Point(28, 119);
			myOutputTrackBar.Margin = new Padding(0);
			myOutputTrackBar.Maximum = 100;
			myOutputTrackBar.Name = "myOutputTrackBar";
			myOutputTrackBar.Size = new Size(100, 25);
			myOutputTrackBar.SmallChange = 5;
			myOutputTrackBar.TabIndex = 1;
			myOutputTrackBar.TabStop = true;
			myOutputTrackBar.TickStyle = TickStyle.None;

			// Extended keys
			myExtKeyPanel.Controls.Add(numberKeyPanel);
			myExtKeyPanel.Controls.Add(myOutputPictureBox);
			myExtKeyPanel.Controls.Add(myClearKey);
			myExtKeyPanel.Controls.Add(myInputPictureBox);
			myExtKeyPanel.Controls.Add(myInputTrackBar);
			myExtKeyPanel.Controls.Add(myCursorLeftKey);
			myExtKeyPanel.Controls.Add(myOutputTrackBar);
			myExtKeyPanel.Controls.Add(myCursorDownKey);
			myExtKeyPanel.Controls.Add(myCursorRightKey);
			myExtKeyPanel.Controls.Add(myCursorUpKey);
			myExtKeyPanel.Location = new Point(10, 205);
			myExtKeyPanel.Name = "myExtKeyPanel";
			myExtKeyPanel.Size = new Size(244, 164);
			myExtKeyPanel.TabIndex = 13;

			myClearKey.Anchor = AnchorStyles.None;
			myClearKey.Caption = "C";
			myClearKey.ForeColor = Color.Black;
			myClearKey.id = 0;
			myClearKey.Image = null;
			myClearKey.Location = new Point(92, 15);
			myClearKey.Name = "myClearKey";
			myClearKey.Size = new Size(30, 30);
			myClearKey.State = ANumberKey.ButtonState.NORMAL;
			myClearKey.TabIndex = 1;
			myClearKey.TabStop = false;

			myCursorLeftKey.Anchor = AnchorStyles.None;
			myCursorLeftKey.id = 0;
			myCursorLeftKey.Location = new Point(17, 10);
			myCursorLeftKey.Margin = new Padding(0);
			myCursorLeftKey.Name = "myCursorLeftKey";
			myCursorLeftKey.Size = new Size(20, 60);
			myCursorLeftKey.State = ACursorKey.ButtonState.Normal;
			myCursorLeftKey.TabIndex = 1;
			myCursorLeftKey.TabStop = false;
			myCursorLeftKey.Type = ACursorKey.KeyType.Left;

			myCursorDownKey.Anchor = AnchorStyles.None;
			myCursorDownKey.id = 0;
			myCursorDownKey.Location = new Point(37, 40);
			myCursorDownKey.Margin = new Padding(0);
			myCursorDownKey.Name = "myCursorDownKey";
			myCursorDownKey.Size = new Size(20, 30);
			myCursorDownKey.State = ACursorKey.ButtonState.Normal;
			myCursorDownKey.TabIndex = 3;
			myCursorDownKey.TabStop = false;
			myCursorDownKey.Type = ACursorKey.KeyType.Down;

			myCursorRightKey.Anchor = AnchorStyles.None;
			myCursorRightKey.id = 0;
			myCursorRightKey.Location = new Point(57, 10);
			myCursorRightKey.Margin = new Padding(0);
			myCursorRightKey.Name = "myCursorRightKey";
			myCursorRightKey.Size = new Size(20, 60);
			myCursorRightKey.State = ACursorKey.ButtonState.Normal;
			myCursorRightKey.TabIndex = 4;
			myCursorRightKey.TabStop = false;
			myCursorRightKey.Type = ACursorKey.KeyType.Right;

			myCursorUpKey.Anchor = AnchorStyles.None;
			myCursorUpKey.id = 0;
			myCursorUpKey.Location = new Point(37, 10);
			myCursorUpKey.Margin = new Padding(0);
			myCursorUpKey.Name = "myCursorUpKey";
			myCursorUpKey.Size = new Size(20, 30);
			myCursorUpKey.State = ACursorKey.ButtonState.Normal;
			myCursorUpKey.TabIndex = 0;
			myCursorUpKey.TabStop = false;
			myCursorUpKey.Type = ACursorKey.KeyType.Up;

			// Display
			myLcdPanel.Location = new Point(10, 30);
			myLcdPanel.Margin = new Padding(10, 10, 10, 0);
			myLcdPanel.Name = "myLcdPanel";
			myLcdPanel.Size = new Size(244, 122);
			myLcdPanel.TabIndex = 1;
			myLcdPanel.Click += onLcdClick;
			myLcdPanel.DoubleClick += onLcdDblClick;

			// Form
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(264, 400);
			Controls.Add(foxkeyPanel);
			Controls.Add(myExtKeyPanel);
			Controls.Add(fixedKeyPanel);
			Controls.Add(myLcdPanel);
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			Name = "Main";
			ShowLogoInTitle = true;
			StartPosition = FormStartPosition.CenterScreen;
			Sticky = true;
			Text = "TelviTec 2380";
			TitleBarMenu = myMenuStrip;
			Activated += onActivate;
			Deactivate += onDeactivate;
			Load += onLoad;
			Shown += onShown;
			Controls.SetChildIndex(myLcdPanel, 0);
			Controls.SetChildIndex(fixedKeyPanel, 0);
			Controls.SetChildIndex(myExtKeyPanel, 0);
			Controls.SetChildIndex(foxkeyPanel, 0);
			fixedKeyPanel.ResumeLayout(false);
			numberKeyPanel.ResumeLayout(false);
			foxkeyPanel.ResumeLayout(false);
			myMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)myInputPictureBox).EndInit();
			((System.ComponentModel.ISupportInitialize)myOutputPictureBox).EndInit();
			myExtKeyPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// A new Settings window is built on every open so it shows current values; the old one is
		/// disposed first.
		/// </summary>
		private void onSettings(object sender, EventArgs e)
		{
			if(null != mySettings)
			{
				mySettings.Dispose();
				mySettings = new Settings(this);
				mySettings.init();
			}
			mySettings.makeVisible();
		}

		private void onDialpad(object sender, EventArgs e)
		{
			// Dialpad and key-box windows toggle on each menu click, and their On flag records the
			// state that doBeforeShutdown saves.
			if(myDialpad.Visible)
			{
				myDialpad.SimulateClose();
				myDialpad.On = false;
			}
			else
			{
				myDialpad.Visible = true;
				myDialpad.Show(null, false, true);
				myDialpad.On = true;
			}
		}

		private void onDkbm(object sender, EventArgs e)
		{
			if(myDkbm.Visible)
			{
				myDkbm.SimulateClose();
				myDkbm.On = false;
			}
			else
			{
				myDkbm.Visible = true;
				myDkbm.Show(null, false, true);
				myDkbm.On = true;
			}
		}

		private void onVolumeOpening(object sender, EventArgs e)
		{
			// Calculate x-coordinate to line up horizontal-middle of volume and mute button
			int xOffset;
			// Starts from the volume button's top-left corner in screen coordinates and moves
			// right by half the pop-up width. For a button at screen (500, 300) and a 120-pixel
			// pop-up, display gets (560, 300).
			Point p = new Point(0,0);
			p = myVolumeButton.PointToScreen(p);
			xOffset = myVolumeControl.Width/2;
			p.X += xOffset;
			myVolumeControl.display(p);
		}

		private void onMuteClick(object sender, EventArgs e)
		{
			// Mute goes through the phone logic; the icons change only when onMute reports the new
			// state.
			GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_MUTE);
		}

		private void onLoad(object sender, EventArgs e)
		{
			// Restores saved window settings, then loads the device levels into the sliders
			// through onMixer so the skip flags stop them being written back.
			FormUtil.loadAndApplySettings(this);			
			onMixer(Media.getInstance().getInputVolume(), Media.getInstance().getOutputVolume());
			myExtKeyPanel.Visible = Common.Properties.getProperty(Common.Properties.UI_KEY, "ShowExtendedKeys", false).toBool();
			if(myExtKeyPanel.Visible)
			{
				Height = EXTENDED_HEIGHT;
			}
			else
			{
				Height = COMPACT_HEIGHT;
			}
			// The dialpad always uses the compact height, whichever layout the main form starts
			// in.
			myDialpad.setHeight(COMPACT_HEIGHT);
		}

		private void onLcdClick(object sender, EventArgs e)
		{
			MouseEventArgs m = (MouseEventArgs)e;
			int line = m.Y / 16;
			GarlaviaMMI.getInstance().selectDisplayLine(line);
		}

		private void onLcdDblClick(object sender, EventArgs e)
		{
			GarlaviaMMI.getInstance().executeKey(KeyCodes.FOXKEY_1);
		}

		private void onToggleKeypad(object sender, EventArgs e)
		{
			if(myExtKeyPanel.Visible)
			{
				Height = COMPACT_HEIGHT;
				myExtKeyPanel.Visible = false;
			}
			else
			{
				Height = EXTENDED_HEIGHT;
				myExtKeyPanel.Visible = true;
			}
			// The chosen layout is saved and read again by onLoad at the next start.
			Common.Properties.setProperty(Common.Properties.UI_KEY, "ShowExtendedKeys", myExtKeyPanel.Visible);
		}

		private void onTrayIconClick(object sender, MouseEventArgs e)
		{
			// The single-click setting decides which tray gesture shows the window: a single left
			// click when on, a double left click when off.
			if(e.Button == MouseButtons.Left && Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.SysTraySingleClick, SettingsKeys.SysTraySingleClick_Default).toBool())
				Show(null, false, true);
		}

		private void onTrayIconDblClick(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left && !Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.SysTraySingleClick, SettingsKeys.SysTraySingleClick_Default).toBool())
				Show(null, false, true);
		}

		private void onAbout(object sender, EventArgs e)
		{
			About a = new About();
			a.Show(this);
		}

		private void onHelp(object sender, EventArgs e)
		{
			Help.ShowHelp(this, myHelpProvider.HelpNamespace, HelpNavigator.TopicId, OnlineHelpRef.START);
		}

		private void onShown(object sender, EventArgs e)
		{
			// 122 is the display height set in InitializeComponent; a taller panel gets 20 more
			// pixels of form height, and both stored heights grow so later toggles keep the extra
			// space.
			if(myLcdPanel.Height > 122)
			{
				// Support ClearType-Fontsettings in Windows
				Height = Height + 20;
				COMPACT_HEIGHT = COMPACT_HEIGHT + 20;
				EXTENDED_HEIGHT = EXTENDED_HEIGHT + 20;
			}

			// Restore windows from last session
			bool dialpadOn;
			// Child windows open at the last session's exit are shown again, using the flags saved
			// by doBeforeShutdown.
			dialpadOn = Common.Properties.getProperty(Common.Properties.UI_KEY, "DialpadOn", false).toBool();
			myDialpad.On = dialpadOn;
			if(dialpadOn)
				myDialpad.Show();

			bool dkbmOn;
			dkbmOn = Common.Properties.getProperty(Common.Properties.UI_KEY, "DkbmOn", false).toBool();
			myDkbm.On = dkbmOn;
			if(dkbmOn)
				myDkbm.Show();

			bool callrecordingOn;
			callrecordingOn = Common.Properties.getProperty(Common.Properties.UI_KEY, "CallRecordingOn", false).toBool();
			myCallRecording.On = callrecordingOn;
			if(callrecordingOn)
				myCallRecording.Show();

			// Starting minimised hides the main form and every owned window, leaving only the tray
			// icon and a balloon tip.
			if(Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.StartMinimised, SettingsKeys.StartMinimised_Default).toBool())
			{
				Hide();
				Form [] forms = OwnedForms;
				for(int i = 0;i < forms.Length;i++)
					forms[i].Hide();
				myTrayIcon.ShowBalloonTip(5000,
					Language.getInstance().getString("Main.BalloonTips.StartMinimised.Title"),
					Language.getInstance().getString("Main.BalloonTips.StartMinimised.Text"),
					ToolTipIcon.Info);
			}

			// Ensure width is right
			int width = GLOBAL_WIDTH;
			if(Width < width)
				Width = width;

			// Start garlavia
			Session.getInstance().start();
		}

		private void onInputVolumeChanged(object sender, EventArgs e)
		{
			try
			{
				// Consumes the one event caused by onMixer and clears the flag, so the next user
				// change is sent.
				if(mySkipInputEvent)
				{
					mySkipInputEvent = false;
					return;
				}
				// Slider 0–100 times 655 gives 0–65500, e.g. 50 → 32750; a monitor failure is only
				// logged at debug level.
				int value = myInputTrackBar.Value * 655;  // convert to windows volume domain
				Media.getInstance().setInputVolume(value);
			}
			catch(Media.MonitorException m)
			{
				ourLogger.Debug("e->InnerException=" + m.InnerException + " e->StackTrace" + m.StackTrace);
			}
		}

		private void onOutputVolumeChanged(object sender, EventArgs e)
		{
			try
			{
				if(mySkipOutputEvent)
				{
					mySkipOutputEvent = false;
					return;
				}
				int value = myOutputTrackBar.Value * 655;  // convert to windows volume domain
				Media.getInstance().setOutputVolume(value);
			}
			catch(Media.MonitorException m)
			{
				ourLogger.Debug("e->InnerException=" + m.InnerException + " e->StackTrace" + m.StackTrace);
			}
		}

		private void onActivate(object sender, EventArgs e)
		{
			// Windows has a single caret shared across windows, so when the form becomes active
			// again the caret is recreated (1 × 14 pixels) and put back at the last reported
			// position.
			if(myCursorVisible)
			{
				CreateCaret(myLcdPanel.Handle, IntPtr.Zero, 1, 14);
				ShowCaret(myLcdPanel.Handle);
				SetCaretPos(myCursorposition.X, myCursorposition.Y);
			}
		}

		private void onDeactivate(object sender, EventArgs e)
		{
			if(myCursorVisible)
			{
				HideCaret(myLcdPanel.Handle);
			}

		}

		private void onCallRecording(object sender, EventArgs e)
		{
			if(CallRecording.isEnabled())
			{
				// The window may have been disposed and cleared, so it is recreated on demand
				// before toggling.
				if(null == myCallRecording)
					myCallRecording = new CallRecording();
				if(myCallRecording.Visible)
				{
					myCallRecording.SimulateClose();
					myCallRecording.On = false;
				}
				else
				{
					myCallRecording.Visible = true;
					myCallRecording.Show(null, false, true);
					myCallRecording.On = true;
				}
			}
		}

		private void onMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Re-evaluated each time the menu opens, so enabling or disabling recording takes
			// effect without a restart.
			if(CallRecording.isEnabled())
				myCallRecordingMenuItem.Visible = true;
			else
				myCallRecordingMenuItem.Visible = false;
		}

		private void onPopDown(object source, ElapsedEventArgs e)
		{
			// Runs on a timer thread; the timer is unhooked and dropped before hiding, so it fires
			// at most once per audio-off.
			if(null != myPopdownTimer)
			{
				myPopdownTimer.Elapsed -= onPopDown;
				myPopdownTimer.Stop();
				myPopdownTimer = null;
			}

			BeginInvoke(new MethodInvoker(Hide)); // on the UI thread: Mono's X11 driver deadlocks on a hide from another thread
		}

		// Handle cursor event from garlavia
		private delegate void CursorDelegate(int x, int y, bool show);
		/// <summary>
		/// Show creates the caret only when it is not already visible and then moves it; hide
		/// removes it and clears the flag, so onActivate will not bring it back.
		/// </summary>
		private void onCursor(int x, int y, bool show)
		{
			if(InvokeRequired)
				BeginInvoke(new CursorDelegate(onCursor), new object[]{x,y,show});
			else
			{
				if(show)
				{
					if(!myCursorVisible)
					{
						CreateCaret(myLcdPanel.Handle, IntPtr.Zero, 1, 14);
						ShowCaret(myLcdPanel.Handle);
						myCursorVisible = true;
					}
					myCursorposition = new Point(x, y);
					SetCaretPos(myCursorposition.X, myCursorposition.Y);
				}
				else
				{
					HideCaret(myLcdPanel.Handle);
					myCursorVisible = false;
				}
			}
		}
	}
}
