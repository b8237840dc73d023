using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using App;
using Microsoft.Win32;
using Xunit;

/// <summary>Login profiles and connection settings in the registry, the AD2 parser, and the program's start.</summary>
public class UiTests : IDisposable
{
    // The profiles of the tests live beside the user's own.
    const string ROOT = @"Software\Elderix\MileTra.Tests", KEY = ROOT + @"\App\Private";

    static UiTests()
    {
        Common.Properties.APP_KEY = ROOT + @"\App";
        Media.getInstance().init(true);
    }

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
        byte[] pin = (byte[])key.GetValue(LoginInfo.PIN_CODE_KEY + "_0");
        Assert.NotEqual("1234", Encoding.UTF8.GetString(pin));
        Assert.Null(key.GetValue(LoginInfo.PIN_CODE_KEY + "_1"));
        LoginInfo home = new LoginInfo();
        home.load(1);
        Assert.Equal("", home.pinCode);
    }

    [Fact]
    public void ConnectionSettingsAreSavedAndReadBack()
    {
        LoginInfo info = profile(0, "Office", "4711", "1234", true);
        info.transportProtocol = (int)Session.TransportTypeEnum.TLS;
        info.ftpUsePbx = false;
        info.ftpServer = "ftp.local";
        info.ftpPassword = "secret";
        info.PbxSipPort = LoginInfo.DEFAULT_PBX_SIP_PORTPLUS;
        info.useDefaultPbxSipPort = false;
        info.setPortSettings(false, "5070", "12000", true);
        info.save();

        LoginInfo back = new LoginInfo();
        back.load();
        Assert.Equal((2, false, "ftp.local", "secret", "5061", false), (back.transportProtocol, back.ftpUsePbx, back.ftpServer, back.ftpPassword, back.PbxSipPort, back.useDefaultPbxSipPort));
        Assert.Equal(("5070", "12000", true), (back.PhoneSipPort, back.RtpPort, back.UseRport));
        back.UseDefaultPorts = true;
        Assert.Equal(("5060", "10000", false), (back.PhoneSipPort, back.RtpPort, back.UseRport));
        back.setDefaultConnectionSettings();
        Assert.Equal((0, true, "5060", true), (back.transportProtocol, back.ftpUsePbx, back.PbxSipPort, back.useDefaultPbxSipPort));
    }

    [Fact]
    public void ClearTextFtpPasswordOfABackupIsEncrypted()
    {
        profile(0, "Office", "4711", "1234", true);
        Registry.CurrentUser.CreateSubKey(KEY).SetValue(LoginInfo.FTP_PASSWORD_CLEARTEXT_KEY + "_0", "restored");
        LoginInfo.checkPasswordsInClearText();
        Assert.Null(Registry.CurrentUser.OpenSubKey(KEY).GetValue(LoginInfo.FTP_PASSWORD_CLEARTEXT_KEY + "_0"));
        LoginInfo info = new LoginInfo();
        info.load(0);
        Assert.Equal("restored", info.ftpPassword);
    }

    static unsafe int shutdownRequests(params byte[] message)
    {
        int count = 0;
        Session.ShutdownRequestHandler handler = () => count++;
        Session.getInstance().onShutdownRequest += handler;
        fixed (byte* p = message)
            SatAd2Parser.parseMessage((sbyte*)p, message.Length);
        Session.getInstance().onShutdownRequest -= handler;
        return count;
    }

    [Fact]
    public void Ad2MessagesOfEachKindAreParsed()
    {
        Assert.Equal(0, shutdownRequests(0, 0xa3, 2, 1));   // ring melody 2
        Assert.Equal(0, shutdownRequests(0, 0xa3, 0, 0));   // ringer off
        Assert.Equal(0, shutdownRequests(1, 0x91, 3, 1));   // play tone 3 once
        Assert.Equal(0, shutdownRequests(1, 0x92, 3, 0));   // generate tone 3
        Assert.Equal(0, shutdownRequests(1, 0x31, 0xb8));   // type of service
        Assert.Equal(1, shutdownRequests(1, 0xdc));         // shutdown request
        Assert.Equal(0, shutdownRequests(1));               // too short
        Assert.Equal(0, shutdownRequests(1, 0x91, 3));      // tone without its flag
    }

    [Fact]
    public void ProgramStartsAndShowsTheLogin()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string log = Path.Combine(dir, "MileTra.log");
        long start = new FileInfo(log).Exists ? new FileInfo(log).Length : 0;
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(dir, "MileTra.exe")) { UseShellExecute = false };
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process p = Process.Start(info))
        {
            bool exited = p.WaitForExit(10000);
            if (!exited) p.Kill();
            Assert.False(exited);
        }
        Assert.Contains("Session init", File.ReadAllText(log).Substring((int)start));
    }
}
