/*
 * Runs a UDP socket on the loopback address. A background thread binds to the server port and
 * raises onDataReceived for each datagram, while send writes text to the client port from the
 * calling thread. The socket is created inside that thread, so send does nothing until the thread
 * has bound it. stop closes the socket to end a blocking receive and then waits for the thread to
 * finish.
 */
namespace MileTra
{
    using System;
    using System.Net.Sockets;
    using System.Net;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Ipc connection base. Connection to phone process is based on UDP.
    /// </summary>
    internal class IpcConnection
    {
        public delegate void DataReceived(string data);
        public event DataReceived onDataReceived;

        private const int MAX_DATA_SIZE = 2048;

        private Socket mySocket = null;
        private EndPoint myEndPoint = null;
        private Thread myThread = null;

        private bool myIsAlive;
        private int myServerPort;
        private int myClientPort;

        public IpcConnection(int serverPort, int clientPort)
        {
            this.myIsAlive = true;

            this.myServerPort = serverPort;
            this.myClientPort = clientPort;
        }

        public void start()
        {
            try
            {
                // A second start does nothing while a thread reference is set; stop clears the
                // reference so start can run again.
                if (this.myThread == null)
                {
                    this.myThread = new Thread(this.threadFunction);
                    this.myThread.SetApartmentState(ApartmentState.STA);
                    this.myThread.Name = "IpcConnection";
                    this.myIsAlive = true;
                    this.myThread.Priority = ThreadPriority.Normal;
                    this.myThread.Start();
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        public void stop()
        {
            try
            {
                // Closing the socket first makes a ReceiveFrom that is blocked on the worker
                // thread fail, so the loop does not wait for another datagram before seeing
                // myIsAlive cleared.
                if (this.mySocket != null)
                {
                    this.mySocket.Close();
                }

                if (this.myThread != null)
                {
                    this.myIsAlive = false;

                    // A thread joining itself would wait forever, so in that case the reference is
                    // only dropped.
                    if (this.myThread != Thread.CurrentThread)
                    {
                        this.myThread.Join();
                    }

                    this.myThread = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public void send(String data)
        {
            if (this.mySocket != null)
            {
                try
                {
                    EndPoint serverEndPoint = new IPEndPoint(IPAddress.Loopback, this.myClientPort);

                    // The ASCII encoder sends any character outside ASCII as a question mark.
                    byte[] buffer = ASCIIEncoding.ASCII.GetBytes(data);

                    this.mySocket.SendTo(buffer, serverEndPoint);
                }
                catch (SocketException)
                {
                }
            }
        }

        private void threadFunction()
        {
            try
            {
                // The socket is created here rather than in start, so the bind and any failure of
                // it happen on the worker thread; a SocketException ends the thread with myIsAlive
                // false.
                this.mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
                this.myEndPoint = new IPEndPoint(IPAddress.Loopback, this.myServerPort);

                this.mySocket.Bind(this.myEndPoint);

                while (this.myIsAlive)
                {
                    this.receiveData();
                }
            }
            catch (SocketException)
            {
                this.myIsAlive = false;
            }
        }

        private void receiveData()
        {
            byte[] buffer = new byte[MAX_DATA_SIZE];

            try
            {
                // ReceiveFrom overwrites myEndPoint with the sender's address; the local port is
                // already bound and does not change.
                int received = this.mySocket.ReceiveFrom(buffer, ref this.myEndPoint);

                // Only the bytes received are decoded, so the string carries no trailing NUL
                // characters after a short datagram.
                string recvData = System.Text.Encoding.GetEncoding(1251).GetString(buffer, 0, received);

                this.onDataReceived(recvData);
            }
            catch (SocketException socketException)
            {
                SocketError err = socketException.SocketErrorCode;

                // Only the Interrupted code ends the loop. Other socket errors, such as a datagram
                // larger than MAX_DATA_SIZE, leave it receiving the next one.
                if (err == SocketError.Interrupted)
                {
                    this.myIsAlive = false;
                }
            }
            catch (Exception)
            {
                // Any other exception, including one thrown by an event handler, stops the loop.
                this.myIsAlive = false;
            }
        }
    }
}
