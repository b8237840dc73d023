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
using Xunit;

/// <summary>Logs in at the PBX stand-in (a process of its own) through Session, Transport, SatMsgHandler and GarlaviaMMI.</summary>
public class TerminalTests : IDisposable
{
    /// <summary>
    /// Static and incremented per instance, since xUnit makes one instance per test. Each test's
    /// PBX gets its own port (15171, 15172, …), so a killed one never blocks the next.
    /// </summary>
    static int ourPort = 15170;
    readonly int port = Interlocked.Increment(ref ourPort);
    readonly Process pbx;
    readonly string accounts = Path.GetTempFileName();

    /// <summary>
    /// These singletons are started once per process, before any test logs in.
    /// </summary>
    static TerminalTests()
    {
        Driver.Transport.getInstance().init();
        SatMsgHandler.init();
        GarlaviaMMI.getInstance().start();
        Media.getInstance().init(true);
    }

    public TerminalTests()
    {
        File.WriteAllText(accounts, "4711 1234\n");
        string exe = Path.Combine(Path.GetDirectoryName(typeof(TerminalTests).Assembly.Location), "Pbx.exe");
        // Its standard input stays open: the PBX runs until that ends.
        pbx = Process.Start(new ProcessStartInfo("mono", exe + " " + accounts + " " + port) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // The first line says it is listening. Waiting for it ensures the port is bound before the
        // login.
        pbx.StandardOutput.ReadLine(); // listening
    }

    public void Dispose()
    {
        // StoppedPbxIsALostConnection has already killed it. Kill on an exited process would
        // throw.
        if (!pbx.HasExited) pbx.Kill();
        File.Delete(accounts);
    }

    static LoginResult.LoginResultEnu login(string pin, int pbxPort)
    {
        BlockingCollection<LoginResult> results = new BlockingCollection<LoginResult>();
        Session.LoginResultHandler handler = r => results.Add(r);
        // Session is shared by all tests, so the handler is detached after one result. Otherwise
        // later logins would still feed this collection.
        Session.getInstance().onLoginResult += handler;
        LoginInfo info = new LoginInfo { phoneNumber = "4711", pinCode = pin, PbxSipPort = pbxPort.ToString() };
        info.setPbxAddress("127.0.0.1");
        Session.getInstance().doLogin(info);
        LoginResult result;
        Assert.True(results.TryTake(out result, 10000));
        Session.getInstance().onLoginResult -= handler;
        return result.type;
    }

    static void logIn(int pbxPort) { Assert.Equal(LoginResult.LoginResultEnu.Succeed, login("1234", pbxPort)); }

    [Fact]
    public void PbxWithoutALicenceForThePhoneIsNoValidLicense()
    {
        // Port 0 takes a free port. This socket answers the single login datagram itself.
        using (UdpClient pbxWithoutLicence = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                IPEndPoint from = null;
                pbxWithoutLicence.Receive(ref from);
                // 10 is the byte count of "REJECTED 4".
                pbxWithoutLicence.Send(Encoding.ASCII.GetBytes("REJECTED 4"), 10, from);
            });
            Assert.Equal(LoginResult.LoginResultEnu.NoValidLicense, login("1234", ((IPEndPoint)pbxWithoutLicence.Client.LocalEndPoint).Port));
        }
    }

    [Fact]
    public void GreenKeyWithNothingDialledPlaysTheDialToneThePbxDefined()
    {
        logIn(port);
        GarlaviaMMI.getInstance().executeKey(Ui.KeyCodes.FIXED_KEY_GREEN);
        // Looks through every stream, since which one carries the dial tone is not fixed.
        Func<MediaLib.SEMStreamPipeGeneratorTone[]> dialTone = () => MediaLib.Module1.Streams.Values.Select(s => s.Tones.TryGetValue(MediaLib.EEMStreamPipeGeneratorType.esgtToneDial, out var t) ? t : null).FirstOrDefault(t => t != null);
        for (int i = 0; i < 50 && dialTone() == null; i++) Thread.Sleep(100);
        Assert.Equal((1000, 425, 13, 0), (dialTone()[0].iDurationMs, dialTone()[0].iFrequency0, dialTone()[0].iIntensity0, dialTone()[0].iFrequency1));
    }

    [Fact]
    public void KeyReachesThePbxAndItsDisplayTextTheLcd()
    {
        logIn(port);
        GarlaviaMMI.getInstance().executeKey('9');
        pbx.StandardOutput.ReadLine(); // registered
        // 57 is the character code of '9'.
        Assert.Equal("4711: KEY 57 1 0", pbx.StandardOutput.ReadLine());
        for (int i = 0; i < 50 && !Ui.Window.getCachedText().Contains("9"); i++) Thread.Sleep(100);
        // The number, the typed 9, then Ready.
        Assert.Equal("47119Ready", Ui.Window.getCachedText());
    }

    [Fact]
    public void TypedDigitReachesThePbxAndBackspaceClearsIt()
    {
        logIn(port);
        pbx.StandardOutput.ReadLine(); // registered
        // The digit goes out as CHAR 7. Backspace follows as KEY 8, the value of Keys.Back.
        Ui.KeyboardHandler.keyPressed(null, new KeyPressEventArgs('7'));
        Assert.True(Ui.KeyboardHandler.handleSpecialKeys(Keys.Back));
        Assert.Equal("4711: CHAR 7", pbx.StandardOutput.ReadLine());
        Assert.Equal("4711: KEY 8 1 0", pbx.StandardOutput.ReadLine());
    }

    [Fact]
    public void KeyProgrammedOnTheSecondDkbmPageShowsThere()
    {
        logIn(port);
        initLanguage();
        Ui.DkbmForm form = new Ui.DkbmForm();
        form.Show();
        TabControl tabs = form.Controls.OfType<TabControl>().Single();
        // The second page is selected before the key is programmed, so it shows there.
        tabs.SelectedIndex = 1;
        GarlaviaMMI.getInstance().executeKey(1016, 3, 0);
        Ui.DkbmGrid grid = (Ui.DkbmGrid)tabs.TabPages[1].Controls[0];
        // DoEvents lets the form handle its messages while the test waits, up to 100 × 50 ms = 5
        // s.
        for (int i = 0; i < 100 && grid.GetItem(1016) == null; i++) { Application.DoEvents(); Thread.Sleep(50); }
        form.doBeforeShutdown();
        Assert.Equal("Key 16", grid.GetItem(1016).Controls[0].Text);
    }

    static void initLanguage()
    {
        Ui.Language.getInstance().init(); // its texts from resource/ beside the tests, not beside the runner
        typeof(Ui.Language).GetField("myResources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ui.Language.getInstance(), ResourceManager.CreateFileBasedResourceManager("StringMaster", Path.Combine(Path.GetDirectoryName(typeof(TerminalTests).Assembly.Location), "resource"), null));
    }

    [Fact]
    public void LanguageThePbxConfirmsBecomesTheProgramsCulture()
    {
        Ui.Language.getInstance().init();
        logIn(port);
        // The culture changes only once the PBX confirms, hence the polling below.
        Ui.Language.getInstance().setCultureByNativeName("Deutsch");
        for (int i = 0; i < 100 && Ui.Language.getInstance().getCultureNativeName() != "Deutsch"; i++) { Application.DoEvents(); Thread.Sleep(50); }
        Assert.Equal("Deutsch", Ui.Language.getInstance().getCultureNativeName());
    }

    [Fact]
    public void LanguageConfirmedAfterASettingsCancelReachesNoDisposedSettings()
    {
        initLanguage();
        logIn(port);
        Ui.Settings settings = new Ui.Settings(null); // as Main makes and initialises it
        settings.init();
        settings.Show();
        settings.Controls.Find("myCancelButton", true).OfType<Button>().Single().PerformClick();
        settings.Dispose(); // as Main.onSettings does at the next open
        Delegate listeners = (Delegate)typeof(Ui.Language).GetField("onLanguageEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.Language.getInstance());
        // ?? covers the case with no listener at all, where the field is null.
        Assert.DoesNotContain(listeners?.GetInvocationList() ?? new Delegate[0], d => d.Target == settings);
        // Picks the name that is not current, so a change really has to happen.
        string other = Ui.Language.getInstance().getCultureNativeName() == "English" ? "Deutsch" : "English";
        Ui.Language.getInstance().setCultureByNativeName(other);
        for (int i = 0; i < 100 && Ui.Language.getInstance().getCultureNativeName() != other; i++) { Application.DoEvents(); Thread.Sleep(50); }
        Assert.Equal(other, Ui.Language.getInstance().getCultureNativeName());
    }

    [Fact]
    public void StoppedPbxIsALostConnection()
    {
        logIn(port);
        ManualResetEventSlim lost = new ManualResetEventSlim();
        Session.ConnectionLostHandler handler = () => lost.Set();
        Session.getInstance().onConnectionLost += handler;
        // Dispose checks HasExited, so this kill does not make it throw.
        pbx.Kill();
        Assert.True(lost.Wait(10000));
        Session.getInstance().onConnectionLost -= handler;
    }
}
