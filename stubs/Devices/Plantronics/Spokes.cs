// Stands in for the Plantronics Spokes wrapper (Plantronics.UC.SpokesWrapper): one shared headset connection
// whose call, ring, audio link and mute state are kept and their changes printed; a headset of vendor 047F is
// there when the attached-devices setting names it. Raise... methods play the headset's events.
using System;
using DeviceStubs;
using Interop.Plantronics;

namespace Plantronics.UC.SpokesWrapper
{
    public interface DebugLogger
    {
        void DebugPrint(string methodname, string str);
    }

    public struct MultiLineStateFlags
    {
        public bool PCActive, PCHeld, DeskphoneActive, MobileActive;
    }

    public class CallAnsweredArgs : EventArgs { public string CallSource; }
    public class CallEndedArgs : EventArgs { public string CallSource; }
    public class DockedStateArgs : EventArgs { }
    public class MuteChangedArgs : EventArgs { public bool m_muteon; }
    public class ButtonPressArgs : EventArgs { public DeviceHeadsetButton headsetButton; public AudioType audioType; public bool mute; }
    public class BaseButtonPressArgs : EventArgs { public DeviceBaseButton baseButton; }
    public class MultiLineStateArgs : EventArgs { public MultiLineStateFlags MultiLineState; }

    public class Spokes
    {
        public delegate void CallAnsweredEventHandler(object sender, CallAnsweredArgs e);
        public delegate void CallEndedEventHandler(object sender, CallEndedArgs e);
        public delegate void DockedEventHandler(object sender, DockedStateArgs e);
        public delegate void MuteChangedEventHandler(object sender, MuteChangedArgs e);
        public delegate void ButtonPressEventHandler(object sender, ButtonPressArgs e);
        public delegate void BaseButtonPressEventHandler(object sender, BaseButtonPressArgs e);
        public delegate void MultiLineStateChangedEventHandler(object sender, MultiLineStateArgs e);

        public event CallAnsweredEventHandler CallAnswered;
        public event CallEndedEventHandler CallEnded;
        public event DockedEventHandler Docked, UnDocked;
        public event MuteChangedEventHandler MuteChanged;
        public event ButtonPressEventHandler ButtonPress;
        public event BaseButtonPressEventHandler BaseButtonPress;
        public event MultiLineStateChangedEventHandler MultiLineStateChanged;

        public static Spokes Instance { get; } = new Spokes();
        public static string m_devicename = "";

        private DebugLogger logger;
        public bool Connected { get; private set; }
        public int CallId { get; private set; }
        private bool ringing, inCall, audioLink, muted;
        public bool Ringing { get => ringing; private set { if (ringing != value) Console.WriteLine("spokes ringing " + (ringing = value)); } }
        public bool InCall { get => inCall; private set { if (inCall != value) Console.WriteLine("spokes in call " + (inCall = value)); } }
        public bool AudioLink { get => audioLink; private set { if (audioLink != value) Console.WriteLine("spokes audio link " + (audioLink = value)); } }
        public bool Muted { get => muted; private set { if (muted != value) Console.WriteLine("spokes muted " + (muted = value)); } }

        public void SetLogger(DebugLogger logger) => this.logger = logger;
        public bool IsSpokesInstalled(int version) => true;

        public bool Connect(string appName)
        {
            Connected = AttachedDevices.IsAttached(0x047F);
            m_devicename = Connected ? "Plantronics headset" : "";
            return Connected;
        }

        public void Disconnect() => Connected = false;

        public bool IncomingCall(int callId, string contactName)
        {
            CallId = callId;
            Ringing = Connected;
            return Connected;
        }

        public bool OutgoingCall(int callId, string contactName)
        {
            CallId = callId;
            Ringing = false;
            InCall = Connected;
            return Connected;
        }

        public bool EndCall(int callId)
        {
            Ringing = InCall = false;
            return Connected;
        }

        public void ConnectAudioLinkToDevice(bool connect) => AudioLink = connect && Connected;
        public void SetMute(bool mute) => Muted = mute;

        public void RaiseCallAnswered(string source) => CallAnswered?.Invoke(this, new CallAnsweredArgs { CallSource = source });
        public void RaiseCallEnded(string source) => CallEnded?.Invoke(this, new CallEndedArgs { CallSource = source });
        public void RaiseDocked(bool docked) => (docked ? Docked : UnDocked)?.Invoke(this, new DockedStateArgs());
        public void RaiseMuteChanged(bool on) => MuteChanged?.Invoke(this, new MuteChangedArgs { m_muteon = Muted = on });
        public void RaiseButtonPress(DeviceHeadsetButton button, AudioType audio) => ButtonPress?.Invoke(this, new ButtonPressArgs { headsetButton = button, audioType = audio, mute = Muted });
        public void RaiseBaseButtonPress(DeviceBaseButton button) => BaseButtonPress?.Invoke(this, new BaseButtonPressArgs { baseButton = button });
        public void RaiseMultiLineStateChanged(MultiLineStateFlags state) => MultiLineStateChanged?.Invoke(this, new MultiLineStateArgs { MultiLineState = state });
    }
}
