using System.Collections.Generic;
using System.Threading;
using Blynclight;
using Busylight;
using DeviceStubs;
using DriverLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BusyLightTests
{
    /// <summary>
    /// Longer than the 750 ms delay before a state reaches the light, with margin.
    /// </summary>
    static void Settle() => Thread.Sleep(1200);

    [Fact]
    public void BusylightFollowsACallFromRingToEnd()
    {
        // The vendor list decides which light init finds, so it is set before init.
        AttachedDevices.VendorIds = new List<int> { 0x27BB };
        var light = new BusyLight();
        light.init();
        Assert.Equal(BusylightColor.Yellow, SDK.Color);

        light.setState(BusyLight.LightState.RING_START);
        Assert.Equal(BusylightColor.Yellow, SDK.Color); // changed only after the 750 ms delay
        Settle();
        Assert.True(SDK.Color == BusylightColor.Red && SDK.Pulsing);

        // Speech starts before the ring stops, so after the delay the light is steady red rather
        // than idle.
        light.setState(BusyLight.LightState.SPEECH_START);
        light.setState(BusyLight.LightState.RING_STOP);
        Settle();
        Assert.True(SDK.Color == BusylightColor.Red && !SDK.Pulsing);

        light.setState(BusyLight.LightState.SPEECH_STOP);
        Settle();
        Assert.Equal(BusylightColor.Green, SDK.Color);
    }

    [Fact]
    public void FlashingBlynclightRingsRedAndShowsPresenceWhenIdle()
    {
        AttachedDevices.VendorIds = new List<int> { 0x2C0D };
        var light = new BusyLight();
        light.init();
        light.setState(BusyLight.LightState.RING_START);
        Settle();
        Assert.True(BlynclightController.Devices[0].Color == BlynclightController.Color.Red && BlynclightController.Devices[0].Flashing);

        light.setState(BusyLight.LightState.RING_STOP);
        // With presence active, the idle light is steady cyan instead of flashing red.
        light.PresenceActive = true;
        Settle();
        Assert.True(BlynclightController.Devices[0].Color == BlynclightController.Color.Cyan && !BlynclightController.Devices[0].Flashing);
    }
}
