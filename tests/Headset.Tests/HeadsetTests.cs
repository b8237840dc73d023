using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DeviceStubs;
using JabraHidTelephonyApi;
using MediaLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeadsetTests
{
    [Theory]
    [InlineData(0x047F, "Plantronics headset")]
    [InlineData(0x0B0E, "Jabra headset")]
    [InlineData(0x0E7D, "Eutectics handset (USB 0E7D)")]
    [InlineData(0, "Generic driver")]
    public void DriverFollowsTheAttachedVendor(int vendor, string name)
    {
        AttachedDevices.VendorIds = new List<int> { vendor };
        // The vendor reaches the driver both through the attached list and through the variable as
        // four hex digits, 0x047F giving "047F". Vendor 0 means nothing attached, so the generic
        // driver is used, unconnected.
        Environment.SetEnvironmentVariable("MILETRA_STUB_DEVICES", vendor.ToString("X4"));
        var driver = new HandsetDriver();
        driver.init();
        Assert.Equal(name, driver.getName());
        Assert.Equal(vendor != 0, driver.isConnected());
        driver.shutdown();
    }

    [Fact]
    public void JabraButtonsBecomePhoneKeys()
    {
        AttachedDevices.VendorIds = new List<int> { 0x0B0E };
        var driver = new HandsetDriver();
        driver.init();
        var keys = new List<string>();
        MediaWrapper.getInstance().onSpeakerEvent += () => keys.Add("hook");
        MediaWrapper.getInstance().onKeypadEvent += k => keys.Add(k.ToString());
        MediaWrapper.getInstance().onMuteEvent += m => keys.Add("mute " + m);
        var jabra = (HidTelephonyDevice)ServiceFactory.CurrentDeviceService.AvailableDevices[0];
        // Only presses become keys; Key5's release adds nothing.
        jabra.RaiseButton(ButtonId.HookSwitch, true);
        jabra.RaiseButton(ButtonId.Key5, true);
        jabra.RaiseButton(ButtonId.Key5, false);
        jabra.RaiseButton(ButtonId.Mute, true);
        driver.setLink(true);
        jabra.RaiseButton(ButtonId.HookSwitch, true); // the headset's echo of the call's link
        // Once linked, the release that follows the echo is reported as a hook event.
        jabra.RaiseButton(ButtonId.HookSwitch, false);
        Assert.Equal(new[] { "hook", "Keypad5", "mute True", "hook" }, keys);
        driver.shutdown();
    }

    /// <summary>The media library chooses the Sennheiser driver, which talks to the SDK stand-in as the README runs it.</summary>
    [Fact]
    public unsafe void SennheiserHeadsetFollowsACallFromRingToEnd()
    {
        // A fresh directory holding the program at that nested path becomes current, so the
        // relative path resolves to it.
        string bin = AppDomain.CurrentDomain.BaseDirectory, dir = Path.Combine(Path.GetTempPath(), "sdk" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Sennheiser", "SenncomSDK"));
        File.Copy(Path.Combine(bin, "SennheiserSdk.exe"), Path.Combine(dir, "Sennheiser", "SenncomSDK", "SenncomSDK.exe"));
        Directory.SetCurrentDirectory(dir);
        // Standard input is redirected so the test can make the program send events.
        var sdk = Process.Start(new ProcessStartInfo("mono", Path.Combine(bin, "SennheiserSdk.exe")) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        var lines = new BlockingCollection<string>();
        sdk.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
        sdk.BeginOutputReadLine();
        // Saw discards lines until one matches, waiting up to 5 s for each line, so checks must
        // follow the program's output order.
        bool Saw(string text) { for (string l; lines.TryTake(out l, 5000);) if (l.Contains(text)) return true; return false; }
        try
        {
            // The media library connects only after the program is listening.
            Assert.True(Saw("listening"));
            AttachedDevices.VendorIds = new List<int> { 0x1395 };
            var media = MediaWrapper.getInstance();
            media.init("", "", "", false, null, false);
            media.start("127.0.0.1");
            Assert.True(Saw("recv ReqSFLoggedIn"));
            var hook = new ManualResetEvent(false);
            media.onSpeakerEvent += () => hook.Set();

            media.startRing(1, 5, false);
            Assert.True(Saw("headset: ringing"));
            // Off-hook from the headset side is reported as a speaker event.
            sdk.StandardInput.WriteLine("EvtOffHook");
            Assert.True(hook.WaitOne(5000));
            media.startVoice(0x7F000001, 4000, 5000, 8, 20, true, 101, false, 0, 0, "", "");
            Assert.True(Saw("headset: in call"));
            media.stopRing();
            media.setLink(true);
            media.stopVoice();
            media.setLink(false);
            Assert.True(Saw("headset: idle"));
        }
        finally { sdk.Kill(); }
    }
}
