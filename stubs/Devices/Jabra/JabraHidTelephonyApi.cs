// Stands in for the Jabra HID telephony API (namespace JabraHidTelephonyApi): one device service whose devices
// are the attached-devices setting's headsets of vendor 0B0E; each keeps (and prints) its lock, hook, ringer and mute state.
// Raise... methods play the headset's buttons, state changes and plugging in or out.
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceStubs;

namespace JabraHidTelephonyApi
{
    public enum ButtonId { HookSwitch, Mute, Redial, RejectCall, EndCall, Flash, SpeedDial, VoiceMail, Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9, KeyStar, KeyPound, KeyClear }
    public enum StateId { OutOfRange }
    public enum ClientStateId { ActiveForegroundClient }

    public class ButtonInputEventArgs : EventArgs { public ButtonId Button { get; set; } public bool? Value { get; set; } }
    public class StateChangeEventArgs : EventArgs { public StateId State { get; set; } }
    public class DeviceAddedEventArgs : EventArgs { public IHidTelephonyDevice Device { get; set; } }
    public class DeviceRemovedEventArgs : EventArgs { public IHidTelephonyDevice Device { get; set; } }

    public interface IHidTelephonyDevice
    {
        event EventHandler<ButtonInputEventArgs> ButtonInput;
        event EventHandler<StateChangeEventArgs> StateChanged;
        string Name { get; }
        string AudioDeviceName { get; }
        bool IsLocked { get; }
        void Lock();
        void Unlock();
        void SetHookState(bool offHook);
        void SetRinger(bool on);
        void SetMicrophoneMuted(bool muted);
    }

    public interface IDeviceService
    {
        event EventHandler<DeviceAddedEventArgs> DeviceAdded;
        event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
        IList<IHidTelephonyDevice> AvailableDevices { get; }
    }

    public interface IIntegrationService
    {
        ClientStateId ClientState { get; set; }
        void ConnectClient(Guid clientId, string name, Version version);
        void DisconnectClient(Guid clientId);
    }

    public class HidTelephonyDevice : IHidTelephonyDevice
    {
        public event EventHandler<ButtonInputEventArgs> ButtonInput;
        public event EventHandler<StateChangeEventArgs> StateChanged;
        public string Name { get; set; } = "Jabra headset";
        public string AudioDeviceName { get; set; } = "Jabra headset";
        public bool IsLocked { get; private set; }
        public bool OffHook { get; private set; }
        public bool Ringing { get; private set; }
        public bool MicrophoneMuted { get; private set; }

        public void Lock() => IsLocked = true;
        public void Unlock() => IsLocked = false;
        public void SetHookState(bool offHook) => Console.WriteLine("jabra off hook " + (OffHook = offHook));
        public void SetRinger(bool on) => Console.WriteLine("jabra ringing " + (Ringing = on));
        public void SetMicrophoneMuted(bool muted) => Console.WriteLine("jabra muted " + (MicrophoneMuted = muted));
        public override string ToString() => Name;

        public void RaiseButton(ButtonId button, bool? value) => ButtonInput?.Invoke(this, new ButtonInputEventArgs { Button = button, Value = value });
        public void RaiseState(StateId state) => StateChanged?.Invoke(this, new StateChangeEventArgs { State = state });
    }

    public class DeviceService : IDeviceService
    {
        public event EventHandler<DeviceAddedEventArgs> DeviceAdded;
        public event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
        public IList<IHidTelephonyDevice> AvailableDevices { get; } =
            AttachedDevices.VendorIds.Where(v => v == 0x0B0E).Select(v => (IHidTelephonyDevice)new HidTelephonyDevice()).ToList();

        public void RaiseDeviceAdded(IHidTelephonyDevice device)
        {
            AvailableDevices.Add(device);
            DeviceAdded?.Invoke(this, new DeviceAddedEventArgs { Device = device });
        }

        public void RaiseDeviceRemoved(IHidTelephonyDevice device)
        {
            AvailableDevices.Remove(device);
            DeviceRemoved?.Invoke(this, new DeviceRemovedEventArgs { Device = device });
        }
    }

    public class IntegrationService : IIntegrationService
    {
        public ClientStateId ClientState { get; set; }
        public HashSet<Guid> Clients { get; } = new HashSet<Guid>();

        public void ConnectClient(Guid clientId, string name, Version version) => Clients.Add(clientId);
        public void DisconnectClient(Guid clientId) => Clients.Remove(clientId);
    }

    /// <summary>Hands out the last service made in Current..., so a run or a test can reach the devices.</summary>
    public static class ServiceFactory
    {
        public static DeviceService CurrentDeviceService { get; private set; }
        public static IntegrationService CurrentIntegrationService { get; private set; }

        public static IDeviceService CreateDeviceService() => CurrentDeviceService = new DeviceService();
        public static IIntegrationService CreateIntegrationService() => CurrentIntegrationService = new IntegrationService();
    }
}
