// Stands in for the USB bus the device SDKs look at: which devices are attached, one setting for every stand-in here.
// Environment variable MILETRA_STUB_DEVICES: comma list of USB vendor ids in hex, e.g. "047F,27BB"; tests set VendorIds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DeviceStubs
{
    public static class AttachedDevices
    {
        public static List<int> VendorIds { get; set; } = (Environment.GetEnvironmentVariable("MILETRA_STUB_DEVICES") ?? "")
            .Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => int.Parse(v, NumberStyles.HexNumber)).ToList();

        public static bool IsAttached(int vendorId) => VendorIds.Contains(vendorId);
    }
}
