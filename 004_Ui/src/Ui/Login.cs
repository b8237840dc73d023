/*
 * Runs the login dialog: it loads a stored login profile into the form, lets the user edit
 * credentials, PBX address, network adapter, ports, codec and transport, and then starts the
 * session login. The constructor initialises the network layer, builds the controls, forces
 * creation of the window handle, fills the controls from LoginInfo in init and subscribes to the
 * Session login and connection events. doLogin either logs in directly from a saved profile or
 * shows the dialog; onOkClick copies the fields back with getFields, saves the profile and logs
 * in. A five-second timer opens a Connecting window if no answer has arrived by then. Results
 * arrive on another thread and are marshalled to the UI thread in loginResultHandler, which either
 * opens the main window or reports the error and shows the dialog again.
 */
namespace Ui
{
    using System;
    using System.Net;
    using System.Windows.Forms;
    using App;
    using Microsoft.Win32;
    using Elderix.Suite.GuiLib;
    using NLog;
    using System.Threading;
    using System.Net.Sockets;
    using System.Drawing;
    using System.Collections.Generic;
    using Elderix.Suite.GuiLib.DevX;
    using System.Net.NetworkInformation;

    /// <summary>
    /// The form stays alive until a login succeeds or the user cancels. Closing it without a
    /// successful login stops the whole application (see OnClosed).
    /// </summary>
    public class Login : ASuiteForm
    {
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        private static int COMPACT_HEIGHT = 175;
        private static int EXTENDED_HEIGHT = 443;
        /// <summary>
        /// Set only by a Succeed result. OnClosed reads it to decide whether closing the dialog
        /// ends the application.
        /// </summary>
        private bool myValidLogin;
        /// <summary>
        /// Stays false until the constructor has finished. While it is false, onProfileChange
        /// ignores the SelectedIndexChanged events that init raises while it fills the profile
        /// combo.
        /// </summary>
        private bool myStartFlag = false;
        /// <summary>
        /// True while setFields writes into the controls, so onUseSecureConnectionChange keeps the
        /// profile's transport protocol instead of overwriting it.
        /// </summary>
        private bool myProgrammaticChange;
        /// <summary>
        /// The one LoginInfo instance that the form edits. onProfileChange reloads it in place,
        /// getFields writes into it, and it is passed to Session and to the connection settings
        /// dialog.
        /// </summary>
        private LoginInfo myLoginInfo;
        /// <summary>
        /// The last Connecting window opened by onConnectTimeout. loginResultHandler and
        /// onLostConnection check it.
        /// </summary>
        private Connecting myConnectingForm;
        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread. Whichever comes first, the login result
        /// or the timeout, stops it and sets it to null.
        /// </summary>
        private System.Timers.Timer myConnectTimer;

        private System.Windows.Forms.Panel myCredentialsPanel;
        private System.Windows.Forms.Panel myOptionsPanel;
        private System.Windows.Forms.Panel myAdvancedPanel;
        private Elderix.Suite.GuiLib.ALabel myPbxAddressLabel;
        private Elderix.Suite.GuiLib.ATextBox myPbxAddressTextbox;
        private Elderix.Suite.GuiLib.AButton myOkButton;
        private Elderix.Suite.GuiLib.AButton myCancelButton;
        private Elderix.Suite.GuiLib.AButton myAdvancedButton;
        private Elderix.Suite.GuiLib.ATextBox myPhoneNumberTextbox;
        private Elderix.Suite.GuiLib.ATextBox myPinTextbox;
        private Elderix.Suite.GuiLib.ALabel myPhoneNumberLabel;
        private Elderix.Suite.GuiLib.ACheckBox mySaveCheckbox;
        private Elderix.Suite.GuiLib.ALabel myPinLabel;
        private Elderix.Suite.GuiLib.AButton myHelpButton;
        private System.Windows.Forms.FlowLayoutPanel myButtonPanel;
        private Elderix.Suite.GuiLib.ALabel myProfileNameLabel;
        private Elderix.Suite.GuiLib.ATextBox myProfileNameTextbox;
        private Elderix.Suite.GuiLib.ALabel myCurrentProfileLabel;
        private Elderix.Suite.GuiLib.AComboBox myProfileNameComboBox;
        private Elderix.Suite.GuiLib.AComboBox myNetworkAdapterCombo;
        private Elderix.Suite.GuiLib.ALabel myNetworkAdapterLabel;
        private System.Windows.Forms.HelpProvider myHelpProvider;
        private System.Windows.Forms.Panel myProfilePanel;
        private System.Windows.Forms.Panel myNetworkAdapterPanel;
        private Elderix.Suite.GuiLib.ACheckBox myAutomaticNicCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myDefaultPortsCheckBox;
        private System.Windows.Forms.Panel myPortSettingsPanel;
        private Elderix.Suite.GuiLib.ACheckBox myRportCheckBox;
        private Elderix.Suite.GuiLib.ALabel myRtpPortLabel;
        private Elderix.Suite.GuiLib.ALabel mySipPortLabel;
        private Elderix.Suite.GuiLib.ATextBox myRtpPortTextbox;
        private Elderix.Suite.GuiLib.ATextBox mySipPortTextbox;
        private System.Windows.Forms.FlowLayoutPanel myLayoutPanel;
        private System.Windows.Forms.GroupBox myGroupBox;
        private Elderix.Suite.GuiLib.AButton myConnectionSettingsButton;
        private Elderix.Suite.GuiLib.ACheckBox mySecureConnectionCheckBox;
        private Elderix.Suite.GuiLib.ALabel myPreferredCodecLabel;
        private Elderix.Suite.GuiLib.AComboBox myPreferredCodecCombo;
        private System.ComponentModel.Container components = null;

