/*
 * Holds the single UDP link to the phone process and turns a phone number into a one-element XML
 * text sent over it. The instance is created lazily by getInstance, and init must run before
 * sendNumber so the connection exists; it listens on loopback port 16667 and sends to 16666.
 * Errors during sending are caught and never reach the caller.
 */
namespace MileTra
{
    using System;
    using System.Net.Sockets;

    /// <summary>
    /// This class is packing the communication. A connection to the phone process is establised.
    /// </summary>
    class Communication
    {
        static Communication        ourInstance    = null;

        private IpcConnection       myIpcConnection = null;


        private Communication()
        {
        }

        public void init()
        {
            this.myIpcConnection = new IpcConnection(16667, 16666);
            this.myIpcConnection.start();
        }

        /// <summary> 
        /// implement singleton pattern 
        /// </summary>
        public static Communication getInstance()
        {
            if (ourInstance == null)
            {
                ourInstance = new Communication();
            }

            return ourInstance;
        }

        public void sendNumber(string number)
        {
            if (number != null)
            {
                try
                {
                    // Escape replaces characters such as & and quotes, so "1 & 2" goes out as
                    // <phonenumber value="1 &amp; 2"/>.
                    string sendBuf = "<phonenumber value=\"";
                    sendBuf += System.Security.SecurityElement.Escape(number);
                    sendBuf += "\"/>";

                    this.myIpcConnection.send(sendBuf);
                }
                catch (SocketException)
                {
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
