/*
 * A dialog that edits the connection part of an App.LoginInfo: transport protocol, FTP server and
 * credentials, trusted certificates and the PBX SIP port. After construction, init must run to
 * load a LoginInfo into the controls. In the shown code, only Ok writes the control values back
 * into that same object, and Cancel just closes. The protocol combo enables the FTP and
 * certificate fields only for its third entry, TLS. The protocol combo and the use-default
 * checkbox both refresh the SIP port through setDefaultPbxSipPort.
 */
using System;
using System.Windows.Forms;
using Elderix.Suite.GuiLib;

namespace Ui
{
    internal class ConnectionSettings   : ASuiteForm
    {
        public ConnectionSettings() : base(FormManager.getInstance().getFormManager())
        {
            // If building or translating the controls throws, the half-built form is disposed
            // before the exception is rethrown, so the caller receives no partly built form.
            try
            {
                InitializeComponent();
                globalizeText();
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }

        public void init(App.LoginInfo theLoginInfo)
        {
            myLoginInfo = theLoginInfo;
            // The list is rebuilt on every call, so a second call from Default still leaves three
            // entries. Their order (0 UDP, 1 TCP, 2 TLS) is what transportProtocol and the index-2
            // checks depend on.
            myTransportProtocolComboBox.Items.Clear();
            myTransportProtocolComboBox.Items.Add("UDP");
            myTransportProtocolComboBox.Items.Add("TCP");
            myTransportProtocolComboBox.Items.Add("TLS");

            try
            {
                // Items.Clear leaves no selection, so this assignment raises SelectedIndexChanged
                // and runs onTransportProtocolChange before the checkboxes below are loaded. A
                // stored value such as 5 throws, and the dialog falls back to UDP.
                myTransportProtocolComboBox.SelectedIndex = myLoginInfo.transportProtocol;
            }
            catch (Exception)
            {
                myTransportProtocolComboBox.SelectedIndex = 0;
                ourLogger.Warn("Transport protocol index out of range=");
            }
            

            // Changing a checkbox here fires its CheckedChanged handler, so loading values also
            // updates which fields are enabled.
            myUsePbxCheckBox.Checked = myLoginInfo.ftpUsePbx;
            myFtpServerTextBox.Text = myLoginInfo.ftpServer;
            myFtpUsernameTextBox.Text = myLoginInfo.ftpUsername;
            myFtpPasswordTextBox.Text = myLoginInfo.ftpPassword;
            myTrustedCertificatesTextBox.Text = myLoginInfo.trustedCertificates;

            myPbxSipPortTextBox.Text = myLoginInfo.PbxSipPort;
            // This runs after the port text is loaded. If the checkbox becomes checked, its
            // handler replaces that port with the default for the selected protocol.
            myUseDefaultSipPortCheckBox.Checked = myLoginInfo.useDefaultPbxSipPort;
        }

        private void disposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder captions with language strings looked up by key. It
        /// needs the controls that InitializeComponent creates.
        /// </summary>
        private void globalizeText()
        {
            Text = Language.getInstance().getString("ConnectionSettings.Title");
            myFtpGroupBox.Text = Language.getInstance().getString("ConnectionSettings.Groupbox.Ftp");
            myFtpServerLabel.Text = Language.getInstance().getString("ConnectionSettings.Label.FtpServer");
            myFtpUsernameLabel.Text = Language.getInstance().getString("ConnectionSettings.Label.FtpUsername");
            myFtpPasswordLabel.Text = Language.getInstance().getString("ConnectionSettings.Label.FtpPassword");
            myUsePbxCheckBox.Text = Language.getInstance().getString("ConnectionSettings.Checkbox.UsePbx");
            myTransportGroupBox.Text = Language.getInstance().getString("ConnectionSettings.Groupbox.Transport");
            myTransportProtocolLabel.Text = Language.getInstance().getString("ConnectionSettings.Combobox.TransportProtocol");
            myTrustedCertificatesLabel.Text = Language.getInstance().getString("ConnectionSettings.Label.TrustedCertificates");
            myPbxSipPortLabel.Text = Language.getInstance().getString("ConnectionSettings.Label.PbxSipPort");
            myUseDefaultSipPortCheckBox.Text = Language.getInstance().getString("ConnectionSettings.Checkbox.UseDefautlPbxSipPort");
            myOkButton.Text = Language.getInstance().getString("ConnectionSettings.Button.Ok");
            myCancelButton.Text = Language.getInstance().getString("ConnectionSettings.Button.Cancel");
            myDefaultButton.Text = Language.getInstance().getString("ConnectionSettings.Button.Default");
        }

        /// <summary>
        /// Does nothing while use-default is unchecked, so a typed port is kept. Otherwise index 2
        /// (TLS) gets DEFAULT_PBX_SIP_PORTPLUS and UDP or TCP get DEFAULT_PBX_SIP_PORT.
        /// </summary>
        private void setDefaultPbxSipPort()
        {
            if (myUseDefaultSipPortCheckBox.Checked)
            {
                if (myTransportProtocolComboBox.SelectedIndex == 2)
                {
                    myPbxSipPortTextBox.Text = App.LoginInfo.DEFAULT_PBX_SIP_PORTPLUS;
                }
                else
                {
                    myPbxSipPortTextBox.Text = App.LoginInfo.DEFAULT_PBX_SIP_PORT;
                }
            }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the handlers for the protocol combo, both checkboxes and the
        /// three buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.myFtpServerLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myFtpUsernameLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myFtpPasswordLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myTransportProtocolLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myTrustedCertificatesLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myFtpServerTextBox = new Elderix.Suite.GuiLib.ATextBox();
            this.myFtpUsernameTextBox = new Elderix.Suite.GuiLib.ATextBox();
            this.myFtpPasswordTextBox = new Elderix.Suite.GuiLib.ATextBox();
            this.myTrustedCertificatesTextBox = new Elderix.Suite.GuiLib.ATextBox();
            this.myTransportProtocolComboBox = new Elderix.Suite.GuiLib.AComboBox();
            this.myFtpGroupBox = new System.Windows.Forms.GroupBox();
            this.myUsePbxCheckBox = new System.Windows.Forms.CheckBox();
            this.myTransportGroupBox = new System.Windows.Forms.GroupBox();
            this.myUseDefaultSipPortCheckBox = new System.Windows.Forms.CheckBox();
            this.myPbxSipPortTextBox = new System.Windows.Forms.TextBox();
            this.myPbxSipPortLabel = new System.Windows.Forms.Label();
            this.myOkButton = new Elderix.Suite.GuiLib.AButton();
            this.myCancelButton = new Elderix.Suite.GuiLib.AButton();
            this.myDefaultButton = new Elderix.Suite.GuiLib.AButton();
            this.myFtpGroupBox.SuspendLayout();
            this.myTransportGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // myFtpServerLabel
            // 
            this.myFtpServerLabel.AutoSize = true;
            this.myFtpServerLabel.Location = new System.Drawing.Point(19, 21);
            this.myFtpServerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myFtpServerLabel.Name = "myFtpServerLabel";
            this.myFtpServerLabel.Size = new System.Drawing.Size(61, 15);
            this.myFtpServerLabel.TabIndex = 1;
            this.myFtpServerLabel.Text = "Ftp server";
            // 
            // myFtpUsernameLabel
            // 
            this.myFtpUsernameLabel.AutoSize = true;
            this.myFtpUsernameLabel.Location = new System.Drawing.Point(19, 60);
            this.myFtpUsernameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myFtpUsernameLabel.Name = "myFtpUsernameLabel";
            this.myFtpUsernameLabel.Size = new System.Drawing.Size(84, 15);
            this.myFtpUsernameLabel.TabIndex = 2;
            this.myFtpUsernameLabel.Text = "Ftp username";
            // 
            // myFtpPasswordLabel
            // 
            this.myFtpPasswordLabel.AutoSize = true;
            this.myFtpPasswordLabel.Location = new System.Drawing.Point(19, 100);
            this.myFtpPasswordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myFtpPasswordLabel.Name = "myFtpPasswordLabel";
            this.myFtpPasswordLabel.Size = new System.Drawing.Size(82, 15);
            this.myFtpPasswordLabel.TabIndex = 3;
            this.myFtpPasswordLabel.Text = "Ftp password";
            // 
            // myTransportProtocolLabel
            // 
            this.myTransportProtocolLabel.AutoSize = true;
            this.myTransportProtocolLabel.Location = new System.Drawing.Point(19, 30);
            this.myTransportProtocolLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myTransportProtocolLabel.Name = "myTransportProtocolLabel";
            this.myTransportProtocolLabel.Size = new System.Drawing.Size(107, 15);
            this.myTransportProtocolLabel.TabIndex = 4;
            this.myTransportProtocolLabel.Text = "Transport protocol";
            // 
            // myTrustedCertificatesLabel
            // 
            this.myTrustedCertificatesLabel.AutoSize = true;
            this.myTrustedCertificatesLabel.Location = new System.Drawing.Point(19, 69);
            this.myTrustedCertificatesLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myTrustedCertificatesLabel.Name = "myTrustedCertificatesLabel";
            this.myTrustedCertificatesLabel.Size = new System.Drawing.Size(111, 15);
            this.myTrustedCertificatesLabel.TabIndex = 5;
            this.myTrustedCertificatesLabel.Text = "Trusted certificates";
            // 
            // myFtpServerTextBox
            // 
            this.myFtpServerTextBox.Location = new System.Drawing.Point(171, 17);
            this.myFtpServerTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myFtpServerTextBox.Name = "myFtpServerTextBox";
            this.myFtpServerTextBox.Size = new System.Drawing.Size(132, 20);
            this.myFtpServerTextBox.TabIndex = 6;
            // 
            // myFtpUsernameTextBox
            // 
            this.myFtpUsernameTextBox.Location = new System.Drawing.Point(171, 57);
            this.myFtpUsernameTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myFtpUsernameTextBox.Name = "myFtpUsernameTextBox";
            this.myFtpUsernameTextBox.Size = new System.Drawing.Size(132, 20);
            this.myFtpUsernameTextBox.TabIndex = 7;
            // 
            // myFtpPasswordTextBox
            // 
            this.myFtpPasswordTextBox.Location = new System.Drawing.Point(171, 100);
            this.myFtpPasswordTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myFtpPasswordTextBox.Name = "myFtpPasswordTextBox";
            this.myFtpPasswordTextBox.Size = new System.Drawing.Size(132, 20);
            this.myFtpPasswordTextBox.TabIndex = 8;
            this.myFtpPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // myTrustedCertificatesTextBox
            // 
            this.myTrustedCertificatesTextBox.Location = new System.Drawing.Point(171, 65);
            this.myTrustedCertificatesTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myTrustedCertificatesTextBox.Name = "myTrustedCertificatesTextBox";
            this.myTrustedCertificatesTextBox.Size = new System.Drawing.Size(132, 20);
            this.myTrustedCertificatesTextBox.TabIndex = 10;
            // 
            // myTransportProtocolComboBox
            // 
            this.myTransportProtocolComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myTransportProtocolComboBox.FormattingEnabled = true;
            this.myTransportProtocolComboBox.Location = new System.Drawing.Point(171, 26);
            this.myTransportProtocolComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myTransportProtocolComboBox.Name = "myTransportProtocolComboBox";
            this.myTransportProtocolComboBox.Size = new System.Drawing.Size(132, 22);
            this.myTransportProtocolComboBox.TabIndex = 11;
            this.myTransportProtocolComboBox.SelectedIndexChanged += new System.EventHandler(this.onTransportProtocolChange);
            // 
            // myFtpGroupBox
            // 
            this.myFtpGroupBox.Controls.Add(this.myUsePbxCheckBox);
            this.myFtpGroupBox.Controls.Add(this.myFtpPasswordTextBox);
            this.myFtpGroupBox.Controls.Add(this.myFtpUsernameTextBox);
            this.myFtpGroupBox.Controls.Add(this.myFtpServerTextBox);
            this.myFtpGroupBox.Controls.Add(this.myFtpPasswordLabel);
            this.myFtpGroupBox.Controls.Add(this.myFtpUsernameLabel);
            this.myFtpGroupBox.Controls.Add(this.myFtpServerLabel);
            this.myFtpGroupBox.Location = new System.Drawing.Point(32, 37);
            this.myFtpGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myFtpGroupBox.Name = "myFtpGroupBox";
            this.myFtpGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myFtpGroupBox.Size = new System.Drawing.Size(440, 138);
            this.myFtpGroupBox.TabIndex = 12;
            this.myFtpGroupBox.TabStop = false;
            this.myFtpGroupBox.Text = "FTP";
            // 
            // myUsePbxCheckBox
            // 
            this.myUsePbxCheckBox.AutoSize = true;
            this.myUsePbxCheckBox.Location = new System.Drawing.Point(329, 20);
            this.myUsePbxCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myUsePbxCheckBox.Name = "myUsePbxCheckBox";
            this.myUsePbxCheckBox.Size = new System.Drawing.Size(80, 21);
            this.myUsePbxCheckBox.TabIndex = 9;
            this.myUsePbxCheckBox.Text = "use Pbx";
            this.myUsePbxCheckBox.UseVisualStyleBackColor = true;
            this.myUsePbxCheckBox.CheckedChanged += new System.EventHandler(this.onUsePbx);
            // 
            // myTransportGroupBox
            // 
            this.myTransportGroupBox.Controls.Add(this.myUseDefaultSipPortCheckBox);
            this.myTransportGroupBox.Controls.Add(this.myPbxSipPortTextBox);
            this.myTransportGroupBox.Controls.Add(this.myPbxSipPortLabel);
            this.myTransportGroupBox.Controls.Add(this.myTransportProtocolComboBox);
            this.myTransportGroupBox.Controls.Add(this.myTrustedCertificatesTextBox);
            this.myTransportGroupBox.Controls.Add(this.myTrustedCertificatesLabel);
            this.myTransportGroupBox.Controls.Add(this.myTransportProtocolLabel);
            this.myTransportGroupBox.Location = new System.Drawing.Point(32, 190);
            this.myTransportGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myTransportGroupBox.Name = "myTransportGroupBox";
            this.myTransportGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myTransportGroupBox.Size = new System.Drawing.Size(440, 158);
            this.myTransportGroupBox.TabIndex = 13;
            this.myTransportGroupBox.TabStop = false;
            this.myTransportGroupBox.Text = "Transport";
            // 
            // myUseDefaultSipPortCheckBox
            // 
            this.myUseDefaultSipPortCheckBox.AutoSize = true;
            this.myUseDefaultSipPortCheckBox.Location = new System.Drawing.Point(329, 108);
            this.myUseDefaultSipPortCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myUseDefaultSipPortCheckBox.Name = "myUseDefaultSipPortCheckBox";
            this.myUseDefaultSipPortCheckBox.Size = new System.Drawing.Size(100, 21);
            this.myUseDefaultSipPortCheckBox.TabIndex = 14;
            this.myUseDefaultSipPortCheckBox.Text = "use default";
            this.myUseDefaultSipPortCheckBox.UseVisualStyleBackColor = true;
            this.myUseDefaultSipPortCheckBox.CheckedChanged += new System.EventHandler(this.onUseDefaultPbxSipPort);
            // 
            // myPbxSipPortTextBox
            // 
            this.myPbxSipPortTextBox.Location = new System.Drawing.Point(171, 106);
            this.myPbxSipPortTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myPbxSipPortTextBox.Name = "myPbxSipPortTextBox";
            this.myPbxSipPortTextBox.Size = new System.Drawing.Size(132, 22);
            this.myPbxSipPortTextBox.TabIndex = 13;
            // 
            // myPbxSipPortLabel
            // 
            this.myPbxSipPortLabel.AutoSize = true;
            this.myPbxSipPortLabel.Font = new System.Drawing.Font("Arial", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myPbxSipPortLabel.Location = new System.Drawing.Point(19, 110);
            this.myPbxSipPortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.myPbxSipPortLabel.Name = "myPbxSipPortLabel";
            this.myPbxSipPortLabel.Size = new System.Drawing.Size(78, 16);
            this.myPbxSipPortLabel.TabIndex = 12;
            this.myPbxSipPortLabel.Text = "Pbx sip port";
            // 
            // myOkButton
            // 
            this.myOkButton.Location = new System.Drawing.Point(32, 354);
            this.myOkButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(100, 28);
            this.myOkButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myOkButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myOkButton.TabIndex = 14;
            this.myOkButton.Text = "Ok";
            this.myOkButton.UseVisualStyleBackColor = true;
            this.myOkButton.Click += new System.EventHandler(this.onOkClick);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Location = new System.Drawing.Point(140, 354);
            this.myCancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(100, 28);
            this.myCancelButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myCancelButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myCancelButton.TabIndex = 15;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancelClick);
            // 
            // myDefaultButton
            // 
            this.myDefaultButton.Location = new System.Drawing.Point(372, 354);
            this.myDefaultButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myDefaultButton.Name = "myDefaultButton";
            this.myDefaultButton.Size = new System.Drawing.Size(100, 28);
            this.myDefaultButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myDefaultButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myDefaultButton.TabIndex = 16;
            this.myDefaultButton.Text = "Default";
            this.myDefaultButton.UseVisualStyleBackColor = true;
            this.myDefaultButton.Click += new System.EventHandler(this.onDefaultClick);
            // 
            // ConnectionSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 427);
            this.Controls.Add(this.myDefaultButton);
            this.Controls.Add(this.myCancelButton);
            this.Controls.Add(this.myOkButton);
            this.Controls.Add(this.myTransportGroupBox);
            this.Controls.Add(this.myFtpGroupBox);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(133, 123);
            this.Name = "ConnectionSettings";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection settings";
            this.Controls.SetChildIndex(this.myFtpGroupBox, 0);
            this.Controls.SetChildIndex(this.myTransportGroupBox, 0);
            this.Controls.SetChildIndex(this.myOkButton, 0);
            this.Controls.SetChildIndex(this.myCancelButton, 0);
            this.Controls.SetChildIndex(this.myDefaultButton, 0);
            this.myFtpGroupBox.ResumeLayout(false);
            this.myFtpGroupBox.PerformLayout();
            this.myTransportGroupBox.ResumeLayout(false);
            this.myTransportGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region EventHandling

        private void onOkClick(object sender, EventArgs e)
        {
            // Copies every control back into the LoginInfo given to init, storing the SIP port as
            // typed text; init must have run first.
            myLoginInfo.transportProtocol = myTransportProtocolComboBox.SelectedIndex;
            myLoginInfo.ftpUsePbx = myUsePbxCheckBox.Checked;
            myLoginInfo.ftpServer = myFtpServerTextBox.Text;
            myLoginInfo.ftpUsername = myFtpUsernameTextBox.Text;
            myLoginInfo.ftpPassword = myFtpPasswordTextBox.Text;
            myLoginInfo.trustedCertificates = myTrustedCertificatesTextBox.Text;
            myLoginInfo.PbxSipPort = myPbxSipPortTextBox.Text;
            myLoginInfo.useDefaultPbxSipPort = myUseDefaultSipPortCheckBox.Checked;
            Close();
        }

        private void onCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void onDefaultClick(object sender, EventArgs e)
        {
            App.LoginInfo loginInfo = myLoginInfo;
            // setDefaultConnectionSettings runs on this new instance, not on the object Ok writes
            // to.
            App.LoginInfo defaults = new App.LoginInfo(loginInfo);
            defaults.setDefaultConnectionSettings();
            // The defaults are shown from a copy and the caller's LoginInfo stays the one Ok
            // writes to, so Cancel leaves it as it was.
            init(defaults);
            myLoginInfo = loginInfo;
            // If the use-default checkbox did not change during init, its handler did not run, so
            // the port is refreshed here explicitly.
            setDefaultPbxSipPort();
        }

        private void onTransportProtocolChange(object sender, EventArgs e)
        {
            if (myTransportProtocolComboBox.SelectedIndex == 2)
            {
                myUsePbxCheckBox.Enabled = true;
                // The server box stays locked while use Pbx is checked, even under TLS.
                myFtpServerTextBox.Enabled = !myUsePbxCheckBox.Checked;
                myFtpUsernameTextBox.Enabled = true;
                myFtpPasswordTextBox.Enabled = true;
                myTrustedCertificatesTextBox.Enabled = true;
            }
            else
            {
                myUsePbxCheckBox.Enabled = false;
                myFtpServerTextBox.Enabled = false;
                myFtpUsernameTextBox.Enabled = false;
                myFtpPasswordTextBox.Enabled = false;
                myTrustedCertificatesTextBox.Enabled = false;
            }

            // The default port depends on the protocol, so it is recomputed after every protocol
            // change.
            setDefaultPbxSipPort();
        }

        private void onUseDefaultPbxSipPort(object sender, EventArgs e)
        {
            setDefaultPbxSipPort();
            // The port box is editable only when the default port is not in use.
            myPbxSipPortTextBox.Enabled = !myUseDefaultSipPortCheckBox.Checked;
        }

        private void onUsePbx(object sender, EventArgs e)
        {
            myFtpServerTextBox.Enabled = !myUsePbxCheckBox.Checked;
        }
        #endregion
        #region Data members

        /// <summary>
        /// When disposing, the base class is disposed even if releasing the component container
        /// throws. The finalizer path only calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    disposeComponents();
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

        private static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();
        private CheckBox myUsePbxCheckBox;
        private TextBox myPbxSipPortTextBox;
        private Label myPbxSipPortLabel;
        /// <summary>
        /// The LoginInfo from init, which Ok writes to; Default swaps it out only while init runs.
        /// </summary>
        private App.LoginInfo myLoginInfo = null;
        private CheckBox myUseDefaultSipPortCheckBox;
        private ALabel myFtpServerLabel;
        private ALabel myFtpUsernameLabel;
        private ALabel myFtpPasswordLabel;
        private ALabel myTransportProtocolLabel;
        private ALabel myTrustedCertificatesLabel;
        private ATextBox myFtpServerTextBox;
        private ATextBox myFtpUsernameTextBox;
        private ATextBox myFtpPasswordTextBox;
        private ATextBox myTrustedCertificatesTextBox;
        private AComboBox myTransportProtocolComboBox;
        private GroupBox myFtpGroupBox;
        private GroupBox myTransportGroupBox;
        private AButton myOkButton;
        private AButton myCancelButton;
        private AButton myDefaultButton;
        private System.ComponentModel.Container components;
        #endregion

    }
}
