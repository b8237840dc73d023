using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using App;
using Xunit;

/// <summary>Logs in at the PBX stand-in (a process of its own) through Session, Transport, SatMsgHandler and GarlaviaMMI.</summary>
public class TerminalTests : IDisposable
{
    static int ourPort = 15170;
    readonly int port = Interlocked.Increment(ref ourPort);
    readonly Process pbx;
    readonly string accounts = Path.GetTempFileName();

    static TerminalTests()
    {
        Driver.Transport.getInstance().init();
        SatMsgHandler.init();
        GarlaviaMMI.getInstance().start();
    }

    public TerminalTests()
    {
        File.WriteAllText(accounts, "4711 1234\n");
        string exe = Path.Combine(Path.GetDirectoryName(typeof(TerminalTests).Assembly.Location), "Pbx.exe");
        // Its standard input stays open: the PBX runs until that ends.
        pbx = Process.Start(new ProcessStartInfo("mono", exe + " " + accounts + " " + port) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        pbx.StandardOutput.ReadLine(); // listening
    }

    public void Dispose()
    {
        if (!pbx.HasExited) pbx.Kill();
        File.Delete(accounts);
    }

    static LoginResult.LoginResultEnu login(string pin, int pbxPort)
    {
        BlockingCollection<LoginResult> results = new BlockingCollection<LoginResult>();
        Session.LoginResultHandler handler = r => results.Add(r);
        Session.getInstance().onLoginResult += handler;
        LoginInfo info = new LoginInfo { phoneNumber = "4711", pinCode = pin, PbxSipPort = pbxPort.ToString() };
        info.setPbxAddress("127.0.0.1");
        Session.getInstance().doLogin(info);
        LoginResult result;
        Assert.True(results.TryTake(out result, 10000));
        Session.getInstance().onLoginResult -= handler;
        return result.type;
    }

    [Fact]
    public void RightPinLogsIn() { Assert.Equal(LoginResult.LoginResultEnu.Succeed, login("1234", port)); }

    [Fact]
    public void WrongPinIsInvalidCredentials() { Assert.Equal(LoginResult.LoginResultEnu.InvalidCredentials, login("1111", port)); }

    [Fact]
    public void NoPbxAtThePortIsNoAnswer() { Assert.Equal(LoginResult.LoginResultEnu.NoAnswerFromPbx, login("1234", port + 1000)); }

    [Fact]
    public void KeyReachesThePbxAndItsDisplayTextTheLcd()
    {
        login("1234", port);
        GarlaviaMMI.getInstance().executeKey('9');
        pbx.StandardOutput.ReadLine(); // registered
        Assert.Equal("4711: KEY 57 1 0", pbx.StandardOutput.ReadLine());
        for (int i = 0; i < 50 && !Ui.Window.getCachedText().Contains("9"); i++) Thread.Sleep(100);
        Assert.Equal("47119Ready", Ui.Window.getCachedText());
    }

    [Fact]
    public void StoppedPbxIsALostConnection()
    {
        login("1234", port);
        ManualResetEventSlim lost = new ManualResetEventSlim();
        Session.ConnectionLostHandler handler = () => lost.Set();
        Session.getInstance().onConnectionLost += handler;
        pbx.Kill();
        Assert.True(lost.Wait(10000));
        Session.getInstance().onConnectionLost -= handler;
    }
}
