/*
 * Connects Session's login events to the IPC peer. init subscribes to the login-result,
 * connection-lost and shutdown-request events, and each handler encodes an XML message and sends
 * it over the IpcProvider connection. Going the other way, XmlDecoder calls doLogin, getIpAddress
 * and setLanguage. The myRegistered flag makes Session.start run only for the first Succeed result
 * after a reset. It is cleared by init, shutdown, a lost connection or a shutdown request, so the
 * next success starts Session again.
 */
using System;
using System.Windows.Forms;

namespace App.Ipc
{
    public class LoginProxy : IDisposable
    {
        public bool myRegistered;

        public LoginProxy()
        {
            myRegistered = false;
        }

        #region IDISPOSABLE

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDISPOSABLE

        public void init()
        {
            Network.getInstance().init();
            myRegistered = false;

            // Each call adds another subscription, so calling init twice without shutdown delivers
            // every event twice.
            Session.getInstance().onLoginResult += new Session.LoginResultHandler(onLoginResult);
            Session.getInstance().onConnectionLost += new Session.ConnectionLostHandler(onConnectionLost);
            Session.getInstance().onShutdownRequest += new Session.ShutdownRequestHandler(onShutdownRequest);
        }

        public void shutdown()
        {
            myRegistered = false;
            // Freshly built delegates still remove the earlier ones, because delegates compare
            // equal when their target and method match.
            Session.getInstance().onLoginResult -= new Session.LoginResultHandler(onLoginResult);
            Session.getInstance().onConnectionLost -= new Session.ConnectionLostHandler(onConnectionLost);
            Session.getInstance().onShutdownRequest -= new Session.ShutdownRequestHandler(onShutdownRequest);
        }

        public void onInitialised()
        {
            // IpcProvider.init calls this after starting the connection and hooking the decoder,
            // so the peer learns the protocol version MAJOR.MINOR once the channel is up.
            IpcProvider.getInstance().getConnection().send(XmlEncoder.initialised());
        }

        public void onLoginResult(LoginResult result)
        {
            IpcProvider.getInstance().getConnection().send(XmlEncoder.loginResult(result));
            // The result message goes out for every result. For example, two Succeed results in a
            // row start Session only once.
            if (!myRegistered && result.type == LoginResult.LoginResultEnu.Succeed)
            {
                myRegistered = true;
                // Start login cyclic guard.
                Session.getInstance().start();
            }
        }

        public void onShutdownRequest()
        {
            myRegistered = false;
            IpcProvider.getInstance().getConnection().send(XmlEncoder.shutdown());
        }

        public void onConnectionLost()
        {
            myRegistered = false;
            IpcProvider.getInstance().getConnection().send(XmlEncoder.connectionLost());
        }

        public void doLogin(string username, string uniqueId, string server, string language, string client, string ftpServer, string ftpUsername, string ftpPassword, 
            ushort transportProtocol, string trustedCerts, string pbxSipPort)
        {
            MileTraContext.setUniqueId(uniqueId);
            Ui.Language.getInstance().setUICultureByName(language);
            MileTraContext.setClient(client);
            
            LoginInfo data = new LoginInfo();
            data.phoneNumber = username;
            data.pinCode = "";
            data.setPbxAddress(server);
            // setDestination reads the address back from LoginInfo, so it must come after
            // setPbxAddress.
            Network.getInstance().setDestination(data.getPbxAddress());
            // The same 0xffff value goes into LoginInfo and the network's selected interface,
            // keeping the two in step.
            data.nicIndex = 0xffff;
            Network.getInstance().setSelectedInterface(0xffff);
            data.ftpUsePbx = false;
            data.ftpServer = ftpServer;
            data.ftpUsername = ftpUsername;
            data.ftpPassword = ftpPassword;
            data.transportProtocol = transportProtocol;
            data.trustedCertificates = trustedCerts;
            // The default PBX SIP port is switched off, and the caller's port string is stored as
            // given, unparsed.
            data.useDefaultPbxSipPort = false;
            data.PbxSipPort = pbxSipPort;
            Session.getInstance().doLogin(data);
        }

        public void getIpAddress(string destination)
        {
            // The reply uses the ipaddress element with operation "set", answering the "get" the
            // peer sent.
            string ipAddress = Network.getBestIpAddress(destination);
            IpcProvider.getInstance().getConnection().send(XmlEncoder.ipaddress(ipAddress));
        }

        public void setLanguage(string language)
        {
            Ui.Language.getInstance().setUICultureByName(language);
        }
    }
}
