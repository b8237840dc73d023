// Stands in for the Kuando Busylight SDK (namespace Busylight): the light of vendor 27BB, attached when the
// attached-devices setting names it; the colour and whether it pulses are kept as the device's state and printed.
using System.Linq;
using DeviceStubs;

namespace Busylight
{
    public enum BusylightColor { Off, Red, Green, Blue, Yellow }

    public class PulseSequence
    {
        public BusylightColor Color;
        public byte Step1, Step2, Step3, Step4, Step5, Step6, Step7;
    }

    public class SDK
    {
        public static BusylightColor Color { get; private set; }
        public static bool Pulsing { get; private set; }

        public string[] GetAttachedBusylightDeviceList() => AttachedDevices.VendorIds.Where(v => v == 0x27BB).Select(v => v.ToString("X4")).ToArray();

        public void Light(BusylightColor color)
        {
            Color = color;
            Pulsing = false;
            System.Console.WriteLine("busylight " + color);
        }

        public void Pulse(PulseSequence sequence)
        {
            Color = sequence.Color;
            Pulsing = true;
            System.Console.WriteLine("busylight " + Color + " pulsing");
        }

        public void Terminate()
        {
        }
    }
}
