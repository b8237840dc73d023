// The handlers the SIP user agent calls with the PBX's answers (registration, media), moved here from
// Module1.SipMessages.cs and Module1.SipStack.cs, which stay out of the build (see README); the agent is stubs/Terminal.
using System.Runtime.InteropServices;

/// <summary>The cause a registration is rejected or lost with (see OnRegisterReject).</summary>
internal enum TctlIfCause
{
}

/// <summary>The SRTP suite and the two keys of a media connection, each key a terminated string.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct SrtpInfo
{
    public int suite;
    public fixed sbyte localKey[41];
    public fixed sbyte remoteKey[41];
}

internal partial class Module1 {
internal static unsafe void OnRegisterConfirm(byte* phoneUniqueId) {
   NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("REGISTER CONFIRM");
   // Only a confirm reports success to the session. Progress is logged and nothing else.
   App.Session.getInstance().tellAboutLogin(new App.LoginResult(App.LoginResult.LoginResultEnu.Succeed));
}

internal static unsafe void OnRegisterReject(byte* phoneUniqueId, TctlIfCause cause) {
   NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("REGISTER REJECT " + (int)cause);
   App.LoginResult result;
   // Causes 1 and 2 both map to invalid credentials but keep their own code. Unknown causes become
   // Failed with the raw value.
   switch ((int)cause) {
   case 0:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.Failed, 0);
      break;
   case 1:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.InvalidCredentials, 1);
      break;
   case 2:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.InvalidCredentials, 2);
      break;
   case 3:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.NoAnswerFromPbx, 3);
      break;
   case 4:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.NoValidLicense, 4);
      break;
   case 5:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.Failed, 5);
      break;
   case 6:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.Failed, 6);
      break;
   case 7:
      // Cause 7 returns without telling the session anything.
      new App.LoginResult(App.LoginResult.LoginResultEnu.Failed, 7);
      return;
   default:
      result = new App.LoginResult(App.LoginResult.LoginResultEnu.Failed, (int)cause);
      break;
   }
   App.Session.getInstance().tellAboutLogin(result);
}

internal static unsafe void OnDeregistered(byte* phoneUniqueId, TctlIfCause cause) {
   NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("DEREGISTERED " + (int)cause);
   // Cause 7 is logged only, and no connection-loss notice goes to the session.
   if ((int)cause != 7) {
      App.Session.getInstance().tellAboutConnection();
   }
}

internal static unsafe void OnEstablishMedia(byte* phoneUniqueId, uint peerMediaAddress, ushort peerMediaPort, ushort localMediaPort, SrtpInfo* srtpInfo, byte codec, byte framelength, byte telephoneEventSupported, byte telephoneEventPayloadType, byte secureSignalling) {
   bool tEsupported;
   bool srtpEnabled;
   ushort suite;
   byte iSS;
   string firstKey;
   string secondKey;
   string empty;
   tEsupported = telephoneEventSupported != (byte)0;
   empty = "";
   firstKey = empty;
   secondKey = empty;
   // Suite 3 with empty keys is the default when no SRTP info arrives, and it leaves SRTP off.
   suite = 3;
   srtpEnabled = false;
   if (srtpInfo != null) {
      // Both keys are read as terminated strings, the first at +4 and the second at +45.
      firstKey = new string((sbyte*)((void*)((nint)srtpInfo+4)));
      secondKey = new string((sbyte*)((void*)((nint)srtpInfo+45)));
      suite = (ushort)(*(int*)srtpInfo);
      NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("suite= " + suite);
      // Only suites 0 and 1 turn SRTP on. Any value above 1 keeps it off.
      srtpEnabled = suite > 1 ? srtpEnabled : true;
   }
   App.SatMsgHandler.handleEstablishMedia(phoneUniqueId, peerMediaAddress, peerMediaPort, localMediaPort, codec, framelength, tEsupported, telephoneEventPayloadType, srtpEnabled, suite, firstKey, secondKey);
   // Secure mode needs both SRTP enabled and the secureSignalling byte nonzero. Signalling alone
   // does not switch it on.
   if (srtpEnabled && secureSignalling != (byte)0) {
      iSS = 1;
   } else {
      iSS = 0;
   }
   App.SatMsgHandler.setSrtpActivaction(iSS != 0);
}

    internal static unsafe void lwf(byte* phoneUniqueId, byte resetAudio)

    {

        App.SatMsgHandler.handleTerminateMedia(phoneUniqueId);

        App.SatMsgHandler.setSrtpActivaction(false);

    }

}
