using System.Collections.Generic;
using DeviceStubs;
using DriverLib;
using Interop.Plantronics;
using Plantronics.UC.SpokesWrapper;
using Xunit;

public class SpokesDriverTests
{
    static SpokesDriver Start(List<string> events)
    {
        // The vendor list decides which device init connects to, so it is set first.
        AttachedDevices.VendorIds = new List<int> { 0x047F };
        var driver = new SpokesDriver();
        driver.init();
        driver.onSpeakerRequestEvent += (s, e) => events.Add("speaker");
        driver.onMuteEvent += m => events.Add("mute " + m);
        return driver;
    }

    [Fact]
    public void HeadsetTalkAndMuteBecomeDriverEvents()
    {
        var events = new List<string>();
        var driver = Start(events);
        try
        {
            Assert.True(driver.isConnected());
            // Both the headset talk button with audio and the base's VoIP talk button become a
            // speaker request.
            Spokes.Instance.RaiseButtonPress(DeviceHeadsetButton.HeadsetButton_Talk, (AudioType)1);
            Spokes.Instance.RaiseBaseButtonPress(DeviceBaseButton.BaseButton_VoipTalk);
            Spokes.Instance.RaiseMuteChanged(true);
            Assert.Equal(new[] { "speaker", "speaker", "mute True" }, events);
        }
        finally { driver.shutdown(); }
    }

    [Fact]
    public void TalkIsIgnoredWithoutAudioOrWhileTheDeskphoneLineIsActive()
    {
        var events = new List<string>();
        var driver = Start(events);
        try
        {
            // Talk without audio is ignored; once the deskphone line is active, talk with audio is
            // ignored as well.
            Spokes.Instance.RaiseButtonPress(DeviceHeadsetButton.HeadsetButton_Talk, AudioType.AudioType_NONE);
            Spokes.Instance.RaiseMultiLineStateChanged(new MultiLineStateFlags { DeskphoneActive = true });
            Spokes.Instance.RaiseButtonPress(DeviceHeadsetButton.HeadsetButton_Talk, (AudioType)1);
            Assert.Empty(events);
        }
        finally { driver.shutdown(); }
    }

    [Fact]
    public void RingAndCallStateReachTheHeadset()
    {
        var driver = Start(new List<string>());
        try
        {
            driver.ringer(true, false);
            Assert.True(Spokes.Instance.Ringing);
            // Linking ends the ringing and sets the call and the audio link together.
            driver.linkDevice();
            Assert.True(!Spokes.Instance.Ringing && Spokes.Instance.InCall && Spokes.Instance.AudioLink);
            driver.mute(true);
            Assert.True(Spokes.Instance.Muted);
            driver.unlinkDevice();
            Assert.False(Spokes.Instance.InCall);
        }
        finally { driver.shutdown(); }
    }
}
