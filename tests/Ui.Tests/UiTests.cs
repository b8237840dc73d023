using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App;
using MediaLib;
using Microsoft.Win32;
using Xunit;

/// <summary>Login profiles and connection settings in the registry, the AD2 parser, and the program's start.</summary>
public class UiTests : IDisposable
{
    // The profiles of the tests live beside the user's own.
    const string ROOT = @"Software\Elderix\MileTra.Tests", KEY = ROOT + @"\App\Private";

    static UiTests()
    {
        // Redirected once per process, before any LoginInfo reads or writes.
        Common.Properties.APP_KEY = ROOT + @"\App";
        Media.getInstance().init(true);
    }

    /// <summary>
    /// Clears first too, so a key left by an aborted run cannot leak in.
    /// </summary>
    public UiTests() { Dispose(); }

    public void Dispose() { Registry.CurrentUser.DeleteSubKeyTree(ROOT, false); }

    static LoginInfo profile(int index, string name, string number, string pin, bool store)
    {
        LoginInfo info = new LoginInfo();
        info.load(index);
        info.profileName = name;
        info.phoneNumber = number;
        info.pinCode = pin;
        info.storeThem = store;
        info.setPbxAddress("127.0.0.1");
        info.save();
        return info;
    }

    [Fact]
    public void TwoProfilesAreSavedListedAndSwitched()
    {
        profile(0, "Office", "4711", "1234", true);
        profile(1, "Home", "4712", "9999", false);
        // Saving makes the saved index current, so the last save wins.
        Assert.Equal(1, LoginInfo.getCurrentProfileIndex());
        Assert.Equal(2, LoginInfo.getValidProfileCount());
        Assert.Equal(("Office", "Home"), (LoginInfo.getAllProfileNames()[0], LoginInfo.getAllProfileNames()[1]));

        LoginInfo info = new LoginInfo();
        info.load(0);
        Assert.Equal(("Office", "4711", "1234", "127.0.0.1"), (info.profileName, info.phoneNumber, info.pinCode, info.getPbxAddress()));
        info.save();
        Assert.Equal(0, LoginInfo.getCurrentProfileIndex());
        info.load();
        Assert.Equal("Office", info.profileName);
    }