        public Login()
            : base(FormManager.getInstance().getFormManager())
        {
            // Stays false until every step in the try block has run. The finally block uses it to
            // dispose the half-built form, and the exception still propagates to the caller.
            bool success = false;

            try
            {
                //Documentation says init must be called on the main thread, the event handlers will be called
                //from a different thread. Have to make sure successful calls are made before the event handlers
                // cause the GUI to move.
                Network.getInstance().init();

                myStartFlag = false;
                InitializeComponent();
                // Reading Handle forces the window handle to be created before the form is shown.
                // InvokeRequired and BeginInvoke in the Session event handlers need this to
                // marshal calls that arrive from other threads.
                IntPtr handle = this.Handle;
                init();
                
                globalizeText();
                // Set only after init and globalizeText, so profile combo changes made during
                // setup do not reach onProfileChange.
                myStartFlag = true;
                myProgrammaticChange = false;
                success = true;
                
            }
            finally
            {
                if (!success)
                {
                    // Dispose immediately when something went wrong.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Always returns true. When there is a single valid profile that has the save flag set and
        /// a non-empty phone number, the login starts without the dialog ever being shown. If that
        /// login fails, loginResultHandler shows the dialog afterwards.
        /// </summary>
        public bool doLogin()
        {
            // The profile selector lives in myLayoutPanel, so the extended section is shown only
            // when there is more than one profile to choose from. Otherwise it is hidden and the
            // form shrinks by the panel's height.
            if (LoginInfo.getValidProfileCount() > 1)
            {
                myLayoutPanel.Visible = true;
            }
            else
            {
                myLayoutPanel.Visible = false;
                this.Height = this.Height - myLayoutPanel.Height;

                // One valid profile
                LoginInfo info = myLoginInfo;
                if (info.storeThem && info.phoneNumber.Length > 0)
                {
                    // no gui, direct login
                    myConnectTimer = new System.Timers.Timer();
                    myConnectTimer.Elapsed += new System.Timers.ElapsedEventHandler(connectTimeout);
                    myConnectTimer.Interval = 5000;
                    myConnectTimer.Start();

                    Network.getInstance().setSelectedInterface(myLoginInfo.nicIndex);
                    Network.getInstance().setDestination(myLoginInfo.getPbxAddress());

                    App.Session.getInstance().doLogin(myLoginInfo);
                    return true;
                }
            }

            // No auto-login (no phone number or PIN code), show the dialog
            this.Show();
            BringFormToFront(true);
            // Focus goes to the first empty field, phone number before PIN, and to the OK button
            // when both are filled.
            if (myPhoneNumberTextbox.Text.Length == 0)
            {
                myPhoneNumberTextbox.Select();
            }
            else if (myPinTextbox.Text.Length == 0)
            {
                myPinTextbox.Select();
            }
            else
            {
                myOkButton.Select();
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Hides the form first. Unless a login succeeded, it then stops the application, so Cancel
        /// and the window's close box both end the program. Finally it detaches the Session
        /// handlers that init attached. Removal works with fresh delegate instances because
        /// delegates that have the same target and method compare equal.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.Hide();

            if (!myValidLogin)
            {
                MileTraContext.getInstance().stopApplication();
            }

            Session.getInstance().onLoginResult -= new Session.LoginResultHandler(loginResultHandler);
            Session.getInstance().onConnectionLost -= new Session.ConnectionLostHandler(onLostConnection);
        }

        /// <summary>
        /// Order matters here. The profile combo is filled before myLoginInfo exists, which is why
        /// myStartFlag guards onProfileChange. The adapter combo must be filled before setFields so
        /// that its index mapping is valid. The Session events are subscribed last.
        /// </summary>
        private void init()
        {
            IntPtr handle = this.Handle;
            myHelpProvider.HelpNamespace = Language.getInstance().getOnlineHelpFilename();
            myHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            myHelpProvider.SetHelpKeyword(this, OnlineHelpRef.LOGIN);

            ourLogger.Info("Filename of online help= " + myHelpProvider.HelpNamespace);

            handleConfigFileInfo();
            
            // Fill the profile combo box
            String[] profileNames = LoginInfo.getAllProfileNames();
            myProfileNameComboBox.Items.Clear();
            myProfileNameComboBox.Items.AddRange(profileNames);
            Exception exception = null;
            try
            {
                // An out-of-range stored index throws from SelectedIndex. The catch block then
                // falls back to the first profile and logs the bad index.
                myProfileNameComboBox.SelectedIndex = LoginInfo.getCurrentProfileIndex();
            }
            catch(Exception e)
            {
                exception = e;
                myProfileNameComboBox.SelectedIndex = 0;
                ourLogger.Warn("Profile index out of range=" + LoginInfo.getCurrentProfileIndex() + ", " + exception.ToString());
            }

            // Fill the network adapter combo box
            myNetworkAdapterCombo.Items.Add(Language.getInstance().getString("Login.Combobox.NetworkDefault"));
            foreach (Network.Adapter nic in Network.getInstance().getInterfaceList())
            {
                myNetworkAdapterCombo.Items.Add(nic.description);
            }
            myNetworkAdapterCombo.SelectedIndex = 0;


            LoginInfo info = new LoginInfo();
            myLoginInfo = info;
            info.load();
            setFields();
            myValidLogin = false;

            myPreferredCodecCombo.Items.Clear();
            myPreferredCodecCombo.Items.Add("PCMA");
            myPreferredCodecCombo.Items.Add("PCMU");
            // The combo order fixes the mapping: index 0 is PCMA, chosen when aLaw is true, and
            // index 1 is PCMU. getFields reads it back the same way.
            int index = myLoginInfo.aLaw == true ? 0 : 1;
            myPreferredCodecCombo.SelectedIndex = index;

            // The setting defaults to true when it is absent. In that case the adapter panel is
            // hidden and both the form and the layout panel shrink by its height (28 px in the
            // designer).
            bool autoDetect = Common.Properties.getProperty(Common.Properties.APP_KEY, "AutoDetectIP", true).toBool();
            if (autoDetect)
            {
                myNetworkAdapterPanel.Visible = false;
                this.Height = this.Height - myNetworkAdapterPanel.Height;
                myLayoutPanel.Height = myLayoutPanel.Height - myNetworkAdapterPanel.Height;
                myAutomaticNicCheckbox.Checked = true;
            }
            else
            {
                myNetworkAdapterPanel.Visible = true;
                myAutomaticNicCheckbox.Checked = false;
            }

            if (myLoginInfo.UseDefaultPorts)
            {
                myPortSettingsPanel.Visible = false;
                this.Height = this.Height - myPortSettingsPanel.Height;
                myLayoutPanel.Height = myLayoutPanel.Height - myPortSettingsPanel.Height;
            }
            else
            {
                myPortSettingsPanel.Visible = true;
                // In a FlowLayoutPanel, SendToBack moves a control to the end of the Controls
                // order, which is also the flow order. Calling it on the port panel and then on
                // the advanced panel keeps the port fields directly above the advanced checkboxes.
                myPortSettingsPanel.SendToBack();
                myAdvancedPanel.SendToBack();
            }

            Session.getInstance().onLoginResult += new Session.LoginResultHandler(loginResultHandler);
            Session.getInstance().onConnectionLost += new Session.ConnectionLostHandler(onLostConnection);
        }

        /// <summary>
        /// Checks the stored passwords first. It then migrates an old autorun flag from the UI
        /// registry key: a true value records the executable path under the autorun key, a false
        /// value removes that entry, and either way the old value is deleted. Any registry or
        /// property error is only logged, so the login dialog still opens.
        /// </summary>
        private void handleConfigFileInfo()
        {
            RegistryKey key = null;
            Exception ex = null;
            LoginInfo.checkPasswordsInClearText();
            try
            {
                // Opened writable because DeleteValue below needs write access. A missing key
                // returns null and skips the migration.
                key = Registry.CurrentUser.OpenSubKey(Common.Properties.UI_KEY, true);

                if (null != key)
                {
                    object value = key.GetValue(SettingsKeys.UiAutoRun);

                    //Upgrade from previous versions
                    if (null != value)
                    {
                        bool ans = Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.UiAutoRun, "false").toBool();

                        if (ans)
                        {
                            Common.Properties.setProperty(Common.Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, Application.ExecutablePath);
                        }
                        else
                        {
                            //If the user decides to remove it, also remove the property 
                            Common.Properties.removeProperty(Common.Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp);
                        }
                        key.DeleteValue(SettingsKeys.UiAutoRun);

                        ourLogger.Debug("Update of autorun key: " + SettingsKeys.UiAutoRun);
                    }

                    key.Close();
                }
            }
            catch (Exception e)
            {
                ex = e;
                ourLogger.Warn(ex.ToString());
            }

            bool auto = Common.Properties.getProperty(Common.Properties.UI_KEY, "UiAutoRun", "", Common.Properties.ReadBehaviour.DoNotCreateKey).toBool();
        }

        private void globalizeText()
        {
            Text = Language.getInstance().getString("Login.Title");
            myGroupBox.Text = Language.getInstance().getString("Login.Groupbox.Title");
            myCurrentProfileLabel.Text = Language.getInstance().getString("Login.Label.CurrentProfile");
            myProfileNameLabel.Text = Language.getInstance().getString("Login.Label.ProfileName");
            myPhoneNumberLabel.Text = Language.getInstance().getString("Login.Label.PhoneNumber");
            myPinLabel.Text = Language.getInstance().getString("Login.Label.PinCode");
            myPbxAddressLabel.Text = Language.getInstance().getString("Login.Label.PbxAddress");
            myNetworkAdapterLabel.Text = Language.getInstance().getString("Login.Label.NetworkAdapter");
            myPreferredCodecLabel.Text = Language.getInstance().getString("Login.Label.PreferredCodec");
            myAutomaticNicCheckbox.Text = Language.getInstance().getString("Login.Checkbox.NicSelect");
            mySipPortLabel.Text = Language.getInstance().getString("Login.Label.SipPort");
            myRtpPortLabel.Text = Language.getInstance().getString("Login.LabelRtpPort");
            myRportCheckBox.Text = Language.getInstance().getString("Login.Checkbox.UseRport");	
            myDefaultPortsCheckBox.Text = Language.getInstance().getString("Login.Checkbox.UseDefaultPorts");
            mySaveCheckbox.Text = Language.getInstance().getString("Login.Checkbox.SavePin");
            mySecureConnectionCheckBox.Text = Language.getInstance().getString("Login.Checkbox.UseSecureConnection");
            // Chooses the toggle button's caption from the current visibility. Later changes are
            // handled by onAdvancedVisibleChanged.
            if (myAdvancedPanel.Visible)
            {
                myAdvancedButton.Text = Language.getInstance().getString("Login.Button.Basic");                
            }
            else
            {
                myAdvancedButton.Text = Language.getInstance().getString("Login.Button.Advanced");
            }
            myOkButton.Text = Language.getInstance().getString("Login.Button.Ok");
            myCancelButton.Text = Language.getInstance().getString("Login.Button.Cancel");
            myHelpButton.Text = Language.getInstance().getString("Login.Button.Help");
            myConnectionSettingsButton.Text = Language.getInstance().getString("Login.Button.ConnectionSettings");
        }

        /// <summary>
        /// Session may raise this on a worker thread. The first call re-posts itself to the UI
        /// thread with BeginInvoke and returns, and the UI-thread call then does the work. Every
        /// failure type shows a message box and falls through to Show() so the user can retry.
        /// </summary>
        private void loginResultHandler(LoginResult result)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new LoginInvokeDelegate(loginResultHandler), result);
                return;
            }

            

            // Stops the pending timeout so that a fast result does not also open a Connecting
            // window.
            if (myConnectTimer != null)
            {
                myConnectTimer.Stop();
                myConnectTimer = null;
            }

            if (myConnectingForm != null)
            {
                myConnectingForm.setLoginResult(true);
                myConnectingForm.Close();
            }

            if (result.type == LoginResult.LoginResultEnu.InvalidCredentials)
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.InvalidCredentials"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
    
            }
            else if (result.type == LoginResult.LoginResultEnu.NoValidLicense)
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.NoValidLicense"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else if (result.type == LoginResult.LoginResultEnu.NoAnswerFromPbx)
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.NoPbxAnswer"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else if (result.type == LoginResult.LoginResultEnu.NoNumber)
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.NumberNotConfigured"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else if (result.type == LoginResult.LoginResultEnu.Failed)
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.UnkownReason"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else if (result.type == LoginResult.LoginResultEnu.Succeed)
            {
                // Must be set before Close(), because Close runs OnClosed, which would otherwise
                // stop the application.
                myValidLogin = true;

                LoginInfo loginInfo = myLoginInfo;
                ourLogger.Info("Successful login for " + myLoginInfo.phoneNumber +
                     " on " + myLoginInfo.getPbxAddress() +
                     " sipPort= " + myLoginInfo.PhoneSipPort +
                     " mediaPort= " + myLoginInfo.RtpPort +
                     " rport= " + loginInfo.UseRport +
                     " transport= " + loginInfo.transportProtocol);

                // The dialog is closed before the audio test and before the main window is
                // initialised and shown. The early return skips the Show() at the end of the
                // method.
                Close();

                Media.testAudioDevices();

                Main.getInstance().init();
                Main.getInstance().Show(null, false, true);

                return;
            }
            else
            {
                ourLogger.Warn("Invalid login result");
            }

