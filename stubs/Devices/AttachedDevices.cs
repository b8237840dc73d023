// Stands in for the USB bus the device SDKs look at: which devices are attached, one setting for every stand-in here.
// Environment variable MILETRA_STUB_DEVICES: comma list of USB vendor ids in hex, e.g. "047F,27BB"; tests set VendorIds.
// Environment variable MILETRA_AUDIO_DEVICES: comma list of audio device names, default "Speakers,Microphone"; a name
// holding "Microphone" is an input, any other an output (the media engine and core-audio stand-ins both list them).
// Environment variable MILETRA_STUB_EVENTS: a file (e.g. a named pipe) whose lines play a headset's events in a run,
// "<device> <Raise method> <arguments>": "spokes RaiseButtonPress HeadsetButton_Talk 1", "jabra RaiseButton HookSwitch true",
// "eutectics SetHookState 1" (the Eutectics DLL stand-in's own entry), "emhandset RaiseHookSwitch 1" (the media engine's handset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace DeviceStubs
{
    public static class AttachedDevices
    {
        public static List<int> VendorIds { get; set; } = (Environment.GetEnvironmentVariable("MILETRA_STUB_DEVICES") ?? "")
            .Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => int.Parse(v, NumberStyles.HexNumber)).ToList();

        public static bool IsAttached(int vendorId) => VendorIds.Contains(vendorId);

        public static string[] AudioDevices => (Environment.GetEnvironmentVariable("MILETRA_AUDIO_DEVICES") ?? "Speakers,Microphone").Split(',')
            .Select(n => n.Trim()).Where(n => n.Length > 0).ToArray();

        public static bool IsInput(string audioDevice) => audioDevice.Contains("Microphone");

        static AttachedDevices()
        {
            string events = Environment.GetEnvironmentVariable("MILETRA_STUB_EVENTS");
            if (events != null) new Thread(() => { while (true) foreach (string line in File.ReadLines(events)) try { Raise(line.Split(' ')); } catch (Exception e) { Console.WriteLine(e.Message); } }) { IsBackground = true }.Start();
        }

        public static void Raise(string[] a)
        {
            object device = a[0] == "spokes" ? Plantronics.UC.SpokesWrapper.Spokes.Instance : a[0] == "jabra" ? (object)JabraHidTelephonyApi.ServiceFactory.CurrentDeviceService?.AvailableDevices.FirstOrDefault() : null;
            var method = (a[0] == "emhandset" ? Type.GetType("MediaLib.Module1, MediaLib") : device?.GetType() ?? typeof(AttachedDevices)).GetMethod(a[1]);
            if (method == null) { Console.WriteLine("no such device or event: " + string.Join(" ", a)); return; }
            method.Invoke(device, method.GetParameters().Select((q, i) => q.ParameterType.IsEnum ? Enum.Parse(q.ParameterType, a[i + 2]) : Convert.ChangeType(a[i + 2], Nullable.GetUnderlyingType(q.ParameterType) ?? q.ParameterType)).ToArray());
            Console.WriteLine("raised " + string.Join(" ", a));
        }

        [System.Runtime.InteropServices.DllImport("Eutectics.dll")]
        public static extern int SetHookState(int offHook);
    }
}