    [Fact]
    public void PinIsStoredEncryptedAndOnlyWhenChosen()
    {
        profile(0, "Office", "4711", "1234", true);
        profile(1, "Home", "4712", "9999", false);
        RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY);
        // Stored encrypted, so the bytes differ from the UTF-8 of the PIN.
        byte[] pin = (byte[])key.GetValue(LoginInfo.PIN_CODE_KEY + "_0");
        Assert.NotEqual("1234", Encoding.UTF8.GetString(pin));
        // With storeThem false no PIN value is written, and loading gives "".
        Assert.Null(key.GetValue(LoginInfo.PIN_CODE_KEY + "_1"));
        LoginInfo home = new LoginInfo();
        home.load(1);
        Assert.Equal("", home.pinCode);
    }

    [Fact]
    public void DefaultPortsAndConnectionSettingsReplaceTheChosenOnes()
    {
        LoginInfo info = new LoginInfo();
        info.transportProtocol = (int)Session.TransportTypeEnum.TLS;
        info.ftpUsePbx = false;
        info.ftpServer = "ftp.local";
        // Non-default values first, so the defaults visibly replace them.
        info.PbxSipPort = LoginInfo.DEFAULT_PBX_SIP_PORTPLUS;
        info.useDefaultPbxSipPort = false;
        info.setPortSettings(false, "5070", "12000", true);
        Assert.Equal(("5070", "12000", true), (info.PhoneSipPort, info.RtpPort, info.UseRport));
        info.UseDefaultPorts = true;
        // UseDefaultPorts overrides what the getters return, without clearing what was set.
        Assert.Equal(("5060", "10000", false), (info.PhoneSipPort, info.RtpPort, info.UseRport));
        info.setDefaultConnectionSettings();
        Assert.Equal((0, true, "", "5060", true), (info.transportProtocol, info.ftpUsePbx, info.ftpServer, info.PbxSipPort, info.useDefaultPbxSipPort));

        // In the dialog, Default shows the defaults and only Ok would keep them: Cancel leaves the chosen ones.
        info.transportProtocol = (int)Session.TransportTypeEnum.TLS;
        info.ftpServer = "ftp.local";
        Ui.Language.getInstance().init();
        typeof(Ui.Language).GetField("myResources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ui.Language.getInstance(), ResourceManager.CreateFileBasedResourceManager("StringMaster", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resource"), null));
        Ui.ConnectionSettings dialog = new Ui.ConnectionSettings();
        dialog.init(info);
        dialog.Show();
        ((Button)dialog.Controls.Find("myDefaultButton", true)[0]).PerformClick();
        Assert.Equal(("UDP", ""), (dialog.Controls.Find("myTransportProtocolComboBox", true)[0].Text, dialog.Controls.Find("myFtpServerTextBox", true)[0].Text));
        ((Button)dialog.Controls.Find("myCancelButton", true)[0]).PerformClick();
        // Cancel leaves info as it was before the dialog.
        Assert.Equal(((int)Session.TransportTypeEnum.TLS, "ftp.local"), (info.transportProtocol, info.ftpServer));
    }

    [Fact]
    public void ClearTextFtpPasswordOfABackupIsEncrypted()
    {
        profile(0, "Office", "4711", "1234", true);
        // A clear-text value, as a restored backup would hold it.
        Registry.CurrentUser.CreateSubKey(KEY).SetValue(LoginInfo.FTP_PASSWORD_CLEARTEXT_KEY + "_0", "restored");
        LoginInfo.checkPasswordsInClearText();
        // The clear-text value is gone, yet loading still yields the password, so it was moved
        // into the encrypted store.
        Assert.Null(Registry.CurrentUser.OpenSubKey(KEY).GetValue(LoginInfo.FTP_PASSWORD_CLEARTEXT_KEY + "_0"));
        LoginInfo info = new LoginInfo();
        info.load(0);
        Assert.Equal("restored", info.ftpPassword);
    }

    /// <summary>Parses one AD2 message; returns the shutdown requests it made.</summary>
    static unsafe int parse(params byte[] message)
    {
        int count = 0;
        // Session is shared, so the handler is removed after the parse to keep counts per call.
        Session.ShutdownRequestHandler handler = () => count++;
        Session.getInstance().onShutdownRequest += handler;
        // fixed pins the array, so it cannot move while the parser reads it through the pointer.
        fixed (byte* p = message)
            SatAd2Parser.parseMessage((sbyte*)p, message.Length);
        Session.getInstance().onShutdownRequest -= handler;
        return count;
    }

    /// <summary>The types of the generators running in the media engine's streams, sorted.</summary>
    static EEMStreamPipeGeneratorType[] generators()
    {
        // Sorted, so comparisons do not depend on the order of the streams.
        return MediaLib.Module1.Streams.Values.SelectMany(s => s.Generators.Values).OrderBy(t => t).ToArray();
    }

    [Fact]
    public void Ad2MessagesOfEachKindReachMediaAndSession()
    {
        parse(0, 0xa3, 2, 1);   // ring melody 2
        Assert.Equal(new[] { EEMStreamPipeGeneratorType.EMSTREAM_PIPE_GENERATOR_TYPE_TONES }, generators());
        parse(0, 0xa3, 0, 0);   // ringer off
        Assert.Empty(generators());
        parse(1, 0x91, 3, 1);   // play tone 3 (ringing) once
        parse(1, 0x92, 5, 0);   // generate tone 5 (busy)
        parse(1, 0x91, 4);      // tone 4 without its flag: too short
        // Tone 4 has no entry here: the short message made no generator.
        Assert.Equal(new[] { EEMStreamPipeGeneratorType.esgtTonePeriodicRinging, EEMStreamPipeGeneratorType.esgtTonePeriodicBusy }, generators());

        parse(1, 0x31, 0xb8);   // type of service, used by the next call's RTP
        Network.getInstance().setDestination("127.0.0.1");
        Media.getInstance().start();
        Media.getInstance().startVoice(0x0100007f, 20000, 20002, 8, 20, false, 0, false, 0, "", "");
        // Exactly one RTP, opened after the type-of-service message and carrying its value.
        Assert.Equal(0xb8u, MediaLib.Module1.Streams.Values.SelectMany(s => s.Rtps.Values).Single().Tos);
        Media.getInstance().stopVoice();

        Assert.Equal(1, parse(1, 0xdc));   // shutdown request
    }

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
    [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
    [DllImport("libX11.so.6")] static extern int XGetWindowAttributes(IntPtr display, IntPtr window, byte[] attributes);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>Whether a top-level window with this title is shown on the X display (map state IsViewable).</summary>
    static bool shown(string title)
    {
        // A null name means the display comes from the DISPLAY environment variable.
        IntPtr display = XOpenDisplay(null), root, parent, children, name;
        XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out int count);
        byte[] attributes = new byte[136]; // XWindowAttributes of 64 bits: map_state at 92
        bool found = false;
        for (int i = 0; i < count && !found; i++)
        {
            // children is an array of window ids, each pointer-sized.
            IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
            // The attributes are fetched only for a window whose title matches.
            found = XFetchName(display, window, out name) != 0 && Marshal.PtrToStringAnsi(name) == title
                && XGetWindowAttributes(display, window, attributes) != 0 && BitConverter.ToInt32(attributes, 92) == 2;
        }
        XCloseDisplay(display);
        return found;
    }

    [Fact]
    public void ProgramStartsAndShowsTheLogin()
    {
        // A home of its own: no profile in the registry, so no login without the dialog.
        string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MileTra.exe")) { UseShellExecute = false };
        // Makes Mono ignore case and separator differences in file paths.
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        info.EnvironmentVariables["HOME"] = home;
        bool login = false;
        using (Process p = Process.Start(info))
        {
            // Polls up to 150 × 100 ms = 15 s, and stops early if the program exits.
            for (int i = 0; i < 150 && !login && !p.HasExited; i++)
            {
                Thread.Sleep(100);
                login = shown("Login");
            }
            // Killed whether or not the login showed, so no program outlives the test.
            if (!p.HasExited) p.Kill();
        }
        // Deleted before the assert, so a failure leaves no directory behind.
        Directory.Delete(home, true);
        Assert.True(login);
    }
}
