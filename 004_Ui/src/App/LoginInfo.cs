using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Common;
using Microsoft.Win32;

namespace App
{
    /// <summary>
    /// One login profile. The profiles are stored as values "<name>_<index>" under
    /// APP_KEY + PRIVATESUB_KEY, the layout SettingsBackup writes back; the PIN (only when
    /// storeThem) and the FTP password are stored encrypted.
    /// </summary>
    class LoginInfo
    {
        public const string PRIVATESUB_KEY = @"\Private";
        public const string CURRENT_PROFILE = "CurrentProfile";
        public const string PROFILE_NAME = "ProfileName";
        public const string PHONE_NUMBER_KEY = "PhoneNumber";
        public const string PIN_CODE_KEY = "PinCode";
        public const string STORE_CREDENTIALS_KEY = "StoreCredentials";
        public const string PHONE_SIP_PORT_KEY = "PhoneSipPort";
        public const string RTP_PORT_KEY = "RtpPort";
        public const string USE_RPORT_KEY = "UseRport";
        public const string USE_DEFAULTPORTS_KEY = "UseDefaultPorts";
        public const string LOW_BANDWIDTH_KEY = "LowBandwidth";
        public const string ALAW_KEY = "ALaw";
        public const string NIC_INDEX_KEY = "NicIndex";
        public const string PBX_ADDRESS_KEY = "PbxAddress";
        public const string USE_SECURECONNECTION_KEY = "UseSecureConnection";
        public const string FTP_SERVER_KEY = "FtpServer";
        public const string FTP_USEPBX_KEY = "FtpUsePbx";
        public const string FTP_USERNAME_KEY = "FtpUsername";
        public const string FTP_PASSWORD_KEY = "FtpPassword";
        public const string FTP_PASSWORD_CLEARTEXT_KEY = "FtpPasswordClearText";
        public const string TRANSPORT_PROTOCOL_KEY = "TransportProtocol";
        public const string TRUSTED_CERTIFICATES_KEY = "TrustedCertificates";
        public const string PBX_SIP_PORT_KEY = "PbxSipPort";
        public const string USE_DEFAULT_PBX_SIP_PORT_KEY = "UseDefaultPbxSipPort";
        public const string DEFAULT_PBX_SIP_PORT = "5060";
        public const string DEFAULT_PBX_SIP_PORTPLUS = "5061";
        private const string DEFAULT_PHONE_SIP_PORT = "5060";
        private const string DEFAULT_RTP_PORT = "10000";
        private const int PROFILE_COUNT = 5;
        private static readonly string KEY = Properties.APP_KEY + PRIVATESUB_KEY;

        public string profileName;
        public string phoneNumber = "";
        public string pinCode = "";
        public bool storeThem;
        public bool lowBandwidth;
        public bool aLaw = true;
        public int nicIndex = Network.DEFAULT;
        public bool useSecureConnection;
        public int transportProtocol;
        public bool ftpUsePbx;
        public string ftpServer;
        public string ftpUsername;
        public string ftpPassword;
        public string trustedCertificates;
        public string PbxSipPort;
        public bool useDefaultPbxSipPort;
        public bool UseDefaultPorts = true;
        private string myPbxAddress = "";
        private string myPhoneSipPort = DEFAULT_PHONE_SIP_PORT;
        private string myRtpPort = DEFAULT_RTP_PORT;
        private bool myUseRport;
        private int myIndex;

        public LoginInfo()
        {
            profileName = defaultName(0);
            setDefaultConnectionSettings();
        }