            Show();
        }

        /// <summary>
        /// Copies myLoginInfo into the controls. myProgrammaticChange is true while it runs, so the
        /// CheckedChanged handlers see the changes as coming from code.
        /// </summary>
        private void setFields()
        {
            myProgrammaticChange = true;

            myProfileNameTextbox.Text = myLoginInfo.profileName;
            myPhoneNumberTextbox.Text = myLoginInfo.phoneNumber;
            myPinTextbox.Text = myLoginInfo.pinCode;
            if (myPhoneNumberTextbox.Text.Length == 0)
            {
                myPhoneNumberTextbox.Select();
            }
            else if (myPinTextbox.Text.Length == 0)
            {
                myPinTextbox.Select();
            }
            myPbxAddressTextbox.Text = myLoginInfo.getPbxAddress();

            myDefaultPortsCheckBox.Checked = myLoginInfo.UseDefaultPorts;
            mySipPortTextbox.Text = myLoginInfo.PhoneSipPort;
            myRtpPortTextbox.Text = myLoginInfo.RtpPort;
            myRportCheckBox.Checked = myLoginInfo.UseRport;
            mySecureConnectionCheckBox.Checked = myLoginInfo.useSecureConnection;

            mySaveCheckbox.Checked = myLoginInfo.storeThem;

            int nicIndex = myLoginInfo.nicIndex;

            if (Network.getInstance().isDefault(nicIndex))
            {
                myNetworkAdapterCombo.SelectedIndex = 0;
            }
            else
            {
                try
                {
                    // Undoes the offset of one used by the adapter combo. For example, with two
                    // adapters the combo holds 3 items: stored index 1 selects item 2, and stored
                    // index 5 gives 6, which is at least 3, so the default entry is selected and a
                    // warning is logged.
                    int index = nicIndex + 1;

                    if (index < myNetworkAdapterCombo.Items.Count)
                    {
                        myNetworkAdapterCombo.SelectedIndex = index;
                    }
                    else
                    {
                        ourLogger.Warn("NIC index not within the range of found devices");
                        myNetworkAdapterCombo.SelectedIndex = 0;
                    }
                }
                catch (Exception e)
                {
                    myNetworkAdapterCombo.SelectedIndex = 0;
                    ourLogger.Warn("NIC index out of range=" + nicIndex + ", " + e.ToString());
                }
            }
            myProgrammaticChange = false;
        }

