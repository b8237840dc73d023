/*
 * A tabbed settings window that loads stored preferences into its controls, tracks whether the
 * user has changed anything, and writes the values back to the property store and the running
 * components. The constructor builds the controls and sets their translated text, and init then
 * fills each tab from Properties, MediaInfo, LoginInfo, HotKey.HotKeyData and CallRecording.
 * Nearly every editable control raises onActivateApply, which enables the Apply button. Ok and
 * Apply run applyChanges, which saves each tab in turn and pushes the values into Main, Media and
 * Language; Cancel runs init again to throw away edits. When the user closes the window it is
 * hidden rather than disposed, so the same instance is shown again later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using App;
using Common;
using Elderix.Suite.GuiLib;
using NLog;

namespace Ui
{
	/// <summary>
	/// Summary description for Settings
	/// </summary>
	public class Settings : ASuiteForm
	{
        /// <summary>
        /// Audio settings loaded by initAudio and written back by applyAudio; each init replaces it
        /// with a freshly loaded instance.
        /// </summary>
        private MediaInfo myMediaInfo;
        /// <summary>
        /// Holds the viewer opened by the last click on the RTP statistics button; each click
        /// replaces it with a new window.
        /// </summary>
        private QosViewer myQos;
        /// <summary>
        /// Login profile being edited. It is reloaded by initLoginProfile and by onProfileChange,
        /// so unsaved field edits are lost when either runs.
        /// </summary>
        private LoginInfo myLoginInfo;
        private ATabControl myTabControl;
        private System.Windows.Forms.TabPage myGeneralPage;
        private System.Windows.Forms.TabPage myAudioPage;
        private System.Windows.Forms.TabPage myLoginProfilePage;
        private System.Windows.Forms.TabPage myHotkeyPage;
        private System.Windows.Forms.FlowLayoutPanel myButtonPanel;
        private AButton myCancelButton;
        private AButton myOkButton;
        private AGroupBox myVoiceOutGroupbox;
        private ACheckBox myExitConfirm;
        private ACueComboBox myVoiceOutComboBox;
        private PictureBox myVoiceOutPicturebox;
        private ACueComboBox myVoiceInComboBox;
        private PictureBox myVoiceInPicturebox;
        private AGroupBox myUiOptionsGroupbox;
        private ACheckBox mySplashCheckbox;
        private ACheckBox myTooltipsCheckbox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Removed from the tab control by init unless the UI property SettingsDeveloperTab is
        /// true.
        /// </summary>
        private System.Windows.Forms.TabPage myDeveloperPage;
        private AButton myRtpStats;
        private ACheckBox myShowInSystemTrayCheckbox;
        private ALabel myOutputDeviceLabel;
        private ALabel myInputDeviceLabel;
        private AGroupBox myLoginProfileGroupbox;
        private AComboBox myProfileNameComboBox;
        private ALabel myCurrentProfileLabel;
        private ATextBox myProfileNameTextbox;
        private ALabel myProfileNameLabel;
        private ALabel myPinLabel;
        private ALabel myPhoneNumberLabel;
        private ALabel myPbxAddressLabel;
        private ATextBox myPbxAddressTextbox;
        private ATextBox myPinTextbox;
        private ATextBox myPhoneNumberTextbox;
        /// <summary>
        /// Acts as the form's dirty flag: change handlers enable it, and init, Ok, Cancel, Apply,
        /// onLoad and a user close disable it again.
        /// </summary>
        private AButton myApplyButton;
        private System.Windows.Forms.TabPage myRingPage;
        private AGroupBox myRingOutGroupbox;
        private PictureBox myRingOutPicturebox;
        private ALabel myRingDeviceLabel;
        private AButton myFilenameBrowseButton;
        private ATextBox myFilenameTextbox;
        private ACueComboBox myRingOutCombobox;
        private ACheckBox myUseWaveCheckbox;
        private ALabel myFilenameLabel;
        private System.Windows.Forms.TableLayoutPanel myLoginLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myGeneralLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myInputLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myVoiceLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myOutputLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myRingerLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel myRingOutLayoutPanel;
        private AGroupBox myVoiceAdvancedGroupbox;
        private System.Windows.Forms.FlowLayoutPanel myVoiceAdvancedLayoutPanel;
        private ACheckBox myAgcCheckbox;
        private ACheckBox myAecCheckbox;
        private ACheckBox myNrCheckbox;
        private ACheckBox myPassbandCheckbox;
        private ACheckBox myDirectSoundCheckbox;
        private ACheckBox myVadCheckbox;
        private ACheckBox myAutorun;
        private AGroupBox myHotkeyGroupbox;
        private TableLayoutPanel myHotkeyPanel;
        private ALabel myCopyPasteLabel;
        private ALabel myGreenLabel;
        private ALabel myRedLabel;
        private ALabel myTransparencyLabel;
        private TrackBar myTransparencyTrackbar;
        private ACheckBox myAutoRaiseCheckbox;
        private ACheckBox myStartMinimisedCheckbox;
        private ALabel myExternalPrefixLabel;
        private ALabel myExternalLengthLabel;
        private NumericUpDown myExternalUpDown;
        private ACheckBox myIdentifyExternalCheckBox;
        private ATextBox myExternalPrefixTextbox;
        private AGroupBox myPasteGroupbox;
        private ALabel myNetworkAdapterLabel;
        private AComboBox myNetworkAdapterCombo;
        private AGroupBox myLanguageGroupBox;
        private FlowLayoutPanel myLanguageLayoutPanel;
        private AComboBox myLanguageComboBox;
        private ACheckBox myDisableRingerCheckbox;
        private FlowLayoutPanel myRingtonePanel;
        private System.Windows.Forms.TabPage myRecordingPage;
        private AGroupBox myRecordingGroupBox;
        private ACheckBox myEnableRecordingCheckBox;
        private ATextBox myRecordPathTextBox;
        private ALabel myRecordPathLabel;
        private AButton myRecordPathBrowseButton;
        private EditHotKeyBox myCopyPasteHotkey;
        private EditHotKeyBox myRedHotkey;
        private EditHotKeyBox myGreenHotkey;
        private ACheckBox myAutoDialPasteCheckBox;
        private ACheckBox myEscapeEnabledCheckbox;
        private System.Windows.Forms.TabPage myAdminPage;
        private AGroupBox myAdminMakeFileGroupBox;
        private AButton myMakeRegFileButton;
        private ACheckBox myAutoMute;
        private ACheckBox myVisualSignalling;
        private ACheckBox mySavePinCheckBox;
        private ALabel myPreferredCodecLabel;
        private AComboBox myPreferredCodecCombo;
        private AButton myTestButton;

        /// <summary>
        /// Class-wide NLog logger, used for NIC index warnings, Windows version failures and file
        /// selection debug lines.
        /// </summary>
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Win32 call used by makeVisible to raise the already visible window above other
        /// applications.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The base form is built with the form manager from the FormManager singleton. The owner
        /// argument is not used in this body.
        /// </summary>
        public Settings(Form owner) : base(FormManager.getInstance().getFormManager())
        {
            // Set only after every step below succeeds. If the designer setup or an icon load
            // throws, the finally block disposes the half-built form and the exception still
            // propagates.
            bool AOk = false;
            try
            {
                InitializeComponent();
                // Set in code after InitializeComponent, replacing the trackbar height laid out by
                // the designer.
                this.myTransparencyTrackbar.Height = 24;
                // Text must be set after InitializeComponent, because globalizeText writes to
                // controls that method creates.
                this.globalizeText();
                // Update toolbar images
                System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Ui.Images",
                        System.Reflection.Assembly.GetExecutingAssembly());
                // Each icon is read from the Ui.Images resources, resized to 32x32 and converted
                // to a bitmap. The result replaces the image the designer loaded for the matching
                // picture box.
                object tempObject;
                tempObject = manager.GetObject("mic");
                Icon icon = new Icon((Icon)tempObject, 32, 32);
                this.myVoiceInPicturebox.Image = icon.ToBitmap();
                tempObject = manager.GetObject("spkr");
                Icon icon2 = new Icon((Icon)tempObject, 32, 32);
                this.myVoiceOutPicturebox.Image = icon2.ToBitmap();
                tempObject = manager.GetObject("ring");
                Icon icon3 = new Icon((Icon)tempObject, 32, 32);
                this.myRingOutPicturebox.Image = icon3.ToBitmap();
                // Starts disabled so the form opens with nothing marked as changed.
                this.myApplyButton.Enabled = false;
                AOk = true;
            }
            finally
            {
                if (!AOk)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // On the managed path the language subscription is removed before the base dispose.
            // Without this, the Language singleton would keep a reference to this form and could
            // call onLanguage after disposal.
            if (disposing)
            {
                try
                {
                    Language.getInstance().onLanguageEvent -= new Language.LanguageHandler(onLanguage);
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // Runs in finally so the base form is released even if unsubscribing or
                    // disposing components throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Saves the window location through FormUtil so that onLoad can restore it the next time
        /// the form loads.
        /// </summary>
        public void doBeforeShutdown()
        {
            FormUtil.saveSettings(this, FormUtil.LOCATION);
        }

        /// <summary>
        /// Bring form to the front
        /// </summary>
        public void makeVisible()
        {
			// A hidden form is shown with Show. A visible one is raised with SetForegroundWindow
			// on its handle, because Show does nothing to the Z-order of a form that is already
			// visible.
			if (Visible)
			{
                // if already visible, bring to front
			    SetForegroundWindow(Handle);
			}
			else
			{
                Show();
			}
        }

        /// <summary>
        /// Initialize the login fields
        /// </summary>
		public void init()
		{
			// Hide developer page
			if (!Properties.getProperty(Properties.UI_KEY, "SettingsDeveloperTab", false).toBool())
			{
				// The developer tab is removed from the tab control rather than hidden, so the
				// decision is taken each time init runs.
				myTabControl.TabPages.Remove(myDeveloperPage);
			}
			// Each tab loader sets control values, which raises change events that enable Apply.
			// For that reason Apply is disabled again only after all loaders have run.
			initGeneral();
			initAudio();
			initLoginProfile();
			initHotkeys();
            initRecording();
            // Make sure the window handle is created
            IntPtr handle = Handle;
			myApplyButton.Enabled = false;
		}

        /// <summary>
        /// Initialize the general tab fields
        /// </summary>
        private void initGeneral()
		{
			// Every General tab checkbox is read from the UI section of Properties, with the
			// matching SettingsKeys default used when the value is absent.
			myExitConfirm.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.ExitConfirmation, SettingsKeys.ExitConfirmation_Default).toBool();
			mySplashCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.SplashEnabled, SettingsKeys.SplashEnabled_Default).toBool();
			myTooltipsCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.TooltipsEnabled, SettingsKeys.TooltipsEnabled_Default).toBool();
			myShowInSystemTrayCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.CloseToSysTray, SettingsKeys.CloseToSysTray_Default).toBool();
			String empty = "";
			// Autorun is detected by whether the autorun entry exists. The read does not create
			// the key, and any value that differs from the empty default counts as enabled.
			if (Properties.getProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, empty, Properties.ReadBehaviour.DoNotCreateKey).toString() == empty)
			{
				myAutorun.Checked = false;
			}
			else
			{
				myAutorun.Checked = true;
			}
			// The stored opacity must lie within the trackbar range of 30 to 100, because a Value
			// outside Minimum and Maximum makes the TrackBar throw.
			myTransparencyTrackbar.Value = Properties.getProperty(Properties.UI_KEY, SettingsKeys.WindowOpacity, SettingsKeys.WindowOpacity_Default).toInt();
			myAutoRaiseCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.AutoRaise, SettingsKeys.AutoRaise_Default).toBool();
			myStartMinimisedCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.StartMinimised, SettingsKeys.StartMinimised_Default).toBool();
			myEscapeEnabledCheckbox.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.EscapeEnabled, SettingsKeys.EscapeEnabled_Default).toBool();
			// Only the stored flag is read here; applyGeneral is what passes it to Media.
			myVisualSignalling.Checked = Properties.getProperty(Properties.UI_KEY, SettingsKeys.UseVisualSignalling, SettingsKeys.UseVisualSignalling_Default).toBool();
			// Setup the language combobox
			myLanguageComboBox.Items.Clear();
			// The list holds native culture names. applyGeneral later hands the selected name back
			// to setCultureByNativeName, so the two must match exactly.
			myLanguageComboBox.Items.AddRange(Language.getInstance().getAllCultureNativeName());
			myLanguageComboBox.SelectedItem = Language.getInstance().getCultureNativeName();
			// Register for a language change notification, once however often init runs
			Language.getInstance().onLanguageEvent -= new Language.LanguageHandler(onLanguage);
			Language.getInstance().onLanguageEvent += new Language.LanguageHandler(onLanguage);
		}

		/// <summary>
		/// Initialize the audio tab fields
		/// </summary>
		private void initAudio()
		{
			// A new MediaInfo is loaded each time, so audio edits that were not applied are
			// discarded whenever init runs.
			myMediaInfo = new MediaInfo();
			myMediaInfo.load();
            // Input devices
            myVoiceInComboBox.Items.Clear();
			myVoiceInComboBox.Items.AddRange(myMediaInfo.getInputDevices());
			// FindString finds the first item that starts with the stored name. When nothing
			// matches it returns -1, which leaves the combo box with no selection.
			myVoiceInComboBox.SelectedIndex = myVoiceInComboBox.FindString(myMediaInfo.inputDevice);
			// When the recorded device is no longer listed, the cue text shows its name. Because
			// no item is selected, applyAudio keeps the stored name instead of overwriting it.
			if (myVoiceInComboBox.SelectedIndex == -1 && !string.IsNullOrEmpty(myMediaInfo.inputDevice))
			{
                // Recorded device not found then at least display it
                myVoiceInComboBox.CueText = $"{myMediaInfo.inputDevice} [not connected]";
			}

			// Output devices
			myVoiceOutComboBox.Items.Clear();
			myVoiceOutComboBox.Items.AddRange(myMediaInfo.getOutputDevices());
			myVoiceOutComboBox.SelectedIndex = myVoiceOutComboBox.FindString(myMediaInfo.outputDevice);
			if (myVoiceOutComboBox.SelectedIndex == -1 && !string.IsNullOrEmpty(myMediaInfo.outputDevice))
			{
				// Recorded device not found then at least display it
				myVoiceOutComboBox.CueText = $"{myMediaInfo.outputDevice} [not connected]";
			}

			// Ring devices
			myRingOutCombobox.Items.Clear();
			// The ring combo is filled from the same output device list, so its SelectedIndex is
			// also an index into getOutputDevices. onRingTest relies on this.
			myRingOutCombobox.Items.AddRange(myMediaInfo.getOutputDevices());
			myRingOutCombobox.SelectedIndex = myRingOutCombobox.FindString(myMediaInfo.ringDevice);
			if (myRingOutCombobox.SelectedIndex == -1 && !string.IsNullOrEmpty(myMediaInfo.ringDevice))
			{
				// Recorded device not found then at least display it
				myRingOutCombobox.CueText = $"{myMediaInfo.ringDevice} [not connected]";
			}

			myAgcCheckbox.Checked = myMediaInfo.useAgc;
			myAecCheckbox.Checked = myMediaInfo.useAec;
			myNrCheckbox.Checked = myMediaInfo.useNr;
			myPassbandCheckbox.Checked = myMediaInfo.usePassband;
			myVadCheckbox.Checked = myMediaInfo.useVad;
			myDirectSoundCheckbox.Checked = myMediaInfo.useDirectSound;
			// Only a ducking preference of exactly 2 shows as checked. applyAudio writes back
			// either 2 or 0, so any other stored value becomes 0 after the next apply.
			bool autoMute = myMediaInfo.duckingPreference == 2;
			myAutoMute.Checked = autoMute;
			myDisableRingerCheckbox.Checked = myMediaInfo.disableRinger;
			myUseWaveCheckbox.Checked = myMediaInfo.useFileRingtone;
			// A ring file that no longer exists on disk is not shown. The textbox keeps whatever
			// text it already had.
			if (File.Exists(myMediaInfo.ringFilename))
			{
				myFilenameTextbox.Text = myMediaInfo.ringFilename;
			}
			
			// The filename and browse controls follow the checkbox here and again in
			// onUseFileRingtone, so a loaded state matches what a click would produce.
			if (myUseWaveCheckbox.Checked)
			{
				myFilenameBrowseButton.Enabled = true;
				myFilenameTextbox.Enabled = true;
			}
			else
			{
				myFilenameBrowseButton.Enabled = false;
				myFilenameTextbox.Enabled = false;
			}
        }


		/// <summary>
		/// Initialize the login profile tab fields
		/// </summary>
		private void initLoginProfile()
		{
			// Item 0 is the translated default entry and item i+1 is adapter i. setLoginFields and
			// getLoginFields both depend on this offset of one.
			myNetworkAdapterCombo.Items.Clear();
			myNetworkAdapterCombo.Items.Add(Language.getInstance().getString("Login.Combobox.NetworkDefault"));
			foreach (Network.Adapter adapter in Network.getInstance().getInterfaceList())
			{
				myNetworkAdapterCombo.Items.Add(adapter.description);
			}
			// Selects the default entry before the profile loads, so the combo box always has a
			// selection even if setLoginFields falls back.
			myNetworkAdapterCombo.SelectedIndex = 0;
			myLoginInfo = new LoginInfo();
			myLoginInfo.load();
			// Fills the fields from the freshly loaded current profile.
			setLoginFields();

			String[] profileArray = LoginInfo.getAllProfileNames();
			myProfileNameComboBox.Items.Clear();
			myProfileNameComboBox.Items.AddRange(profileArray);
			// Setting the index after Items.Clear changes it from -1, which raises
			// onProfileChange. That reloads myLoginInfo from this profile index and fills the
			// fields a second time.
			myProfileNameComboBox.SelectedIndex = LoginInfo.getCurrentProfileIndex();

			// Codec combo box
			myPreferredCodecCombo.Items.Clear();
			// The item order matters: index 0 stands for aLaw true and index 1 for aLaw false, in
			// both this method and getLoginFields.
			myPreferredCodecCombo.Items.Add("PCMA");
			myPreferredCodecCombo.Items.Add("PCMU");
			int selected = myLoginInfo.aLaw ? 0 : 1;
			myPreferredCodecCombo.SelectedIndex = selected;
		}

		/// <summary>
		/// Initialize the login profile tab fields
		/// </summary>
		private void setLoginFields()
		{
			myProfileNameTextbox.Text = myLoginInfo.profileName;
			myPhoneNumberTextbox.Text = myLoginInfo.phoneNumber;
			myPinTextbox.Text = myLoginInfo.pinCode;
			// Focus goes to the first empty field: the phone number, or else the PIN when only the
			// PIN is blank.
			if (myPhoneNumberTextbox.Text.Length == 0)
			{
				myPhoneNumberTextbox.Select();
			}
			else if (myPinTextbox.Text.Length == 0)
			{
				myPinTextbox.Select();
			}
			myPbxAddressTextbox.Text = myLoginInfo.getPbxAddress();
			mySavePinCheckBox.Checked = myLoginInfo.storeThem;

			// The stored NIC index maps to the combo box by adding one. For example, stored index
			// 2 selects item 3, which is the third adapter after the default entry.
			int nicIndex = myLoginInfo.nicIndex;
			try
			{
				if (Network.getInstance().isDefault(nicIndex))
				{
					myNetworkAdapterCombo.SelectedIndex = 0;
				}
				else
				{
					int comboIndex = nicIndex + 1;
					// Setting SelectedIndex outside the item range throws. The catch below then
					// selects the default entry and logs the index.
					if (comboIndex <= myNetworkAdapterCombo.Items.Count)
					{
						myNetworkAdapterCombo.SelectedIndex = comboIndex;
					}
					else
					{
						ourLogger.Warn("NIC index not within the range of found devices");
						myNetworkAdapterCombo.SelectedIndex = 0;
					}
				}
			}
			catch (Exception ee)
			{
				// This only happens when the given NIC index is non-existent
				myNetworkAdapterCombo.SelectedIndex = 0;
				ourLogger.Warn("NIC index out of range, NIC index=" + nicIndex + ", " + ee.ToString());
			}
		}

		/// <summary>
		/// Read the login profile tab fields
		/// </summary>
		private void getLoginFields()
		{
			// This is the reverse of setLoginFields, copying the edited controls back into
			// myLoginInfo before applyLoginProfile saves it.
			myLoginInfo.profileName = myProfileNameTextbox.Text;
			myLoginInfo.phoneNumber = myPhoneNumberTextbox.Text;
			myLoginInfo.pinCode = myPinTextbox.Text;
			myLoginInfo.setPbxAddress(myPbxAddressTextbox.Text);
            // Index 0 (PCMA) sets aLaw to true; PCMU or no selection sets it to false.
            bool selected = myPreferredCodecCombo.SelectedIndex == 0 ? true : false;
            myLoginInfo.aLaw = selected;
			myLoginInfo.storeThem = mySavePinCheckBox.Checked;

			int nicIndex;
			// The default entry is stored as 65535; any other entry stores its index minus one.
			// For example, item 1 stores 0.
			if (myNetworkAdapterCombo.SelectedIndex == 0)
			{
				// Auto detect
				nicIndex = 65535;
			}
			else
			{
				nicIndex = myNetworkAdapterCombo.SelectedIndex - 1; // Takes care of "Auto" option
			}
			myLoginInfo.nicIndex = nicIndex;
		}

		/// <summary>
		/// Initialize the hotkeys tab fields
		/// </summary>
		private void initHotkeys()
		{
			// The same keys are listed in the designer code for all three hotkey boxes and are
			// assigned again here at load time.
			Keys[] filteredKeysArray = { Keys.Capital, Keys.ControlKey, Keys.Enter,
										 Keys.LControlKey,
										 Keys.LMenu,
										 Keys.LShiftKey,
										 Keys.LWin,
										 Keys.Menu,
										 Keys.NumLock,
										 Keys.PrintScreen,
										 Keys.RControlKey,
										 Keys.Return,
										 Keys.RMenu,
										 Keys.RShiftKey,
										 Keys.RWin,
										 Keys.Scroll,
										 Keys.ShiftKey };

			myCopyPasteHotkey.FilteredKeys = filteredKeysArray;
			myGreenHotkey.FilteredKeys = filteredKeysArray;
			myRedHotkey.FilteredKeys = filteredKeysArray;

			HotKey.HotKeyData hotkeyData = new HotKey.HotKeyData();
			hotkeyData.load();

			// The stored integer key codes are cast straight to Keys. applyHotkeys does the
			// opposite cast when saving.
			myCopyPasteHotkey.Hotkey = (Keys)hotkeyData.copyPaste;
			myGreenHotkey.Hotkey = (Keys)hotkeyData.greenKey;
			myRedHotkey.Hotkey = (Keys)hotkeyData.redKey;
			myAutoDialPasteCheckBox.Checked = hotkeyData.autodialPaste;
			myIdentifyExternalCheckBox.Checked = hotkeyData.identifyExternal;
			decimal currentValue = hotkeyData.externalLength;
			// The value must lie between 4 and 40, the bounds set in the designer. NumericUpDown
			// throws when Value is set outside Minimum and Maximum.
			myExternalUpDown.Value = currentValue;
			// The length and prefix controls are usable only while external number identification
			// is on; onExternalChecked keeps them in step afterwards.
			myExternalUpDown.Enabled = hotkeyData.identifyExternal;
			myExternalPrefixTextbox.Text = hotkeyData.externalPrefix;
			myExternalPrefixTextbox.Enabled = hotkeyData.identifyExternal;

		}

        private void initRecording()
        {
            // The handler is detached while Checked is set, so loading the stored value does not
            // count as a user edit. It is attached again straight afterwards.
            myEnableRecordingCheckBox.CheckedChanged -= onCallRecordingEnable;
            myEnableRecordingCheckBox.Checked = Properties.getProperty(Properties.MEDIA_KEY, "RecordEnabled", false).toBool();
            myEnableRecordingCheckBox.CheckedChanged += onCallRecordingEnable;
            // The path textbox is read-only, so only this load and the folder browser change its
            // text.
            myRecordPathTextBox.Text = CallRecording.getRecordPath();

        }
		/// <summary>
		/// Apply the updated values back to the UI context
		/// </summary>
		private void applyChanges()
		{
			// Each tab is saved in order. applyLoginProfile reloads the login controls, which
			// raises their change events and enables Apply again, so every caller disables Apply
			// after this method returns.
			applyGeneral();
			applyAudio();
			applyLoginProfile();
			applyHotkeys();
            applyRecording();

        }

		/// <summary>
		/// Apply the updated values back to the UI context
		/// </summary>
		private void applyGeneral()
		{
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.ExitConfirmation, myExitConfirm.Checked);
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.SplashEnabled, mySplashCheckbox.Checked);
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.TooltipsEnabled, myTooltipsCheckbox.Checked);
			// The new tooltip and tray settings take effect in the running Main instance at once,
			// as well as being stored.
			Main.getInstance().setTooltip(myTooltipsCheckbox.Checked);
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.CloseToSysTray, myShowInSystemTrayCheckbox.Checked);
			bool alwaysClose = !myShowInSystemTrayCheckbox.Checked;
			Main.getInstance().AlwaysClose = alwaysClose;
			if (myAutorun.Checked)
			{
				// The OS version comes from WMI. When several objects are returned, the last one's
				// Version wins; if the query throws, version stays empty.
				string version = "";
				var searcher = new ManagementObjectSearcher("SELECT Caption, Version FROM Win32_OperatingSystem");
				int major = 0;
				try
				{
					var enumerator = searcher.Get().GetEnumerator();
					while (enumerator.MoveNext())
					{
						var x = enumerator.Current;
						var nameValue = x.GetPropertyValue("Version");
						version = nameValue.ToString();
					}
				}
				catch (Exception ee)
				{
					ourLogger.Warn("Cannot get Windows version: " + ee.ToString());
				}
				// The text before the first dot becomes major. When the version has no dot, major
				// stays 0 and the plain executable path is written.
				if (version.Contains("."))
				{
					major = Convert.ToInt32(version.Substring(0, version.IndexOf(".")));
				}
				// Ensure we're using latest application path string
				if (major >= 10)
				{
					Properties.setProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, Application.ExecutablePath + " -d 30");
				}
				else
				{
				    Properties.setProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, Application.ExecutablePath);
				}
			}
			else
			{
				// Unchecking autorun deletes the entry. initGeneral treats a missing entry as
				// unchecked.
				Properties.removeProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp);
			}
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.AutoRaise, myAutoRaiseCheckbox.Checked);
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.StartMinimised, myStartMinimisedCheckbox.Checked);
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.EscapeEnabled, myEscapeEnabledCheckbox.Checked);
			// Register the signalling component again - only if the app is not running in silent mode
			Properties.setProperty(Properties.UI_KEY, SettingsKeys.UseVisualSignalling, myVisualSignalling.Checked);
			// The property is always stored, but the live Media component is updated only outside
			// silent mode.
			if (!MileTraContext.getSilentMode())
			{
				Media.getInstance().setVisualSignalling(myVisualSignalling.Checked);
			}
			// Set the new language, maybe
			Language.getInstance().setCultureByNativeName(myLanguageComboBox.SelectedItem.ToString());
		}

		/// <summary>
		/// Apply the updated values back to the UI context
		/// </summary>
		private void applyAudio()
		{
			myMediaInfo.useAgc = myAgcCheckbox.Checked;
			myMediaInfo.useAec = myAecCheckbox.Checked;
			myMediaInfo.useNr = myNrCheckbox.Checked;
			myMediaInfo.usePassband = myPassbandCheckbox.Checked;
			myMediaInfo.useVad = myVadCheckbox.Checked;
			myMediaInfo.useDirectSound = myDirectSoundCheckbox.Checked;
			// A device is written back only when an item is selected. A disconnected device shown
			// as cue text therefore keeps its stored name.
			if (myVoiceInComboBox.SelectedIndex >= 0)
			{
			    myMediaInfo.inputDevice = (string)myVoiceInComboBox.Items[myVoiceInComboBox.SelectedIndex];
			}
			if (myVoiceOutComboBox.SelectedIndex >= 0)
			{
				myMediaInfo.outputDevice = (string)myVoiceOutComboBox.Items[myVoiceOutComboBox.SelectedIndex];
			}
			if (myRingOutCombobox.SelectedIndex >= 0)
			{
				myMediaInfo.ringDevice = (string)myRingOutCombobox.Items[myRingOutCombobox.SelectedIndex];
			}

			myMediaInfo.disableRinger = myDisableRingerCheckbox.Checked;
			myMediaInfo.useFileRingtone = myUseWaveCheckbox.Checked;

			// Only write to file if selected, preserve the old one for when play back enabled
			if (myMediaInfo.useFileRingtone)
			{
				// Check the correct media file extension is entered
				if (!myFilenameTextbox.Text.EndsWith(".mid", StringComparison.OrdinalIgnoreCase) &&
					!myFilenameTextbox.Text.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase) &&
					!myFilenameTextbox.Text.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
				{
					// An empty filename turns the file ringtone off without a message. Any other
					// name with an unsupported extension shows a warning first.
					if (myFilenameTextbox.Text != "")
					{
						MessageBox.Show(Language.getInstance().getString("Settings.FilePlayer.Unsupported"),
											Language.getInstance().getString("Settings.FilePlayer.Title"),
											MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					// Both the stored values and the controls are reset here, so the tab shows the
					// file ringtone as off.
					myMediaInfo.ringFilename = "";
					myFilenameTextbox.Text = "";
					myMediaInfo.useFileRingtone = false;
					myUseWaveCheckbox.Checked = false;
					myFilenameBrowseButton.Enabled = false;
					myFilenameTextbox.Enabled = false;
				}
				else if (File.Exists(myFilenameTextbox.Text))
				{
					// The stored filename changes only when the ringtone is used and the file
					// exists. This keeps the previous file when the option is unchecked.
					myMediaInfo.ringFilename = myFilenameTextbox.Text;
				}
				else
				{
					// A supported name whose file is missing turns off only the stored values; the
					// checkbox and textbox keep what the user entered.
					MessageBox.Show(Language.getInstance().getString("Settings.FilePlayer.FileNotFound"),
										Language.getInstance().getString("Settings.FilePlayer.Title"),
										MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					myMediaInfo.useFileRingtone = false;
					myMediaInfo.ringFilename = "";
				}
			}

			int duckingPreference = 0;
			if (myAutoMute.Checked)
			{
				// Do speak mute
				duckingPreference = 2;
			}
			// A checked box stores 2 and an unchecked box stores 0, the value initAudio compares
			// against.
			myMediaInfo.duckingPreference = duckingPreference;

			// Now apply to the context and save to registry
			myMediaInfo.save();
			Media.getInstance().updateData();
		}

		/// <summary>
		/// Apply the updated values back to the UI context.
		/// Login Profiles combobox is refreshed to reflect any change to
		/// the existing current profile name. 
		/// </summary>
		private void applyLoginProfile()
		{
			// The fields are copied into myLoginInfo before saving, and initLoginProfile then
			// reloads the saved profile list and current profile into the controls.
			getLoginFields();
			myLoginInfo.save();
			initLoginProfile();
		}

		/// <summary>
		/// Apply the updated values back to the UI context
		/// </summary>
		private void applyHotkeys()
		{
			// A new HotKeyData is built entirely from the controls, so every hotkey field is
			// overwritten on save, not only the ones that changed.
			HotKey.HotKeyData hotkeyData = new HotKey.HotKeyData();
			hotkeyData.copyPaste = (int)myCopyPasteHotkey.Hotkey;
			hotkeyData.greenKey = (int)myGreenHotkey.Hotkey;
			hotkeyData.redKey = (int)myRedHotkey.Hotkey;
			hotkeyData.autodialPaste = myAutoDialPasteCheckBox.Checked;
			hotkeyData.identifyExternal = myIdentifyExternalCheckBox.Checked;
			decimal currentValue = myExternalUpDown.Value;
			// NumericUpDown holds a decimal; the designer bounds of 4 to 40 keep the int cast
			// exact.
			hotkeyData.externalLength = (int)currentValue;
			hotkeyData.externalPrefix = myExternalPrefixTextbox.Text;
			hotkeyData.save();
			// Main re-registers the hotkeys from the newly saved data.
			Main.getInstance().setHotkeys();
		}

        private void applyRecording()
        {
            // The flag is stored, then the path is set, then listeners are told the path changed,
            // in that order.
            Properties.setProperty(Properties.MEDIA_KEY, "RecordEnabled", myEnableRecordingCheckBox.Checked);
            CallRecording.setRecordPath(myRecordPathTextBox.Text);
            CallRecording.fireRecordPathChanged();

        }
        /// <summary>
        /// Initialize form text for the current culture
        /// </summary>
        private void globalizeText()
		{
			// Form
			Text = Language.getInstance().getString("Settings.Title");

			// General
			myOkButton.Text = Language.getInstance().getString("Settings.Button.Ok");
			myCancelButton.Text = Language.getInstance().getString("Settings.Button.Cancel");
			myApplyButton.Text = Language.getInstance().getString("Settings.Button.Apply");

			globalizeGeneral();
			globalizeAudio();
			globalizeRinger();
			globalizeLogin();
			globalizeHotkeys();
            globalizeRecording();
            globalizeAdmin();
        }

		/// <summary>
		/// Initialize form text for the current culture
		/// </summary>
		private void globalizeGeneral()
		{
			// Only the captions of General tab controls are set. The text of the language combo
			// items is filled by initGeneral.
			myGeneralPage.Text = Language.getInstance().getString("Settings.Tabs.General.Name");
			myUiOptionsGroupbox.Text = Language.getInstance().getString("Settings.Tabs.General.UiOptionsGroupbox");
			myExitConfirm.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.ExitConfirm");
			mySplashCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.ShowSplashScreen");
			myTooltipsCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.ShowTooltips");
			myShowInSystemTrayCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.CloseToSystemTray");
			myAutorun.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.Autorun");
			myTransparencyLabel.Text = Language.getInstance().getString("Settings.Tabs.General.Label.Transparency");
			myAutoRaiseCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.AutoRaise");
			myStartMinimisedCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.StartMinimised");
			myEscapeEnabledCheckbox.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.EscapeEnabled");
			myVisualSignalling.Text = Language.getInstance().getString("Settings.Tabs.General.Checkbox.VisualSignalling");
			myLanguageGroupBox.Text = Language.getInstance().getString("Settings.Tabs.General.LanguageGroupbox");
        }

		/// <summary>
		/// Initialize form text for the current culture
		/// </summary>
		private void globalizeAudio()
		{
			// Covers the Audio tab captions; the device combo boxes get their items in initAudio.
			myAudioPage.Text = Language.getInstance().getString("Settings.Tabs.Audio.Name");
			myVoiceOutGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.VoiceOut");
			myInputDeviceLabel.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.InputDevice");
			myOutputDeviceLabel.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.OutputDevice");
			myVoiceAdvancedGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.Advanced");
			myAgcCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Agc");
			myAecCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Aec");
			myNrCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Nr");
			myPassbandCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Passband");
			myVadCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Vad");
			myDirectSoundCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.DirectSound");
			myAutoMute.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.AutoMute");
		}

		/// <summary>
		/// Initialize form text for the current culture
		/// </summary>
		private void globalizeRinger()
		{
			// Covers the Ringer tab captions; the ring device combo is filled in initAudio.
			myRingPage.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Name");
			myRingOutGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Groupbox.Ringout");
			myRingDeviceLabel.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Label.RingDevice");
			myDisableRingerCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Checkbox.DisableRinger");
			myUseWaveCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Checkbox.UseWave");
			myFilenameLabel.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Label.Filename");
			myFilenameBrowseButton.Text = Language.getInstance().getString("Settings.Tabs.Ringer.Button.FilenameBrowse");
		}

		/// <summary>
		/// Initialize form text for the current culture
		/// </summary>
		private void globalizeLogin()
		{
			// Covers the Login profile tab captions; the adapter list's first entry is translated
			// separately in initLoginProfile.
			myLoginProfilePage.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Name");
			myLoginProfileGroupbox.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Groupbox.LoginData");
			myCurrentProfileLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.CurrentProfile");
			myProfileNameLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.ProfileName");
			myPhoneNumberLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.PhoneNumber");
			myPinLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.PinCode");
			myPbxAddressLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.PbxAddress");
			myPreferredCodecLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.PreferredCodec");
			mySavePinCheckBox.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Checkbox.SavePin");
			myNetworkAdapterLabel.Text = Language.getInstance().getString("Settings.Tabs.LoginProfile.Label.NetworkAdapter");
		}

		/// <summary>
		/// Initialize form text for the current culture
		/// </summary>
		private void globalizeHotkeys()
		{
			// Covers the key binding and paste option captions on the Hotkeys tab.
			myHotkeyPage.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Name");
			myHotkeyGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Groupbox");
			myCopyPasteLabel.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Label.Copy");
			myGreenLabel.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Label.Green");
			myRedLabel.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Label.Red");

			// Paste Options
			myAutoDialPasteCheckBox.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Checkbox.AutodialPaste");
			myPasteGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Groupbox.Paste");
			myIdentifyExternalCheckBox.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Checkbox.IdentifyExternal");
			myExternalLengthLabel.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Label.ExternalLength");
			myExternalPrefixLabel.Text = Language.getInstance().getString("Settings.Tabs.Hotkeys.Label.ExternalPrefix");
		}


        private void globalizeRecording()
        {
            // Covers the Recording tab captions.
            myRecordingPage.Text = Language.getInstance().getString("Settings.Tabs.Recording.Name");
            myRecordingGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Recording.Groupbox");
            myEnableRecordingCheckBox.Text = Language.getInstance().getString("Settings.Tabs.Recording.Checkbox");
            myRecordPathLabel.Text = Language.getInstance().getString("Settings.Tabs.Recording.Label");
            myRecordPathBrowseButton.Text = Language.getInstance().getString("Settings.Tabs.Recording.Button");
        }

        private void globalizeAdmin()
        {
            // Covers the Admin tab captions.
            myAdminPage.Text = Language.getInstance().getString("Settings.Tabs.Admin.Name");
            myAdminMakeFileGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Admin.GenerateGroupbox");
            myMakeRegFileButton.Text = Language.getInstance().getString("Settings.Tabs.Admin.GenerateButton");
        }

        /// <summary>
        /// Event handler for a language change event
        /// </summary>
        private void onLanguage()
        {
            // Cross-threaded event
            if (InvokeRequired)
            {
                // Language events can arrive on another thread. The call is re-queued onto the UI
                // thread, and this invocation returns without touching any control.
                BeginInvoke(new MethodInvoker(onLanguage));
                return;
            }
            // Update form as required
            globalizeText();
            // Invalidate is called after the captions change so the form repaints with the new
            // text.
            Invalidate();

            // Set the combobox to the correct culture
            myLanguageComboBox.SelectedItem = Language.getInstance().getCultureNativeName();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.myTabControl = new Elderix.Suite.GuiLib.ATabControl();
            this.myGeneralPage = new System.Windows.Forms.TabPage();
            this.myLanguageGroupBox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myLanguageLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myLanguageComboBox = new Elderix.Suite.GuiLib.AComboBox();
            this.myUiOptionsGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myGeneralLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.mySplashCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myExitConfirm = new Elderix.Suite.GuiLib.ACheckBox();
            this.myTooltipsCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myShowInSystemTrayCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAutorun = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAutoRaiseCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myStartMinimisedCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myEscapeEnabledCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myVisualSignalling = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAudioPage = new System.Windows.Forms.TabPage();
            this.myVoiceOutGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myVoiceLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myInputDeviceLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myInputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceInPicturebox = new System.Windows.Forms.PictureBox();
            this.myVoiceInComboBox = new Elderix.Suite.GuiLib.ACueComboBox();
            this.myOutputDeviceLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myOutputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceOutPicturebox = new System.Windows.Forms.PictureBox();
            this.myVoiceOutComboBox = new Elderix.Suite.GuiLib.ACueComboBox();
            this.myVoiceAdvancedGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myVoiceAdvancedLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myAgcCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAecCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myNrCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myPassbandCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myVadCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myDirectSoundCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAutoMute = new Elderix.Suite.GuiLib.ACheckBox();
            this.myRingPage = new System.Windows.Forms.TabPage();
            this.myRingOutGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myRingerLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myRingDeviceLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myRingOutLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myRingOutPicturebox = new System.Windows.Forms.PictureBox();
            this.myRingOutCombobox = new Elderix.Suite.GuiLib.ACueComboBox();
            this.myDisableRingerCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myUseWaveCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myFilenameLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myRingtonePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myFilenameTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myTestButton = new Elderix.Suite.GuiLib.AButton();
            this.myFilenameBrowseButton = new Elderix.Suite.GuiLib.AButton();
            this.myLoginProfilePage = new System.Windows.Forms.TabPage();
            this.myLoginProfileGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myLoginLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myCurrentProfileLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPbxAddressTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myProfileNameComboBox = new Elderix.Suite.GuiLib.AComboBox();
            this.myPinTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myPbxAddressLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myProfileNameLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPhoneNumberTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myProfileNameTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myPinLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPhoneNumberLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myNetworkAdapterLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myNetworkAdapterCombo = new Elderix.Suite.GuiLib.AComboBox();
            this.mySavePinCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myHotkeyPage = new System.Windows.Forms.TabPage();
            this.myPasteGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myAutoDialPasteCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myExternalPrefixTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myExternalUpDown = new System.Windows.Forms.NumericUpDown();
            this.myIdentifyExternalCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myExternalPrefixLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myExternalLengthLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myHotkeyGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myHotkeyPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myRedHotkey = new Elderix.Suite.GuiLib.EditHotKeyBox();
            this.myCopyPasteHotkey = new Elderix.Suite.GuiLib.EditHotKeyBox();
            this.myGreenHotkey = new Elderix.Suite.GuiLib.EditHotKeyBox();
            this.myCopyPasteLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myGreenLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myRedLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myRecordingPage = new System.Windows.Forms.TabPage();
            this.myRecordingGroupBox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myRecordPathTextBox = new Elderix.Suite.GuiLib.ATextBox();
            this.myRecordPathLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myRecordPathBrowseButton = new Elderix.Suite.GuiLib.AButton();
            this.myEnableRecordingCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAdminPage = new System.Windows.Forms.TabPage();
            this.myAdminMakeFileGroupBox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myMakeRegFileButton = new Elderix.Suite.GuiLib.AButton();
            this.myDeveloperPage = new System.Windows.Forms.TabPage();
            this.myRtpStats = new Elderix.Suite.GuiLib.AButton();
            this.myTransparencyLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myTransparencyTrackbar = new System.Windows.Forms.TrackBar();
            this.myButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myApplyButton = new Elderix.Suite.GuiLib.AButton();
            this.myCancelButton = new Elderix.Suite.GuiLib.AButton();
            this.myOkButton = new Elderix.Suite.GuiLib.AButton();
            this.myPreferredCodecLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPreferredCodecCombo = new Elderix.Suite.GuiLib.AComboBox();
            this.myTabControl.SuspendLayout();
            this.myGeneralPage.SuspendLayout();
            this.myLanguageGroupBox.SuspendLayout();
            this.myLanguageLayoutPanel.SuspendLayout();
            this.myUiOptionsGroupbox.SuspendLayout();
            this.myGeneralLayoutPanel.SuspendLayout();
            this.myAudioPage.SuspendLayout();
            this.myVoiceOutGroupbox.SuspendLayout();
            this.myVoiceLayoutPanel.SuspendLayout();
            this.myInputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).BeginInit();
            this.myOutputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).BeginInit();
            this.myVoiceAdvancedGroupbox.SuspendLayout();
            this.myVoiceAdvancedLayoutPanel.SuspendLayout();
            this.myRingPage.SuspendLayout();
            this.myRingOutGroupbox.SuspendLayout();
            this.myRingerLayoutPanel.SuspendLayout();
            this.myRingOutLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myRingOutPicturebox)).BeginInit();
            this.myRingtonePanel.SuspendLayout();
            this.myLoginProfilePage.SuspendLayout();
            this.myLoginProfileGroupbox.SuspendLayout();
            this.myLoginLayoutPanel.SuspendLayout();
            this.myHotkeyPage.SuspendLayout();
            this.myPasteGroupbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myExternalUpDown)).BeginInit();
            this.myHotkeyGroupbox.SuspendLayout();
            this.myHotkeyPanel.SuspendLayout();
            this.myRecordingPage.SuspendLayout();
            this.myRecordingGroupBox.SuspendLayout();
            this.myAdminPage.SuspendLayout();
            this.myAdminMakeFileGroupBox.SuspendLayout();
            this.myDeveloperPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTransparencyTrackbar)).BeginInit();
            this.myButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTabControl
            // 
            this.myTabControl.AllowDrop = true;
            this.myTabControl.Controls.Add(this.myGeneralPage);
            this.myTabControl.Controls.Add(this.myAudioPage);
            this.myTabControl.Controls.Add(this.myRingPage);
            this.myTabControl.Controls.Add(this.myLoginProfilePage);
            this.myTabControl.Controls.Add(this.myHotkeyPage);
            this.myTabControl.Controls.Add(this.myRecordingPage);
            this.myTabControl.Controls.Add(this.myAdminPage);
            this.myTabControl.Controls.Add(this.myDeveloperPage);
            this.myTabControl.Location = new System.Drawing.Point(5, 25);
            this.myTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.myTabControl.Name = "myTabControl";
            this.myTabControl.SelectedIndex = 0;
            this.myTabControl.Size = new System.Drawing.Size(408, 413);
            this.myTabControl.TabIndex = 0;
            // 
            // myGeneralPage
            // 
            this.myGeneralPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myGeneralPage.Controls.Add(this.myLanguageGroupBox);
            this.myGeneralPage.Controls.Add(this.myUiOptionsGroupbox);
            this.myGeneralPage.Location = new System.Drawing.Point(4, 27);
            this.myGeneralPage.Name = "myGeneralPage";
            this.myGeneralPage.Padding = new System.Windows.Forms.Padding(5);
            this.myGeneralPage.Size = new System.Drawing.Size(400, 382);
            this.myGeneralPage.TabIndex = 0;
            this.myGeneralPage.Text = "General";
            // 
            // myLanguageGroupBox
            // 
            this.myLanguageGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLanguageGroupBox.Controls.Add(this.myLanguageLayoutPanel);
            this.myLanguageGroupBox.Location = new System.Drawing.Point(5, 258);
            this.myLanguageGroupBox.Name = "myLanguageGroupBox";
            this.myLanguageGroupBox.Size = new System.Drawing.Size(391, 56);
            this.myLanguageGroupBox.TabIndex = 1;
            this.myLanguageGroupBox.TabStop = false;
            this.myLanguageGroupBox.Text = "*Language";
            // 
            // myLanguageLayoutPanel
            // 
            this.myLanguageLayoutPanel.AutoSize = true;
            this.myLanguageLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLanguageLayoutPanel.Controls.Add(this.myLanguageComboBox);
            this.myLanguageLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myLanguageLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.myLanguageLayoutPanel.Name = "myLanguageLayoutPanel";
            this.myLanguageLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myLanguageLayoutPanel.Size = new System.Drawing.Size(178, 38);
            this.myLanguageLayoutPanel.TabIndex = 0;
            // 
            // myLanguageComboBox
            // 
            this.myLanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myLanguageComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myLanguageComboBox.FormattingEnabled = true;
            this.myLanguageComboBox.Location = new System.Drawing.Point(8, 8);
            this.myLanguageComboBox.Name = "myLanguageComboBox";
            this.myLanguageComboBox.Size = new System.Drawing.Size(162, 22);
            this.myLanguageComboBox.TabIndex = 0;
            this.myLanguageComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myUiOptionsGroupbox
            // 
            this.myUiOptionsGroupbox.AutoSize = true;
            this.myUiOptionsGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myUiOptionsGroupbox.Controls.Add(this.myGeneralLayoutPanel);
            this.myUiOptionsGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.myUiOptionsGroupbox.Location = new System.Drawing.Point(5, 5);
            this.myUiOptionsGroupbox.Name = "myUiOptionsGroupbox";
            this.myUiOptionsGroupbox.Size = new System.Drawing.Size(390, 246);
            this.myUiOptionsGroupbox.TabIndex = 0;
            this.myUiOptionsGroupbox.TabStop = false;
            this.myUiOptionsGroupbox.Text = "User interface options";
            // 
            // myGeneralLayoutPanel
            // 
            this.myGeneralLayoutPanel.AutoSize = true;
            this.myGeneralLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myGeneralLayoutPanel.Controls.Add(this.mySplashCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myExitConfirm);
            this.myGeneralLayoutPanel.Controls.Add(this.myTooltipsCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myShowInSystemTrayCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myAutorun);
            this.myGeneralLayoutPanel.Controls.Add(this.myAutoRaiseCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myStartMinimisedCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myEscapeEnabledCheckbox);
            this.myGeneralLayoutPanel.Controls.Add(this.myVisualSignalling);
            this.myGeneralLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myGeneralLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myGeneralLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.myGeneralLayoutPanel.Name = "myGeneralLayoutPanel";
            this.myGeneralLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myGeneralLayoutPanel.Size = new System.Drawing.Size(384, 226);
            this.myGeneralLayoutPanel.TabIndex = 0;
            // 
            // mySplashCheckbox
            // 
            this.mySplashCheckbox.AutoSize = true;
            this.mySplashCheckbox.Location = new System.Drawing.Point(8, 8);
            this.mySplashCheckbox.Name = "mySplashCheckbox";
            this.mySplashCheckbox.Size = new System.Drawing.Size(179, 18);
            this.mySplashCheckbox.TabIndex = 0;
            this.mySplashCheckbox.Text = "Show splash screen on startup";
            this.mySplashCheckbox.UseVisualStyleBackColor = true;
            this.mySplashCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myExitConfirm
            // 
            this.myExitConfirm.AutoSize = true;
            this.myExitConfirm.Location = new System.Drawing.Point(8, 32);
            this.myExitConfirm.Name = "myExitConfirm";
            this.myExitConfirm.Size = new System.Drawing.Size(168, 18);
            this.myExitConfirm.TabIndex = 1;
            this.myExitConfirm.Text = "Show exit confirmation dialog";
            this.myExitConfirm.UseVisualStyleBackColor = true;
            this.myExitConfirm.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myTooltipsCheckbox
            // 
            this.myTooltipsCheckbox.AutoSize = true;
            this.myTooltipsCheckbox.Location = new System.Drawing.Point(8, 56);
            this.myTooltipsCheckbox.Name = "myTooltipsCheckbox";
            this.myTooltipsCheckbox.Size = new System.Drawing.Size(98, 18);
            this.myTooltipsCheckbox.TabIndex = 2;
            this.myTooltipsCheckbox.Text = "Display tooltips";
            this.myTooltipsCheckbox.UseVisualStyleBackColor = true;
            this.myTooltipsCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myShowInSystemTrayCheckbox
            // 
            this.myShowInSystemTrayCheckbox.AutoSize = true;
            this.myShowInSystemTrayCheckbox.Location = new System.Drawing.Point(8, 80);
            this.myShowInSystemTrayCheckbox.Name = "myShowInSystemTrayCheckbox";
            this.myShowInSystemTrayCheckbox.Size = new System.Drawing.Size(170, 18);
            this.myShowInSystemTrayCheckbox.TabIndex = 3;
            this.myShowInSystemTrayCheckbox.Text = "Show in system tray on close";
            this.myShowInSystemTrayCheckbox.UseVisualStyleBackColor = true;
            this.myShowInSystemTrayCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAutorun
            // 
            this.myAutorun.AutoSize = true;
            this.myAutorun.Location = new System.Drawing.Point(8, 104);
            this.myAutorun.Name = "myAutorun";
            this.myAutorun.Size = new System.Drawing.Size(210, 18);
            this.myAutorun.TabIndex = 4;
            this.myAutorun.Text = "Run application when Windows starts";
            this.myAutorun.UseVisualStyleBackColor = true;
            this.myAutorun.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAutoRaiseCheckbox
            // 
            this.myAutoRaiseCheckbox.AutoSize = true;
            this.myAutoRaiseCheckbox.Location = new System.Drawing.Point(8, 128);
            this.myAutoRaiseCheckbox.Name = "myAutoRaiseCheckbox";
            this.myAutoRaiseCheckbox.Size = new System.Drawing.Size(244, 18);
            this.myAutoRaiseCheckbox.TabIndex = 5;
            this.myAutoRaiseCheckbox.Text = "Bring application to front on telephony events";
            this.myAutoRaiseCheckbox.UseVisualStyleBackColor = true;
            this.myAutoRaiseCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myStartMinimisedCheckbox
            // 
            this.myStartMinimisedCheckbox.AutoSize = true;
            this.myStartMinimisedCheckbox.Location = new System.Drawing.Point(8, 152);
            this.myStartMinimisedCheckbox.Name = "myStartMinimisedCheckbox";
            this.myStartMinimisedCheckbox.Size = new System.Drawing.Size(172, 18);
            this.myStartMinimisedCheckbox.TabIndex = 6;
            this.myStartMinimisedCheckbox.Text = "Minimise application on startup";
            this.myStartMinimisedCheckbox.UseVisualStyleBackColor = true;
            this.myStartMinimisedCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myEscapeEnabledCheckbox
            // 
            this.myEscapeEnabledCheckbox.AutoSize = true;
            this.myEscapeEnabledCheckbox.Location = new System.Drawing.Point(8, 176);
            this.myEscapeEnabledCheckbox.Name = "myEscapeEnabledCheckbox";
            this.myEscapeEnabledCheckbox.Size = new System.Drawing.Size(103, 18);
            this.myEscapeEnabledCheckbox.TabIndex = 7;
            this.myEscapeEnabledCheckbox.Text = "Escape enabled";
            this.myEscapeEnabledCheckbox.UseVisualStyleBackColor = true;
            this.myEscapeEnabledCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myVisualSignalling
            // 
            this.myVisualSignalling.AutoSize = true;
            this.myVisualSignalling.Location = new System.Drawing.Point(8, 200);
            this.myVisualSignalling.Name = "myVisualSignalling";
            this.myVisualSignalling.Size = new System.Drawing.Size(123, 18);
            this.myVisualSignalling.TabIndex = 8;
            this.myVisualSignalling.Text = "Use visual signalling";
            this.myVisualSignalling.UseVisualStyleBackColor = true;
            this.myVisualSignalling.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAudioPage
            // 
            this.myAudioPage.AutoScroll = true;
            this.myAudioPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myAudioPage.Controls.Add(this.myVoiceOutGroupbox);
            this.myAudioPage.Location = new System.Drawing.Point(4, 27);
            this.myAudioPage.Name = "myAudioPage";
            this.myAudioPage.Padding = new System.Windows.Forms.Padding(5);
            this.myAudioPage.Size = new System.Drawing.Size(400, 382);
            this.myAudioPage.TabIndex = 1;
            this.myAudioPage.Text = "Audio";
            // 
            // myVoiceOutGroupbox
            // 
            this.myVoiceOutGroupbox.AutoSize = true;
            this.myVoiceOutGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceOutGroupbox.Controls.Add(this.myVoiceLayoutPanel);
            this.myVoiceOutGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.myVoiceOutGroupbox.Location = new System.Drawing.Point(5, 5);
            this.myVoiceOutGroupbox.Name = "myVoiceOutGroupbox";
            this.myVoiceOutGroupbox.Size = new System.Drawing.Size(390, 356);
            this.myVoiceOutGroupbox.TabIndex = 0;
            this.myVoiceOutGroupbox.TabStop = false;
            this.myVoiceOutGroupbox.Text = "Voice";
            // 
            // myVoiceLayoutPanel
            // 
            this.myVoiceLayoutPanel.AutoSize = true;
            this.myVoiceLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceLayoutPanel.Controls.Add(this.myInputDeviceLabel);
            this.myVoiceLayoutPanel.Controls.Add(this.myInputLayoutPanel);
            this.myVoiceLayoutPanel.Controls.Add(this.myOutputDeviceLabel);
            this.myVoiceLayoutPanel.Controls.Add(this.myOutputLayoutPanel);
            this.myVoiceLayoutPanel.Controls.Add(this.myVoiceAdvancedGroupbox);
            this.myVoiceLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.myVoiceLayoutPanel.Name = "myVoiceLayoutPanel";
            this.myVoiceLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myVoiceLayoutPanel.Size = new System.Drawing.Size(384, 336);
            this.myVoiceLayoutPanel.TabIndex = 0;
            this.myVoiceLayoutPanel.WrapContents = false;
            // 
            // myInputDeviceLabel
            // 
            this.myInputDeviceLabel.AutoSize = true;
            this.myInputDeviceLabel.Location = new System.Drawing.Point(8, 5);
            this.myInputDeviceLabel.Name = "myInputDeviceLabel";
            this.myInputDeviceLabel.Size = new System.Drawing.Size(65, 14);
            this.myInputDeviceLabel.TabIndex = 0;
            this.myInputDeviceLabel.Text = "Input device";
            // 
            // myInputLayoutPanel
            // 
            this.myInputLayoutPanel.AutoSize = true;
            this.myInputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myInputLayoutPanel.Controls.Add(this.myVoiceInPicturebox);
            this.myInputLayoutPanel.Controls.Add(this.myVoiceInComboBox);
            this.myInputLayoutPanel.Location = new System.Drawing.Point(5, 19);
            this.myInputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myInputLayoutPanel.Name = "myInputLayoutPanel";
            this.myInputLayoutPanel.Size = new System.Drawing.Size(373, 38);
            this.myInputLayoutPanel.TabIndex = 0;
            // 
            // myVoiceInPicturebox
            // 
            this.myVoiceInPicturebox.Image = ((System.Drawing.Image)(resources.GetObject("myVoiceInPicturebox.Image")));
            this.myVoiceInPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceInPicturebox.Name = "myVoiceInPicturebox";
            this.myVoiceInPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceInPicturebox.TabIndex = 3;
            this.myVoiceInPicturebox.TabStop = false;
            // 
            // myVoiceInComboBox
            // 
            this.myVoiceInComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceInComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myVoiceInComboBox.FormattingEnabled = true;
            this.myVoiceInComboBox.Location = new System.Drawing.Point(41, 8);
            this.myVoiceInComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceInComboBox.Name = "myVoiceInComboBox";
            this.myVoiceInComboBox.Size = new System.Drawing.Size(329, 22);
            this.myVoiceInComboBox.TabIndex = 0;
            this.myVoiceInComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myOutputDeviceLabel
            // 
            this.myOutputDeviceLabel.AutoSize = true;
            this.myOutputDeviceLabel.Location = new System.Drawing.Point(8, 67);
            this.myOutputDeviceLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.myOutputDeviceLabel.Name = "myOutputDeviceLabel";
            this.myOutputDeviceLabel.Size = new System.Drawing.Size(74, 14);
            this.myOutputDeviceLabel.TabIndex = 1;
            this.myOutputDeviceLabel.Text = "Output device";
            // 
            // myOutputLayoutPanel
            // 
            this.myOutputLayoutPanel.AutoSize = true;
            this.myOutputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myOutputLayoutPanel.Controls.Add(this.myVoiceOutPicturebox);
            this.myOutputLayoutPanel.Controls.Add(this.myVoiceOutComboBox);
            this.myOutputLayoutPanel.Location = new System.Drawing.Point(5, 81);
            this.myOutputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myOutputLayoutPanel.Name = "myOutputLayoutPanel";
            this.myOutputLayoutPanel.Size = new System.Drawing.Size(373, 38);
            this.myOutputLayoutPanel.TabIndex = 1;
            // 
            // myVoiceOutPicturebox
            // 
            this.myVoiceOutPicturebox.Image = ((System.Drawing.Image)(resources.GetObject("myVoiceOutPicturebox.Image")));
            this.myVoiceOutPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceOutPicturebox.Name = "myVoiceOutPicturebox";
            this.myVoiceOutPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceOutPicturebox.TabIndex = 3;
            this.myVoiceOutPicturebox.TabStop = false;
            // 
            // myVoiceOutComboBox
            // 
            this.myVoiceOutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceOutComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myVoiceOutComboBox.FormattingEnabled = true;
            this.myVoiceOutComboBox.Location = new System.Drawing.Point(41, 8);
            this.myVoiceOutComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceOutComboBox.Name = "myVoiceOutComboBox";
            this.myVoiceOutComboBox.Size = new System.Drawing.Size(329, 22);
            this.myVoiceOutComboBox.TabIndex = 0;
            this.myVoiceOutComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myVoiceAdvancedGroupbox
            // 
            this.myVoiceAdvancedGroupbox.Controls.Add(this.myVoiceAdvancedLayoutPanel);
            this.myVoiceAdvancedGroupbox.Location = new System.Drawing.Point(8, 129);
            this.myVoiceAdvancedGroupbox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.myVoiceAdvancedGroupbox.Name = "myVoiceAdvancedGroupbox";
            this.myVoiceAdvancedGroupbox.Size = new System.Drawing.Size(368, 199);
            this.myVoiceAdvancedGroupbox.TabIndex = 2;
            this.myVoiceAdvancedGroupbox.TabStop = false;
            this.myVoiceAdvancedGroupbox.Text = "Advanced";
            // 
            // myVoiceAdvancedLayoutPanel
            // 
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myAgcCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myAecCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myNrCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myPassbandCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myVadCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myDirectSoundCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(this.myAutoMute);
            this.myVoiceAdvancedLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceAdvancedLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceAdvancedLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.myVoiceAdvancedLayoutPanel.Name = "myVoiceAdvancedLayoutPanel";
            this.myVoiceAdvancedLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myVoiceAdvancedLayoutPanel.Size = new System.Drawing.Size(362, 179);
            this.myVoiceAdvancedLayoutPanel.TabIndex = 0;
            // 
            // myAgcCheckbox
            // 
            this.myAgcCheckbox.AutoSize = true;
            this.myAgcCheckbox.Location = new System.Drawing.Point(8, 8);
            this.myAgcCheckbox.Name = "myAgcCheckbox";
            this.myAgcCheckbox.Size = new System.Drawing.Size(133, 18);
            this.myAgcCheckbox.TabIndex = 0;
            this.myAgcCheckbox.Text = "Automatic gain control";
            this.myAgcCheckbox.UseVisualStyleBackColor = true;
            this.myAgcCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAecCheckbox
            // 
            this.myAecCheckbox.AutoSize = true;
            this.myAecCheckbox.Location = new System.Drawing.Point(8, 32);
            this.myAecCheckbox.Name = "myAecCheckbox";
            this.myAecCheckbox.Size = new System.Drawing.Size(161, 18);
            this.myAecCheckbox.TabIndex = 1;
            this.myAecCheckbox.Text = "Automatic echo cancellation";
            this.myAecCheckbox.UseVisualStyleBackColor = true;
            this.myAecCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myNrCheckbox
            // 
            this.myNrCheckbox.AutoSize = true;
            this.myNrCheckbox.Location = new System.Drawing.Point(8, 56);
            this.myNrCheckbox.Name = "myNrCheckbox";
            this.myNrCheckbox.Size = new System.Drawing.Size(101, 18);
            this.myNrCheckbox.TabIndex = 2;
            this.myNrCheckbox.Text = "Noise reduction";
            this.myNrCheckbox.UseVisualStyleBackColor = true;
            this.myNrCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myPassbandCheckbox
            // 
            this.myPassbandCheckbox.AutoSize = true;
            this.myPassbandCheckbox.Location = new System.Drawing.Point(8, 80);
            this.myPassbandCheckbox.Name = "myPassbandCheckbox";
            this.myPassbandCheckbox.Size = new System.Drawing.Size(98, 18);
            this.myPassbandCheckbox.TabIndex = 3;
            this.myPassbandCheckbox.Text = "Passband filter";
            this.myPassbandCheckbox.UseVisualStyleBackColor = true;
            this.myPassbandCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myVadCheckbox
            // 
            this.myVadCheckbox.AutoSize = true;
            this.myVadCheckbox.Location = new System.Drawing.Point(8, 104);
            this.myVadCheckbox.Name = "myVadCheckbox";
            this.myVadCheckbox.Size = new System.Drawing.Size(137, 18);
            this.myVadCheckbox.TabIndex = 4;
            this.myVadCheckbox.Text = "Voice activity detection";
            this.myVadCheckbox.UseVisualStyleBackColor = true;
            this.myVadCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myDirectSoundCheckbox
            // 
            this.myDirectSoundCheckbox.AutoSize = true;
            this.myDirectSoundCheckbox.Location = new System.Drawing.Point(8, 128);
            this.myDirectSoundCheckbox.Name = "myDirectSoundCheckbox";
            this.myDirectSoundCheckbox.Size = new System.Drawing.Size(87, 18);
            this.myDirectSoundCheckbox.TabIndex = 5;
            this.myDirectSoundCheckbox.Text = "Direct sound";
            this.myDirectSoundCheckbox.UseVisualStyleBackColor = true;
            this.myDirectSoundCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAutoMute
            // 
            this.myAutoMute.AutoSize = true;
            this.myAutoMute.Location = new System.Drawing.Point(8, 152);
            this.myAutoMute.Name = "myAutoMute";
            this.myAutoMute.Size = new System.Drawing.Size(161, 18);
            this.myAutoMute.TabIndex = 6;
            this.myAutoMute.Text = "Mute applications during call";
            this.myAutoMute.UseVisualStyleBackColor = true;
            this.myAutoMute.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myRingPage
            // 
            this.myRingPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myRingPage.Controls.Add(this.myRingOutGroupbox);
            this.myRingPage.Location = new System.Drawing.Point(4, 27);
            this.myRingPage.Name = "myRingPage";
            this.myRingPage.Padding = new System.Windows.Forms.Padding(5);
            this.myRingPage.Size = new System.Drawing.Size(400, 382);
            this.myRingPage.TabIndex = 4;
            this.myRingPage.Text = "Ringer";
            // 
            // myRingOutGroupbox
            // 
            this.myRingOutGroupbox.AutoSize = true;
            this.myRingOutGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myRingOutGroupbox.Controls.Add(this.myRingerLayoutPanel);
            this.myRingOutGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.myRingOutGroupbox.Location = new System.Drawing.Point(5, 5);
            this.myRingOutGroupbox.Name = "myRingOutGroupbox";
            this.myRingOutGroupbox.Size = new System.Drawing.Size(390, 241);
            this.myRingOutGroupbox.TabIndex = 0;
            this.myRingOutGroupbox.TabStop = false;
            this.myRingOutGroupbox.Text = "Ringer";
            // 
            // myRingerLayoutPanel
            // 
            this.myRingerLayoutPanel.AutoSize = true;
            this.myRingerLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myRingerLayoutPanel.Controls.Add(this.myRingDeviceLabel);
            this.myRingerLayoutPanel.Controls.Add(this.myRingOutLayoutPanel);
            this.myRingerLayoutPanel.Controls.Add(this.myDisableRingerCheckbox);
            this.myRingerLayoutPanel.Controls.Add(this.myUseWaveCheckbox);
            this.myRingerLayoutPanel.Controls.Add(this.myFilenameLabel);
            this.myRingerLayoutPanel.Controls.Add(this.myRingtonePanel);
            this.myRingerLayoutPanel.Controls.Add(this.myFilenameBrowseButton);
            this.myRingerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myRingerLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myRingerLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.myRingerLayoutPanel.Name = "myRingerLayoutPanel";
            this.myRingerLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myRingerLayoutPanel.Size = new System.Drawing.Size(384, 221);
            this.myRingerLayoutPanel.TabIndex = 0;
            this.myRingerLayoutPanel.WrapContents = false;
            // 
            // myRingDeviceLabel
            // 
            this.myRingDeviceLabel.AutoSize = true;
            this.myRingDeviceLabel.Location = new System.Drawing.Point(8, 5);
            this.myRingDeviceLabel.Name = "myRingDeviceLabel";
            this.myRingDeviceLabel.Size = new System.Drawing.Size(63, 14);
            this.myRingDeviceLabel.TabIndex = 0;
            this.myRingDeviceLabel.Text = "Ring device";
            // 
            // myRingOutLayoutPanel
            // 
            this.myRingOutLayoutPanel.AutoSize = true;
            this.myRingOutLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myRingOutLayoutPanel.Controls.Add(this.myRingOutPicturebox);
            this.myRingOutLayoutPanel.Controls.Add(this.myRingOutCombobox);
            this.myRingOutLayoutPanel.Location = new System.Drawing.Point(5, 19);
            this.myRingOutLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myRingOutLayoutPanel.Name = "myRingOutLayoutPanel";
            this.myRingOutLayoutPanel.Size = new System.Drawing.Size(373, 38);
            this.myRingOutLayoutPanel.TabIndex = 1;
            // 
            // myRingOutPicturebox
            // 
            this.myRingOutPicturebox.Image = ((System.Drawing.Image)(resources.GetObject("myRingOutPicturebox.Image")));
            this.myRingOutPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myRingOutPicturebox.Name = "myRingOutPicturebox";
            this.myRingOutPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myRingOutPicturebox.TabIndex = 9;
            this.myRingOutPicturebox.TabStop = false;
            // 
            // myRingOutCombobox
            // 
            this.myRingOutCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myRingOutCombobox.DropDownWidth = 329;
            this.myRingOutCombobox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myRingOutCombobox.FormattingEnabled = true;
            this.myRingOutCombobox.Location = new System.Drawing.Point(41, 8);
            this.myRingOutCombobox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myRingOutCombobox.Name = "myRingOutCombobox";
            this.myRingOutCombobox.Size = new System.Drawing.Size(329, 22);
            this.myRingOutCombobox.TabIndex = 0;
            this.myRingOutCombobox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myDisableRingerCheckbox
            // 
            this.myDisableRingerCheckbox.AutoSize = true;
            this.myDisableRingerCheckbox.Location = new System.Drawing.Point(8, 87);
            this.myDisableRingerCheckbox.Margin = new System.Windows.Forms.Padding(3, 30, 3, 3);
            this.myDisableRingerCheckbox.Name = "myDisableRingerCheckbox";
            this.myDisableRingerCheckbox.Size = new System.Drawing.Size(92, 18);
            this.myDisableRingerCheckbox.TabIndex = 8;
            this.myDisableRingerCheckbox.Text = "Disable ringer";
            this.myDisableRingerCheckbox.UseVisualStyleBackColor = true;
            this.myDisableRingerCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myUseWaveCheckbox
            // 
            this.myUseWaveCheckbox.AutoSize = true;
            this.myUseWaveCheckbox.Location = new System.Drawing.Point(8, 111);
            this.myUseWaveCheckbox.Name = "myUseWaveCheckbox";
            this.myUseWaveCheckbox.Size = new System.Drawing.Size(137, 18);
            this.myUseWaveCheckbox.TabIndex = 2;
            this.myUseWaveCheckbox.Text = "Use file for ring melody";
            this.myUseWaveCheckbox.UseVisualStyleBackColor = true;
            this.myUseWaveCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            this.myUseWaveCheckbox.Click += new System.EventHandler(this.onUseFileRingtone);
            // 
            // myFilenameLabel
            // 
            this.myFilenameLabel.AutoSize = true;
            this.myFilenameLabel.Location = new System.Drawing.Point(8, 138);
            this.myFilenameLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.myFilenameLabel.Name = "myFilenameLabel";
            this.myFilenameLabel.Size = new System.Drawing.Size(108, 14);
            this.myFilenameLabel.TabIndex = 4;
            this.myFilenameLabel.Text = "Filename for ringtone";
            // 
            // myRingtonePanel
            // 
            this.myRingtonePanel.AutoSize = true;
            this.myRingtonePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myRingtonePanel.Controls.Add(this.myFilenameTextbox);
            this.myRingtonePanel.Controls.Add(this.myTestButton);
            this.myRingtonePanel.Location = new System.Drawing.Point(5, 152);
            this.myRingtonePanel.Margin = new System.Windows.Forms.Padding(0);
            this.myRingtonePanel.Name = "myRingtonePanel";
            this.myRingtonePanel.Size = new System.Drawing.Size(366, 35);
            this.myRingtonePanel.TabIndex = 9;
            // 
            // myFilenameTextbox
            // 
            this.myFilenameTextbox.Location = new System.Drawing.Point(5, 9);
            this.myFilenameTextbox.Margin = new System.Windows.Forms.Padding(5, 9, 5, 5);
            this.myFilenameTextbox.Name = "myFilenameTextbox";
            this.myFilenameTextbox.Size = new System.Drawing.Size(321, 20);
            this.myFilenameTextbox.TabIndex = 5;
            this.myFilenameTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myTestButton
            // 
            this.myTestButton.Image = ((System.Drawing.Image)(resources.GetObject("myTestButton.Image")));
            this.myTestButton.Location = new System.Drawing.Point(334, 3);
            this.myTestButton.Name = "myTestButton";
            this.myTestButton.Size = new System.Drawing.Size(29, 29);
            this.myTestButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myTestButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myTestButton.TabIndex = 7;
            this.myTestButton.UseVisualStyleBackColor = true;
            this.myTestButton.Click += new System.EventHandler(this.onRingTest);
            // 
            // myFilenameBrowseButton
            // 
            this.myFilenameBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myFilenameBrowseButton.Location = new System.Drawing.Point(300, 190);
            this.myFilenameBrowseButton.Name = "myFilenameBrowseButton";
            this.myFilenameBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.myFilenameBrowseButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myFilenameBrowseButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myFilenameBrowseButton.TabIndex = 6;
            this.myFilenameBrowseButton.Text = "Browse";
            this.myFilenameBrowseButton.UseVisualStyleBackColor = true;
            this.myFilenameBrowseButton.Click += new System.EventHandler(this.onBrowseFile);
            // 
            // myLoginProfilePage
            // 
            this.myLoginProfilePage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myLoginProfilePage.Controls.Add(this.myLoginProfileGroupbox);
            this.myLoginProfilePage.Location = new System.Drawing.Point(4, 27);
            this.myLoginProfilePage.Name = "myLoginProfilePage";
            this.myLoginProfilePage.Padding = new System.Windows.Forms.Padding(3);
            this.myLoginProfilePage.Size = new System.Drawing.Size(400, 382);
            this.myLoginProfilePage.TabIndex = 2;
            this.myLoginProfilePage.Text = "Login profiles";
            // 
            // myLoginProfileGroupbox
            // 
            this.myLoginProfileGroupbox.AutoSize = true;
            this.myLoginProfileGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLoginProfileGroupbox.Controls.Add(this.myLoginLayoutPanel);
            this.myLoginProfileGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.myLoginProfileGroupbox.Location = new System.Drawing.Point(3, 3);
            this.myLoginProfileGroupbox.Name = "myLoginProfileGroupbox";
            this.myLoginProfileGroupbox.Padding = new System.Windows.Forms.Padding(5);
            this.myLoginProfileGroupbox.Size = new System.Drawing.Size(394, 255);
            this.myLoginProfileGroupbox.TabIndex = 0;
            this.myLoginProfileGroupbox.TabStop = false;
            this.myLoginProfileGroupbox.Text = "Login data";
            // 
            // myLoginLayoutPanel
            // 
            this.myLoginLayoutPanel.AutoSize = true;
            this.myLoginLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLoginLayoutPanel.ColumnCount = 2;
            this.myLoginLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.53943F));
            this.myLoginLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.46057F));
            this.myLoginLayoutPanel.Controls.Add(this.myCurrentProfileLabel, 0, 0);
            this.myLoginLayoutPanel.Controls.Add(this.myPbxAddressTextbox, 1, 5);
            this.myLoginLayoutPanel.Controls.Add(this.myProfileNameComboBox, 1, 0);
            this.myLoginLayoutPanel.Controls.Add(this.myPinTextbox, 1, 4);
            this.myLoginLayoutPanel.Controls.Add(this.myPbxAddressLabel, 0, 5);
            this.myLoginLayoutPanel.Controls.Add(this.myProfileNameLabel, 0, 1);
            this.myLoginLayoutPanel.Controls.Add(this.myPhoneNumberTextbox, 1, 3);
            this.myLoginLayoutPanel.Controls.Add(this.myProfileNameTextbox, 1, 1);
            this.myLoginLayoutPanel.Controls.Add(this.myPinLabel, 0, 4);
            this.myLoginLayoutPanel.Controls.Add(this.myPhoneNumberLabel, 0, 3);
            this.myLoginLayoutPanel.Controls.Add(this.myNetworkAdapterLabel, 0, 2);
            this.myLoginLayoutPanel.Controls.Add(this.myNetworkAdapterCombo, 1, 2);
            this.myLoginLayoutPanel.Controls.Add(this.myPreferredCodecLabel, 0, 6);
            this.myLoginLayoutPanel.Controls.Add(this.myPreferredCodecCombo, 1, 6);
            this.myLoginLayoutPanel.Controls.Add(this.mySavePinCheckBox, 0, 7);
            this.myLoginLayoutPanel.Location = new System.Drawing.Point(8, 21);
            this.myLoginLayoutPanel.Name = "myLoginLayoutPanel";
            this.myLoginLayoutPanel.RowCount = 8;
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLoginLayoutPanel.Size = new System.Drawing.Size(325, 212);
            this.myLoginLayoutPanel.TabIndex = 0;
            // 
            // myCurrentProfileLabel
            // 
            this.myCurrentProfileLabel.AutoSize = true;
            this.myCurrentProfileLabel.Location = new System.Drawing.Point(3, 6);
            this.myCurrentProfileLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myCurrentProfileLabel.Name = "myCurrentProfileLabel";
            this.myCurrentProfileLabel.Size = new System.Drawing.Size(76, 14);
            this.myCurrentProfileLabel.TabIndex = 0;
            this.myCurrentProfileLabel.Text = "Current profile";
            // 
            // myPbxAddressTextbox
            // 
            this.myPbxAddressTextbox.Location = new System.Drawing.Point(125, 137);
            this.myPbxAddressTextbox.Name = "myPbxAddressTextbox";
            this.myPbxAddressTextbox.Size = new System.Drawing.Size(197, 20);
            this.myPbxAddressTextbox.TabIndex = 5;
            this.myPbxAddressTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myProfileNameComboBox
            // 
            this.myProfileNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myProfileNameComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myProfileNameComboBox.FormattingEnabled = true;
            this.myProfileNameComboBox.Location = new System.Drawing.Point(125, 3);
            this.myProfileNameComboBox.Name = "myProfileNameComboBox";
            this.myProfileNameComboBox.Size = new System.Drawing.Size(197, 22);
            this.myProfileNameComboBox.TabIndex = 1;
            this.myProfileNameComboBox.SelectedIndexChanged += new System.EventHandler(this.onProfileChange);
            // 
            // myPinTextbox
            // 
            this.myPinTextbox.Location = new System.Drawing.Point(125, 111);
            this.myPinTextbox.Name = "myPinTextbox";
            this.myPinTextbox.Size = new System.Drawing.Size(197, 20);
            this.myPinTextbox.TabIndex = 4;
            this.myPinTextbox.UseSystemPasswordChar = true;
            this.myPinTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myPbxAddressLabel
            // 
            this.myPbxAddressLabel.AutoSize = true;
            this.myPbxAddressLabel.Location = new System.Drawing.Point(3, 140);
            this.myPbxAddressLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myPbxAddressLabel.Name = "myPbxAddressLabel";
            this.myPbxAddressLabel.Size = new System.Drawing.Size(70, 14);
            this.myPbxAddressLabel.TabIndex = 0;
            this.myPbxAddressLabel.Text = "PBX address";
            // 
            // myProfileNameLabel
            // 
            this.myProfileNameLabel.AutoSize = true;
            this.myProfileNameLabel.Location = new System.Drawing.Point(3, 34);
            this.myProfileNameLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myProfileNameLabel.Name = "myProfileNameLabel";
            this.myProfileNameLabel.Size = new System.Drawing.Size(66, 14);
            this.myProfileNameLabel.TabIndex = 0;
            this.myProfileNameLabel.Text = "Profile name";
            // 
            // myPhoneNumberTextbox
            // 
            this.myPhoneNumberTextbox.Location = new System.Drawing.Point(125, 85);
            this.myPhoneNumberTextbox.Name = "myPhoneNumberTextbox";
            this.myPhoneNumberTextbox.Size = new System.Drawing.Size(197, 20);
            this.myPhoneNumberTextbox.TabIndex = 3;
            this.myPhoneNumberTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myProfileNameTextbox
            // 
            this.myProfileNameTextbox.Location = new System.Drawing.Point(125, 31);
            this.myProfileNameTextbox.Name = "myProfileNameTextbox";
            this.myProfileNameTextbox.Size = new System.Drawing.Size(197, 20);
            this.myProfileNameTextbox.TabIndex = 2;
            this.myProfileNameTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myPinLabel
            // 
            this.myPinLabel.AutoSize = true;
            this.myPinLabel.Location = new System.Drawing.Point(3, 114);
            this.myPinLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myPinLabel.Name = "myPinLabel";
            this.myPinLabel.Size = new System.Drawing.Size(22, 14);
            this.myPinLabel.TabIndex = 0;
            this.myPinLabel.Text = "PIN";
            // 
            // myPhoneNumberLabel
            // 
            this.myPhoneNumberLabel.AutoSize = true;
            this.myPhoneNumberLabel.Location = new System.Drawing.Point(3, 88);
            this.myPhoneNumberLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myPhoneNumberLabel.Name = "myPhoneNumberLabel";
            this.myPhoneNumberLabel.Size = new System.Drawing.Size(76, 14);
            this.myPhoneNumberLabel.TabIndex = 0;
            this.myPhoneNumberLabel.Text = "Phone number";
            // 
            // myNetworkAdapterLabel
            // 
            this.myNetworkAdapterLabel.AutoSize = true;
            this.myNetworkAdapterLabel.Location = new System.Drawing.Point(3, 60);
            this.myNetworkAdapterLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myNetworkAdapterLabel.Name = "myNetworkAdapterLabel";
            this.myNetworkAdapterLabel.Size = new System.Drawing.Size(88, 14);
            this.myNetworkAdapterLabel.TabIndex = 8;
            this.myNetworkAdapterLabel.Text = "Network adapter";
            // 
            // myNetworkAdapterCombo
            // 
            this.myNetworkAdapterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myNetworkAdapterCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myNetworkAdapterCombo.FormattingEnabled = true;
            this.myNetworkAdapterCombo.Location = new System.Drawing.Point(125, 57);
            this.myNetworkAdapterCombo.Name = "myNetworkAdapterCombo";
            this.myNetworkAdapterCombo.Size = new System.Drawing.Size(197, 22);
            this.myNetworkAdapterCombo.TabIndex = 9;
            this.myNetworkAdapterCombo.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // mySavePinCheckBox
            // 
            this.mySavePinCheckBox.AutoSize = true;
            this.mySavePinCheckBox.Location = new System.Drawing.Point(3, 191);
            this.mySavePinCheckBox.Name = "mySavePinCheckBox";
            this.mySavePinCheckBox.Size = new System.Drawing.Size(69, 18);
            this.mySavePinCheckBox.TabIndex = 6;
            this.mySavePinCheckBox.Text = "Save PIN";
            this.mySavePinCheckBox.UseVisualStyleBackColor = true;
            this.mySavePinCheckBox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myHotkeyPage
            // 
            this.myHotkeyPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myHotkeyPage.Controls.Add(this.myPasteGroupbox);
            this.myHotkeyPage.Controls.Add(this.myHotkeyGroupbox);
            this.myHotkeyPage.Location = new System.Drawing.Point(4, 27);
            this.myHotkeyPage.Name = "myHotkeyPage";
            this.myHotkeyPage.Padding = new System.Windows.Forms.Padding(3);
            this.myHotkeyPage.Size = new System.Drawing.Size(400, 382);
            this.myHotkeyPage.TabIndex = 5;
            this.myHotkeyPage.Text = "Hotkeys";
            // 
            // myPasteGroupbox
            // 
            this.myPasteGroupbox.Controls.Add(this.myAutoDialPasteCheckBox);
            this.myPasteGroupbox.Controls.Add(this.myExternalPrefixTextbox);
            this.myPasteGroupbox.Controls.Add(this.myExternalUpDown);
            this.myPasteGroupbox.Controls.Add(this.myIdentifyExternalCheckBox);
            this.myPasteGroupbox.Controls.Add(this.myExternalPrefixLabel);
            this.myPasteGroupbox.Controls.Add(this.myExternalLengthLabel);
            this.myPasteGroupbox.Location = new System.Drawing.Point(3, 138);
            this.myPasteGroupbox.Name = "myPasteGroupbox";
            this.myPasteGroupbox.Size = new System.Drawing.Size(395, 132);
            this.myPasteGroupbox.TabIndex = 1;
            this.myPasteGroupbox.TabStop = false;
            this.myPasteGroupbox.Text = "Paste options";
            // 
            // myAutoDialPasteCheckBox
            // 
            this.myAutoDialPasteCheckBox.AutoSize = true;
            this.myAutoDialPasteCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myAutoDialPasteCheckBox.Location = new System.Drawing.Point(8, 23);
            this.myAutoDialPasteCheckBox.Name = "myAutoDialPasteCheckBox";
            this.myAutoDialPasteCheckBox.Size = new System.Drawing.Size(110, 18);
            this.myAutoDialPasteCheckBox.TabIndex = 7;
            this.myAutoDialPasteCheckBox.Text = "Autodial on paste";
            this.myAutoDialPasteCheckBox.UseVisualStyleBackColor = true;
            this.myAutoDialPasteCheckBox.CheckStateChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myExternalPrefixTextbox
            // 
            this.myExternalPrefixTextbox.Enabled = false;
            this.myExternalPrefixTextbox.Location = new System.Drawing.Point(211, 98);
            this.myExternalPrefixTextbox.Name = "myExternalPrefixTextbox";
            this.myExternalPrefixTextbox.Size = new System.Drawing.Size(39, 20);
            this.myExternalPrefixTextbox.TabIndex = 6;
            this.myExternalPrefixTextbox.Text = "0";
            this.myExternalPrefixTextbox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myExternalUpDown
            // 
            this.myExternalUpDown.Enabled = false;
            this.myExternalUpDown.Location = new System.Drawing.Point(211, 75);
            this.myExternalUpDown.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.myExternalUpDown.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.myExternalUpDown.Name = "myExternalUpDown";
            this.myExternalUpDown.Size = new System.Drawing.Size(39, 21);
            this.myExternalUpDown.TabIndex = 5;
            this.myExternalUpDown.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.myExternalUpDown.ValueChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myIdentifyExternalCheckBox
            // 
            this.myIdentifyExternalCheckBox.AutoSize = true;
            this.myIdentifyExternalCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myIdentifyExternalCheckBox.Location = new System.Drawing.Point(6, 49);
            this.myIdentifyExternalCheckBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myIdentifyExternalCheckBox.Name = "myIdentifyExternalCheckBox";
            this.myIdentifyExternalCheckBox.Size = new System.Drawing.Size(148, 18);
            this.myIdentifyExternalCheckBox.TabIndex = 4;
            this.myIdentifyExternalCheckBox.Text = "Identify external numbers";
            this.myIdentifyExternalCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myIdentifyExternalCheckBox.UseVisualStyleBackColor = true;
            this.myIdentifyExternalCheckBox.CheckedChanged += new System.EventHandler(this.onExternalChecked);
            // 
            // myExternalPrefixLabel
            // 
            this.myExternalPrefixLabel.AutoSize = true;
            this.myExternalPrefixLabel.Location = new System.Drawing.Point(26, 101);
            this.myExternalPrefixLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myExternalPrefixLabel.Name = "myExternalPrefixLabel";
            this.myExternalPrefixLabel.Size = new System.Drawing.Size(112, 14);
            this.myExternalPrefixLabel.TabIndex = 4;
            this.myExternalPrefixLabel.Text = "External dialling prefix";
            // 
            // myExternalLengthLabel
            // 
            this.myExternalLengthLabel.AutoSize = true;
            this.myExternalLengthLabel.Location = new System.Drawing.Point(26, 77);
            this.myExternalLengthLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myExternalLengthLabel.Name = "myExternalLengthLabel";
            this.myExternalLengthLabel.Size = new System.Drawing.Size(142, 14);
            this.myExternalLengthLabel.TabIndex = 3;
            this.myExternalLengthLabel.Text = "Min.  external number length";
            // 
            // myHotkeyGroupbox
            // 
            this.myHotkeyGroupbox.Controls.Add(this.myHotkeyPanel);
            this.myHotkeyGroupbox.Location = new System.Drawing.Point(3, 3);
            this.myHotkeyGroupbox.Name = "myHotkeyGroupbox";
            this.myHotkeyGroupbox.Size = new System.Drawing.Size(395, 129);
            this.myHotkeyGroupbox.TabIndex = 0;
            this.myHotkeyGroupbox.TabStop = false;
            this.myHotkeyGroupbox.Text = "Key bindings";
            // 
            // myHotkeyPanel
            // 
            this.myHotkeyPanel.ColumnCount = 2;
            this.myHotkeyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.31778F));
            this.myHotkeyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.68222F));
            this.myHotkeyPanel.Controls.Add(this.myRedHotkey, 1, 2);
            this.myHotkeyPanel.Controls.Add(this.myCopyPasteHotkey, 1, 0);
            this.myHotkeyPanel.Controls.Add(this.myGreenHotkey, 1, 1);
            this.myHotkeyPanel.Controls.Add(this.myCopyPasteLabel, 0, 0);
            this.myHotkeyPanel.Controls.Add(this.myGreenLabel, 0, 1);
            this.myHotkeyPanel.Controls.Add(this.myRedLabel, 0, 2);
            this.myHotkeyPanel.Location = new System.Drawing.Point(6, 19);
            this.myHotkeyPanel.Name = "myHotkeyPanel";
            this.myHotkeyPanel.RowCount = 3;
            this.myHotkeyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.myHotkeyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.myHotkeyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.myHotkeyPanel.Size = new System.Drawing.Size(343, 95);
            this.myHotkeyPanel.TabIndex = 2;
            // 
            // myRedHotkey
            // 
            this.myRedHotkey.FilteredKeys = new System.Windows.Forms.Keys[] {
        System.Windows.Forms.Keys.Capital,
        System.Windows.Forms.Keys.ControlKey,
        System.Windows.Forms.Keys.Enter,
        System.Windows.Forms.Keys.LControlKey,
        System.Windows.Forms.Keys.LMenu,
        System.Windows.Forms.Keys.LShiftKey,
        System.Windows.Forms.Keys.LWin,
        System.Windows.Forms.Keys.Menu,
        System.Windows.Forms.Keys.NumLock,
        System.Windows.Forms.Keys.PrintScreen,
        System.Windows.Forms.Keys.RControlKey,
        System.Windows.Forms.Keys.Return,
        System.Windows.Forms.Keys.RMenu,
        System.Windows.Forms.Keys.RShiftKey,
        System.Windows.Forms.Keys.RWin,
        System.Windows.Forms.Keys.Scroll,
        System.Windows.Forms.Keys.ShiftKey};
            this.myRedHotkey.Hotkey = System.Windows.Forms.Keys.None;
            this.myRedHotkey.Location = new System.Drawing.Point(130, 65);
            this.myRedHotkey.ModifierUsage = Elderix.Suite.GuiLib.EditHotKeyBox.ModifierUsageType.Mandatory;
            this.myRedHotkey.Name = "myRedHotkey";
            this.myRedHotkey.Size = new System.Drawing.Size(159, 21);
            this.myRedHotkey.TabIndex = 3;
            this.myRedHotkey.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myCopyPasteHotkey
            // 
            this.myCopyPasteHotkey.FilteredKeys = new System.Windows.Forms.Keys[] {
        System.Windows.Forms.Keys.Capital,
        System.Windows.Forms.Keys.ControlKey,
        System.Windows.Forms.Keys.Enter,
        System.Windows.Forms.Keys.LControlKey,
        System.Windows.Forms.Keys.LMenu,
        System.Windows.Forms.Keys.LShiftKey,
        System.Windows.Forms.Keys.LWin,
        System.Windows.Forms.Keys.Menu,
        System.Windows.Forms.Keys.NumLock,
        System.Windows.Forms.Keys.PrintScreen,
        System.Windows.Forms.Keys.RControlKey,
        System.Windows.Forms.Keys.Return,
        System.Windows.Forms.Keys.RMenu,
        System.Windows.Forms.Keys.RShiftKey,
        System.Windows.Forms.Keys.RWin,
        System.Windows.Forms.Keys.Scroll,
        System.Windows.Forms.Keys.ShiftKey};
            this.myCopyPasteHotkey.Hotkey = System.Windows.Forms.Keys.None;
            this.myCopyPasteHotkey.Location = new System.Drawing.Point(130, 3);
            this.myCopyPasteHotkey.ModifierUsage = Elderix.Suite.GuiLib.EditHotKeyBox.ModifierUsageType.Mandatory;
            this.myCopyPasteHotkey.Name = "myCopyPasteHotkey";
            this.myCopyPasteHotkey.Size = new System.Drawing.Size(159, 21);
            this.myCopyPasteHotkey.TabIndex = 1;
            this.myCopyPasteHotkey.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myGreenHotkey
            // 
            this.myGreenHotkey.FilteredKeys = new System.Windows.Forms.Keys[] {
        System.Windows.Forms.Keys.Capital,
        System.Windows.Forms.Keys.ControlKey,
        System.Windows.Forms.Keys.Enter,
        System.Windows.Forms.Keys.LControlKey,
        System.Windows.Forms.Keys.LMenu,
        System.Windows.Forms.Keys.LShiftKey,
        System.Windows.Forms.Keys.LWin,
        System.Windows.Forms.Keys.Menu,
        System.Windows.Forms.Keys.NumLock,
        System.Windows.Forms.Keys.PrintScreen,
        System.Windows.Forms.Keys.RControlKey,
        System.Windows.Forms.Keys.Return,
        System.Windows.Forms.Keys.RMenu,
        System.Windows.Forms.Keys.RShiftKey,
        System.Windows.Forms.Keys.RWin,
        System.Windows.Forms.Keys.Scroll,
        System.Windows.Forms.Keys.ShiftKey};
            this.myGreenHotkey.Hotkey = System.Windows.Forms.Keys.None;
            this.myGreenHotkey.Location = new System.Drawing.Point(130, 34);
            this.myGreenHotkey.ModifierUsage = Elderix.Suite.GuiLib.EditHotKeyBox.ModifierUsageType.Mandatory;
            this.myGreenHotkey.Name = "myGreenHotkey";
            this.myGreenHotkey.Size = new System.Drawing.Size(159, 21);
            this.myGreenHotkey.TabIndex = 2;
            this.myGreenHotkey.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myCopyPasteLabel
            // 
            this.myCopyPasteLabel.AutoSize = true;
            this.myCopyPasteLabel.Location = new System.Drawing.Point(3, 8);
            this.myCopyPasteLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myCopyPasteLabel.Name = "myCopyPasteLabel";
            this.myCopyPasteLabel.Size = new System.Drawing.Size(68, 14);
            this.myCopyPasteLabel.TabIndex = 3;
            this.myCopyPasteLabel.Text = "Copy / Paste";
            // 
            // myGreenLabel
            // 
            this.myGreenLabel.AutoSize = true;
            this.myGreenLabel.Location = new System.Drawing.Point(3, 39);
            this.myGreenLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myGreenLabel.Name = "myGreenLabel";
            this.myGreenLabel.Size = new System.Drawing.Size(57, 14);
            this.myGreenLabel.TabIndex = 4;
            this.myGreenLabel.Text = "Green key";
            // 
            // myRedLabel
            // 
            this.myRedLabel.AutoSize = true;
            this.myRedLabel.Location = new System.Drawing.Point(3, 70);
            this.myRedLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myRedLabel.Name = "myRedLabel";
            this.myRedLabel.Size = new System.Drawing.Size(46, 14);
            this.myRedLabel.TabIndex = 5;
            this.myRedLabel.Text = "Red key";
            // 
            // myRecordingPage
            // 
            this.myRecordingPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myRecordingPage.Controls.Add(this.myRecordingGroupBox);
            this.myRecordingPage.Location = new System.Drawing.Point(4, 27);
            this.myRecordingPage.Name = "myRecordingPage";
            this.myRecordingPage.Padding = new System.Windows.Forms.Padding(3);
            this.myRecordingPage.Size = new System.Drawing.Size(400, 382);
            this.myRecordingPage.TabIndex = 6;
            this.myRecordingPage.Text = "Recording";
            // 
            // myRecordingGroupBox
            // 
            this.myRecordingGroupBox.Controls.Add(this.myRecordPathTextBox);
            this.myRecordingGroupBox.Controls.Add(this.myRecordPathLabel);
            this.myRecordingGroupBox.Controls.Add(this.myRecordPathBrowseButton);
            this.myRecordingGroupBox.Controls.Add(this.myEnableRecordingCheckBox);
            this.myRecordingGroupBox.Location = new System.Drawing.Point(6, 15);
            this.myRecordingGroupBox.Name = "myRecordingGroupBox";
            this.myRecordingGroupBox.Size = new System.Drawing.Size(388, 151);
            this.myRecordingGroupBox.TabIndex = 0;
            this.myRecordingGroupBox.TabStop = false;
            this.myRecordingGroupBox.Text = "Call Recording";
            // 
            // myRecordPathTextBox
            // 
            this.myRecordPathTextBox.Location = new System.Drawing.Point(16, 84);
            this.myRecordPathTextBox.Name = "myRecordPathTextBox";
            this.myRecordPathTextBox.ReadOnly = true;
            this.myRecordPathTextBox.Size = new System.Drawing.Size(340, 20);
            this.myRecordPathTextBox.TabIndex = 3;
            this.myRecordPathTextBox.TextChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myRecordPathLabel
            // 
            this.myRecordPathLabel.AutoSize = true;
            this.myRecordPathLabel.Location = new System.Drawing.Point(13, 68);
            this.myRecordPathLabel.Name = "myRecordPathLabel";
            this.myRecordPathLabel.Size = new System.Drawing.Size(87, 14);
            this.myRecordPathLabel.TabIndex = 2;
            this.myRecordPathLabel.Text = "Recording folder";
            // 
            // myRecordPathBrowseButton
            // 
            this.myRecordPathBrowseButton.Location = new System.Drawing.Point(281, 110);
            this.myRecordPathBrowseButton.Name = "myRecordPathBrowseButton";
            this.myRecordPathBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.myRecordPathBrowseButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myRecordPathBrowseButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myRecordPathBrowseButton.TabIndex = 1;
            this.myRecordPathBrowseButton.Text = "Browse";
            this.myRecordPathBrowseButton.UseVisualStyleBackColor = true;
            this.myRecordPathBrowseButton.Click += new System.EventHandler(this.onBrowseRecordPathClick);
            // 
            // myEnableRecordingCheckBox
            // 
            this.myEnableRecordingCheckBox.AutoSize = true;
            this.myEnableRecordingCheckBox.Location = new System.Drawing.Point(16, 30);
            this.myEnableRecordingCheckBox.Name = "myEnableRecordingCheckBox";
            this.myEnableRecordingCheckBox.Size = new System.Drawing.Size(126, 18);
            this.myEnableRecordingCheckBox.TabIndex = 0;
            this.myEnableRecordingCheckBox.Text = "Enable call recording";
            this.myEnableRecordingCheckBox.UseVisualStyleBackColor = true;
            this.myEnableRecordingCheckBox.CheckedChanged += new System.EventHandler(this.onCallRecordingEnable);
            // 
            // myAdminPage
            // 
            this.myAdminPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myAdminPage.Controls.Add(this.myAdminMakeFileGroupBox);
            this.myAdminPage.Location = new System.Drawing.Point(4, 27);
            this.myAdminPage.Name = "myAdminPage";
            this.myAdminPage.Padding = new System.Windows.Forms.Padding(3);
            this.myAdminPage.Size = new System.Drawing.Size(400, 382);
            this.myAdminPage.TabIndex = 7;
            this.myAdminPage.Text = "Admin";
            // 
            // myAdminMakeFileGroupBox
            // 
            this.myAdminMakeFileGroupBox.Controls.Add(this.myMakeRegFileButton);
            this.myAdminMakeFileGroupBox.Location = new System.Drawing.Point(6, 18);
            this.myAdminMakeFileGroupBox.Name = "myAdminMakeFileGroupBox";
            this.myAdminMakeFileGroupBox.Size = new System.Drawing.Size(391, 67);
            this.myAdminMakeFileGroupBox.TabIndex = 1;
            this.myAdminMakeFileGroupBox.TabStop = false;
            this.myAdminMakeFileGroupBox.Text = "Generate configuration file";
            // 
            // myMakeRegFileButton
            // 
            this.myMakeRegFileButton.Location = new System.Drawing.Point(19, 27);
            this.myMakeRegFileButton.Name = "myMakeRegFileButton";
            this.myMakeRegFileButton.Size = new System.Drawing.Size(139, 22);
            this.myMakeRegFileButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myMakeRegFileButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myMakeRegFileButton.TabIndex = 0;
            this.myMakeRegFileButton.Text = "Export configuration";
            this.myMakeRegFileButton.UseVisualStyleBackColor = true;
            this.myMakeRegFileButton.Click += new System.EventHandler(this.onMakeRegFileClick);
            // 
            // myDeveloperPage
            // 
            this.myDeveloperPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(235)))));
            this.myDeveloperPage.Controls.Add(this.myRtpStats);
            this.myDeveloperPage.Location = new System.Drawing.Point(4, 27);
            this.myDeveloperPage.Name = "myDeveloperPage";
            this.myDeveloperPage.Padding = new System.Windows.Forms.Padding(3);
            this.myDeveloperPage.Size = new System.Drawing.Size(400, 382);
            this.myDeveloperPage.TabIndex = 3;
            this.myDeveloperPage.Text = "Developer";
            // 
            // myRtpStats
            // 
            this.myRtpStats.AutoSize = true;
            this.myRtpStats.Location = new System.Drawing.Point(6, 6);
            this.myRtpStats.Name = "myRtpStats";
            this.myRtpStats.Size = new System.Drawing.Size(84, 24);
            this.myRtpStats.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myRtpStats.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myRtpStats.TabIndex = 0;
            this.myRtpStats.Text = "RTP Statistics";
            this.myRtpStats.UseVisualStyleBackColor = true;
            this.myRtpStats.Click += new System.EventHandler(this.onRtpStats);
            // 
            // myTransparencyLabel
            // 
            this.myTransparencyLabel.AutoSize = true;
            this.myTransparencyLabel.Location = new System.Drawing.Point(8, 140);
            this.myTransparencyLabel.Margin = new System.Windows.Forms.Padding(3, 20, 3, 0);
            this.myTransparencyLabel.Name = "myTransparencyLabel";
            this.myTransparencyLabel.Size = new System.Drawing.Size(110, 13);
            this.myTransparencyLabel.TabIndex = 5;
            this.myTransparencyLabel.Text = "Window transparency";
            // 
            // myTransparencyTrackbar
            // 
            this.myTransparencyTrackbar.LargeChange = 10;
            this.myTransparencyTrackbar.Location = new System.Drawing.Point(8, 156);
            this.myTransparencyTrackbar.Maximum = 100;
            this.myTransparencyTrackbar.Minimum = 30;
            this.myTransparencyTrackbar.Name = "myTransparencyTrackbar";
            this.myTransparencyTrackbar.Size = new System.Drawing.Size(204, 45);
            this.myTransparencyTrackbar.TabIndex = 6;
            this.myTransparencyTrackbar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.myTransparencyTrackbar.Value = 30;
            this.myTransparencyTrackbar.ValueChanged += new System.EventHandler(this.onTransparencyChanged);
            // 
            // myButtonPanel
            // 
            this.myButtonPanel.AutoSize = true;
            this.myButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myButtonPanel.Controls.Add(this.myApplyButton);
            this.myButtonPanel.Controls.Add(this.myCancelButton);
            this.myButtonPanel.Controls.Add(this.myOkButton);
            this.myButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.myButtonPanel.Location = new System.Drawing.Point(170, 441);
            this.myButtonPanel.Name = "myButtonPanel";
            this.myButtonPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.myButtonPanel.Size = new System.Drawing.Size(243, 34);
            this.myButtonPanel.TabIndex = 1;
            // 
            // myApplyButton
            // 
            this.myApplyButton.Enabled = false;
            this.myApplyButton.Location = new System.Drawing.Point(165, 8);
            this.myApplyButton.Name = "myApplyButton";
            this.myApplyButton.Size = new System.Drawing.Size(75, 23);
            this.myApplyButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myApplyButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myApplyButton.TabIndex = 2;
            this.myApplyButton.Text = "Apply";
            this.myApplyButton.UseVisualStyleBackColor = true;
            this.myApplyButton.Click += new System.EventHandler(this.onApply);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Location = new System.Drawing.Point(84, 8);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(75, 23);
            this.myCancelButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myCancelButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myCancelButton.TabIndex = 1;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancel);
            // 
            // myOkButton
            // 
            this.myOkButton.Location = new System.Drawing.Point(3, 8);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(75, 23);
            this.myOkButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myOkButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myOkButton.TabIndex = 0;
            this.myOkButton.Text = "Ok";
            this.myOkButton.UseVisualStyleBackColor = true;
            this.myOkButton.Click += new System.EventHandler(this.onOk);
            // 
            // myPreferredCodecLabel
            // 
            this.myPreferredCodecLabel.AutoSize = true;
            this.myPreferredCodecLabel.Location = new System.Drawing.Point(3, 166);
            this.myPreferredCodecLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myPreferredCodecLabel.Name = "myPreferredCodecLabel";
            this.myPreferredCodecLabel.Size = new System.Drawing.Size(86, 14);
            this.myPreferredCodecLabel.TabIndex = 11;
            this.myPreferredCodecLabel.Text = "Preferred codec";
            // 
            // myPreferredCodecCombo
            // 
            this.myPreferredCodecCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myPreferredCodecCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myPreferredCodecCombo.FormattingEnabled = true;
            this.myPreferredCodecCombo.Location = new System.Drawing.Point(125, 163);
            this.myPreferredCodecCombo.Name = "myPreferredCodecCombo";
            this.myPreferredCodecCombo.Size = new System.Drawing.Size(197, 22);
            this.myPreferredCodecCombo.TabIndex = 12;
            this.myPreferredCodecCombo.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // Settings
            // 
            this.AcceptButton = this.myOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 498);
            this.Controls.Add(this.myTabControl);
            this.Controls.Add(this.myButtonPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onFormClosing);
            this.Load += new System.EventHandler(this.onLoad);
            this.Controls.SetChildIndex(this.myButtonPanel, 0);
            this.Controls.SetChildIndex(this.myTabControl, 0);
            this.myTabControl.ResumeLayout(false);
            this.myGeneralPage.ResumeLayout(false);
            this.myGeneralPage.PerformLayout();
            this.myLanguageGroupBox.ResumeLayout(false);
            this.myLanguageGroupBox.PerformLayout();
            this.myLanguageLayoutPanel.ResumeLayout(false);
            this.myUiOptionsGroupbox.ResumeLayout(false);
            this.myUiOptionsGroupbox.PerformLayout();
            this.myGeneralLayoutPanel.ResumeLayout(false);
            this.myGeneralLayoutPanel.PerformLayout();
            this.myAudioPage.ResumeLayout(false);
            this.myAudioPage.PerformLayout();
            this.myVoiceOutGroupbox.ResumeLayout(false);
            this.myVoiceOutGroupbox.PerformLayout();
            this.myVoiceLayoutPanel.ResumeLayout(false);
            this.myVoiceLayoutPanel.PerformLayout();
            this.myInputLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).EndInit();
            this.myOutputLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).EndInit();
            this.myVoiceAdvancedGroupbox.ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.PerformLayout();
            this.myRingPage.ResumeLayout(false);
            this.myRingPage.PerformLayout();
            this.myRingOutGroupbox.ResumeLayout(false);
            this.myRingOutGroupbox.PerformLayout();
            this.myRingerLayoutPanel.ResumeLayout(false);
            this.myRingerLayoutPanel.PerformLayout();
            this.myRingOutLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myRingOutPicturebox)).EndInit();
            this.myRingtonePanel.ResumeLayout(false);
            this.myRingtonePanel.PerformLayout();
            this.myLoginProfilePage.ResumeLayout(false);
            this.myLoginProfilePage.PerformLayout();
            this.myLoginProfileGroupbox.ResumeLayout(false);
            this.myLoginProfileGroupbox.PerformLayout();
            this.myLoginLayoutPanel.ResumeLayout(false);
            this.myLoginLayoutPanel.PerformLayout();
            this.myHotkeyPage.ResumeLayout(false);
            this.myPasteGroupbox.ResumeLayout(false);
            this.myPasteGroupbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myExternalUpDown)).EndInit();
            this.myHotkeyGroupbox.ResumeLayout(false);
            this.myHotkeyPanel.ResumeLayout(false);
            this.myHotkeyPanel.PerformLayout();
            this.myRecordingPage.ResumeLayout(false);
            this.myRecordingGroupBox.ResumeLayout(false);
            this.myRecordingGroupBox.PerformLayout();
            this.myAdminPage.ResumeLayout(false);
            this.myAdminMakeFileGroupBox.ResumeLayout(false);
            this.myDeveloperPage.ResumeLayout(false);
            this.myDeveloperPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTransparencyTrackbar)).EndInit();
            this.myButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Any ring test still playing is stopped first, whatever the reason for closing.
        /// </summary>
        private void onFormClosing(object sender, FormClosingEventArgs e)
        {
            // Make sure to turn off media if still enabled
            Media.getInstance().stopRingTest();

            // When the user closes the window, the close is cancelled and the form is hidden, so
            // the same instance and its state are reused by makeVisible. Closes for other reasons
            // go ahead normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                myApplyButton.Enabled = false;
            }
        }

        private void onOk(object sender, EventArgs e)
        {
			// Changes are applied only when Apply is enabled, meaning at least one change handler
			// has fired since the last load or apply.
			if (myApplyButton.Enabled)
			{
				applyChanges();
			}
            SimulateClose();
            // Apply is disabled after applyChanges, because the login profile reload inside it
            // enables Apply again.
            myApplyButton.Enabled = false;
            Media.getInstance().stopRingTest();
		}

        private void onCancel(object sender, EventArgs e)
        {
            // init then reloads every tab from storage, which discards the edits; Apply is
            // disabled afterwards because that reload fires change events.
            SimulateClose();
			// Cancel UI changes
			init();
            myApplyButton.Enabled = false;
            Media.getInstance().stopRingTest();
		}

        private void onRtpStats(object sender, EventArgs e)
        {
            // A new viewer window is opened on each click.
            myQos = new QosViewer();
            myQos.Show();
        }

        private void onLoad(object sender, EventArgs e)
        {
            // Restores the location saved by doBeforeShutdown. Apply is then disabled in case
            // restoring settings raised change events.
            FormUtil.loadAndApplySettings(this, FormUtil.LOCATION);
            myApplyButton.Enabled = false;
        }

        private void onBrowseFile(object sender, EventArgs e)
        {
            // The filter string comes from the language resources, and its first entry is
            // preselected.
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.Filter = Language.getInstance().getString("Settings.OpenDialog.FilterAll");
            dialog.FilterIndex = 1;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Setting the text raises TextChanged, which enables Apply; the file is validated
				// only when applyAudio runs.
				myFilenameTextbox.Text = dialog.FileName;
				ourLogger.Debug($"Ring file selected={dialog.FileName}");
				// Check the correct media file extension is entered
				if (myFilenameTextbox.Text.EndsWith(".mid", StringComparison.OrdinalIgnoreCase) ||
					myFilenameTextbox.Text.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase)
					)
				{
					// Only .mid and .mp3 files show this information message; .wav and other
					// extensions do not.
					MessageBox.Show(Language.getInstance().getString("Settings.FilePlayer.Information"),
						Language.getInstance().getString("Settings.FilePlayer.Title"),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
        }

		private void onProfileChange(object sender, EventArgs e)
		{
			// Reloads myLoginInfo from the chosen profile and fills the fields from it. Any
			// unsaved edits to the profile shown before are lost.
			int loginProfileIndex = myProfileNameComboBox.SelectedIndex;
			myLoginInfo.load(loginProfileIndex);
			setLoginFields();
		}

        private void onApply(object sender, EventArgs e)
        {
            // Apply is disabled after the changes are applied, because applying reloads the login
            // controls and their events enable it again.
            applyChanges();
            myApplyButton.Enabled = false;
            Media.getInstance().stopRingTest();
		}

        private void onUseFileRingtone(object sender, EventArgs e)
        {
            // Runs on Click and stores the choice at once, without waiting for Apply or Cancel.
            // The CheckedChanged handler separately enables Apply.
            Properties.setProperty(Properties.MEDIA_KEY, "UseWaveMelody", myUseWaveCheckbox.Checked);
            if (myUseWaveCheckbox.Checked)
            {
                myFilenameBrowseButton.Enabled = true;
                myFilenameTextbox.Enabled = true;
            }
            else
            {
                myFilenameBrowseButton.Enabled = false;
                myFilenameTextbox.Enabled = false;
            }
        }

        private void onRingTest(object sender, EventArgs e)
        {
			string filename;
			// The filename is passed only when the file ringtone box is checked; otherwise null is
			// passed.
			if (myUseWaveCheckbox.Checked)
			{
				filename = myFilenameTextbox.Text;
			}
			else
			{
				// Play from registry settings
				filename = null;
			}
            // The selected index of the ring combo box is passed as the device, which lines up
            // with the output device list it was filled from. With no selection, -1 is passed.
            Media.getInstance().startRingTest(1, 5, true, myRingOutCombobox.SelectedIndex, filename);
        }

        private void onTransparencyChanged(object sender, EventArgs e)
        {
		}


		/// <summary>
		/// Turns the dependent length and prefix controls on or off, then marks the form as
		/// changed.
		/// </summary>
		private void onExternalChecked(object sender, EventArgs e)
		{
			myExternalUpDown.Enabled = myIdentifyExternalCheckBox.Checked;
			myExternalPrefixTextbox.Enabled = myIdentifyExternalCheckBox.Checked;
			myApplyButton.Enabled = true;
		}

		/// <summary>
		/// Shared handler attached to nearly every editable control. Its only effect is to mark the
		/// form as changed by enabling Apply.
		/// </summary>
		private void onActivateApply(object sender, EventArgs e)
        {
			myApplyButton.Enabled = true;
		}

        /// <summary>
        /// This is a separate method so that initRecording can detach just this handler while it
        /// loads the checkbox.
        /// </summary>
        private void onCallRecordingEnable(object sender, EventArgs e)
        {
            onActivateApply(sender, e);
        }

        private void onBrowseRecordPathClick(object sender, EventArgs e)
        {
            // The dialog's root is the desktop. Only a confirmed choice changes the read-only path
            // textbox, and that change enables Apply.
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            ourLogger.Debug("Browse folder is="+Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                myRecordPathTextBox.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Creating the file is handed off entirely to SettingsBackup and does not depend on Apply.
        /// </summary>
        private void onMakeRegFileClick(object sender, EventArgs e)
        {
            SettingsBackup.makeRegFile();
        }
    }
}
