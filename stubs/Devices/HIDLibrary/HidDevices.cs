// Stands in for HIDLibrary: enumerating the HID devices of a USB vendor id, from the attached-devices setting.
using System.Linq;
using DeviceStubs;

namespace HIDLibrary
{
    public class HidDevice
    {
    }

    public static class HidDevices
    {
        public static HidDevice[] Enumerate(int vendorId) => AttachedDevices.VendorIds.Where(v => v == vendorId).Select(v => new HidDevice()).ToArray();
    }
}
