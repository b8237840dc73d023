/*
 * Serializable message classes named by prefix: Req for requests, Ack for acknowledgements that
 * carry a ReturnCode, Evt for events and Resp for replies carrying IDForResponse. Shared fields
 * come from small base classes: Req supplies SFID and ReqID, CallReq and ConfReq add CallID or
 * ConfID, and CallIDT supplies SFID and CallID. Many concrete types add no members and differ from
 * their base only by type. The classes hold data only, and DefaultValue(-1) initializes nothing:
 * unset int properties start at 0, and serializers that honour the attribute treat -1 as the value
 * to omit.
 */
using System;

namespace DriverLib
{
    /// <summary>
    /// Root of the request hierarchy; every Req* and Ack* type except ReqEstablishConnection
    /// inherits SFID and ReqID from here.
    /// </summary>
    [Serializable]
    public class Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int ReqID { get; set; }
    }

    /// <summary>
    /// Acknowledgements add only ReturnCode to the request fields.
    /// </summary>
    [Serializable]
    public class Ack : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }
    /// <summary>
    /// Base for call-level requests; adds CallID to SFID and ReqID.
    /// </summary>
    [Serializable]
    public class CallReq : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int CallID { get; set; }
    }

    /// <summary>
    /// Derives from CallReq rather than Ack, so it declares ReturnCode itself and carries SFID,
    /// ReqID, CallID and ReturnCode.
    /// </summary>
    [Serializable]
    public class CallAck : CallReq
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }
    [Serializable]
    public class ConfReq : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ConfID { get; set; }
    }
    /// <summary>
    /// Mirrors CallAck for conference messages: SFID, ReqID, ConfID and ReturnCode.
    /// </summary>
    [Serializable]
    public class ConfAck : ConfReq
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }
    /// <summary>
    /// Base for call events; it has no ReqID, unlike the request types.
    /// </summary>
    [Serializable]
    public class CallIDT
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int CallID { get; set; }
    }

    [Serializable]
    public class EvtSocketConnected
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }

    [Serializable]
    public class EvtListenerClosed
    {
        public String Reason { get; set; }
    }

    /// <summary>
    /// Stands alone rather than deriving from Req, so it has ReqID but no SFID. The support
    /// properties are strings, not booleans.
    /// </summary>
    [Serializable]
    public class ReqEstablishConnection
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ReqID { get; set; }
        public string SFName { get; set; }
        public string SFIconImage { get; set; }//base64 icon image,resolution:512x128
        public string RedialSupport { get; set; }
        public string OffHookSupport { get; set; }
        public string MuteSupport { get; set; }
        public string HoldSupport { get; set; }
    }
    [Serializable]
    public class AckEstablishConnection: Ack
    {
    }

    [Serializable]
    public class ReqTerminateConnection : Req
    {
    }
    [Serializable]
    public class AckTerminateConnection : Ack
    {
    }
    
    [Serializable]
    public class ReqSFLoggedIn : Req
    {
    }

    [Serializable]
    public class AckSFLoggedIn : Ack
    {
    }

    [Serializable]
    public class ReqSFLoggedOut : Req
    {
    }

    [Serializable]
    public class AckSFLoggedOut : Ack
    {
    }

    /// <summary>
    /// Adds a caller name to the call-level request fields.
    /// </summary>
    [Serializable]
    public class ReqIncomingCall : CallReq
    {
        public string CallerName { get; set; }
    }

    [Serializable]
    public class AckIncomingCall : CallAck
    {
    }

    [Serializable]
    public class ReqInCallAccepted : CallReq
    {
    }
    [Serializable]
    public class AckInCallAccepted: CallAck
    {
    }

    [Serializable]
    public class EvtInCallAccepted : CallIDT
    {
    }

    [Serializable]
    public class ReqCallEnded : CallReq
    {
    }
    [Serializable]
    public class AckCallEnded : CallAck
    {
    }

    /// <summary>
    /// Adds ConfID and HeadsetPath to the CallIDT fields.
    /// </summary>
    [Serializable]
    public class EvtCallEnded : CallIDT
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int ConfID { get; set; }
        public string HeadsetPath { get; set; }//"wired" or "bluetooth" or "not headset"
    }

    [Serializable]
    public class ReqInCallRejected : CallReq
    {
    }
    [Serializable]
    public class AckInCallRejected : CallAck
    {
    }

    [Serializable]
    public class EvtInCallRejected : CallIDT
    {
    }

    [Serializable]
    public class ReqCallHeld : CallReq
    {
    }

    [Serializable]
    public class AckCallHeld: CallAck
    {
    }

    [Serializable]
    public class ReqHeldCallResumed : CallReq
    {
    }

    [Serializable]
    public class AckHeldCallResumed : CallAck
    {
    }

    [Serializable]
    public class ReqOutgoingCall : CallReq
    {
        public string CallerName { get; set; }
    }

    [Serializable]
    public class AckOutgoingCall : CallAck
    {
    }
    [Serializable]
    public class ReqOutCallAccepted : CallReq
    {
    }
    [Serializable]
    public class AckOutCallAccepted : CallAck
    {
    }
    [Serializable]
    public class ReqOutCallRejected : CallReq
    {
    }
    [Serializable]
    public class AckOutCallRejected : CallAck
    {
    }

    [Serializable]
    public class ReqStartConfCall : ConfReq
    {
    }
    [Serializable]
    public class AckStartConfCall : ConfAck
    {
    }
    [Serializable]
    public class ReqEndConfCall : ConfReq
    {
    }
    [Serializable]
    public class AckEndConfCall: ConfAck
    {
    }

    [Serializable]
    public class ReqConfCallOnHold : ConfReq
    {
    }
    [Serializable]
    public class AckConfCallOnHold : ConfAck
    {
    }
    [Serializable]
    public class ReqHeldConfCallResumed : ConfReq
    {
    }
    [Serializable]
    public class AckHeldConfCallResumed : ConfAck
    {
    }

    /// <summary>
    /// Event carrying SFID and IDForResponse only.
    /// </summary>
    [Serializable]
    public class EvtRedialLastUser
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
    }

    /// <summary>
    /// Repeats SFID and IDForResponse and adds CallPlacedTo and ReturnCode.
    /// </summary>
    [Serializable]
    public class RespRedialLastUser
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int CallPlacedTo { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }

    [Serializable]
    public class EvtOffHook
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
    }

    [Serializable]
    public class RespOffHook
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }

    /// <summary>
    /// Reason is free text; nothing here restricts it to the listed names.
    /// </summary>
    [Serializable]
    public class EvtOnHook
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        public string Reason { get; set; } //Server_Task_Add_Failed, Call_Failed, Connect_Failed, Call_Rejected, Call_Ended, Block_Connection_Lost, Standard_Connectivity_Disabled
    }

    /// <summary>
    /// Only the enable request carries data: the log file name.
    /// </summary>
    [Serializable]
    public class ReqEnableLogging : Req
    {
        public string LogFileName { get; set; }
    }

    [Serializable]
    public class AckEnableLogging: Ack
    {
    }

    [Serializable]
    public class ReqDisableLogging : Req
    {
    }
    [Serializable]
    public class AckDisableLogging : Ack
    {
    }

    [Serializable]
    public class ReqMuteHeadset : Req
    {
    }
    [Serializable]
    public class AckMuteHeadset : Ack
    {
    }


    /// <summary>
    /// Event carrying only SFID.
    /// </summary>
    [Serializable]
    public class EvtMuteSoftphone
    { 
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
    }
    [Serializable]
    public class ReqUnmuteHeadset : Req
    {

    }
    [Serializable]
    public class AckUnmuteHeadset : Ack
    {
    }
    [Serializable]
    public class EvtUnmuteSoftphone
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
    }

    [Serializable]
    public class EvtGetSFMuteStatus
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
    }
    /// <summary>
    /// Mute is a string, so its allowed values are not fixed by this class.
    /// </summary>
    [Serializable]
    public class RespSFMuteStatus
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int IDForResponse { get; set; }
        public string Mute { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }

    /// <summary>
    /// Derives from Req rather than CallReq and declares CallID and ConfID itself, so one message
    /// can name both.
    /// </summary>
    [Serializable]
    public class ReqCallFailed : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int CallID { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int ConfID { get; set; }
        public string Reason { get; set; }
    }

    //Event in case active device switches between Headset and Desktop
    [Serializable]
    public class ReqActiveDeviceChanged : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int HSSTATUS { get; set; }//1 - connected, 0 - disconnected
        public string HeadsetPath { get; set; }//"wired" or "bluetooth" or "not headset"
    }

    /// <summary>
    /// Derives from Req rather than Ack and declares ReturnCode itself, alongside HSSTATUS and
    /// HeadsetPath.
    /// </summary>
    [Serializable]
    public class AckActiveDeviceChanged : Req
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int HSSTATUS { get; set; }//1 - connected, 0 - disconnected
        public string HeadsetPath { get; set; }//"wired" or "bluetooth" or "not headset"
        [System.ComponentModel.DefaultValue(-1)]
        public int ReturnCode { get; set; }
    }
    /// <summary>
    /// Carries the headset's name, path and type with SFID.
    /// </summary>
    [Serializable]
    public class EvtHeadsetConnected
    {
        [System.ComponentModel.DefaultValue(-1)]
        public int SFID { get; set; }
        public string HeadsetName { get; set; }
        public string HeadsetPath { get; set; }//"wired" or "bluetooth" or "not headset"
        public string HeadsetType { get; set; }
    }

    /// <summary>
    /// Inherits every field of EvtHeadsetConnected; only the type tells the two apart.
    /// </summary>
    [Serializable]
    public class EvtHeadsetDisconnected : EvtHeadsetConnected
    {
    }

    /// <summary>
    /// CallIDT fields plus HeadsetPath.
    /// </summary>
    [Serializable]
    public class EvtInCallAcceptedOnOffHook : CallIDT
    {
        public string HeadsetPath { get; set; }//"wired" or "bluetooth" or "not headset"
    }
}