        /// <summary>
        /// The inverse of setFields. It writes every control back into myLoginInfo but does not
        /// save it; onOkClick saves only after the PBX address has resolved.
        /// </summary>
        private void getFields()
        {
            myLoginInfo.profileName = myProfileNameTextbox.Text;
            myLoginInfo.phoneNumber = myPhoneNumberTextbox.Text;
            myLoginInfo.pinCode = myPinTextbox.Text;
            myLoginInfo.setPbxAddress(myPbxAddressTextbox.Text);

            myLoginInfo.setPortSettings(myDefaultPortsCheckBox.Checked,
                                        mySipPortTextbox.Text,
                                        myRtpPortTextbox.Text,
                                        myRportCheckBox.Checked);

            var aLaw = myPreferredCodecCombo.SelectedIndex == 0 ? true : false;
            myLoginInfo.aLaw = aLaw;

            myLoginInfo.storeThem = mySaveCheckbox.Checked;

            int nicIndex;
            // Combo index 0 is stored as 0xFFFF, and any other index k is stored as k - 1. For
            // example, combo index 3 stores 2.
            if (myNetworkAdapterCombo.SelectedIndex == 0)
            {
                // This is the "default"
                nicIndex = 0xFFFF;
            }
            else
            {
                nicIndex = myNetworkAdapterCombo.SelectedIndex - 1;
            }
            myLoginInfo.nicIndex = nicIndex;
            myLoginInfo.useSecureConnection = mySecureConnectionCheckBox.Checked;
        }

        /// <summary>
        /// Resolves the text box address and then validates it. Resolution failures are logged
        /// instead of thrown: socket errors at debug level, null arguments and other errors as
        /// warnings.
        /// </summary>
        private void dump()
        {
            try
            {
                IPHostEntry pbxEntry = Dns.GetHostEntry(myPbxAddressTextbox.Text);

                validatePbxAddress(myPbxAddressTextbox.Text);
            }
            catch (SocketException socketException)
            {
                ourLogger.DebugException("Socket exception", socketException);
            }
            catch (ArgumentNullException argumentException)
            {
                ourLogger.WarnException("Null argument", argumentException);
            }
            catch (Exception exception)
            {
                ourLogger.WarnException("Caught exception", exception);
            }
        }

        /// <summary>
        /// Validates the PBX address using DNS resolution
        /// </summary>
        private bool validatePbxAddress(String pbxAddress)
        {
            IPAddress[] addresses = null;

            try
            {
                if (pbxAddress.Length > 0)
                {
                    addresses = null;

                    addresses = Dns.GetHostAddresses(pbxAddress);

                    if (addresses.Length > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                ourLogger.Warn("Invalid pbxAddress-> " + exception.ToString());
                return false;
            }

            return false;
        }

        /// <summary>
        /// Checks the ports while the dialog is still visible. It then hides the form and copies
        /// the fields, and saves and logs in only when the PBX address resolves. An empty phone
        /// number, or an address that does not resolve, shows the dialog again without starting a
        /// login.
        /// </summary>
        private void onOkClick(object sender, System.EventArgs e)
        {
            if (!validatePorts())
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.LoginError.InvalidPorts"),
                        Language.getInstance().getString("LoginError.Title"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            this.Hide();

            getFields();

            if (validatePbxAddress(myLoginInfo.getPbxAddress()))
            {
                myLoginInfo.save();

                Network.getInstance().setSelectedInterface(myLoginInfo.nicIndex);
                // Unlike the direct path in doLogin, this passes the resolved PBX IP address as
                // the destination rather than the address text.
                Network.getInstance().setDestination(myLoginInfo.getPbxIPAddress().ToString());

                if (myLoginInfo.phoneNumber.Length > 0)
                {
                    ourLogger.Info("Trying login with {0} on {1} sipPort= {2} mediaPort= {3} rport= {4} transport= {5} pbxSipPort= {6} ", myLoginInfo.phoneNumber,
                        myLoginInfo.getPbxAddress(),
                        myLoginInfo.PhoneSipPort,
                        myLoginInfo.RtpPort,
                        myLoginInfo.UseRport,
                        myLoginInfo.transportProtocol,
                        myLoginInfo.PbxSipPort);

                    Session.getInstance().doLogin(myLoginInfo);
                    // Here the timer starts after the login call, with the same 5000 ms window as
                    // in doLogin.
                    myConnectTimer = new System.Timers.Timer();
                    myConnectTimer.Elapsed += new System.Timers.ElapsedEventHandler(connectTimeout);
                    myConnectTimer.Interval = 5000;
                    myConnectTimer.Start();
                }
                else
                {
                    this.Show();
                }
            }
            else
            {
                MessageBox.Show(Language.getInstance().getString("LoginError.InvalidPbxAddress"),
                       Language.getInstance().getString("LoginError.Title"),
                       System.Windows.Forms.MessageBoxButtons.OK,
                       System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Show();
            }
        }

        /// <summary>
        /// Close runs OnClosed, and because no login has succeeded at this point, that stops the
        /// application.
        /// </summary>
        private void onCancelClick(object sender, System.EventArgs e)
        {
            Hide();
            Close();
        }

        private void onHelpClick(object sender, EventArgs e)
        {
            Help.ShowHelp(this, myHelpProvider.HelpNamespace, System.Windows.Forms.HelpNavigator.TopicId, OnlineHelpRef.LOGIN);
        }

        /// <summary>
        /// Toggles the whole extended section and changes the form height by the panel's current
        /// height. For example, with all four sub-panels visible (243 px), the form shrinks by 243
        /// and later grows by 243 again. The VisibleChanged event then updates the button caption.
        /// </summary>
        private void onAdvancedClick(object sender, System.EventArgs e)
        {
            if (myLayoutPanel.Visible == true)
            {
                myLayoutPanel.Visible = false;
                this.Height = this.Height - myLayoutPanel.Height;
            }
            else
            {
                myLayoutPanel.Visible = true;
                this.Height = myLayoutPanel.Height + this.Height;
            }
        }

        private void onAdvancedVisibleChanged(object sender, System.EventArgs e)
        {
            if (myLayoutPanel.Visible)
            {
                myAdvancedButton.Text = Language.getInstance().getString("Login.Button.Basic");
            }
            else
            {
                myAdvancedButton.Text = Language.getInstance().getString("Login.Button.Advanced");
            }
        }

        /// <summary>
        /// Reloads the shared LoginInfo from the selected profile index and refreshes every
        /// control, which discards any unsaved edits.
        /// </summary>
        private void onProfileChange(object sender, System.EventArgs e)
        {
            if (myStartFlag)
            {
                int profileIndex = myProfileNameComboBox.SelectedIndex;
                myLoginInfo.load(profileIndex);
                setFields();
            }
        }

        /// <summary>
        /// Wired to Click, which fires after the checkbox has toggled, so the persisted value is
        /// the new state. The panel is toggled from its own visibility, not from the checkbox.
        /// </summary>
        private void onAutoNic(object sender, EventArgs e)
        {
            if (myNetworkAdapterPanel.Visible)
            {
                myNetworkAdapterPanel.Visible = false;
                this.Height = this.Height - myNetworkAdapterPanel.Height;
            }
            else
            {
                myNetworkAdapterPanel.Visible = true;
                this.Height = myNetworkAdapterPanel.Height + this.Height;
                
                myPortSettingsPanel.SendToBack();
                myAdvancedPanel.SendToBack();
            }
            Common.Properties.setProperty(Common.Properties.APP_KEY, "AutoDetectIP", myAutomaticNicCheckbox.Checked);
        }

        /// <summary>
        /// Checking the box only hides the port panel. Unchecking it sets UseDefaultPorts to false
        /// on the profile and refills the port fields and the rport box from it before the user
        /// edits them.
        /// </summary>
        private void onUseDefaultPorts(object sender, EventArgs e)
        {
            if (myDefaultPortsCheckBox.Checked)
            {
                myPortSettingsPanel.Visible = false;
                this.Height = this.Height - myPortSettingsPanel.Height;
            }
            else
            {
                myPortSettingsPanel.Visible = true;
                this.Height = myPortSettingsPanel.Height + this.Height;

                myPortSettingsPanel.SendToBack();
                myAdvancedPanel.SendToBack();

                myLoginInfo.UseDefaultPorts = myDefaultPortsCheckBox.Checked;
                mySipPortTextbox.Text = myLoginInfo.PhoneSipPort;
                myRtpPortTextbox.Text = myLoginInfo.RtpPort;
                myRportCheckBox.Checked = myLoginInfo.UseRport;
            }
        }

        /// <summary>
        /// Marshalled to the UI thread like the login result. A lost connection counts as a failed
        /// login (no answer from the PBX) only while the Connecting window is visible; otherwise it
        /// is only logged.
        /// </summary>
        private void onLostConnection()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(onLostConnection));
                return;
            }

            if (myConnectingForm != null && myConnectingForm.Visible)
            {
                LoginResult result = new LoginResult(LoginResult.LoginResultEnu.NoAnswerFromPbx);
                Session.getInstance().tellAboutLogin(result);
            }

            ourLogger.Warn("Connection lost during login");

        }

        /// <summary>
        /// Validates the sip port and media port entries
        /// </summary>
        private bool validatePorts()
        {
            uint port = 0;
            try
            {
                port = uint.Parse(mySipPortTextbox.Text);
                port = uint.Parse(myRtpPortTextbox.Text);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on a timer thread when 5000 ms pass without a result. It stops the one-shot timer
        /// and hands over to onConnectTimeout, which switches to the UI thread.
        /// </summary>
        private void connectTimeout(System.Object source, System.Timers.ElapsedEventArgs e)
        {
            if (myConnectTimer != null)
            {
                myConnectTimer.Stop();
                myConnectTimer = null;
            }
            onConnectTimeout();
        }

        private void onConnectTimeout()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new connectDelegate(onConnectTimeout));
                return;
            }

            // The window is kept in myConnectingForm so that loginResultHandler can close it and
            // onLostConnection can check whether it is visible.
            Connecting conn = new Connecting();
            myConnectingForm = conn;
            conn.Show();
        }

