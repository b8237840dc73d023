// Stands in for CSCore's core audio API (CSCore.CoreAudioAPI, CSCore.Win32): audio endpoints and their
// programs' sessions (volume, mute, ducking preference) kept as plain state. Which endpoints and sessions
// exist is the list MMDeviceEnumerator.Endpoints, which a test fills; a run starts with the audio devices of
// MILETRA_AUDIO_DEVICES (as the EMStream stand-in names them), each with one session of another program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CSCore.Win32;

namespace CSCore.Win32
{
    public enum NativeBool { False, True }
}

namespace CSCore.CoreAudioAPI
{
    public enum DataFlow { Render, Capture, All }

    [Flags]
    public enum DeviceState { Active = 1, Disabled = 2, NotPresent = 4, UnPlugged = 8, All = 15 }

    public class MMDevice
    {
        public string FriendlyName { get; set; }
        public DataFlow DataFlow { get; set; }
        public DeviceState DeviceState { get; set; } = DeviceState.Active;
        public List<AudioSessionControl> Sessions { get; } = new List<AudioSessionControl>();
    }

    public class MMDeviceEnumerator : IDisposable
    {
        public static List<MMDevice> Endpoints { get; set; } = DeviceStubs.AttachedDevices.AudioDevices
            .Select(n => new MMDevice { FriendlyName = n, DataFlow = DeviceStubs.AttachedDevices.IsInput(n) ? DataFlow.Capture : DataFlow.Render, Sessions = { new AudioSessionControl { Process = Process.GetProcessById(1) } } }).ToList();

        public IEnumerable<MMDevice> EnumAudioEndpoints(DataFlow dataFlow, DeviceState state) =>
            Endpoints.Where(d => (dataFlow == DataFlow.All || d.DataFlow == dataFlow) && (d.DeviceState & state) != 0).ToList();

        public void Dispose()
        {
        }
    }

    public class AudioSessionManager2 : IDisposable
    {
        private MMDevice device;

        public static AudioSessionManager2 FromMMDevice(MMDevice device) => new AudioSessionManager2 { device = device };
        public AudioSessionEnumerator GetSessionEnumerator() => new AudioSessionEnumerator(device.Sessions);

        public void Dispose()
        {
        }
    }

    public class AudioSessionEnumerator : List<AudioSessionControl>, IDisposable
    {
        public AudioSessionEnumerator(IEnumerable<AudioSessionControl> sessions) : base(sessions)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>One program's session on an endpoint.</summary>
    public class AudioSessionControl
    {
        public Process Process { get; set; }
        public float MasterVolume { get; set; } = 1f;
        public bool IsMuted { get; set; }
        public NativeBool DuckingOptOut { get; set; }

        public T QueryInterface<T>() => (T)Activator.CreateInstance(typeof(T), this);
    }

    public class SimpleAudioVolume : IDisposable
    {
        private readonly AudioSessionControl session;

        public SimpleAudioVolume(AudioSessionControl session) => this.session = session;
        public float MasterVolume { get => session.MasterVolume; set => Console.WriteLine(session.Process.ProcessName + " volume " + (session.MasterVolume = value)); }
        public bool IsMuted { get => session.IsMuted; set => Console.WriteLine(session.Process.ProcessName + " muted " + (session.IsMuted = value)); }

        public void Dispose()
        {
        }
    }

    public class AudioSessionControl2 : IDisposable
    {
        private readonly AudioSessionControl session;

        public AudioSessionControl2(AudioSessionControl session) => this.session = session;
        public Process Process => session.Process;
        public void SetDuckingPreferenceNative(NativeBool optOut) => session.DuckingOptOut = optOut;

        public void Dispose()
        {
        }
    }
}
