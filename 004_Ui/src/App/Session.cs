/*
 * Runs the application session through one lazily created Session object. init, start, stop,
 * restart and shutDown each pass the call on to Media, Driver.Transport, SatMsgHandler,
 * GarlaviaMMI and NumberListener, in the order each method lists them. doLogin reads the port
 * strings, turns on secure media for TLS, picks the FTP server and passes everything to Transport.
 * It keeps the login data so that restart can log in again. The tellAbout methods pass login
 * results, lost connections and shutdown requests on to event subscribers.
 */
using System;
using NLog;
using App;

namespace App {
class Session
{
    private static Logger ourLogger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Set by the first getInstance call; nothing resets it afterwards.
    /// </summary>
    private static Session ourInstance = null;
    /// <summary>
    /// Holds the login data from the last doLogin call; restart uses it to log in again.
    /// </summary>
    private LoginInfo myLoginInfo;

    public enum TransportTypeEnum { UDP, TCP, TLS }

    public delegate void ShutdownRequestHandler();
    public event ShutdownRequestHandler onShutdownRequest;

    public delegate void ConnectionLostHandler();
    public event ConnectionLostHandler onConnectionLost;

    public delegate void LoginResultHandler(LoginResult result);
    public event LoginResultHandler onLoginResult;

    private Session()
    {
        ourLogger.Info("Session created");
    }

    public static Session getInstance()
    {
        if (null == ourInstance) {
            ourInstance = new Session();
        }
        return ourInstance;
    }

    public void init(bool silentMode) {
        Media.getInstance().init(silentMode);
        Driver.Transport.getInstance().init();
        SatMsgHandler.init();
        GarlaviaMMI.getInstance().init();

        ourLogger.Info("Session init");
    }
    

    public void shutDown() {
        Driver.Transport.getInstance().shutdown();
        SatMsgHandler.shutdown();
        GarlaviaMMI.getInstance().shutdown();
        NumberListener.getInstance().shutdown();
        Media.getInstance().shutdown();

        ourLogger.Info("Session shutdown");
    }

    public void start() {
        
        Media.getInstance().start();
        GarlaviaMMI.getInstance().start();
        NumberListener.getInstance().start();

        ourLogger.Info("Session start");
    }

    public void stop() {
        
        Driver.Transport.getInstance().stop();
        GarlaviaMMI.getInstance().stop();
        NumberListener.getInstance().stop();

        ourLogger.Info("Session stop");
    }

    /// <summary>
    /// Restarts the components first, then logs in again with the saved data, so the new login runs
    /// on freshly restarted transport and media.
    /// </summary>
    public void restart() {
        Driver.Transport.getInstance().restart();
        SatMsgHandler.restart();
        GarlaviaMMI.getInstance().restart();
        Media.getInstance().restart();
        doLogin(myLoginInfo);
        ourLogger.Info("Session restart");
    }

    /// <summary>
    /// Shutdown is allowed only while no RTP media stream is active, for example when there is no
    /// call in progress.
    /// </summary>
    public bool isShutDownAllowed() {
        return !Media.getInstance().isRtpActive();
    }

    public void doLogin(LoginInfo loginInfo) {
        uint sipPort = 0;
        uint rtpPort = 0;
        uint pbxSipPort = 0;

        // Ports are parsed one after another, so if one fails, it and the ports after it stay 0.
        // The error is logged and the login still goes ahead.
        try {
            sipPort = uint.Parse(loginInfo.PhoneSipPort);
            rtpPort = uint.Parse(loginInfo.RtpPort);
            pbxSipPort = uint.Parse(loginInfo.PbxSipPort);

        } catch (Exception) {
            ourLogger.Error("Session login failed due to invalid ports");
        }
        // A transportProtocol of 2 is the TLS position in TransportTypeEnum (UDP=0, TCP=1, TLS=2).
        // So 2 turns secure media on, and 0 or 1 leaves it off.
        uint secureTransport = (loginInfo.transportProtocol == 2) ? (uint)1 : (uint)0; // tls
        Media.getInstance().useSecureConnection(secureTransport != 0);
        // The PIN and the FTP password are written as "****" so that they never appear in the log.
        ourLogger.Info("Trying login with " + loginInfo.phoneNumber + " " + "****"
                + " on " + loginInfo.getPbxAddress() + "low bandwidth= " + loginInfo.lowBandwidth + "sipPort= " + loginInfo.PhoneSipPort
                + " mediaPort= " + loginInfo.RtpPort + " rport= " + loginInfo.UseRport + " transport= " + loginInfo.transportProtocol);

        ourLogger.Info("---- login with " + loginInfo.ftpServer + " " + loginInfo.ftpUsername + " " + "****" + " " + loginInfo.trustedCertificates +  " " + loginInfo.PbxSipPort);

        string ftpServer;
        // With ftpUsePbx set, the FTP server is the PBX address, and ftpServer is ignored.
        if (loginInfo.ftpUsePbx) {
            ftpServer = loginInfo.getPbxAddress();
        } else {
            ftpServer = loginInfo.ftpServer;
        }

        Driver.Transport.getInstance().doLogin(loginInfo.phoneNumber, loginInfo.pinCode, loginInfo.getPbxIPAddress(), loginInfo.lowBandwidth, sipPort, rtpPort, loginInfo.UseRport,
                  ftpServer, loginInfo.ftpUsername, loginInfo.ftpPassword, loginInfo.transportProtocol, loginInfo.trustedCertificates, pbxSipPort, loginInfo.aLaw );
        // Stored only after Transport has been given the login, so that restart repeats exactly
        // this request.
        myLoginInfo = new LoginInfo(loginInfo);
    }
    public void tellAboutLogin(LoginResult lr) {
        // The event is copied to a local first, so a subscriber that unsubscribes between the null
        // check and the call cannot cause a null invocation.
        LoginResultHandler handler = onLoginResult;
        if (handler != null) {
            handler(lr);
        }
    }

    public void tellAboutConnection() {
        ConnectionLostHandler handler = onConnectionLost;
        if (handler != null) {
            handler();
        }
    }

    public void tellAboutShutdownRequest() {
        ShutdownRequestHandler handler = onShutdownRequest;
        if (handler != null) {
            handler();
        }
    }
}

}
