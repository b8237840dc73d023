/*
 * Connects to a local headset SDK process over TCP and exchanges XML messages with it. connect
 * kills any running SDK process, starts a new one, reads the port from an XML data file if one
 * exists, opens a loopback socket and posts the first asynchronous read. Outgoing requests are
 * objects that Serialize turns into XML and sendData writes to the socket. Incoming bytes are
 * gathered by receiveCallback and split into CRLF-terminated messages, and deserialize turns each
 * back into an object by using the root element name as the type name. handleResponse then
 * switches on that name to raise the public events, reply to some SDK events and run the
 * handshake. In that handshake, a socket-connected event triggers an establish-connection request,
 * and its acknowledgement supplies the SFID that every later request carries.
 */
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DriverLib
{
    public class Sennheiser
    {
        /// <summary>
        /// Holds the state of one receive loop. connect creates a single instance per connection,
        /// and every later read reuses its 1024-byte buffer and its builder. The builder keeps any
        /// unfinished message until the next read completes it.
        /// </summary>
        public class StateObject
        {
            // Client  socket.  
            public Socket workSocket = null;
            // Size of receive buffer.  
            public const int BufferSize = 1024;
            // Receive buffer.  
            public byte[] buffer = new byte[BufferSize];
            // Received data string.  
            public StringBuilder sb = new StringBuilder();
        }

        /// <summary>
        /// A plain StringWriter reports UTF-16 as its Encoding, and an XmlWriter that writes to a
        /// TextWriter names that encoding in the XML declaration. Overriding Encoding lets
        /// Serialize emit a declaration that names the encoding passed in.
        /// </summary>
        public sealed class StringWriterWithEncoding : StringWriter
        {
            private readonly System.Text.Encoding encoding;

            public StringWriterWithEncoding(System.Text.Encoding encoding)
            {
                this.encoding = encoding;
            }

            public override System.Text.Encoding Encoding
            {
                get { return encoding; }
            }
        }

        /// <summary>
        /// Null means not connected. connect acts only while this is null, and a failed Connect
        /// puts it back to null.
        /// </summary>
        private Socket mySocket;
        /// <summary>
        /// The last mute state sent to the SDK, so that mute only sends on a change. init resets it
        /// to false.
        /// </summary>
        private bool myMuteState;
        /// <summary>
        /// Stays 0 until AckEstablishConnection arrives, so any request sent before then carries 0
        /// as its SFID.
        /// </summary>
        int mySfId;
        /// <summary>
        /// No socket is opened here. Until init or connect runs, sendData only traces the exception
        /// that Send on a null socket raises.
        /// </summary>
        public Sennheiser()
        {
            myMuteState = false;
            mySocket = null;
            mySfId = 0;
        }

        /// <summary>
        /// Returns null for a null value, and also when serialization throws, in which case the
        /// exception is traced.
        /// </summary>
        public static string Serialize<T>(T value)
        {

            if (value == null)
            {
                return null;
            }

            try
            {
                var xmlserializer = new XmlSerializer(typeof(T));
                var settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(true, false);
                // With no indenting and the declaration kept, each message is a single line that
                // starts with an XML declaration.
                settings.Indent = false;
                settings.OmitXmlDeclaration = false;
                // The writer reports UTF-8, so the declaration written into this string names
                // utf-8 rather than utf-16.
                using (var stringWriter = new StringWriterWithEncoding(new UTF8Encoding()))
                {
                    using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        xmlserializer.Serialize(xmlWriter, value);
                    }
                    // The string is read only after the XmlWriter has been disposed, so all of its
                    // output has been flushed into the StringWriter.
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("Sennheiser.Serialize() -> exception caught=" + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns default(T) for null or empty input, for the InvalidOperationException that
        /// XmlSerializer throws on malformed XML or a mismatched root, and for any other exception,
        /// which is traced. Callers therefore cannot tell a failure from an empty result.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            if (String.IsNullOrEmpty(xml))
            {
                return default(T);
            }

            try
            {

                // Null characters are removed before parsing, because XML does not allow them.
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml.Replace("\0", string.Empty))))
                {
                    //DESERIALIZATION
                    ms.Flush();
                    ms.Position = 0;
                    var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                    var settings = new XmlReaderSettings();
                    using (XmlReader reader = XmlReader.Create(ms, settings))
                    {
                        try {
                            // The root element has to match what XmlSerializer expects for T,
                            // otherwise the inner catch returns default(T).
                            return (T)xmlSerializer.Deserialize(reader);
                            }catch (InvalidOperationException)
                            {


                            return default(T);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("Sennheiser.Deserialize() -> exception caught=" + ex.ToString());
            }
            return default(T);
        }
        /// <summary>
        /// Picks the target type from the message itself. For example, "&lt;EvtOnHook .../&gt;"
        /// resolves to DriverLib.EvtOnHook and is then read by Deserialize of that type. Returns
        /// null if the XML does not parse or no matching type exists; in the second case
        /// Type.GetType gives null and MakeGenericMethod throws. Either exception is logged as a
        /// warning.
        /// </summary>
        public object deserialize(string xml)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    //DESERIALIZATION
                    ms.Flush();
                    ms.Position = 0;
                    XmlDocument doc = new XmlDocument();
                    doc.PreserveWhitespace = false;
                    // The document is loaded only to read the root element name, and the actual
                    // object is built from the original string.
                    doc.Load(ms);
                    // GetMethod matches names case-sensitively, so it finds the static generic
                    // Deserialize and not this method. Type.GetType with a name that is not
                    // assembly-qualified searches the calling assembly and the core library. The
                    // target passed to Invoke is ignored because the method is static.
                    var ddd = typeof(Sennheiser).GetMethod("Deserialize").MakeGenericMethod(Type.GetType("DriverLib." + doc.DocumentElement.Name)).Invoke(this, new object[] { xml });
                    return ddd;
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn(ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Does nothing while a socket is already set. A failed Connect closes the socket, resets
        /// it and rethrows to the caller. A failed first BeginReceive is only traced and leaves the
        /// socket assigned.
        /// </summary>
        public void connect()
        {
            if (mySocket == null)
            {
                // Every running process with the SDK's name is killed, so that the instance
                // started below is the only one.
                Process[] processlist = Process.GetProcessesByName("SenncomSDK");
                if (processlist.Length > 0)
                {
                    foreach (Process process in processlist)
                    {
                         process.Kill();
                    }
                }

              String InstalledPath=  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Sennheiser\SenncomSDK\SenncomSDK.exe");
                if (string.IsNullOrEmpty(InstalledPath))
                {
                    throw new FileNotFoundException("Could not resolve SecomSDK.exe in program files");
                }

                // The SDK is started without waiting for it to be ready, so the Connect below can
                // run before it is listening. A failed connect drops the socket and throws, so the
                // caller's init fails and a later one connects afresh.
                Process.Start(InstalledPath);
                // This default is used only when neither data file exists.
                int myport = 8001;
                String dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Sennheiser\SDKCore\PDS\SecomSFSDK.dat");
                // The data file in the shared application-data folder takes precedence. The
                // per-user file is read only when the shared one is missing.
                if (File.Exists(dataPath))
                {
                    SeComSFSDK dd = Deserialize<SeComSFSDK>(File.ReadAllText(dataPath));
                    NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser port read=" + dd.PortNumber);
                    myport = dd.PortNumber;
                }
                else
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Sennheiser\SDKCore\SecomSFSDK.dat");
                    if (File.Exists(dataPath))
                    {
                        SeComSFSDK dd = Deserialize<SeComSFSDK>(File.ReadAllText(dataPath));
                        NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser port read=" + dd.PortNumber);
                        myport = dd.PortNumber;
                    }
                }     

                // The SDK is reached only on the loopback address.
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), myport);

                NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser connecting to SDK socket");
                // Create a TCP/IP socket.  
                mySocket = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);

                try
                {
                    //Connect to the remote endpoint.  
                    mySocket.Connect(remoteEP);
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("mySocket.Connect() -> exception caught=" + ex.ToString());
                    mySocket.Close();
                    mySocket = null;
                    throw;
                }

                //Start Again with data Receive
                StateObject state = new StateObject();
                state.workSocket = mySocket;

                // Begin receiving the data from the remote device, once for each connected socket.
                try
                {
                    mySocket.BeginReceive(state.buffer, 0, StateObject.BufferSize, SocketFlags.None,
                      new AsyncCallback(receiveCallback), state);
                }
                catch (Exception ex)
                {
                    Trace.TraceInformation("mySocket.BeginReceive -> exception caught=" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Finishes one asynchronous read, passes every complete message to handleResponse and then
        /// posts the next read. If anything in the inner block throws, the exception is traced and
        /// no further read is posted, so reception on this socket stops. An ObjectDisposedException
        /// from a socket that has been closed is ignored without logging.
        /// </summary>
        private void receiveCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the state object and the client socket   
                // from the asynchronous state object.  
                StateObject state = (StateObject)ar.AsyncState;
                // The socket is taken from the state object rather than from mySocket, so this
                // loop stays tied to the connection that started it.
                Socket client = state.workSocket;

                // Read data from the remote device.  
                int bytesRead = client.EndReceive(ar);

                // A zero-byte read means the peer closed the connection, so no read is posted again
                // (posting it would return zero bytes at once, over and over).
                if (bytesRead > 0)
                {
                    // There might be more data, so store the data received so far.  

                    try
                    {
                        state.sb.Append(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));
                        // The logged text includes any partial message carried over from earlier
                        // reads.
                        NLog.LogManager.GetCurrentClassLogger().Debug("recv\t\t" + state.sb.ToString().TrimEnd(new char[] { '\n', '\r' }));
                        // Each message from the SDK ends in CRLF, so CRLF is turned into '\0' and
                        // used as the separator. A buffer holding "<A/>\r\n<B" becomes "<A/>" and
                        // the tail "<B", which stays in the builder until the next read ends it.
                        String[] reqs = state.sb.ToString().Replace("\r\n", "\0").Split('\0');
                        // The last piece always becomes the new builder content. Data that ends in
                        // CRLF, such as "<A/>\r\n", splits into ["<A/>", ""], which leaves the
                        // builder empty.
                        state.sb.Clear().Append(reqs[reqs.Length - 1]);
                        for (int i = 0; i < reqs.Length - 1; i++)
                        {
                            // Consecutive CRLFs produce empty pieces, and these are skipped.
                            if (!String.IsNullOrEmpty(reqs[i]))
                            {
                                // Handlers, and the events they raise, run on the thread that
                                // completed the receive, not on the caller's thread.
                                handleResponse(reqs[i]);
                            }
                        }
                        // The next read is posted only now, so it does not share the buffer and
                        // builder with this pass.
                        client.BeginReceive(state.buffer, 0, StateObject.BufferSize, SocketFlags.None,new AsyncCallback(receiveCallback), state);
                    }
                    catch(Exception ex)
                    {
                        Trace.TraceInformation("client.BeginReceive -> exception caught=" + ex.ToString());

                    }

                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn(ex.ToString());

            }
        }
        /// <summary>
        /// Only sends the logout request with the current SFID. The socket stays open and mySocket
        /// keeps its value.
        /// </summary>
        public void disconnect()
        {
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser disconnect request");

            ReqSFLoggedOut logout=new ReqSFLoggedOut(){ReqID=getReqId(), SFID=mySfId};
            sendData(Serialize(logout));
        }

        /// <summary>
        /// Sends synchronously as UTF-8 and adds no terminator, so the caller's string is sent
        /// exactly as given. Failures, including a null string from a failed Serialize or a socket
        /// that was never connected, are only traced, and the caller is not told.
        /// </summary>
        public void sendData(string data)
        {
            NLog.LogManager.GetCurrentClassLogger().Debug("send\t\t" + data);
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                mySocket.Send(bytes, bytes.Length, 0);
            }
            catch (Exception enter)
            {
                Trace.TraceInformation("mySocket.Send() -> exception caught=" + enter.ToString());
            }
        }
        /// <summary>
        /// Must be set by the caller before any call request. Call requests carry it, and an
        /// EvtInCallAccepted raises InCallAccepted only when its CallID equals this value.
        /// </summary>
        public int CallId { get; set; }
        /// <summary>
        /// These counters are static, so request ids keep increasing across all instances in the
        /// process.
        /// </summary>
        static int ourReqId = 1;
        static int ourRespId = 1;

        /// <summary>
        /// Pre-increments, so the first id handed out is 2.
        /// </summary>
        static int getReqId()
        {
            return ++ourReqId;
        }

        static int getRespId()
        {
            return ++ourRespId;
        }
        /// <summary>
        /// Resetting the mute state means the next mute(true) is sent even if the previous
        /// connection ended muted. Any exception from connect reaches the caller.
        /// </summary>
        public void init()
        {
            myMuteState = false;
            connect();// This will also start data receive from socket.
        }

        public void shutdown()
        {

            // The logout goes out before the terminate request. Both carry the current SFID, and
            // neither closes the socket.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser shutdown");

            disconnect();


            ReqTerminateConnection req = new ReqTerminateConnection() { ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));

        }        //=================================================incoming call from desk phone=================

        public void inComingCall(string name)
        {
            // Tells the SDK a call is ringing and gives it the caller's name for display. CallId
            // has to be set beforehand.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser inComingCall");

            ReqIncomingCall req = new ReqIncomingCall() { CallerName = name, CallID = CallId, ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));
        }

        public void acceptIncomingCall()
        {
            // Reports that the current CallId was answered on the phone side.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser acceptIncomingCall");

            ReqInCallAccepted req = new ReqInCallAccepted() { CallID = CallId, ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));
        }
        //===========================Outgoing call form desk phone=============================
        public void acceptOutgoingCall()
        {
            // Reports that the outgoing call with the current CallId was answered.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser acceptOutgoingCall");
            ReqOutCallAccepted req = new ReqOutCallAccepted() { CallID = CallId, ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));
        }

        public void outGoingCall(string name)
        {
            // Announces an outgoing call under the current CallId, with the name of the party
            // called.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser outGoingCall");

            ReqOutgoingCall req = new ReqOutgoingCall() { CallerName = name, CallID = CallId, ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));
        }
        //=============================================================

        public void endCall()
        {
            // Tells the SDK that the call with the current CallId has ended. The result comes back
            // as an AckCallEnded.
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser endCall");

            ReqCallEnded req = new ReqCallEnded() { CallID = CallId, ReqID = getReqId(), SFID = mySfId };
            sendData(Serialize(req));

        }

        /// <summary>
        /// Sends a request only when the state changes. Starting from false, mute(false) sends
        /// nothing, while mute(true) sends ReqMuteHeadset and records true. The new state is
        /// recorded before sending, so a send that fails still counts as a change.
        /// </summary>
        public void mute(bool muted)
        {
            if (myMuteState != muted)
            {
                NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser mute=" + muted.ToString());
                myMuteState = muted;
                if (muted)
                {
                    ReqMuteHeadset mutereq = new ReqMuteHeadset() { ReqID = getReqId(), SFID = mySfId};
                    sendData(Serialize(mutereq));
                }
                else
                {
                    ReqUnmuteHeadset req = new ReqUnmuteHeadset() { ReqID = getReqId(), SFID = mySfId};
                    sendData(Serialize(req));
                }
            }
        }

        // EVENT HANDLER

        public event System.EventHandler CallEnded;
        /// <summary>
        /// Every event is declared as a plain EventHandler and raised from handleResponse on the
        /// receive thread. Events that carry data pass one of the EventArgs subclasses below, and
        /// subscribers have to cast to read it.
        /// </summary>
        public event System.EventHandler GetSFMuteStatus;
        public event System.EventHandler HeadsetConnected;
        public event System.EventHandler HeadsetDisconnected;
        public event System.EventHandler InCallAccepted;
        public event System.EventHandler InCallAcceptedOnOffHook;
        public event System.EventHandler InCallRejected;
        public event System.EventHandler ListenerClosed;
        public event System.EventHandler MuteSoftphone;
        public event System.EventHandler UnmuteSoftphone;
        public event System.EventHandler OffHook;
        public event System.EventHandler OnHook;

        /// <summary>
        /// Carries the IDForResponse of an EvtGetSFMuteStatus, so that a subscriber can answer it.
        /// handleResponse itself echoes such an id when it answers EvtOffHook.
        /// </summary>
        public class HsEventArgs : System.EventArgs
        {
            public int IDForResponse { get; set; }

            public HsEventArgs()
            {

            }
        }
        /// <summary>
        /// Used by both HeadsetConnected and HeadsetDisconnected, holding the headset's name, path
        /// and type.
        /// </summary>
        public class HsConnectionEventArgs : System.EventArgs
        {
            public string Name { get; set; }
            public string Path { get; set; }
            public string Type { get; set; }

            public HsConnectionEventArgs()
            {

            }
        }
        /// <summary>
        /// Carries the headset path from EvtInCallAcceptedOnOffHook.
        /// </summary>
        public class HsInCallAcceptedOnOffHookEventArgs : System.EventArgs
        {
            public string Path { get; set; }

            public HsInCallAcceptedOnOffHookEventArgs()
            {

            }

        }
  
        /// <summary>
        /// Carries the reason text given in EvtListenerClosed.
        /// </summary>
        public class HsListenerClosedArgsEventArgs : System.EventArgs
        {
            public string Reason { get; set; }

            public HsListenerClosedArgsEventArgs()
            {

            }

        }
        /// <summary>
        /// Messages that do not parse, or that have no matching type, return early without logging.
        /// Exceptions thrown by subscribers are caught and logged here, so they do not reach
        /// receiveCallback and do not stop the receive loop.
        /// </summary>
        private void handleResponse(String xml)
        {
  
            object obj = deserialize(xml);
            if (obj == null)
            {
                return;
            }
            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser handleResponse=" + obj.GetType().Name);
            try
            {
                // The cases are compared against the runtime class name, so they must match the
                // type names exactly. Any other type is ignored after the log line above.
                switch (obj.GetType().Name)
                {
                    case "EvtCallEnded":
                        EvtCallEnded chCallEnded = (EvtCallEnded)(obj);

                        if (CallEnded != null)
                        {
                            CallEnded(this, System.EventArgs.Empty);
                        }
                        break;
                    case "EvtGetSFMuteStatus":
                        EvtGetSFMuteStatus GetSFMuteStatus1 = (EvtGetSFMuteStatus)(obj);

                        HsEventArgs hsEventArgsGetSFMuteStatus = new HsEventArgs
                        {
                            IDForResponse = GetSFMuteStatus1.IDForResponse
                        };
                        if (GetSFMuteStatus != null)
                        {
                            GetSFMuteStatus(this, hsEventArgsGetSFMuteStatus);
                        }
                        break;
                    case "EvtHeadsetConnected":
                        EvtHeadsetConnected chGetSFMuteStatus = (EvtHeadsetConnected)(obj);

                        HsConnectionEventArgs hsEventArgsChGetSFMuteStatus = new HsConnectionEventArgs
                        {
                            Name=chGetSFMuteStatus.HeadsetName,
                            Path=chGetSFMuteStatus.HeadsetPath,
                            Type=chGetSFMuteStatus.HeadsetType
                        };
                        if (HeadsetConnected != null)
                        {
                            HeadsetConnected(this, hsEventArgsChGetSFMuteStatus);
                        }
                        break;
                    case "EvtHeadsetDisconnected":
                        EvtHeadsetDisconnected chHeadsetDisonnected = (EvtHeadsetDisconnected)(obj);

                        HsConnectionEventArgs hsEventArgsHeadsetDisonnected = new HsConnectionEventArgs
                        {
                            Name = chHeadsetDisonnected.HeadsetName,
                            Path = chHeadsetDisonnected.HeadsetPath,
                            Type = chHeadsetDisonnected.HeadsetType
                        };
                        if (HeadsetDisconnected != null)
                        {
                            HeadsetDisconnected(this, hsEventArgsHeadsetDisonnected);
                        }
                        break;
                    case "EvtInCallAccepted":
                        EvtInCallAccepted InCallAccepted1 = (EvtInCallAccepted)(obj);

                        // The event is raised only for the call whose id matches the current
                        // CallId. Acceptances of other calls are dropped.
                        if (InCallAccepted1.CallID == this.CallId)
                        {
                            if (InCallAccepted != null)
                            {
                                InCallAccepted(this, System.EventArgs.Empty);
                            }
                        }
                            break;
                    case "EvtInCallAcceptedOnOffHook":
                        EvtInCallAcceptedOnOffHook InCallAcceptedOnOffHook1 = (EvtInCallAcceptedOnOffHook)(obj);

                        HsInCallAcceptedOnOffHookEventArgs hsEventArgsInCallAcceptedOnOffHook = new HsInCallAcceptedOnOffHookEventArgs();
                        hsEventArgsInCallAcceptedOnOffHook.Path = InCallAcceptedOnOffHook1.HeadsetPath;
 
                        if (InCallAcceptedOnOffHook != null)
                        {
                            InCallAcceptedOnOffHook(this, hsEventArgsInCallAcceptedOnOffHook);
                        }
                        break;
                    case "EvtInCallRejected":
                        EvtInCallRejected chInCallAcceptedOnOffHook = (EvtInCallRejected)(obj);
 
                        if (InCallRejected != null)
                        {
                            InCallRejected(this, System.EventArgs.Empty);
                        }
                        break;
                    case "EvtListenerClosed":
                        EvtListenerClosed chListenerClosed = (EvtListenerClosed)(obj);

                        HsListenerClosedArgsEventArgs hsListenerClosedArgsEventArgs = new HsListenerClosedArgsEventArgs
                        {
                            Reason = chListenerClosed.Reason
                        };

                        if (ListenerClosed != null)
                        {
                            ListenerClosed(this, hsListenerClosedArgsEventArgs);
                        }
                        break;
                    case "EvtMuteSoftphone":
                        EvtMuteSoftphone chMuteSoftphone = (EvtMuteSoftphone)(obj);
                        if (MuteSoftphone != null)
                        {
                            MuteSoftphone(this, System.EventArgs.Empty);
                        }
                        break;
                    case "EvtOffHook":
                        EvtOffHook OffHook1 = (EvtOffHook)(obj);
                        // The SDK is answered with return code 0 before subscribers run. The reply
                        // echoes the event's IDForResponse and carries the current SFID.
                        RespOffHook resp = new RespOffHook() { IDForResponse = OffHook1.IDForResponse, ReturnCode = 0, SFID = this.mySfId };
                        sendData(Serialize(resp));

                        if (OffHook != null)
                        {
                            OffHook(this, System.EventArgs.Empty);
                        }
                        break;
                    case "EvtOnHook" :
                         EvtOnHook chOnHook = (EvtOnHook)(obj);
                         if (OnHook != null)
                         {
                             OnHook(this, System.EventArgs.Empty);
                         }
                         break;
                    case "EvtRedialLastUser":
                         EvtRedialLastUser chRedialLastUser = (EvtRedialLastUser)(obj);
                          break;
                    // This is the first step of the handshake. The request carries no SFID,
                    // because the SFID only arrives in AckEstablishConnection.
                    case "EvtSocketConnected":
                        // Send Request to register with Headset manager.
                        ReqEstablishConnection req = new ReqEstablishConnection() { ReqID = getReqId(), SFName="Elderix 2380ip", SFIconImage="", RedialSupport="No", OffHookSupport="Yes", MuteSupport="Yes", HoldSupport="No"};
                        sendData(Serialize(req));
                        break;
                    case "EvtUnmuteSoftphone":
                        EvtUnmuteSoftphone chUnmuteSoftphone = (EvtUnmuteSoftphone)(obj);
                        if (UnmuteSoftphone != null)
                        {
                            UnmuteSoftphone(this, System.EventArgs.Empty);
                        }
                        break;
                    case "AckCallEnded":
                        AckCallEnded chAckCallEnded = (AckCallEnded)(obj);
                        // Only a non-zero return code is logged. A zero return code is not logged
                        // and needs no action.
                        if (chAckCallEnded.ReturnCode != 0)
                        {
                            NLog.LogManager.GetCurrentClassLogger().Info("Sennheiser AckCallEnded ReturnCode="+ chAckCallEnded.ReturnCode);

                        }
                        break;

                    case "AckEnableLogging":
                        AckEnableLogging chAckEnableLogging = (AckEnableLogging)(obj); 
                        break;

                    // The second step of the handshake. The SFID given here is stored for every
                    // later request, and logging in follows at once. A further acknowledgement
                    // would overwrite the stored SFID.
                    case "AckEstablishConnection":
                        AckEstablishConnection chAckEstablishConnection = (AckEstablishConnection)(obj);
                        mySfId = chAckEstablishConnection.SFID;
                        ReqSFLoggedIn Req=new ReqSFLoggedIn(){ReqID=getReqId(), SFID=mySfId};
                        sendData(Serialize(Req));

                        break;

                    // This and the acknowledgements below are recognised but trigger no action.
                    case "AckHeldCallResumed":
                          break;

                    case "AckHeldConfCallResumed":
                         break;

                    case "AckInCallAccepted":
                         break;

                    case "AckInCallRejected":
                         break;

                    case "AckIncomingCall":
                         break;

                    case "AckMuteHeadset":
                         break;

                    case "AckOutCallAccepted":
                         break;

                    case "AckOutCallRejected":
                         break;

                    case "AckOutgoingCall":
                         break;

                    case "AckSFLoggedIn":
                         break;

                    case "AckSFLoggedOut":
                         break;

                    case "AckStartConfCall":
                         break;

                    case "AckTerminateConnection":
                         break;

                    case "AckUnmuteHeadset":
                        break;

                }

            }
            catch (Exception ex)
            {
                // Catches failed casts and exceptions from subscribers, logs them as warnings and
                // ends the handling of this message.
                NLog.LogManager.GetCurrentClassLogger().Warn(ex.ToString());
            }

        }
    }
}
