// Stands in for Interop.Plantronics (the Plantronics COM interop): the enums and event args the driver names.
namespace Interop.Plantronics
{
    public enum COMDeviceEventType { DeviceEventType_HeadsetButtonPressed }
    public enum DeviceHeadsetButton { HeadsetButton_Talk }
    public enum DeviceBaseButton { BaseButton_VoipTalk }
    public enum AudioType { AudioType_NONE }

    public class COMDeviceListenerEventArgs : System.EventArgs
    {
        public COMDeviceEventType DeviceEventType { get; set; }
    }
}
