using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App;
using App.Ipc;
using Xunit;

/// <summary>Silent mode as MileTraContext starts it; a client on 17667 and the PBX stand-in (account 4711, no PIN).</summary>
public class IpcFixture : IDisposable
{
    public const int PbxPort = 15290;
    public readonly UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 17667)) { Client = { ReceiveTimeout = 3000 } };
    public readonly BlockingCollection<string> pbxLines = new BlockingCollection<string>();
    readonly Process pbx;

    public IpcFixture()
    {
        string accounts = Path.GetTempFileName();
        File.WriteAllText(accounts, "4711\n");
        string dir = Path.GetDirectoryName(typeof(IpcFixture).Assembly.Location);
        pbx = Process.Start(new ProcessStartInfo("mono", Path.Combine(dir, "Pbx.exe") + " " + accounts + " " + PbxPort) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        pbx.OutputDataReceived += (s, e) => { if (e.Data != null) pbxLines.Add(e.Data); };
        pbx.BeginOutputReadLine();
        // As MileTraContext starts with -q; the texts beside the program, as it finds them.
        typeof(MileTraContext).GetField("ourSilentMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Ui.Language.getInstance().init();
        typeof(Ui.Language).GetField("myResources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ui.Language.getInstance(), ResourceManager.CreateFileBasedResourceManager("StringMaster", Path.Combine(dir, "resource"), null));
        Session.getInstance().init(true);
        IpcProvider.getInstance().init();
        next(); // initialised, once the socket is up
    }

    public string next()
    {
        IPEndPoint from = null;
        try { return Encoding.ASCII.GetString(client.Receive(ref from)); } catch (SocketException) { return null; }
    }

    public void send(string request, int port = 17666)
    {
        while (client.Available > 0) next();
        byte[] b = Encoding.GetEncoding(1251).GetBytes(request); // as the program reads it
        client.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, port));
    }

    public string ask(string request, int port = 17666) { send(request, port); return next(); }

    string loginAnswer;
    public string login()
    {
        return loginAnswer ?? (loginAnswer = ask("<login username=\"4711\" unique-id=\"00:11:22:33:44:55\" server=\"127.0.0.1\" language=\"English\" client=\"Тест\" transportprotocol=\"0\" pbxsipport=\"" + PbxPort + "\"/>"));
    }

    public void Dispose()
    {
        IpcProvider.getInstance().shutdown();
        Session.getInstance().shutDown();
        client.Close();
        if (!pbx.HasExited) pbx.Kill();
    }
}

public class IpcTests : IClassFixture<IpcFixture>
{
    readonly IpcFixture ipc;
    public IpcTests(IpcFixture fixture) { ipc = fixture; }

    [Fact]
    public void LoginIsAnsweredWithItsResult()
    {
        Assert.Equal("<login result=\"Succeed\" />", ipc.login());
        Assert.Equal("Тест", MileTraContext.getClient()); // a Cyrillic client name as code page 1251 brings it
    }

    [Theory]
    [InlineData("input")]
    [InlineData("output")]
    public void VolumeSetIsReadBack(string type)
    {
        Assert.Equal("<volume type=\"" + type + "\" value=\"7\" />", ipc.ask("<volume operation=\"set\" type=\"" + type + "\" value=\"7\"/>"));
        Assert.Equal("<volume type=\"" + type + "\" value=\"7\" />", ipc.ask("<volume operation=\"get\" type=\"" + type + "\"/>"));
    }

    [Fact]
    public void IpAddressAndMuteAreAnswered()
    {
        Assert.Equal("<ipaddress operation=\"set\" value=\"127.0.0.1\" />", ipc.ask("<ipaddress operation=\"get\" value=\"127.0.0.1\"/>"));
        Assert.Equal("<mute value=\"False\" />", ipc.ask("<mute operation=\"get\"/>"));
    }

    [Fact]
    public void LanguageSetsTheCulture()
    {
        BlockingCollection<string> cultures = new BlockingCollection<string>();
        Ui.Language.LanguageHandler handler = () => cultures.Add(Ui.Language.getInstance().getCulture().Name); // on the IPC thread
        Ui.Language.getInstance().onLanguageEvent += handler;
        ipc.send("<language value=\"German\"/>");
        ipc.send("<language value=\"English\"/>");
        string culture;
        Assert.True(cultures.TryTake(out culture, 3000));
        Assert.Equal("de", culture);
        Assert.True(cultures.TryTake(out culture, 3000));
        Assert.Equal("en", culture);
        Ui.Language.getInstance().onLanguageEvent -= handler;
    }

    [Theory]
    [InlineData("<settings/>", typeof(Ui.AudioSettings))]
    [InlineData("<settings-ext/>", typeof(Ui.AAudioSettings))]
    public void SettingsOpenTheAudioDialog(string request, Type dialog)
    {
        ipc.send(request);
        Form form = null;
        for (int i = 0; i < 50 && form == null; i++, Thread.Sleep(200))
            form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == dialog && f.Visible);
        Assert.NotNull(form);
        form.Invoke(new MethodInvoker(form.Close));
        Thread.Sleep(500);
    }

    [Theory]
    [InlineData("initialised", "<initialised version=\"3.2\" />")]
    [InlineData("shutdown", "<shutdown />")]
    [InlineData("connection-lost", "<connection-lost />")]
    [InlineData("hook", "<hook value=\"True\" />")]
    [InlineData("speaker", "<speaker />")]
    [InlineData("srtp", "<srtp value=\"True\" />")]
    public void EventsGoOut(string kind, string expected)
    {
        LoginProxy login = IpcProvider.getInstance().getLoginProxy();
        MediaProxy media = IpcProvider.getInstance().getMediaProxy();
        switch (kind)
        {
            case "initialised": login.onInitialised(); break;
            case "shutdown": login.onShutdownRequest(); break;
            case "connection-lost": login.onConnectionLost(); break;
            case "hook": media.onHook(true); break;
            case "speaker": media.onSpeaker(); break;
            case "srtp": media.onSrtpActivation(true); break;
        }
        Assert.Equal(expected, ipc.next());
    }

    [Fact]
    public void SendRightAfterStartGoesOut()
    {
        using (IpcConnection connection = new IpcConnection(17866, 17667))
        {
            connection.start(); // as IpcProvider.init sends the initialised notice at once
            connection.send("<initialised version=\"3.2\" />");
            Assert.Equal("<initialised version=\"3.2\" />", ipc.next());
        }
    }

    [Fact]
    public void MalformedRequestEndsReceiving()
    {
        using (IpcConnection connection = new IpcConnection(17766, 17767))
        {
            connection.onDataReceived += XmlDecoder.decode;
            connection.start();
            Thread.Sleep(300);
            Assert.Equal("<mute value=\"False\" />", ipc.ask("<mute operation=\"get\"/>", 17766));
            ipc.send("<volume operation=\"set\" type=\"output\" value=\"loud\"/>", 17766);
            Assert.Null(ipc.ask("<mute operation=\"get\"/>", 17766));
        }
    }

    [Fact]
    public void NumberListenerTypesTheNumberAndPressesEnter()
    {
        Assert.Equal("<login result=\"Succeed\" />", ipc.login());
        Thread.Sleep(1000); // the session starts the listener after answering
        ipc.send("<phonenumber value=\"10 1\"/>", 16666);
        foreach (string key in new[] { "CHAR 1", "CHAR 0", "CHAR  ", "CHAR 1", "KEY 209 1 0" })
        {
            string line;
            do Assert.True(ipc.pbxLines.TryTake(out line, 10000), key); while (line != "4711: " + key);
        }
    }
}
