// Stands in for the Embrava Blynclight SDK (namespace Blynclight): lights of vendor 2C0D (a model that can
// flash, type 3) or 0E53 (an older one, type 1), attached when the attached-devices setting names them;
// colour and flashing of each are kept as the device's state and printed.
using System.Collections.Generic;
using System.Linq;
using DeviceStubs;

namespace Blynclight
{
    public class BlynclightController
    {
        public enum Color { Off, Red, Yellow, White, Cyan }

        public class Light
        {
            public byte Type;
            public Color Color;
            public bool Flashing;
            public int FlashSpeed;
        }

        public static List<Light> Devices { get; private set; } = new List<Light>();

        public int InitBlyncDevices()
        {
            Devices = AttachedDevices.VendorIds.Where(v => v == 0x2C0D || v == 0x0E53).Select(v => new Light { Type = (byte)(v == 0x2C0D ? 3 : 1) }).ToList();
            return Devices.Count;
        }

        public byte GetDeviceType(int device) => Devices[device].Type;
        public void CloseDevices(int count) => Devices.Clear();
        public void ResetLight(int device) => Set(device, d => d.Color = Color.Off);
        public void TurnOnRedLight(int device) => Set(device, d => d.Color = Color.Red);
        public void TurnOnYellowLight(int device) => Set(device, d => d.Color = Color.Yellow);
        public void SelectLightFlashSpeed(int device, int speed) => Devices[device].FlashSpeed = speed;
        public void StartLightFlash(int device) => Set(device, d => d.Flashing = true);
        public void StopLightFlash(int device) => Set(device, d => d.Flashing = false);
        public void Display(Color color)
        {
            for (int i = 0; i < Devices.Count; i++) Set(i, d => d.Color = color);
        }

        void Set(int device, System.Action<Light> change)
        {
            change(Devices[device]);
            System.Console.WriteLine("blynclight " + Devices[device].Color + (Devices[device].Flashing ? " flashing" : ""));
        }
    }
}
