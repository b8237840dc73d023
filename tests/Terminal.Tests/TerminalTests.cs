using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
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
    public void TypedDigitReachesThePbxAndBackspaceClearsIt()
    {
        login("1234", port);
        pbx.StandardOutput.ReadLine(); // registered
        Ui.KeyboardHandler.keyPressed(null, new KeyPressEventArgs('7'));
        Assert.True(Ui.KeyboardHandler.handleSpecialKeys(Keys.Back));
        Assert.Equal("4711: CHAR 7", pbx.StandardOutput.ReadLine());
        Assert.Equal("4711: KEY 8 1 0", pbx.StandardOutput.ReadLine());
    }

    [Fact]
    public void KeyProgrammedOnTheSecondDkbmPageShowsThere()
    {
        login("1234", port);
        Ui.Language.getInstance().init(); // its texts from resource/ beside the tests, not beside the runner
        typeof(Ui.Language).GetField("myResources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ui.Language.getInstance(), ResourceManager.CreateFileBasedResourceManager("StringMaster", Path.Combine(Path.GetDirectoryName(typeof(TerminalTests).Assembly.Location), "resource"), null));
        Ui.DkbmForm form = new Ui.DkbmForm();
        form.Show();
        TabControl tabs = form.Controls.OfType<TabControl>().Single();
        tabs.SelectedIndex = 1;
        GarlaviaMMI.getInstance().executeKey(1016, 3, 0);
        Ui.DkbmGrid grid = (Ui.DkbmGrid)tabs.TabPages[1].Controls[0];
        for (int i = 0; i < 100 && grid.GetItem(1016) == null; i++) { Application.DoEvents(); Thread.Sleep(50); }
        form.doBeforeShutdown();
        Assert.Equal("Key 16", grid.GetItem(1016).Controls[0].Text);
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
