using NLog;
using System;

namespace App.Ipc
{
    /// <summary>
    /// IPC is used to manage communication between xMLobster and other programs.
    /// </summary>
    public class IpcProvider : IDisposable
    {
        /// <summary>
        /// IPC connection used to send and receive messages.
        /// </summary>
        private IpcConnection myIpcConnection;

        private LoginProxy myLoginProxy;

        private MediaProxy myMediaProxy;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static IpcProvider ourInstance = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        private IpcProvider()
        {
            // Receives on loopback port 17666 and sends to port 17667.
            myIpcConnection = new IpcConnection(17666, 17667);
            myLoginProxy = new LoginProxy();
            myMediaProxy = new MediaProxy();
        }

        /// <summary>
        /// Get singleton instance.
        /// </summary>
        /// <returns>Instance.</returns>
        public static IpcProvider getInstance()
        {
            // Created on first use; the constructor does not start the connection, so no messages
            // flow until init is called.
            if (ourInstance == null)
            {
                ourInstance = new IpcProvider();
            }
            return ourInstance;
        }

        #region IDISPOSABLE

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (myIpcConnection != null)
                {
                    myIpcConnection.stop();
                    // Dispose calls stop again; the second call finds no thread and only closes
                    // the already closed socket.
                    myIpcConnection.Dispose();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDISPOSABLE

        /// <summary>
        /// Initialize IPC.
        /// </summary>
        public void init()
        {
            myIpcConnection.start();
            // Subscribed after start; a datagram arriving in between reaches no handler and is
            // lost.
            myIpcConnection.onDataReceived += onHandleData;
            
            myLoginProxy.init();
            myMediaProxy.init();

            // Sent only after both proxies have subscribed to Session and Media.
            myLoginProxy.onInitialised();
        }

        /// <summary>
        /// Shutdown IPC.
        /// </summary>
        public void shutdown()
        {
            myIpcConnection.stop();
        }

        /// <summary>
        /// Get IPC connection.
        /// </summary>
        /// <returns>IPC connection.</returns>
        public IpcConnection getConnection()
        {
            return myIpcConnection;
        }

        /// <summary>
        /// Get login proxy.
        /// </summary>
        /// <returns>Login proxy instance.</returns>
        public LoginProxy getLoginProxy()
        {
            return myLoginProxy;
        }

        /// <summary>
        /// Get media proxy.
        /// </summary>
        /// <returns>Media proxy instance.</returns>
        public MediaProxy getMediaProxy()
        {
            return myMediaProxy;
        }

        /// <summary>
        /// Event triggered when data is received from xMLobster.
        /// </summary>
        /// <param name="data">Received data.</param>
        public void onHandleData(string data)
        {
            // Runs on the receiving thread of myIpcConnection, so every command decoded here
            // executes on that thread.
            XmlDecoder.decode(data);
        }
    }
}
