using System.Diagnostics;
using CSCore.CoreAudioAPI;
using DriverLib;
using Microsoft.Win32;
using Xunit;

public class MediaUtilsTests : System.IDisposable
{
    /// <summary>
    /// The preference lives in the user's registry, so it is removed after each test; false avoids
    /// an exception when it is absent.
    /// </summary>
    public void Dispose() => Registry.CurrentUser.OpenSubKey(@"Software\Elderix\MileTra\Media", true).DeleteValue("UserDuckingPreference", false);

    static AudioSessionControl OtherProgramOn(string device)
    {
        // A session of the test's own process at half volume gives a known level to duck from and
        // restore to.
        var session = new AudioSessionControl { Process = Process.GetCurrentProcess(), MasterVolume = 0.5f };
        var endpoint = new MMDevice { FriendlyName = device, DataFlow = DataFlow.Render };
        endpoint.Sessions.Add(session);
        MMDeviceEnumerator.Endpoints = new System.Collections.Generic.List<MMDevice> { endpoint };
        return session;
    }

    static void Preference(int value) =>
        Registry.CurrentUser.CreateSubKey(@"Software\Elderix\MileTra\Media").SetValue("UserDuckingPreference", value);

    [Fact]
    public void LowerPreferenceDucksOtherProgramsAndRestoresThemOnce()
    {
        var session = OtherProgramOn("Speakers (USB)");
        Preference(1);
        // "Speakers" names the endpoint "Speakers (USB)"; preference 1 lowers 0.5 to 0.1.
        MediaUtils.onDuck("Speakers", true);
        Assert.Equal(0.1f, session.MasterVolume, 3);
        MediaUtils.onDuck("Speakers", false);
        // A second restore leaves 0.5 unchanged.
        MediaUtils.onDuck("Speakers", false);
        Assert.Equal(0.5f, session.MasterVolume, 3);
    }

    [Fact]
    public void MutePreferenceMutesAndUnmutesOnlyTheNamedDevice()
    {
        var session = OtherProgramOn("Headset");
        Preference(2);
        // "Speakers" does not name the "Headset" endpoint, so nothing is muted.
        MediaUtils.onDuck("Speakers", true);
        Assert.False(session.IsMuted);
        MediaUtils.onDuck("Headset", true);
        Assert.True(session.IsMuted);
        MediaUtils.onDuck("Headset", false);
        Assert.False(session.IsMuted);
    }
}
