using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DriverLib;
using Xunit;

/// <summary>The test plays the Sennheiser SDK program on port 8001, where connect() finds it.</summary>
public class SennheiserTests
{
    /// <summary>Puts the SDK program where connect() starts it; started so, it ends at once, the test holding port 8001.</summary>
    static void PlaceSdk()
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory, dir = Path.Combine(Path.GetTempPath(), "sdk" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Sennheiser", "SenncomSDK"));
        File.Copy(Path.Combine(bin, "SennheiserSdk.exe"), Path.Combine(dir, "Sennheiser", "SenncomSDK", "SenncomSDK.exe"));
        Directory.SetCurrentDirectory(dir);
    }

    /// <summary>The SDK's end of the connection the driver made.</summary>
    class Sdk
    {
        readonly TcpClient client;
        readonly StreamReader fromDriver;
        public Sdk(TcpListener listener) { client = listener.AcceptTcpClient(); client.ReceiveTimeout = 5000; fromDriver = new StreamReader(client.GetStream()); }
        public void Send(string xml) { var b = Encoding.UTF8.GetBytes(xml); client.GetStream().Write(b, 0, b.Length); }
        public string Next(string root) { var sb = new StringBuilder(); while (!sb.ToString().EndsWith("</" + root + ">")) sb.Append((char)fromDriver.Read()); return sb.ToString(); }
        public void Close() { client.Close(); }
    }

    [Fact]
    public void RegistersAndAnswersAnEventSplitOverTwoReads()
    {
        PlaceSdk();
        var listener = new TcpListener(IPAddress.Loopback, 8001);
        listener.Start();
        var headset = new Sennheiser();
        var offHook = new ManualResetEvent(false);
        headset.OffHook += (s, e) => offHook.Set();
        headset.init();
        var sdk = new Sdk(listener);

        sdk.Send("<EvtSocketConnected><ReturnCode>0</ReturnCode></EvtSocketConnected>\r\n");
        Assert.Contains("<OffHookSupport>Yes</OffHookSupport>", sdk.Next("ReqEstablishConnection"));
        sdk.Send("<AckEstablishConnection><SFID>5</SFID><ReqID>2</ReqID><ReturnCode>0</ReturnCode></AckEstablishConnection>\r\n");
        Assert.Contains("<SFID>5</SFID>", sdk.Next("ReqSFLoggedIn"));

        headset.init(); // a second init keeps the one connection and its one read
        sdk.Send("<EvtOffHook><SFID>5</SFID><IDFor");
        Thread.Sleep(200);
        sdk.Send("Response>9</IDForResponse></EvtOffHook>\r\n");
        Assert.Contains("<IDForResponse>9</IDForResponse>", sdk.Next("RespOffHook"));
        Assert.True(offHook.WaitOne(2000));

        headset.CallId = 3;
        headset.inComingCall("Alice");
        Assert.Matches("<SFID>5</SFID>.*<CallID>3</CallID><CallerName>Alice</CallerName>", sdk.Next("ReqIncomingCall"));
        sdk.Close();
        listener.Stop();
    }

    [Fact]
    public void InitFailsWhileTheSdkIsNotListeningAndALaterInitConnects()
    {
        PlaceSdk();
        var headset = new Sennheiser();
        using (var taken = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
        {
            taken.Bind(new IPEndPoint(IPAddress.Loopback, 8001)); // the SDK's port, not listening yet
            Assert.ThrowsAny<SocketException>(() => headset.init());
        }
        var listener = new TcpListener(IPAddress.Loopback, 8001);
        listener.Start();
        headset.init();
        var sdk = new Sdk(listener);
        sdk.Send("<EvtSocketConnected><ReturnCode>0</ReturnCode></EvtSocketConnected>\r\n");
        Assert.Contains("<OffHookSupport>Yes</OffHookSupport>", sdk.Next("ReqEstablishConnection"));
        sdk.Close();
        listener.Stop();
    }
}
