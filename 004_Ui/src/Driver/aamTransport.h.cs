using System;
using System.Threading;
using Common;
using NLog;

namespace Driver
{
	/// <summary>
	/// The class processes messages in an internal thread and is used by controller/mediator and by Main-function.
	/// </summary>
	internal class Transport : AamThread
	{
		private static Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Holds a raw message pointer; the wrapper neither copies nor frees what it points to.
		/// </summary>
		public class TimerSignalWrapper
		{
			public unsafe void* myMessageP;
			public unsafe TimerSignalWrapper(void* messageP)
			{
			myMessageP = messageP;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		private Transport() : base("Transport")
		{
		}

		/// <summary>
		/// Shuts down the UserAgent level.
		/// </summary>
		private void shutdownUserAgent()
		{
			// Same order as shutdownInThread: the socket thread is suspended first, then the user
			// agent is shut down, and the socket thread is stopped last.
			SocketThread.getInstance().suspendBeforeShutdown();
			Gateway.uaShutdown();
			SocketThread.getInstance().stopThread();
		}


		#region Singleton implementation

		/// <summary>
		/// Pointer to only instance in the class.
		/// </summary>
		private static Transport ourInstance;

		/// <summary>
		/// Returns unique instance of the class.
		/// </summary>
		public static Transport getInstance()
		{
			if (ourInstance == null)
			{
                ourInstance = new Transport();
            }
            return ourInstance;
        }

        #endregion

        #region Incoming messages

        private Ad2MessageHandler onAd2MessageEvent;
        /// <summary>
        /// Add and remove are lock-free: the new list is built from a snapshot and stored only if
        /// the field still holds that snapshot; otherwise the loop retries with the current value.
        /// </summary>
        public event Ad2MessageHandler onAd2Message
        {
            add
            {
                Ad2MessageHandler handler = onAd2MessageEvent;
                Ad2MessageHandler handler2;
                do
                {
                    handler2 = handler;
                    Ad2MessageHandler value2 = (Ad2MessageHandler)Delegate.Combine(handler2, value);
                    // Returns the value found in the field; if it equals the snapshot, the
                    // exchange happened.
                    handler = Interlocked.CompareExchange<Ad2MessageHandler>(ref onAd2MessageEvent, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
            remove
            {
                Ad2MessageHandler handler = onAd2MessageEvent;
                Ad2MessageHandler handler2;
                do
                {
                    handler2 = handler;
                    Ad2MessageHandler value2 = (Ad2MessageHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<Ad2MessageHandler>(ref onAd2MessageEvent, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
        }
		protected unsafe void raise_onAd2Message(bool value0, sbyte* value1, int value2)
		{
            // Read once into a local so a concurrent remove cannot turn it null between the test
            // and the call.
            Ad2MessageHandler handler = onAd2MessageEvent;
            if (handler != null)
            {
                handler(value0, value1, value2);
            }
        }

		private AtmMessageHandler onAtmMessageEvent;
		public event AtmMessageHandler onAtmMessage
        {
			add
            {
				AtmMessageHandler handler = onAtmMessageEvent;
				AtmMessageHandler handler2;
                do
                {
					handler2 = handler;
					AtmMessageHandler value2 = (AtmMessageHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange<AtmMessageHandler>(ref onAtmMessageEvent, value2, handler2);
                }
				while ((object)handler != (object)handler2);
            }
			remove
            {
				AtmMessageHandler handler = onAtmMessageEvent;
				AtmMessageHandler handler2;
                do
                {
					handler2 = handler;
					AtmMessageHandler value2 = (AtmMessageHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange<AtmMessageHandler>(ref onAtmMessageEvent, value2, handler2);
                }
				while ((object)handler != (object)handler2);
            }
        }
		protected unsafe void raise_onAtmMessage(byte* value0, int value1)
		{
			AtmMessageHandler handler = onAtmMessageEvent;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

        /// <summary>
        /// Container for a signal to be sent to UserAgent.
        /// </summary>
        private class SignalContainer
        {
            public IntPtr ptr = IntPtr.Zero;
        }

        /// <summary>
        /// Sends an osSignal to UserAgent.
        /// </summary>
        /// <param name="signal">Signal to UserAgent.</param>
		public unsafe void sendToUserAgent(osSignalT *signal)
		{
            // sendSignal takes an object, so the pointer travels in a SignalContainer and
            // signalHandler unwraps it. The signal is not copied, so it must stay valid until it
            // is handled.
            SignalContainer container = new SignalContainer();
            container.ptr = (IntPtr)signal;
			sendSignal(container);
        }

        /// <summary>
        /// Hands the login to the user agent, which registers at the PBX and reports the result
        /// through Session.tellAboutLogin.
        /// </summary>
        public void doLogin(string phoneNumber, string pinCode, System.Net.IPAddress pbxAddress, bool lowBandwidth, uint sipPort, uint rtpPort, bool useRport,
            string ftpServer, string ftpUsername, string ftpPassword, int transportProtocol, string trustedCertificates, uint pbxSipPort, bool aLaw)
        {
            Gateway.uaLogin(phoneNumber, pinCode, pbxAddress, rtpPort, pbxSipPort);
        }

        /// <summary>
        /// Hands a TM model for the PBX to the user agent.
        /// </summary>
        public unsafe void sendAtmModel(byte* data, int length, bool endCallFlag)
        {
            Gateway.uaSendAtm(data, length);
        }

        #endregion

        /// <summary>
        /// The function is called from User Agent Controller thread and 
        /// activated User Agent Mediator thread for doing transport driver's
        /// initialization procedures.
        /// </summary>
		public void init()
		{
			startThread();
		}

		/// <summary>
		/// Stops the Transport-thread.
		/// </summary>
		public void shutdown()
		{
			stopThread();
        }

        public void restart()
        {
            stopThread();
            // getInstance() returns this same instance, so the one thread is stopped and started
            // again.
            getInstance().startThread();
        }

		public void stop()
        {
			stopThread();
        }

        /// <summary>
        /// Forwards AD2 message to the listeners.
        /// </summary>
        /// <param name="maintenance">True if maintenance message</param>
        /// <param name="contentP">Content</param>
        /// <param name="length">Length</param>
		public unsafe void tellAboutAd2(bool maintenance, sbyte* contentP, int length)
		{
			assertThread();
			// Listeners run synchronously on the calling thread before this returns.
			Ad2MessageHandler handler = onAd2MessageEvent;
			if (handler != null)
            {
                handler(maintenance, contentP, length);
            }
        }

        /// <summary>
		/// Forwards TM message to the listeners.
        /// </summary>
        /// <param name="contentP">TM message</param>
        /// <param name="length">Length</param>
        public unsafe void tellAboutAtm(byte* contentP, int length)
        {
			assertThread();
			AtmMessageHandler handler = onAtmMessageEvent;
			if (handler != null)
            {
				handler(contentP, length);
            }
        }

		protected override unsafe void signalHandler(object signal)
		{
			// signal must be a SignalContainer; anything else throws InvalidCastException. A zero
			// pointer is skipped.
			var content = ((SignalContainer)signal).ptr;
			if (content != IntPtr.Zero)
			{
				Gateway.uaSignalhandler((osSignalT*)content);
			}
        }

        protected override void initInThread()
        {
			// The socket thread is started from inside the Transport thread, as part of its
			// start-up.
			SocketThread.getInstance().startThread();
        }

        protected override void shutdownInThread()
        {
			// Order: the socket thread is suspended before the user agent shuts down and is
			// stopped only after it.
			SocketThread.getInstance().suspendBeforeShutdown();
			Gateway.uaShutdown();
			SocketThread.getInstance().stopThread();
        }

	}
}
