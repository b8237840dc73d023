using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace App.Ipc
{
    /// <summary>
    /// IPC-connection is used to manage data delivery.
    /// </summary>
    public class IpcConnection : IDisposable
    {
        public delegate void DataReceived(string data);
        private Socket mySocket;
        private EndPoint myEndPoint;
        private Thread myThread;
        private bool myIsAlive;
        private int myServerPort;
        private int myClientPort;
        private static int MAX_DATA_SIZE = 2048;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverPort"></param>
        /// <param name="clientPort"></param>
        public IpcConnection(int serverPort, int clientPort)
        {
            mySocket = null;
            myThread = null;
            myIsAlive = true;
            myServerPort = serverPort;
            myClientPort = clientPort;
        }

        /// <summary>
        /// Monitor thread start.
        /// </summary>
        public void start()
        {
            if (myThread == null)
            {
                myThread = new Thread(new ThreadStart(this.threadFunction));
                myThread.SetApartmentState(ApartmentState.STA);
                myThread.Name = "IpcConnection";
                myIsAlive = true;
                try
                {
                    // Bind to the local endpoint to receive datagrams, before the thread starts, so a
                    // send right after start() finds the socket
                    mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
                    myEndPoint = new IPEndPoint(IPAddress.Loopback, myServerPort);
                    mySocket.Bind(myEndPoint);
                }
                catch (SocketException socketException)
                {
                    myIsAlive = false;
                }
                myThread.Priority = ThreadPriority.Normal;
                myThread.Start();
            }
        }

        /// <summary>
        /// Stop receiving data and wait for the receiving thread to end.
        /// </summary>
        public void stop()
        {
            Socket tempSocket = mySocket;
            if (tempSocket != null)
            {
                tempSocket.Close();
            }
            if (myThread != null)
            {
                myIsAlive = false;
                Thread thread = myThread;
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
                myThread = null;
            }
        }

        /// <summary>
        /// Send data to the client port.
        /// </summary>
        /// <param name="data">Data.</param>
        public void send(string data)
        {
            EndPoint ep = null;
            Byte[] bytes = null;
            if (mySocket != null)
            {
                try
                {
                    ep = new IPEndPoint(IPAddress.Loopback, myClientPort);
                    bytes = Encoding.ASCII.GetBytes(data);
                    mySocket.SendTo(bytes, ep);
                }
                catch (SocketException socketException)
                {
                }
            }
        }

        public event DataReceived onDataReceived;

        /// <summary>
        /// Raise data received event.
        /// </summary>
        /// <param name="data">Received data.</param>
        protected void raise_onDataReceived(string data)
        {
            DataReceived handler = onDataReceived;
            if (handler != null)
            {
                handler(data);
            }
        }

        /// <summary>
        /// Receiving thread main function.
        /// In the case some unexpected error is get out of the run loop, no more data is received.
        /// </summary>
        private void threadFunction()
        {
            while (myIsAlive)
            {
                receiveData();
            }
        }

        /// <summary>
        /// Receive data.
        /// </summary>
        private void receiveData()
        {
            Byte[] buffer = new Byte[MAX_DATA_SIZE];
            try
            {
                int length = mySocket.ReceiveFrom(buffer, ref myEndPoint);
                string data = Encoding.GetEncoding(1251).GetString(buffer, 0, length);

                raise_onDataReceived(data);
            }
            catch (SocketException socketException)
            {
                if (socketException.SocketErrorCode == SocketError.Interrupted)
                {
                    myIsAlive = false;
                }
            }
            catch (Exception exception)
            {
                // If we got unknown exception, stop receiving.
                myIsAlive = false;
            }
        }

        #region IDISPOSABLE

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                stop();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDISPOSABLE
    }
}
