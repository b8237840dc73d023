using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DriverLib;
using Xunit;

/// <summary>The test plays the Sennheiser SDK program on a loopback socket.</summary>
public class SennheiserTests
{
    [Fact]
    public void RegistersAndAnswersAnEventSplitOverTwoReads()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket.Connect((IPEndPoint)listener.LocalEndpoint);
        var sdk = listener.AcceptTcpClient();
        // A missing reply fails the read after 5 s instead of hanging the test.
        sdk.ReceiveTimeout = 5000;
        var fromDriver = new StreamReader(sdk.GetStream());
        var toDriver = sdk.GetStream();
        void Send(string xml) { var b = Encoding.UTF8.GetBytes(xml); toDriver.Write(b, 0, b.Length); }
        // Replies are read one character at a time up to the root's closing tag, not by line.
        string Next(string root) { var sb = new StringBuilder(); while (!sb.ToString().EndsWith("</" + root + ">")) sb.Append((char)fromDriver.Read()); return sb.ToString(); }

        var headset = new Sennheiser();
        // The driver gets the already connected socket through its private field, so it talks to
        // this listener.
        typeof(Sennheiser).GetField("mySocket", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(headset, socket);
        var offHook = new ManualResetEvent(false);
        headset.OffHook += (s, e) => offHook.Set();
        headset.init();

        // Handshake order: the connected event, then the driver's connection request, then the ack
        // whose SFID 5 every later request carries.
        Send("<EvtSocketConnected><ReturnCode>0</ReturnCode></EvtSocketConnected>\r\n");
        Assert.Contains("<OffHookSupport>Yes</OffHookSupport>", Next("ReqEstablishConnection"));
        Send("<AckEstablishConnection><SFID>5</SFID><ReqID>2</ReqID><ReturnCode>0</ReturnCode></AckEstablishConnection>\r\n");
        Assert.Contains("<SFID>5</SFID>", Next("ReqSFLoggedIn"));

        // The event is split mid-tag with a pause, so the driver must hold the partial text until
        // the rest arrives.
        Send("<EvtOffHook><SFID>5</SFID><IDFor");
        Thread.Sleep(200);
        Send("Response>9</IDForResponse></EvtOffHook>\r\n");
        Assert.Contains("<IDForResponse>9</IDForResponse>", Next("RespOffHook"));
        Assert.True(offHook.WaitOne(2000));

        headset.CallId = 3;
        headset.inComingCall("Alice");
        Assert.Matches("<SFID>5</SFID>.*<CallID>3</CallID><CallerName>Alice</CallerName>", Next("ReqIncomingCall"));
        socket.Close();
        listener.Stop();
    }
}
