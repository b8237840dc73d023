using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using App;
using Common;
using Microsoft.Win32;
using Ui;
using Xunit;

/// <summary>The main window logged in to the PBX stand-in (account 4711, PIN 1234), settings in a test key.</summary>
public class Phone : IDisposable
{
    /// <summary>
    /// Every run starts from an empty key under this path. The settings test relies on that to see
    /// the defaults.
    /// </summary>
    const string ROOT = @"Software\Elderix\MileTra.Screens";
    public readonly string recordings = Path.Combine(Path.GetTempPath(), "screens-" + Guid.NewGuid().ToString("N"));
    public readonly BlockingCollection<string> pbxLines = new BlockingCollection<string>();
    public Main main;
    readonly Process pbx;

    public Phone()
    {
        // A key left by an aborted run would carry its settings into this one. false lets the call
        // pass when the key is absent.
        Registry.CurrentUser.DeleteSubKeyTree(ROOT, false);
        // These are redirected before the login and the window touch settings, so all their writes
        // land under ROOT.
        Properties.APP_KEY = ROOT + @"\App";
        Properties.MEDIA_KEY = ROOT + @"\Media";
        Properties.UI_KEY = ROOT + @"\Ui";
        Properties.AUTORUN_KEY = ROOT + @"\Run";
        Directory.CreateDirectory(recordings);
        Properties.setProperty(Properties.MEDIA_KEY, "RecordPath", recordings);
        Properties.setProperty(Properties.MEDIA_KEY, "RecordEnabled", true);

        string dir = Path.GetDirectoryName(typeof(Phone).Assembly.Location), accounts = Path.GetTempFileName();
        // One account per line, number then PIN, as logged in with below.
        File.WriteAllText(accounts, "4711 1234\n");
        // Standard input is redirected and stays open, because the PBX runs until it ends. Port
        // 15388 must match PbxSipPort below.
        pbx = Process.Start(new ProcessStartInfo("mono", Path.Combine(dir, "Pbx.exe") + " " + accounts + " 15388") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Every output line is queued in order, for expect to consume.
        pbx.OutputDataReceived += (s, e) => { if (e.Data != null) pbxLines.Add(e.Data); };
        pbx.BeginOutputReadLine();
        Language.getInstance().init();
        // The texts come from resource/ beside the test assembly, not beside the runner.
        typeof(Language).GetField("myResources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Language.getInstance(), ResourceManager.CreateFileBasedResourceManager("StringMaster", Path.Combine(dir, "resource"), null));

        // As Login does: the session logs in, then the main window opens and starts it.
        Session.getInstance().init(false);
        Network.getInstance().init();
        Network.getInstance().setDestination("127.0.0.1");
        LoginInfo info = new LoginInfo();
        info.load();
        info.phoneNumber = "4711";
        info.pinCode = "1234";
        info.setPbxAddress("127.0.0.1");
        info.PbxSipPort = "15388";
        LoginResult result = null;
        Session.getInstance().onLoginResult += r => result = r;
        Session.getInstance().doLogin(info);
        // Waits at most 50 × 100 ms = 5 s for onLoginResult, which is raised apart from this
        // thread.
        for (int i = 0; i < 50 && result == null; i++) Thread.Sleep(100);
        Assert.Equal(LoginResult.LoginResultEnu.Succeed, result.type);
        // Consumes the registration line, so later expect calls only see what the tests cause.
        expect("4711 registered");
        ManualResetEvent shown = new ManualResetEvent(false);
        // The window gets its own STA thread with a message loop. The clipboard and WinForms need
        // STA, and Invoke needs a running loop.
        Thread thread = new Thread(() =>
        {
            main = Main.getInstance();
            main.init();
            main.Show(null, false, true);
            shown.Set();
            // Runs a loop with no form, until it is ended. IsBackground keeps it from holding the
            // test process open.
            Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // Once this returns, main is set and the window exists, so ui can be called.
        shown.WaitOne();
    }

    /// <summary>Runs on the window's thread, as a click would.</summary>
    public void ui(Action action) { main.Invoke(new MethodInvoker(action)); }

    /// <summary>The PBX's next line holding <paramref name="text"/> (others are skipped).</summary>
    public string expect(string text)
    {
        string line;
        // Waits up to 5 s for each line. Non-matching lines are dropped for good.
        while (pbxLines.TryTake(out line, 5000))
            if (line.Contains(text)) return line;
        throw new Exception("PBX never said " + text);
    }

    public void Dispose()
    {
        // The control library's keys write from their finalizers: they run while the console still takes it.
        ui(Main.shutDown);
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // The session goes down only after the window has shut down and the finalizers have run.
        // The PBX is killed last.
        Session.getInstance().shutDown();
        pbx.Kill();
        Registry.CurrentUser.DeleteSubKeyTree(ROOT, false);
        Directory.Delete(recordings, true);
    }
}

public class ScreensTests : IClassFixture<Phone>
{
    readonly Phone phone;

    public ScreensTests(Phone phone) { this.phone = phone; }

    /// <summary>
    /// Searches nested controls too and takes the first match. A missing name throws.
    /// </summary>
    static T find<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

    [Fact]
    public void SettingsAreShownWithTheirDefaultsSavedAndReadBack()
    {
        phone.ui(() =>
        {
            Settings settings = new Settings(phone.main);
            settings.init();
            settings.makeVisible();
            // Splash on, start minimised off, autorun off. These hold only because the fixture
            // cleared the key.
            Assert.Equal((true, false, false), (find<CheckBox>(settings, "mySplashCheckbox").Checked, find<CheckBox>(settings, "myStartMinimisedCheckbox").Checked, find<CheckBox>(settings, "myAutorun").Checked));

            find<CheckBox>(settings, "mySplashCheckbox").Checked = false;
            find<CheckBox>(settings, "myAutorun").Checked = true;
            find<Elderix.Suite.GuiLib.EditHotKeyBox>(settings, "myGreenHotkey").Hotkey = Keys.Control | Keys.Shift | Keys.G;
            find<Button>(settings, "myOkButton").PerformClick();

            // The default passed is true, so false proves Ok really wrote the value.
            Assert.False(Properties.getProperty(Properties.UI_KEY, SettingsKeys.SplashEnabled, true).toBool());
            Assert.Equal(Application.ExecutablePath, Properties.getProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, "").toString());
            HotKey.HotKeyData data = new HotKey.HotKeyData();
            data.load();
            Assert.Equal((int)(Keys.Control | Keys.Shift | Keys.G), data.greenKey);
            // A fresh dialog reads from the registry, so these checks show the values were saved,
            // not just held.
            settings = new Settings(phone.main);
            settings.init();
            Assert.False(find<CheckBox>(settings, "mySplashCheckbox").Checked);
            Assert.True(find<CheckBox>(settings, "myAutorun").Checked);
        });
    }

    [Fact]
    public void HotKeyDataIsReadWithDefaults()
    {
        HotKey.HotKeyData data = new HotKey.HotKeyData();
        data.load();
        Assert.Equal((0, 7, "0"), (data.copyPaste, data.externalLength, data.externalPrefix));
    }

    [Fact]
    public void CopyPasteHotKeyDialsTheClipboardNumberWithTheExternalPrefix()
    {
        HotKey.HotKeyData data = new HotKey.HotKeyData();
        data.load();
        // Both flags are set and saved before the handler runs, because it reads them from the
        // registry.
        data.identifyExternal = data.autodialPaste = true;
        data.save();
        // The window's hot key handler is called as WM_HOTKEY would call it.
        phone.ui(() =>
        {
            Clipboard.SetText("123 4567");
            // This is a private method, so it is reached by reflection.
            typeof(Main).GetMethod("handleHotkey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(phone.main, new object[] { (int)HotKey.Actions.COPY_PASTE });
        });
        // Expects the prefix "0" followed by the clipboard text, space included. That is nine
        // characters, each a CHAR line whose character sits right after "4711: CHAR ".
        Assert.Equal("0123 4567", string.Concat(Enumerable.Range(0, 9).Select(i => phone.expect("CHAR").Substring("4711: CHAR ".Length, 1))));
        phone.expect("KEY 200");
        // Hangs up, so the next test sharing the fixture starts idle.
        GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_RED);
        phone.expect("KEY 201");
    }

    [Fact]
    public void TrayIconShowsTheWindowOnTheClickTheSettingChooses()
    {
        MethodInfo click = typeof(Main).GetMethod("onTrayIconClick", BindingFlags.NonPublic | BindingFlags.Instance);
        MethodInfo doubleClick = typeof(Main).GetMethod("onTrayIconDblClick", BindingFlags.NonPublic | BindingFlags.Instance);
        // Sender null, left button, one click.
        object[] left = { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) };
        foreach (bool single in new[] { true, false })
        {
            // The setting is written before each pass and read by the handlers at click time.
            Properties.setProperty(Properties.UI_KEY, SettingsKeys.SysTraySingleClick, single);
            phone.ui(() =>
            {
                // Hidden first, so Visible shows which click brought it back.
                phone.main.Hide();
                (single ? doubleClick : click).Invoke(phone.main, left);
                Assert.False(phone.main.Visible);
                (single ? click : doubleClick).Invoke(phone.main, left);
                Assert.True(phone.main.Visible);
            });
        }
    }

    [Fact]
    public void RecordingsOfTwoCallsAreListedAndOneIsDeleted()
    {
        MethodInfo record = typeof(Main).GetMethod("onRecordClick", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int call = 0; call < 2; call++)
        {
            // Dials 20, then presses green.
            foreach (int key in new[] { KeyCodes.NUMBER_KEY_2, KeyCodes.NUMBER_KEY_0, KeyCodes.FIXED_KEY_GREEN })
                GarlaviaMMI.getInstance().executeKey(key);
            phone.expect("KEY 200");
            // Recorded once the call shows on the display, as a user would.
            for (int i = 0; i < 30 && !(Media.getInstance().isRtpActive() && Window.getCachedText().StartsWith("Calling 20")); i++) Thread.Sleep(100);
            // The first click starts the recording and the second stops it, once per call.
            phone.ui(() => record.Invoke(phone.main, new object[] { null, EventArgs.Empty }));
            phone.ui(() => record.Invoke(phone.main, new object[] { null, EventArgs.Empty }));
            GarlaviaMMI.getInstance().executeKey(KeyCodes.FIXED_KEY_RED);
            phone.expect("KEY 201");
        }
        phone.ui(() =>
        {
            CallRecording list = new CallRecording();
            list.init();
            list.Show();
            DataGridView grid = find<DataGridView>(list, "myDataGridView");
            // Two calls, so two rows.
            Assert.Equal(2, grid.Rows.Count);
            Assert.StartsWith("Calling 20", (string)grid.Rows[0].Cells["Description"].Value);
            string first = Path.Combine(phone.recordings, (string)grid.Rows[0].Cells["Filename"].Value);
            Assert.True(File.Exists(first));

            grid.Rows[0].Selected = true;
            // Deleting removes both the file and its row in the XML list read back below.
            find<ToolStrip>(list, "myToolstrip").Items["myToolStripButtonDelete"].PerformClick();
            Assert.False(File.Exists(first));
            DataSet back = new DataSet();
            back.ReadXml(Path.Combine(phone.recordings, "ElderixVox.xml"));
            Assert.Single(back.Tables[0].Rows.Cast<DataRow>());
            // Disposed here, on the window thread, where it was made.
            list.Dispose();
        });
    }
}