        /// <summary>
        /// Event handler for the secure connection checkbox
        /// </summary>
        /// Make the connection settings button visible when checkbox is checked
        /// Set secure connection state according to checkbox
        private void onUseSecureConnectionChange(object sender, EventArgs e)
        {
            myConnectionSettingsButton.Visible = mySecureConnectionCheckBox.Checked;

            // Change the transport protocol of the current profile to match the connection type setting.
            // When the setting is changed programmatically, the transport protocol is left as it is.
            if (!myProgrammaticChange)
            {
                if (mySecureConnectionCheckBox.Checked)
                {
                    myLoginInfo.transportProtocol = (int)Session.TransportTypeEnum.TLS;
                }
                else
                {
                    myLoginInfo.transportProtocol = (int)Session.TransportTypeEnum.UDP;
                }
            }
        }

        /// <summary>
        /// Event handler for the connection settings button
        /// </summary>
        /// Opens the connection settings dialog
        private void onSettingsClick(object sender, EventArgs e)
        {
            // The dialog is modal and receives the form's live LoginInfo, which is written to
            // storage only through the save call in onOkClick.
            ConnectionSettings myConnectionSettings = new ConnectionSettings();
            myConnectionSettings.init(myLoginInfo);
            myConnectionSettings.ShowDialog();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The layout panel flows top-down through the profile (56 px), adapter (28 px), port (82
        /// px) and advanced (77 px) panels, which add up to its 243 px height. The show/hide
        /// handlers add or subtract exactly these heights. Event handlers are attached here, so
        /// renaming a handler means updating its line in this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.myOkButton = new Elderix.Suite.GuiLib.AButton();
            this.myCancelButton = new Elderix.Suite.GuiLib.AButton();
            this.myPhoneNumberTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myPinTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.mySaveCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myPinLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPhoneNumberLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myAdvancedButton = new Elderix.Suite.GuiLib.AButton();
            this.myOptionsPanel = new System.Windows.Forms.Panel();
            this.myProfilePanel = new System.Windows.Forms.Panel();
            this.myCurrentProfileLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myProfileNameComboBox = new Elderix.Suite.GuiLib.AComboBox();
            this.myProfileNameLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myProfileNameTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myCredentialsPanel = new System.Windows.Forms.Panel();
            this.myPbxAddressLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPbxAddressTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myAdvancedPanel = new System.Windows.Forms.Panel();
            this.myConnectionSettingsButton = new Elderix.Suite.GuiLib.AButton();
            this.mySecureConnectionCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAutomaticNicCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myDefaultPortsCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myNetworkAdapterPanel = new System.Windows.Forms.Panel();
            this.myNetworkAdapterLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myNetworkAdapterCombo = new Elderix.Suite.GuiLib.AComboBox();
            this.myPortSettingsPanel = new System.Windows.Forms.Panel();
            this.myRtpPortTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.mySipPortTextbox = new Elderix.Suite.GuiLib.ATextBox();
            this.myRportCheckBox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myRtpPortLabel = new Elderix.Suite.GuiLib.ALabel();
            this.mySipPortLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myHelpButton = new Elderix.Suite.GuiLib.AButton();
            this.myButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myHelpProvider = new System.Windows.Forms.HelpProvider();
            this.myLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myGroupBox = new System.Windows.Forms.GroupBox();
            this.myPreferredCodecLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPreferredCodecCombo = new Elderix.Suite.GuiLib.AComboBox();
            this.myOptionsPanel.SuspendLayout();
            this.myProfilePanel.SuspendLayout();
            this.myCredentialsPanel.SuspendLayout();
            this.myAdvancedPanel.SuspendLayout();
            this.myNetworkAdapterPanel.SuspendLayout();
            this.myPortSettingsPanel.SuspendLayout();
            this.myButtonPanel.SuspendLayout();
            this.myLayoutPanel.SuspendLayout();
            this.myGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // myOkButton
            // 
            this.myOkButton.AutoSize = true;
            this.myOkButton.Location = new System.Drawing.Point(56, 3);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(75, 24);
            this.myOkButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myOkButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myOkButton.TabIndex = 4;
            this.myOkButton.TabStop = false;
            this.myOkButton.Text = "Ok";
            this.myOkButton.UseVisualStyleBackColor = true;
            this.myOkButton.Click += new System.EventHandler(this.onOkClick);
            // 
            // myCancelButton
            // 
            this.myCancelButton.AutoSize = true;
            this.myCancelButton.Location = new System.Drawing.Point(137, 3);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(75, 24);
            this.myCancelButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myCancelButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myCancelButton.TabIndex = 5;
            this.myCancelButton.TabStop = false;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancelClick);
            // 
            // myPhoneNumberTextbox
            // 
            this.myPhoneNumberTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myPhoneNumberTextbox.Location = new System.Drawing.Point(102, 1);
            this.myPhoneNumberTextbox.Name = "myPhoneNumberTextbox";
            this.myPhoneNumberTextbox.Size = new System.Drawing.Size(188, 20);
            this.myPhoneNumberTextbox.TabIndex = 1;
            // 
            // myPinTextbox
            // 
            this.myPinTextbox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myPinTextbox.Location = new System.Drawing.Point(102, 27);
            this.myPinTextbox.Name = "myPinTextbox";
            this.myPinTextbox.Size = new System.Drawing.Size(188, 20);
            this.myPinTextbox.TabIndex = 2;
            this.myPinTextbox.UseSystemPasswordChar = true;
            // 
            // mySaveCheckbox
            // 
            this.mySaveCheckbox.AutoSize = true;
            this.mySaveCheckbox.Location = new System.Drawing.Point(6, 10);
            this.mySaveCheckbox.Name = "mySaveCheckbox";
            this.mySaveCheckbox.Size = new System.Drawing.Size(69, 18);
            this.mySaveCheckbox.TabIndex = 0;
            this.mySaveCheckbox.TabStop = false;
            this.mySaveCheckbox.Text = "Save PIN";
            this.mySaveCheckbox.UseVisualStyleBackColor = true;
            // 
            // myPinLabel
            // 
            this.myPinLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myPinLabel.AutoSize = true;
            this.myPinLabel.Location = new System.Drawing.Point(3, 30);
            this.myPinLabel.Name = "myPinLabel";
            this.myPinLabel.Size = new System.Drawing.Size(22, 14);
            this.myPinLabel.TabIndex = 2;
            this.myPinLabel.Text = "PIN";
            // 
            // myPhoneNumberLabel
            // 
            this.myPhoneNumberLabel.AutoSize = true;
            this.myPhoneNumberLabel.Location = new System.Drawing.Point(3, 4);
            this.myPhoneNumberLabel.Margin = new System.Windows.Forms.Padding(3);
            this.myPhoneNumberLabel.Name = "myPhoneNumberLabel";
            this.myPhoneNumberLabel.Size = new System.Drawing.Size(76, 14);
            this.myPhoneNumberLabel.TabIndex = 0;
            this.myPhoneNumberLabel.Text = "Phone number";
            // 
            // myAdvancedButton
            // 
            this.myAdvancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myAdvancedButton.AutoSize = true;
            this.myAdvancedButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.myAdvancedButton.Location = new System.Drawing.Point(218, 6);
            this.myAdvancedButton.Name = "myAdvancedButton";
            this.myAdvancedButton.Size = new System.Drawing.Size(75, 24);
            this.myAdvancedButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myAdvancedButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myAdvancedButton.TabIndex = 1;
            this.myAdvancedButton.TabStop = false;
            this.myAdvancedButton.Text = "Advanced";
            this.myAdvancedButton.UseVisualStyleBackColor = true;
            this.myAdvancedButton.Click += new System.EventHandler(this.onAdvancedClick);
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myOptionsPanel.Controls.Add(this.myAdvancedButton);
            this.myOptionsPanel.Controls.Add(this.mySaveCheckbox);
            this.myOptionsPanel.Location = new System.Drawing.Point(6, 367);
            this.myOptionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myOptionsPanel.Name = "myOptionsPanel";
            this.myOptionsPanel.Size = new System.Drawing.Size(296, 32);
            this.myOptionsPanel.TabIndex = 1;
            // 
            // myProfilePanel
            // 
            this.myProfilePanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.myProfilePanel.Controls.Add(this.myCurrentProfileLabel);
            this.myProfilePanel.Controls.Add(this.myProfileNameComboBox);
            this.myProfilePanel.Controls.Add(this.myProfileNameLabel);
            this.myProfilePanel.Controls.Add(this.myProfileNameTextbox);
            this.myProfilePanel.Location = new System.Drawing.Point(0, 0);
            this.myProfilePanel.Margin = new System.Windows.Forms.Padding(0);
            this.myProfilePanel.Name = "myProfilePanel";
            this.myProfilePanel.Size = new System.Drawing.Size(296, 56);
            this.myProfilePanel.TabIndex = 16;
            // 
            // myCurrentProfileLabel
            // 
            this.myCurrentProfileLabel.AutoSize = true;
            this.myCurrentProfileLabel.Location = new System.Drawing.Point(3, 6);
            this.myCurrentProfileLabel.Name = "myCurrentProfileLabel";
            this.myCurrentProfileLabel.Size = new System.Drawing.Size(76, 14);
            this.myCurrentProfileLabel.TabIndex = 3;
            this.myCurrentProfileLabel.Text = "Current profile";
            // 
            // myProfileNameComboBox
            // 
            this.myProfileNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myProfileNameComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myProfileNameComboBox.FormattingEnabled = true;
            this.myProfileNameComboBox.Location = new System.Drawing.Point(102, 3);
            this.myProfileNameComboBox.Name = "myProfileNameComboBox";
            this.myProfileNameComboBox.Size = new System.Drawing.Size(188, 22);
            this.myProfileNameComboBox.TabIndex = 9;
            this.myProfileNameComboBox.SelectedIndexChanged += new System.EventHandler(this.onProfileChange);
            // 
            // myProfileNameLabel
            // 
            this.myProfileNameLabel.AutoSize = true;
            this.myProfileNameLabel.Location = new System.Drawing.Point(3, 33);
            this.myProfileNameLabel.Name = "myProfileNameLabel";
            this.myProfileNameLabel.Size = new System.Drawing.Size(66, 14);
            this.myProfileNameLabel.TabIndex = 0;
            this.myProfileNameLabel.Text = "Profile name";
            // 
            // myProfileNameTextbox
            // 
            this.myProfileNameTextbox.Location = new System.Drawing.Point(102, 30);
            this.myProfileNameTextbox.Name = "myProfileNameTextbox";
            this.myProfileNameTextbox.Size = new System.Drawing.Size(188, 20);
            this.myProfileNameTextbox.TabIndex = 10;
            // 
            // myCredentialsPanel
            // 
            this.myCredentialsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myCredentialsPanel.Controls.Add(this.myPreferredCodecLabel);
            this.myCredentialsPanel.Controls.Add(this.myPreferredCodecCombo);
            this.myCredentialsPanel.Controls.Add(this.myPbxAddressLabel);
            this.myCredentialsPanel.Controls.Add(this.myPbxAddressTextbox);
            this.myCredentialsPanel.Controls.Add(this.myPhoneNumberLabel);
            this.myCredentialsPanel.Controls.Add(this.myPinLabel);
            this.myCredentialsPanel.Controls.Add(this.myPhoneNumberTextbox);
            this.myCredentialsPanel.Controls.Add(this.myPinTextbox);
            this.myCredentialsPanel.Location = new System.Drawing.Point(6, 259);
            this.myCredentialsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myCredentialsPanel.Name = "myCredentialsPanel";
            this.myCredentialsPanel.Size = new System.Drawing.Size(296, 108);
            this.myCredentialsPanel.TabIndex = 10;
            // 
            // myPbxAddressLabel
            // 
            this.myPbxAddressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myPbxAddressLabel.AutoSize = true;
            this.myPbxAddressLabel.Location = new System.Drawing.Point(3, 56);
            this.myPbxAddressLabel.Name = "myPbxAddressLabel";
            this.myPbxAddressLabel.Size = new System.Drawing.Size(70, 14);
            this.myPbxAddressLabel.TabIndex = 0;
            this.myPbxAddressLabel.Text = "PBX address";
            // 
            // myPbxAddressTextbox
            // 
            this.myPbxAddressTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.myPbxAddressTextbox.Location = new System.Drawing.Point(102, 53);
            this.myPbxAddressTextbox.Name = "myPbxAddressTextbox";
            this.myPbxAddressTextbox.Size = new System.Drawing.Size(188, 20);
            this.myPbxAddressTextbox.TabIndex = 3;
            // 
            // myAdvancedPanel
            // 
            this.myAdvancedPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.myAdvancedPanel.Controls.Add(this.myConnectionSettingsButton);
            this.myAdvancedPanel.Controls.Add(this.mySecureConnectionCheckBox);
            this.myAdvancedPanel.Controls.Add(this.myAutomaticNicCheckbox);
            this.myAdvancedPanel.Controls.Add(this.myDefaultPortsCheckBox);
            this.myAdvancedPanel.Location = new System.Drawing.Point(0, 166);
            this.myAdvancedPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myAdvancedPanel.Name = "myAdvancedPanel";
            this.myAdvancedPanel.Size = new System.Drawing.Size(296, 77);
            this.myAdvancedPanel.TabIndex = 21;
            this.myAdvancedPanel.VisibleChanged += new System.EventHandler(this.onAdvancedVisibleChanged);
            // 
            // myConnectionSettingsButton
            // 
            this.myConnectionSettingsButton.Location = new System.Drawing.Point(6, 47);
            this.myConnectionSettingsButton.Name = "myConnectionSettingsButton";
            this.myConnectionSettingsButton.Size = new System.Drawing.Size(90, 24);
            this.myConnectionSettingsButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myConnectionSettingsButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myConnectionSettingsButton.TabIndex = 21;
            this.myConnectionSettingsButton.Text = "Settings";
            this.myConnectionSettingsButton.UseVisualStyleBackColor = true;
            this.myConnectionSettingsButton.Visible = false;
            this.myConnectionSettingsButton.Click += new System.EventHandler(this.onSettingsClick);
            // 
            // mySecureConnectionCheckBox
            // 
            this.mySecureConnectionCheckBox.AutoSize = true;
            this.mySecureConnectionCheckBox.Location = new System.Drawing.Point(102, 51);
            this.mySecureConnectionCheckBox.Name = "mySecureConnectionCheckBox";
            this.mySecureConnectionCheckBox.Size = new System.Drawing.Size(138, 18);
            this.mySecureConnectionCheckBox.TabIndex = 20;
            this.mySecureConnectionCheckBox.Text = "Use secure connection";
            this.mySecureConnectionCheckBox.UseVisualStyleBackColor = true;
            this.mySecureConnectionCheckBox.CheckedChanged += new System.EventHandler(this.onUseSecureConnectionChange);
            // 
            // myAutomaticNicCheckbox
            // 
            this.myAutomaticNicCheckbox.AutoSize = true;
            this.myAutomaticNicCheckbox.Location = new System.Drawing.Point(102, 3);
            this.myAutomaticNicCheckbox.Name = "myAutomaticNicCheckbox";
            this.myAutomaticNicCheckbox.Size = new System.Drawing.Size(183, 18);
            this.myAutomaticNicCheckbox.TabIndex = 18;
            this.myAutomaticNicCheckbox.Text = "Automatically resolve IP address";
            this.myAutomaticNicCheckbox.UseVisualStyleBackColor = true;
            this.myAutomaticNicCheckbox.Click += new System.EventHandler(this.onAutoNic);
            // 
            // myDefaultPortsCheckBox
            // 
            this.myDefaultPortsCheckBox.AutoSize = true;
            this.myDefaultPortsCheckBox.Location = new System.Drawing.Point(102, 27);
            this.myDefaultPortsCheckBox.Name = "myDefaultPortsCheckBox";
            this.myDefaultPortsCheckBox.Size = new System.Drawing.Size(109, 18);
            this.myDefaultPortsCheckBox.TabIndex = 19;
            this.myDefaultPortsCheckBox.Text = "Use default ports";
            this.myDefaultPortsCheckBox.UseVisualStyleBackColor = true;
            this.myDefaultPortsCheckBox.Click += new System.EventHandler(this.onUseDefaultPorts);
            // 
            // myNetworkAdapterPanel
            // 
            this.myNetworkAdapterPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.myNetworkAdapterPanel.Controls.Add(this.myNetworkAdapterLabel);
            this.myNetworkAdapterPanel.Controls.Add(this.myNetworkAdapterCombo);
            this.myNetworkAdapterPanel.Location = new System.Drawing.Point(0, 56);
            this.myNetworkAdapterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myNetworkAdapterPanel.Name = "myNetworkAdapterPanel";
            this.myNetworkAdapterPanel.Size = new System.Drawing.Size(296, 28);
            this.myNetworkAdapterPanel.TabIndex = 17;
            // 
            // myNetworkAdapterLabel
            // 
            this.myNetworkAdapterLabel.AutoSize = true;
            this.myNetworkAdapterLabel.Location = new System.Drawing.Point(3, 5);
            this.myNetworkAdapterLabel.Name = "myNetworkAdapterLabel";
            this.myNetworkAdapterLabel.Size = new System.Drawing.Size(88, 14);
            this.myNetworkAdapterLabel.TabIndex = 11;
            this.myNetworkAdapterLabel.Text = "Network adapter";
            // 
            // myNetworkAdapterCombo
            // 
            this.myNetworkAdapterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myNetworkAdapterCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myNetworkAdapterCombo.FormattingEnabled = true;
            this.myNetworkAdapterCombo.Location = new System.Drawing.Point(102, 2);
            this.myNetworkAdapterCombo.Name = "myNetworkAdapterCombo";
            this.myNetworkAdapterCombo.Size = new System.Drawing.Size(188, 22);
            this.myNetworkAdapterCombo.TabIndex = 12;
            // 
            // myPortSettingsPanel
            // 
            this.myPortSettingsPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.myPortSettingsPanel.Controls.Add(this.myRtpPortTextbox);
            this.myPortSettingsPanel.Controls.Add(this.mySipPortTextbox);
            this.myPortSettingsPanel.Controls.Add(this.myRportCheckBox);
            this.myPortSettingsPanel.Controls.Add(this.myRtpPortLabel);
            this.myPortSettingsPanel.Controls.Add(this.mySipPortLabel);
            this.myPortSettingsPanel.Location = new System.Drawing.Point(0, 84);
            this.myPortSettingsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myPortSettingsPanel.Name = "myPortSettingsPanel";
            this.myPortSettingsPanel.Size = new System.Drawing.Size(296, 82);
            this.myPortSettingsPanel.TabIndex = 20;
            // 
            // myRtpPortTextbox
            // 
            this.myRtpPortTextbox.Location = new System.Drawing.Point(102, 30);
            this.myRtpPortTextbox.Name = "myRtpPortTextbox";
            this.myRtpPortTextbox.Size = new System.Drawing.Size(188, 20);
            this.myRtpPortTextbox.TabIndex = 4;
            // 
            // mySipPortTextbox
            // 
            this.mySipPortTextbox.Location = new System.Drawing.Point(102, 3);
            this.mySipPortTextbox.Name = "mySipPortTextbox";
            this.mySipPortTextbox.Size = new System.Drawing.Size(188, 20);
            this.mySipPortTextbox.TabIndex = 3;
            // 
            // myRportCheckBox
            // 
            this.myRportCheckBox.AutoSize = true;
            this.myRportCheckBox.Location = new System.Drawing.Point(6, 60);
            this.myRportCheckBox.Name = "myRportCheckBox";
            this.myRportCheckBox.Size = new System.Drawing.Size(71, 18);
            this.myRportCheckBox.TabIndex = 2;
            this.myRportCheckBox.Text = "Use rport";
            this.myRportCheckBox.UseVisualStyleBackColor = true;
            // 
            // myRtpPortLabel
            // 
            this.myRtpPortLabel.AutoSize = true;
            this.myRtpPortLabel.Location = new System.Drawing.Point(3, 33);
            this.myRtpPortLabel.Name = "myRtpPortLabel";
            this.myRtpPortLabel.Size = new System.Drawing.Size(45, 14);
            this.myRtpPortLabel.TabIndex = 1;
            this.myRtpPortLabel.Text = "Rtp port";
            // 
            // mySipPortLabel
            // 
            this.mySipPortLabel.AutoSize = true;
            this.mySipPortLabel.Location = new System.Drawing.Point(3, 6);
            this.mySipPortLabel.Name = "mySipPortLabel";
            this.mySipPortLabel.Size = new System.Drawing.Size(44, 14);
            this.mySipPortLabel.TabIndex = 0;
            this.mySipPortLabel.Text = "Sip port";
            // 
            // myHelpButton
            // 
            this.myHelpButton.AutoSize = true;
            this.myHelpButton.Location = new System.Drawing.Point(218, 3);
            this.myHelpButton.Name = "myHelpButton";
            this.myHelpButton.Size = new System.Drawing.Size(75, 24);
            this.myHelpButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myHelpButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myHelpButton.TabIndex = 6;
            this.myHelpButton.TabStop = false;
            this.myHelpButton.Text = "Help";
            this.myHelpButton.UseVisualStyleBackColor = true;
            this.myHelpButton.Click += new System.EventHandler(this.onHelpClick);
            // 
            // myButtonPanel
            // 
            this.myButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myButtonPanel.Controls.Add(this.myHelpButton);
            this.myButtonPanel.Controls.Add(this.myCancelButton);
            this.myButtonPanel.Controls.Add(this.myOkButton);
            this.myButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.myButtonPanel.Location = new System.Drawing.Point(9, 435);
            this.myButtonPanel.Name = "myButtonPanel";
            this.myButtonPanel.Size = new System.Drawing.Size(296, 33);
            this.myButtonPanel.TabIndex = 1;
            this.myButtonPanel.WrapContents = false;
            // 
            // myLayoutPanel
            // 
            this.myLayoutPanel.AutoSize = true;
            this.myLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLayoutPanel.Controls.Add(this.myProfilePanel);
            this.myLayoutPanel.Controls.Add(this.myNetworkAdapterPanel);
            this.myLayoutPanel.Controls.Add(this.myPortSettingsPanel);
            this.myLayoutPanel.Controls.Add(this.myAdvancedPanel);
            this.myLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.myLayoutPanel.Name = "myLayoutPanel";
            this.myLayoutPanel.Size = new System.Drawing.Size(296, 243);
            this.myLayoutPanel.TabIndex = 21;
            this.myLayoutPanel.WrapContents = false;
            this.myLayoutPanel.VisibleChanged += new System.EventHandler(this.onAdvancedVisibleChanged);
            // 
            // myGroupBox
            // 
            this.myGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myGroupBox.Controls.Add(this.myLayoutPanel);
            this.myGroupBox.Controls.Add(this.myCredentialsPanel);
            this.myGroupBox.Controls.Add(this.myOptionsPanel);
            this.myGroupBox.Location = new System.Drawing.Point(3, 25);
            this.myGroupBox.Name = "myGroupBox";
            this.myGroupBox.Size = new System.Drawing.Size(310, 404);
            this.myGroupBox.TabIndex = 22;
            this.myGroupBox.TabStop = false;
            this.myGroupBox.Text = "Login";
            // 
            // myPreferredCodecLabel
            // 
            this.myPreferredCodecLabel.AutoSize = true;
            this.myPreferredCodecLabel.Location = new System.Drawing.Point(3, 82);
            this.myPreferredCodecLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.myPreferredCodecLabel.Name = "myPreferredCodecLabel";
            this.myPreferredCodecLabel.Size = new System.Drawing.Size(86, 14);
            this.myPreferredCodecLabel.TabIndex = 13;
            this.myPreferredCodecLabel.Text = "Preferred codec";
            // 
            // myPreferredCodecCombo
            // 
            this.myPreferredCodecCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myPreferredCodecCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myPreferredCodecCombo.FormattingEnabled = true;
            this.myPreferredCodecCombo.Location = new System.Drawing.Point(102, 79);
            this.myPreferredCodecCombo.Name = "myPreferredCodecCombo";
            this.myPreferredCodecCombo.Size = new System.Drawing.Size(188, 22);
            this.myPreferredCodecCombo.TabIndex = 14;
            // 
            // Login
            // 
            this.AcceptButton = this.myOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(317, 491);
            this.Controls.Add(this.myGroupBox);
            this.Controls.Add(this.myButtonPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(280, 180);
            this.Name = "Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TelviTec 2380";
            this.Controls.SetChildIndex(this.myButtonPanel, 0);
            this.Controls.SetChildIndex(this.myGroupBox, 0);
            this.myOptionsPanel.ResumeLayout(false);
            this.myOptionsPanel.PerformLayout();
            this.myProfilePanel.ResumeLayout(false);
            this.myProfilePanel.PerformLayout();
            this.myCredentialsPanel.ResumeLayout(false);
            this.myCredentialsPanel.PerformLayout();
            this.myAdvancedPanel.ResumeLayout(false);
            this.myAdvancedPanel.PerformLayout();
            this.myNetworkAdapterPanel.ResumeLayout(false);
            this.myNetworkAdapterPanel.PerformLayout();
            this.myPortSettingsPanel.ResumeLayout(false);
            this.myPortSettingsPanel.PerformLayout();
            this.myButtonPanel.ResumeLayout(false);
            this.myButtonPanel.PerformLayout();
            this.myLayoutPanel.ResumeLayout(false);
            this.myGroupBox.ResumeLayout(false);
            this.myGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