        public LoginInfo(LoginInfo o)
        {
            foreach (var f in typeof(LoginInfo).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                f.SetValue(this, f.GetValue(o));
        }

        // With default ports on, the phone uses the default SIP and RTP ports and no rport.
        public string PhoneSipPort { get { return UseDefaultPorts ? DEFAULT_PHONE_SIP_PORT : myPhoneSipPort; } }
        public string RtpPort { get { return UseDefaultPorts ? DEFAULT_RTP_PORT : myRtpPort; } }
        public bool UseRport { get { return !UseDefaultPorts && myUseRport; } }

        public void setPortSettings(bool useDefault, string sipPort, string rtpPort, bool useRport)
        {
            UseDefaultPorts = useDefault;
            if (!useDefault)
            {
                myPhoneSipPort = sipPort;
                myRtpPort = rtpPort;
                myUseRport = useRport;
            }
        }

        public string getPbxAddress() { return myPbxAddress; }
        public void setPbxAddress(string address) { myPbxAddress = (address ?? "").Trim(); }

        /// <summary>
        /// The first IPv4 address the PBX address resolves to (the address itself when it is one).
        /// </summary>
        public IPAddress getPbxIPAddress()
        {
            foreach (IPAddress a in Dns.GetHostAddresses(myPbxAddress))
                if (a.AddressFamily == AddressFamily.InterNetwork)
                    return a;
            return Dns.GetHostAddresses(myPbxAddress)[0];
        }

        public void setDefaultConnectionSettings()
        {
            transportProtocol = (int)Session.TransportTypeEnum.UDP;
            ftpUsePbx = true;
            ftpServer = ftpUsername = ftpPassword = trustedCertificates = "";
            PbxSipPort = DEFAULT_PBX_SIP_PORT;
            useDefaultPbxSipPort = true;
        }

        private static string defaultName(int index) { return "Profile " + (index + 1); }

        private static RegistryData get(string name, int index, object defaultValue)
        {
            return Properties.getProperty(KEY, name + "_" + index, defaultValue, Properties.ReadBehaviour.DoNotCreateKey);
        }

        public static int getCurrentProfileIndex()
        {
            return Properties.getProperty(KEY, CURRENT_PROFILE, 0, Properties.ReadBehaviour.DoNotCreateKey).toInt();
        }

        public static string[] getAllProfileNames()
        {
            string[] names = new string[PROFILE_COUNT];
            for (int i = 0; i < PROFILE_COUNT; i++)
                names[i] = get(PROFILE_NAME, i, defaultName(i)).toString();
            return names;
        }

        /// <summary>
        /// The profiles that hold a phone number.
        /// </summary>
        public static int getValidProfileCount()
        {
            int count = 0;
            for (int i = 0; i < PROFILE_COUNT; i++)
                if (get(PHONE_NUMBER_KEY, i, "").toString().Length > 0)
                    count++;
            return count;
        }

        /// <summary>
        /// An imported backup holds the FTP passwords in clear text: they are encrypted and the
        /// clear text removed.
        /// </summary>
        public static void checkPasswordsInClearText()
        {
            for (int i = 0; i < PROFILE_COUNT; i++)
            {
                string name = FTP_PASSWORD_CLEARTEXT_KEY + "_" + i;
                if (Properties.propertyExists(KEY, name))
                {
                    string text = get(FTP_PASSWORD_CLEARTEXT_KEY, i, "").toString();
                    Properties.setProperty(KEY, FTP_PASSWORD_KEY + "_" + i, Properties.encrypt(Encoding.UTF8.GetBytes(text)));
                    Properties.removeProperty(KEY, name);
                }
            }
        }

        public void load()
        {
            load(getCurrentProfileIndex());
        }

        public void load(int index)
        {
            myIndex = index;
            profileName = get(PROFILE_NAME, index, defaultName(index)).toString();
            phoneNumber = get(PHONE_NUMBER_KEY, index, "").toString();
            pinCode = Encoding.UTF8.GetString(Properties.decrypt(get(PIN_CODE_KEY, index, new byte[0]).toObject() as byte[] ?? new byte[0]));
            storeThem = get(STORE_CREDENTIALS_KEY, index, false).toBool();
            UseDefaultPorts = get(USE_DEFAULTPORTS_KEY, index, true).toBool();
            myPhoneSipPort = get(PHONE_SIP_PORT_KEY, index, DEFAULT_PHONE_SIP_PORT).toString();
            myRtpPort = get(RTP_PORT_KEY, index, DEFAULT_RTP_PORT).toString();
            myUseRport = get(USE_RPORT_KEY, index, false).toBool();
            lowBandwidth = get(LOW_BANDWIDTH_KEY, index, false).toBool();
            aLaw = get(ALAW_KEY, index, true).toBool();
            nicIndex = get(NIC_INDEX_KEY, index, Network.DEFAULT).toInt();
            myPbxAddress = get(PBX_ADDRESS_KEY, index, "").toString();
            useSecureConnection = get(USE_SECURECONNECTION_KEY, index, false).toBool();
            ftpServer = get(FTP_SERVER_KEY, index, "").toString();
            ftpUsePbx = get(FTP_USEPBX_KEY, index, true).toBool();
            ftpUsername = get(FTP_USERNAME_KEY, index, "").toString();
            ftpPassword = Encoding.UTF8.GetString(Properties.decrypt(get(FTP_PASSWORD_KEY, index, new byte[0]).toObject() as byte[] ?? new byte[0]));
            transportProtocol = get(TRANSPORT_PROTOCOL_KEY, index, 0).toInt();
            trustedCertificates = get(TRUSTED_CERTIFICATES_KEY, index, "").toString();
            PbxSipPort = get(PBX_SIP_PORT_KEY, index, DEFAULT_PBX_SIP_PORT).toString();
            useDefaultPbxSipPort = get(USE_DEFAULT_PBX_SIP_PORT_KEY, index, true).toBool();
        }

        /// <summary>
        /// Stores this profile under its index and makes it the current one. The PIN is kept only
        /// when storeThem is set.
        /// </summary>
        public void save()
        {
            set(PROFILE_NAME, profileName);
            set(PHONE_NUMBER_KEY, phoneNumber);
            if (storeThem)
                set(PIN_CODE_KEY, Properties.encrypt(Encoding.UTF8.GetBytes(pinCode)));
            else
                Properties.removeProperty(KEY, PIN_CODE_KEY + "_" + myIndex);
            set(STORE_CREDENTIALS_KEY, storeThem);
            set(USE_DEFAULTPORTS_KEY, UseDefaultPorts);
            set(PHONE_SIP_PORT_KEY, myPhoneSipPort);
            set(RTP_PORT_KEY, myRtpPort);
            set(USE_RPORT_KEY, myUseRport);
            set(LOW_BANDWIDTH_KEY, lowBandwidth);
            set(ALAW_KEY, aLaw);
            set(NIC_INDEX_KEY, nicIndex);
            set(PBX_ADDRESS_KEY, myPbxAddress);
            set(USE_SECURECONNECTION_KEY, useSecureConnection);
            set(FTP_SERVER_KEY, ftpServer);
            set(FTP_USEPBX_KEY, ftpUsePbx);
            set(FTP_USERNAME_KEY, ftpUsername);
            set(FTP_PASSWORD_KEY, Properties.encrypt(Encoding.UTF8.GetBytes(ftpPassword)));
            set(TRANSPORT_PROTOCOL_KEY, transportProtocol);
            set(TRUSTED_CERTIFICATES_KEY, trustedCertificates);
            set(PBX_SIP_PORT_KEY, PbxSipPort);
            set(USE_DEFAULT_PBX_SIP_PORT_KEY, useDefaultPbxSipPort);
            Properties.setProperty(KEY, CURRENT_PROFILE, myIndex);
        }

        private void set(string name, object value)
        {
            Properties.setProperty(KEY, name + "_" + myIndex, value);
        }
    }
}
