/*
 * Listens on loopback port 16666 for XML datagrams. For each phonenumber element it types the
 * number into GarlaviaMMI one character at a time, brings the main form up and executes key 209.
 * start builds and starts its own IpcConnection and hooks onHandleData. stop unhooks and disposes
 * that connection, so stop needs an earlier start, and shutdown is the form that checks first.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NLog;

namespace App
{
    public class NumberListener : IDisposable
    {
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        private static NumberListener ourInstance = null;

        /// <summary>
        /// IPC-connection which is using to listen incoming calls.
        /// </summary>
        private Ipc.IpcConnection myIpcConnection;

        /// <summary>
        /// Constructor.
        /// </summary>
        private NumberListener()
        {
        }

        /// <summary>
        /// Get singleton instance.
        /// </summary>
        /// <returns>Number listener instance.</returns>
        public static NumberListener getInstance()
        {
            if (ourInstance == null)
            {
                ourInstance = new NumberListener();
            }
            return ourInstance;
        }

        /// <summary>
        /// Start incoming call listening service.
        /// </summary>
        public void start()
        {
            // Every start builds a new connection, and this class never sends to its reply port
            // 16667.
            myIpcConnection = new Ipc.IpcConnection(16666, 16667);
            myIpcConnection.start();
            // The receive thread is already running here, so a datagram read before this
            // subscription reaches no handler.
            myIpcConnection.onDataReceived += onHandleData;
            ourLogger.Debug("Number listener started");
        }

        /// <summary>
        /// Stop incoming call listening service.
        /// </summary>
        public void stop()
        {
            // This closes the socket, clears the alive flag and waits for the receive thread,
            // unless stop is running on that thread.
            myIpcConnection.stop();
            myIpcConnection.onDataReceived -= onHandleData;
            if (myIpcConnection != null)
            {
                // Dispose calls stop again, which finds the thread field cleared and only closes
                // the socket once more.
                myIpcConnection.Dispose();
                myIpcConnection = null;
            }
            ourLogger.Debug("Number listener stopped");
        }

        public void shutdown()
        {
            if (myIpcConnection != null)
            {
                stop();
            }
        }

        /// <summary>
        /// Set called number as keyboard-input and call it.
        /// </summary>
        /// <param name="number">Called number.</param>
        public void setNumber(string number)
        {
            for (int i = 0; i < number.Length; ++i)
            {
                // Each char is narrowed to sbyte, so only codes 0 to 127 keep their value.
                GarlaviaMMI.getInstance().handleKeyboardChar((sbyte)number[i]);
                // The pause follows the first character only, and only when more characters
                // follow. For example, "123" waits once and "5" does not wait.
                if (i == 0 && number.Length > 1)
                {
                    Thread.Sleep(300);
                }
            }
            Ui.Main.fireShowForm();
            // Reached from onHandleData, these sleeps block the connection's receive thread: 1500
            // ms always, plus 300 ms for numbers longer than one character.
            Thread.Sleep(1500);
            // KBD_ENTER_KEY
            GarlaviaMMI.getInstance().executeKey(209);
        }

        /// <summary>
        /// Event triggered when a number is received.
        /// </summary>
        /// <param name="data">Received number as XML-message.</param>
        public void onHandleData(string data)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(data));
            reader.XmlResolver = null;
            if (reader.Read())
            {
                do
                {
                    if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "phonenumber")
                    {
                        // A phonenumber element without a value gives null. setNumber then throws,
                        // the receive loop catches the exception and stops receiving.
                        string number = reader.GetAttribute("value");
                        getInstance().setNumber(number);
                        ourLogger.Debug("Number listener, number received: " + number);
                    }
                } while (reader.Read());
            }
            reader.Close();
            if (reader != null) reader.Dispose();
        }

        #region IDisposable Members

        /// <summary>
        /// There is nothing to release here, because stop releases the connection.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
