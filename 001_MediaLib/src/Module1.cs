using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static b.Progress vtableInitProgress;

	[FixedAddressValueType]
	internal static int uninitializing;

	[FixedAddressValueType]
	internal static b.Progress nativeInitProgress;

	[FixedAddressValueType]
	internal static int initialized;

	[FixedAddressValueType]
	internal static b.Progress processInitProgress;

	[FixedAddressValueType]
	internal static bool entered;

	[FixedAddressValueType]
	internal static b.Progress appDomainInitProgress;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	[FixedAddressValueType]
	internal static int lockRefCount;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[DllImport("hid.dll", EntryPoint = "HidD_GetHidGuid")]
	public static extern void HidD_GetHidGuid(ref _GUID guid);

	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void akk(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint waveInMessage(HWAVEIN__* p0, uint p1, uint p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CoTaskMemFree(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern void* CoTaskMemAlloc(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern uint waveOutMessage(HWAVEOUT__* p0, uint p1, uint p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* RegisterDeviceNotificationW(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern uint waveOutGetDevCapsW(uint p0, tagWAVEOUTCAPSW* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint waveOutGetNumDevs();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint waveInGetDevCapsW(uint p0, tagWAVEINCAPSW* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint waveInGetNumDevs();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void akl(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int isspace(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int isalnum(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern int FreeLibrary(HINSTANCE__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern HINSTANCE__* LoadLibraryW(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamRtpStatisticsGet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, SEMStreamStats* p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamRecorderStop(HEMSTREAM__* p0, HEMSTREAMRECORDER__* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HEMSTREAMRECORDER__* EMStreamRecorderStart(HEMSTREAM__* p0, sbyte* p1, HEMSTREAMRTP__* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_disable(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_decrypt_config_set(sbyte* p0, CryptoInfos_t* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_encrypt_key_set(sbyte* p0, byte* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_encrypt_config_set(sbyte* p0, CryptoInfos_t* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern SecureRTPStatus_t sdp_crypto_attribute_encode(CryptoInfos_t* p0, uint p1, sbyte* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_encrypt_config_get(sbyte* p0, uint p1, CryptoInfos_t* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern SecureRTPStatus_t secure_rtp_enable(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioOutputSet(HEMSTREAM__* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioInputSet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamModulesSet(HEMSTREAM__* p0, uint p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamRtpEventOutputSet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, [MarshalAs(UnmanagedType.U1)] bool p2, ushort p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamRtpTOSSet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamRtpStreamStart(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamRtpAddressRemoteSet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, uint p2, ushort p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamRtpFormatSet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, EEMStreamCodec p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern HEMSTREAMRTP__* EMStreamRtpOpen(HEMSTREAM__* p0, uint p1, uint p2, sbyte* p3, EEMStreamPipeTransportType p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern EEMStreamCodec EMStreamRtpFormatGet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, uint* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ushort EMStreamRtpPortRemoteGet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1, ushort* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint EMStreamRtpAddressRemoteGet(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HEMSTREAMGENERATOR__* EMStreamGeneratorStart(HEMSTREAM__* p0, EEMStreamPipeGeneratorType p1, uint p2, [MarshalAs(UnmanagedType.U1)] bool p3, HEMSTREAMRTP__* p4, [MarshalAs(UnmanagedType.U1)] bool p5, int p6, [MarshalAs(UnmanagedType.U1)] bool p7);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamGeneratorDefine(HEMSTREAM__* p0, EEMStreamPipeGeneratorType p1, SEMStreamPipeGeneratorTone* p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamStreamStart(HEMSTREAM__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamGeneratorStop(HEMSTREAM__* p0, HEMSTREAMGENERATOR__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamAudioInputMuteSet(HEMSTREAM__* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioInputMuteGet(HEMSTREAM__* p0, bool* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamAudioOutputLevelSet(HEMSTREAM__* p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioOutputLevelGet(HEMSTREAM__* p0, ushort* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamAudioInputLevelSet(HEMSTREAM__* p0, ushort p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamAudioInputLevelGet(HEMSTREAM__* p0, ushort* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioIdsSet(HEMSTREAM__* p0, uint p1, uint p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamAudioIdsGet(HEMSTREAM__* p0, uint* p1, uint* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern SecureRTPStatus_t sdp_crypto_attribute_shutdown();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern SecureRTPStatus_t secure_rtp_shutdown();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int EMStreamShutdown([MarshalAs(UnmanagedType.U1)] bool p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int EMHandsetShutdown();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMHandsetClose(HEMHANDSET__* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamClose(HEMSTREAM__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int EMStreamRtpClose(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamRtpStreamOutputStop(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool EMStreamRtpStreamOutputIsStarted(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamRtpStreamInputStop(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool EMStreamRtpStreamInputIsStarted(HEMSTREAM__* p0, HEMSTREAMRTP__* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamStreamStop(HEMSTREAM__* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool EMStreamStreamOutputIsStarted(HEMSTREAM__* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamAudioOutputNameGet(uint p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint EMStreamAudioOutputCountGet();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int EMStreamAudioInputNameGet(uint p0, sbyte* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern uint EMStreamAudioInputCountGet();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern SecureRTPStatus_t sdp_crypto_attribute_initialize();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern SecureRTPStatus_t secure_rtp_configure(uint p0, uint p1, uint p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern SecureRTPStatus_t secure_rtp_initialize();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int EMHandsetInit();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int EMStreamInit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamAuthenticate(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int EMStreamGetAuthenticationChallenge(sbyte* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint mixerGetLineInfoW(HMIXEROBJ__* p0, tagMIXERLINEW* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint mixerGetDevCapsW(uint p0, tagMIXERCAPSW* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint mixerGetID(HMIXEROBJ__* p0, uint* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern uint mixerGetLineControlsW(HMIXEROBJ__* p0, tagMIXERLINECONTROLSW* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* akm(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal unsafe static extern uint mixerGetControlDetailsW(HMIXEROBJ__* p0, tMIXERCONTROLDETAILS* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint mixerSetControlDetails(HMIXEROBJ__* p0, tMIXERCONTROLDETAILS* p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint mixerClose(HMIXER__* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint mixerOpen(HMIXER__** p0, uint p1, uint p2, uint p3, uint p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetVersionExW(_OSVERSIONINFOW* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void akl(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint waveOutClose(HWAVEOUT__* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint waveOutOpen(HWAVEOUT__** p0, uint p1, tWAVEFORMATEX* p2, uint p3, uint p4, uint p5);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint waveInClose(HWAVEIN__* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint waveInOpen(HWAVEIN__** p0, uint p1, tWAVEFORMATEX* p2, uint p3, uint p4, uint p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int mciGetErrorStringW(uint p0, char* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	internal static extern uint mciSendCommandW(uint p0, uint p1, uint p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SetWindowLongW(HWND__* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetWindowLongW(HWND__* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern void X509_STORE_CTX_set_error(x509_store_ctx_st* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int X509_STORE_CTX_get_error(x509_store_ctx_st* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern X509_name_st* X509_get_issuer_name(x509_st* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern X509_name_st* X509_get_subject_name(x509_st* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* X509_NAME_oneline(X509_name_st* p0, sbyte* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SSL_CTX_flush_sessions(ssl_ctx_st* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_CTX_load_verify_locations(ssl_ctx_st* p0, sbyte* p1, sbyte* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_read(ssl_st* p0, void* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SSL_write(ssl_st* p0, void* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_set_fd(ssl_st* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SSL_ctrl(ssl_st* p0, int p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ssl_st* SSL_new(ssl_ctx_st* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SSL_CTX_ctrl(ssl_ctx_st* p0, int p1, int p2, void* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int SSL_CTX_set_cipher_list(ssl_ctx_st* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint ERR_get_error();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern ssl_method_st* TLSv1_client_method();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ssl_ctx_st* SSL_CTX_new(ssl_method_st* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* X509_verify_cert_error_string(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_get_verify_result(ssl_st* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern x509_st* SSL_get_peer_certificate(ssl_st* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_get_error(ssl_st* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* ERR_error_string(uint p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SSL_connect(ssl_st* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void SSL_CTX_free(ssl_ctx_st* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SSL_free(ssl_st* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SSL_clear(ssl_st* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SSL_shutdown(ssl_st* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int RAND_status();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void SSL_load_error_strings();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int SSL_library_init();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern long _time64(long* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern sbyte* anb(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	/// <summary>
	/// Placement form: no memory is allocated and _Where is returned as is.
	/// </summary>
	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// _N counts wide chars, so it is doubled to bytes for memmove.
	/// </summary>
	internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)Module1.memmove((void*)_S1, (void*)_S2, _N << 1);
	}

	internal static int MaxStringSize()
	{
		return int.MaxValue;
	}

	internal unsafe static void ExceptionPtrDestroy(std.exception_ptr* self)
	{
		Module1.__ExceptionPtrDestroy((void*)self);
	}

	[SpecialName]
	internal unsafe static std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		Module1.__ExceptionPtrCopy((void*)self, (void*)_Rhs);
		return self;
	}

	/// <summary>
	/// Returns the byte distance to the terminator, so "" gives 0. The input must be terminated.
	/// </summary>
	internal unsafe static uint StrLen(sbyte* _First)
	{
		sbyte* ptr = _First;
		if (*(sbyte*)_First != 0)
		{
			do
			{
				ptr++;
			}
			while (*(sbyte*)ptr != 0);
		}
		return (uint)((int)ptr - (int)_First);
	}

	internal unsafe static sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)Module1.memmove((void*)_First1, (void*)_First2, _Count);
	}

	internal unsafe static void CharAssign(sbyte* _Left, sbyte* _Right)
	{
		*(sbyte*)_Left = *(sbyte*)_Right;
	}

	internal unsafe static void OrphanAllNoop(std._Container_base0* self)
	{
	}

	internal unsafe static void AdoptNoop(std._Iterator_base0* self, void* parent)
	{
	}

	/// <summary>
	/// Assignment resets the proxy word to zero instead of copying it from other.
	/// </summary>
	[SpecialName]
	internal unsafe static std._Container_base12* ContainerBase12Assign(std._Container_base12* self, std._Container_base12* other)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// A null parent leaves the iterator's existing proxy untouched.
	/// </summary>
	internal unsafe static void IteratorBase12Adopt(std._Iterator_base12* self, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)self = *(int*)_Parent;
		}
	}

	internal static uint IdentityCount(uint _Count)
	{
		return _Count;
	}

	internal unsafe static void* AllocateBytes(uint _Bytes)
	{
		return Module1.@new(_Bytes);
	}

	internal static uint IdentityLength(uint _Len)
	{
		return _Len;
	}

	/// <summary>
	/// Bit 0 of flags also releases the 12-byte vector object itself. Without it only the contents
	/// are destroyed.
	/// </summary>
	internal unsafe static void* HandleVectorDelete(std.az* self, uint flags)
	{
		Module1.vy(self);
		if ((flags & 1) != 0)
		{
			Module1.delete((void*)self, 12u);
		}
		return (void*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleIteratorNotEqual(std.da* self, std.da* _Right)
	{
		return (byte)((byte)((*(int*)self == *(int*)_Right) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Handle slots are 4 bytes, so the iterator moves by one 32-bit handle.
	/// </summary>
	internal unsafe static std.da* HandleIteratorIncrement(std.da* self)
	{
		*(int*)self += 4;
		return self;
	}

	internal unsafe static db* HandleIteratorDeref(std.da* self)
	{
		return (db*)(*(int*)self);
	}

	internal unsafe static std.dc* HandleVectorEnd(std.az* self, std.dc* result)
	{
		*(int*)result = *(int*)((byte*)self + 4);
		return result;
	}

	internal unsafe static std.dc* HandleVectorBegin(std.az* self, std.dc* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	/// <summary>
	/// Frees every handle, then sets last back to first. Capacity and the buffer are kept for
	/// reuse.
	/// </summary>
	internal unsafe static void HandleVectorClear(std.az* self)
	{
		db* ptr;
		db* end = (db*)(*(int*)((byte*)self + 4));
		ptr = (db*)(*(int*)self);
		if (ptr != end)
		{
			do
			{
				Module1.HandleFree(ptr);
				ptr = (db*)((byte*)ptr + 4);
			}
			while (ptr != end);
		}
		*(int*)((byte*)self + 4) = *(int*)self;
	}

	internal unsafe static void HandleVectorPushBack(std.az* self, db* _Val)
	{
		Module1.HandleVectorEmplaceBack(self, _Val);
	}

	/// <summary>
	/// With spare capacity the handle is copied in place. A full vector (last == end) goes to yb,
	/// which reallocates.
	/// </summary>
	internal unsafe static void HandleVectorEmplaceBack(std.az* self, db* value)
	{
		uint last = (uint)(*(int*)((byte*)self + 4));
		int hasCapacity;
		if ((uint)(*(int*)((byte*)self + 8)) == last)
		{
			hasCapacity = 0;
		}
		else
		{
			hasCapacity = 1;
		}
		if ((byte)hasCapacity != 0)
		{
			Module1.HandleCopy((db*)last, value);
			*(int*)((byte*)self + 4) += 4;
		}
		else
		{
			Module1.yb(self, (db*)last, value);
		}
	}

	/// <summary>
	/// Assumes a free slot exists. The caller must have checked HandleVectorHasUnusedCapacity.
	/// </summary>
	internal unsafe static void HandleVectorEmplaceBackWithUnusedCapacity(std.az* self, db* value)
	{
		Module1.HandleCopy((db*)(*(int*)((byte*)self + 4)), value);
		*(int*)((byte*)self + 4) += 4;
	}

	internal unsafe static void HandleVectorDestruct(std.az* self)
	{
		Module1.vy(self);
	}

	internal unsafe static std.az* HandleVectorConstruct(std.az* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static IntPtr HandleGetValue(db* self)
	{
		IntPtr pointer = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)pointer;
		return (IntPtr)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void HandleFree(db* self)
	{
		IntPtr pointer = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Allocates a second GCHandle to the same target instead of sharing the source's handle. Each
	/// slot then owns its handle, and every slot must be released once by HandleFree.
	/// </summary>
	[SpecialName]
	internal unsafe static db* HandleCopy(db* self, db* source)
	{
		IntPtr pointer = new IntPtr(*(int*)source);
		GCHandle handle = (GCHandle)pointer;
		IntPtr copy = (IntPtr)GCHandle.Alloc(handle.Target);
		*(int*)self = (int)copy.ToPointer();
		return self;
	}

	/// <summary>
	/// Boxes value into a new normal GCHandle and stores its 32-bit value in the slot. The layout
	/// assumes 4-byte pointers.
	/// </summary>
	internal unsafe static db* HandleConstruct(db* self, IntPtr value)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(value);
		*(int*)self = (int)pointer.ToPointer();
		return self;
	}

	/// <summary>
	/// Small-string layout: size at offset 16, capacity at offset 20. Capacity below 8 wide chars
	/// means the text is inline in the first 16 bytes, otherwise the first word points to the heap
	/// buffer.
	/// </summary>
	internal unsafe static char* WStringPtr(std.ba* self)
	{
		char* ptr = (char*)self;
		int isLarge;
		if (8u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (char*)(*(int*)self);
		}
		return ptr;
	}

	/// <summary>
	/// Narrow strings stay inline while capacity is below 16, which fills the 16-byte buffer
	/// including the terminator.
	/// </summary>
	internal unsafe static sbyte* StringPtr(std.bb* self)
	{
		sbyte* ptr = (sbyte*)self;
		int isLarge;
		if (16u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (sbyte*)(*(int*)self);
		}
		return ptr;
	}

	internal unsafe static void DestroyEc(std.ec* self)
	{
	}

	internal unsafe static void DestroyEd(std.ed* self)
	{
	}

	internal unsafe static void DestroyEg(std.eg* self)
	{
	}

	internal unsafe static void DestroyEh(std.eh* self)
	{
	}

	internal unsafe static void DestroyEk(std.ek* self)
	{
	}

	internal unsafe static void DestroyEl(std.el* self)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleIteratorEqual(std.da* self, std.da* _Right)
	{
		return (byte)((*(int*)self == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static std.dc* HandleIteratorConstructDc(std.dc* self, db* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static db** VectorLastPtr(std.em* self)
	{
		return (db**)((byte*)self + 4);
	}

	internal unsafe static db** VectorFirstPtr(std.em* self)
	{
		return (db**)self;
	}

	internal unsafe static std.en* VectorAsEn(std.em* self)
	{
		return (std.en*)self;
	}

	internal unsafe static std.eo* VectorAsEo(std.em* self)
	{
		return (std.eo*)self;
	}

	internal unsafe static void DestroyEm(std.em* self)
	{
	}

	internal unsafe static std.em* ConstructEm(std.em* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void HandleOrphanRangeNoop(std.az* self, db* first, db* last)
	{
	}

	internal unsafe static void HandleDestroyRange(std.az* self, db* _First, db* _Last)
	{
		db* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.HandleFree(ptr);
				ptr = (db*)((byte*)ptr + 4);
			}
			while (ptr != _Last);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleVectorHasUnusedCapacity(std.az* self)
	{
		int hasCapacity;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)self + 4))
		{
			hasCapacity = 0;
		}
		else
		{
			hasCapacity = 1;
		}
		return (byte)hasCapacity != 0;
	}

	internal unsafe static void DestroyEkBuffer(std.ek._Bxty* self)
	{
	}

	internal unsafe static char* EkPtr(std.ek* self)
	{
		char* ptr = (char*)self;
		int isLarge;
		if (8u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (char*)(*(int*)self);
		}
		return ptr;
	}

	internal unsafe static std.ek* EcAsEk(std.ec* self)
	{
		return (std.ek*)self;
	}

	internal unsafe static std.ep* EcAsEp(std.ec* self)
	{
		return (std.ep*)self;
	}

	internal unsafe static void DestroyElBuffer(std.el._Bxty* self)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ElIsLarge(std.el* self)
	{
		int isLarge;
		if (16u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		return (byte)isLarge != 0;
	}

	internal unsafe static sbyte* ElPtr(std.el* self)
	{
		sbyte* ptr = (sbyte*)self;
		int isLarge;
		if (16u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (sbyte*)(*(int*)self);
		}
		return ptr;
	}

	internal unsafe static sbyte* ElPtrConst(std.el* self)
	{
		sbyte* ptr = (sbyte*)self;
		int isLarge;
		if (16u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (sbyte*)(*(int*)self);
		}
		return ptr;
	}

	internal unsafe static std.es* EsCopy(std.es* self, std.es* _Al)
	{
		return self;
	}

	internal unsafe static std.el* EdAsEl(std.ed* self)
	{
		return (std.el*)self;
	}

	internal unsafe static std.el* EdAsElConst(std.ed* self)
	{
		return (std.el*)self;
	}

	internal unsafe static std.es* EdAsEs(std.ed* self)
	{
		return (std.es*)self;
	}

	internal unsafe static std.es* EdAsEsConst(std.ed* self)
	{
		return (std.es*)self;
	}

	internal unsafe static void TidyEd(std.ed* self)
	{
	}

	/// <summary>
	/// Empty wide string: size 0, inline capacity 7, terminator in the first unit.
	/// </summary>
	internal unsafe static void WStringTidyInit(std.ba* self)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 7;
		*(short*)self = 0;
	}

	/// <summary>
	/// Empty narrow string: size 0, inline capacity 15, terminator in the first byte.
	/// </summary>
	internal unsafe static void StringTidyInit(std.bb* self)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 15;
		*(sbyte*)self = 0;
	}

	internal unsafe static uint StringMaxSize(std.bb* self)
	{
		return int.MaxValue;
	}

	/// <summary>
	/// On equal values the left pointer is returned.
	/// </summary>
	internal unsafe static uint* MaxOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if ((uint)(*(int*)_Left) >= (uint)(*(int*)_Right))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Length is found by scanning to the terminator. An empty string gives a count of 0.
	/// </summary>
	internal unsafe static std.bb* StringAssign(std.bb* self, sbyte* _Ptr)
	{
		sbyte* ptr = _Ptr;
		if (*(sbyte*)_Ptr != 0)
		{
			do
			{
				ptr++;
			}
			while (*(sbyte*)ptr != 0);
		}
		int count = (int)(ptr - _Ptr);
		return Module1.wx(self, _Ptr, (uint)count);
	}

	/// <summary>
	/// Zero chars returns null without allocating, and 4096 or more uses the aligned allocator.
	/// </summary>
	internal unsafe static sbyte* AllocateChars(std.es* self, uint _Count)
	{
		void* result;
		if (_Count >= 4096u)
		{
			result = Module1.AllocateManuallyVectorAligned(_Count);
		}
		else if (_Count != 0)
		{
			result = Module1.@new(_Count);
		}
		else
		{
			result = (void*)0;
		}
		return (sbyte*)result;
	}

	internal unsafe static std.en* EvAsEn(std.ev* self)
	{
		return (std.en*)self;
	}

	internal unsafe static std.eo* EvAsEo(std.ev* self)
	{
		return (std.eo*)self;
	}

	internal unsafe static void HandleCompatNoop(std.da* self, std.da* _Right)
	{
	}

	internal unsafe static std.da* HandleIteratorConstructDa(std.da* self, db* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static db** VectorEndPtr(std.em* self)
	{
		return (db**)((byte*)self + 8);
	}

	internal unsafe static db** VectorEndPtrConst(std.em* self)
	{
		return (db**)((byte*)self + 8);
	}

	internal unsafe static db** VectorLastPtrConst(std.em* self)
	{
		return (db**)((byte*)self + 4);
	}

	/// <summary>
	/// Capacity in handles: the byte span divided by 4. For example, 40 bytes is 10 handles.
	/// </summary>
	internal unsafe static uint HandleVectorCapacity(std.az* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
	}

	internal unsafe static std.ek* EgAsEk(std.eg* self)
	{
		return (std.ek*)self;
	}

	internal unsafe static std.ep* EgAsEp(std.eg* self)
	{
		return (std.ep*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EkIsLarge(std.ek* self)
	{
		int isLarge;
		if (8u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		return (byte)isLarge != 0;
	}

	internal unsafe static char* EkPtrConst(std.ek* self)
	{
		char* ptr = (char*)self;
		int isLarge;
		if (8u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (char*)(*(int*)self);
		}
		return ptr;
	}

	internal unsafe static std.ek* EcAsEkConst(std.ec* self)
	{
		return (std.ek*)self;
	}

	internal unsafe static void TidyEc(std.ec* self)
	{
	}

	internal unsafe static std.el* EhAsEl(std.eh* self)
	{
		return (std.el*)self;
	}

	internal unsafe static std.el* EhAsElConst(std.eh* self)
	{
		return (std.el*)self;
	}

	internal unsafe static std.es* EhAsEs(std.eh* self)
	{
		return (std.es*)self;
	}

	internal unsafe static std.es* EhAsEsConst(std.eh* self)
	{
		return (std.es*)self;
	}

	internal unsafe static uint EsMaxSize(std.es* allocator)
	{
		return uint.MaxValue;
	}

	internal unsafe static void WCharAssign(char* _Left, char* _Right)
	{
		*(short*)_Left = *(short*)_Right;
	}

	internal unsafe static char* WCharMove(char* _First1, char* _First2, uint _Count)
	{
		return (char*)Module1.memmove((void*)_First1, (void*)_First2, _Count << 1);
	}

	/// <summary>
	/// The distance is in bytes and is halved to count UTF-16 units. For example, 6 bytes is 3
	/// units.
	/// </summary>
	internal unsafe static uint WStrLen(char* _First)
	{
		char* ptr = _First;
		if (*(short*)_First != 0)
		{
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
		}
		return (uint)((int)ptr - (int)_First >> 1);
	}

	internal unsafe static db** VectorFirstPtrConst(std.em* self)
	{
		return (db**)self;
	}

	internal unsafe static std.en* VectorAsEnConst(std.em* self)
	{
		return (std.en*)self;
	}

	internal unsafe static std.ek* EgAsEkConst(std.eg* self)
	{
		return (std.ek*)self;
	}

	internal unsafe static std.en* EvAsEnConst(std.ev* self)
	{
		return (std.en*)self;
	}

	internal unsafe static std.en* IdentityEn(std.en* _Val)
	{
		return _Val;
	}

	internal unsafe static db* IdentityDb(db* _Arg)
	{
		return _Arg;
	}

	internal unsafe static db* ForwardDbArg(db* _Arg)
	{
		return _Arg;
	}

	internal unsafe static db* UnfancyDb(db* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void HandleConstructAt(std.eo* allocator, db* _Ptr, db* source)
	{
		Module1.HandleCopy(_Ptr, source);
	}

	internal unsafe static std.ep* IdentityEp(std.ep* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ba* IdentityBa(std.ba* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// On equal values the left pointer is returned.
	/// </summary>
	internal unsafe static uint* MinOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if ((uint)(*(int*)_Right) >= (uint)(*(int*)_Left))
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static sbyte* IdentitySbyte(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.es* IdentityEs(std.es* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.bb* IdentityBb(std.bb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ev* ConstructEv(std.ev* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void HandleDestroyRangeAlloc(db* _First, db* _Last, std.eo* _Al)
	{
		db* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.HandleFree(ptr);
				ptr = (db*)((byte*)ptr + 4);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static char* IdentityChar(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static char** IdentityCharPtr(char** _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyCharPtrNoop(std.ep* allocator, char** _Ptr)
	{
	}

	internal unsafe static std.ek* IdentityEk(std.ek* _Val)
	{
		return _Val;
	}

	internal unsafe static sbyte** IdentitySbytePtr(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroySbytePtrNoop(std.es* allocator, sbyte** _Ptr)
	{
	}

	internal unsafe static void ConstructSbytePtr(std.es* allocator, sbyte** _Ptr, sbyte** source)
	{
		*(int*)_Ptr = *(int*)source;
	}

	internal unsafe static std.el* IdentityEl(std.el* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Requests of 4096 bytes or more take the 32-byte-aligned path, which has a hidden header.
	/// Such blocks must be freed by the matching aligned free, not a plain delete. A request of
	/// zero returns null without allocating.
	/// </summary>
	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		if (_Bytes >= 4096u)
		{
			return Module1.AllocateManuallyVectorAligned(_Bytes);
		}
		if (_Bytes != 0)
		{
			return Module1.@new(_Bytes);
		}
		return (void*)0;
	}

	internal unsafe static std.en* ConstructEn(std.en* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Grows capacity by half again: 10 becomes 15, but a request for 20 gives 20. When adding the
	/// half would pass the 1073741823 element limit, the exact requested size is used instead.
	/// </summary>
	internal unsafe static uint HandleVectorCalculateGrowth(std.az* self, uint _Newsize)
	{
		uint oldCapacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
		uint growth;
		uint half;
		uint geometric = (half = oldCapacity >> 1) + oldCapacity;
		if (oldCapacity <= 1073741823u - half)
		{
			uint result;
			if (geometric >= _Newsize)
			{
				result = geometric;
			}
			else
			{
				result = _Newsize;
			}
			growth = result;
		}
		else
		{
			growth = _Newsize;
		}
		return growth;
	}

	internal unsafe static void HandleVectorMoveRange(std.az* self, db* _First, db* _Last, db* _Dest)
	{
		Module1.aam(_First, _Last, _Dest, (std.eo*)self);
	}

	internal unsafe static db* HandleVectorMoveRangeReturn(std.az* self, db* _First, db* _Last, db* _Dest)
	{
		return Module1.aai(_First, _Last, _Dest, (std.eo*)self);
	}

	internal unsafe static uint HandleVectorMaxSize(std.az* self)
	{
		return 1073741823u;
	}

	internal unsafe static uint HandleVectorSize(std.az* self)
	{
		return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 2);
	}

	/// <summary>
	/// Each element is one 4-byte handle slot. A count above 1073741823 would overflow count * 4,
	/// so the byte count saturates to uint.MaxValue to force the allocation to fail.
	/// </summary>
	internal unsafe static db* AllocateHandles(std.eo* self, uint _Count)
	{
		uint byteCount = _Count << 2;
		if (1073741823 < _Count)
		{
			byteCount = uint.MaxValue;
		}
		void* result;
		if (byteCount >= 4096u)
		{
			result = Module1.AllocateManuallyVectorAligned(byteCount);
		}
		else if (byteCount != 0)
		{
			result = Module1.@new(byteCount);
		}
		else
		{
			result = (void*)0;
		}
		return (db*)result;
	}

	internal unsafe static std.eo* IdentityEo(std.eo* self)
	{
		return self;
	}

	internal unsafe static uint WStringMaxSize(std.ba* self)
	{
		return int.MaxValue - 1;
	}

	/// <summary>
	/// Two bytes per UTF-16 unit. Counts above 2147483647 saturate so the doubling cannot wrap.
	/// </summary>
	internal unsafe static char* AllocateWChars(std.ep* self, uint _Count)
	{
		uint byteCount = _Count << 1;
		if (2147483647 < _Count)
		{
			byteCount = uint.MaxValue;
		}
		void* result;
		if (byteCount >= 4096u)
		{
			result = Module1.AllocateManuallyVectorAligned(byteCount);
		}
		else if (byteCount != 0)
		{
			result = Module1.@new(byteCount);
		}
		else
		{
			result = (void*)0;
		}
		return (char*)result;
	}

	internal unsafe static std.ep* SelectEp(std.ep* self)
	{
		return self;
	}

	internal unsafe static std.es* SelectEs(std.es* self)
	{
		return self;
	}

	internal unsafe static uint EoMaxSize(std.eo* allocator)
	{
		return 1073741823u;
	}

	internal unsafe static std.eo* EmAsEo(std.em* self)
	{
		return (std.eo*)self;
	}

	internal unsafe static void HandleVectorMoveRangeTagged(std.az* self, db* _First, db* _Last, db* _Dest, std.bu tag)
	{
		Module1.aam(_First, _Last, _Dest, (std.eo*)self);
	}

	internal unsafe static std.ek._Bxty* IdentityEkBuffer(std.ek._Bxty* self)
	{
		return self;
	}

	internal unsafe static uint EpMaxSize(std.ep* allocator)
	{
		return 2147483647u;
	}

	internal unsafe static std.ep* EcAsEpConst(std.ec* self)
	{
		return (std.ep*)self;
	}

	internal unsafe static std.el._Bxty* IdentityElBuffer(std.el._Bxty* self)
	{
		return self;
	}

	internal unsafe static std.eo* EvAsEoConst(std.ev* self)
	{
		return (std.eo*)self;
	}

	internal unsafe static std.ep* EgAsEpConst(std.eg* self)
	{
		return (std.ep*)self;
	}

	internal unsafe static std.ep* ForwardEp(std.ep* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.es* ForwardEs(std.es* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void HandleDestroyRangeTagged(db* _First, db* _Last, std.eo* _Al, std.bu tag)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.HandleFree(_First);
				_First = (db*)((byte*)_First + 4);
			}
			while (_First != _Last);
		}
	}

	internal unsafe static void ConstructCharPtr(std.ep* allocator, char** _Ptr, char** source)
	{
		*(int*)_Ptr = *(int*)source;
	}

	internal unsafe static sbyte** ForwardSbytePtr(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Over-allocates by 35 bytes so the result can be rounded up to a 32-byte boundary and still
	/// leave 4 bytes below it. Those 4 bytes hold the raw block address that the matching free
	/// needs. For example, a block at 0x1004 gives (0x1004 + 35) &amp; ~31 = 0x1020, and 0x1004 is
	/// stored at 0x101C.
	/// </summary>
	internal unsafe static void* AllocateManuallyVectorAligned(uint _Bytes)
	{
		uint blockSize = _Bytes + 35u;
		// If _Bytes + 35 wraps past uint.MaxValue, the request is pinned to uint.MaxValue so the
		// allocation fails instead of returning a block that is too small.
		blockSize = ((blockSize > _Bytes) ? blockSize : uint.MaxValue);
		uint block = (uint)Module1.@new(blockSize);
		if (block != 0)
		{
			void* aligned = (void*)(block + 35u & 4294967264u);
			*(int*)((byte*)aligned - 4) = (int)block;
			return aligned;
		}
		// A null block goes to the runtime's invalid-parameter handler, which does not return. The
		// zero return after it only satisfies the compiler.
		Module1._invalid_parameter_noinfo_noreturn();
		return (void*)0;
	}

	internal unsafe static int HandleDistance(db** _First, db** _Last)
	{
		return *(int*)_Last - *(int*)_First >> 2;
	}

	internal static uint HandleByteCount(uint _Count)
	{
		uint byteCount = _Count << 2;
		return (_Count <= 1073741823u) ? byteCount : uint.MaxValue;
	}

	internal static uint WCharByteCount(uint _Count)
	{
		uint byteCount = _Count << 1;
		return (_Count <= 2147483647u) ? byteCount : uint.MaxValue;
	}

	internal unsafe static void HandleDestroyAt(std.eo* allocator, db* _Ptr)
	{
		Module1.HandleFree(_Ptr);
	}

	internal unsafe static char** ForwardCharPtr(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static db* UnfancyDbConst(db* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int HandleDistanceTagged(db** _First, db** _Last, std.random_access_iterator_tag tag)
	{
		return *(int*)_Last - *(int*)_First >> 2;
	}

	internal unsafe static db* UnwrapDb(db* _Src, int unused)
	{
		return _Src;
	}

	internal unsafe static std._Unused_parameter* ConstructUnusedParameter(std._Unused_parameter* self, std.bg* value)
	{
		return self;
	}

	internal unsafe static void SeekHandleIterator(db** _It, db* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	/// <summary>
	/// Bit 0 of flags also deletes the 4-byte slot. Without it only the GCHandle is released.
	/// </summary>
	internal unsafe static void* HandleDelete(db* self, uint flags)
	{
		Module1.HandleFree(self);
		if ((flags & 1) != 0)
		{
			Module1.delete((void*)self, 4u);
		}
		return (void*)self;
	}

	/// <summary>
	/// Moves first up to last, so the backout's later destroy frees nothing and the constructed
	/// handles are kept.
	/// </summary>
	internal unsafe static db* HandleBackoutRelease(std.fn* self)
	{
		int last = *(int*)((byte*)self + 4);
		*(int*)self = last;
		return (db*)last;
	}

	/// <summary>
	/// Frees the handles built so far, [first, last). It is used to roll back a partial copy that
	/// failed.
	/// </summary>
	internal unsafe static void HandleBackoutDestroy(std.fn* self)
	{
		db* ptr;
		db* last = (db*)(*(int*)((byte*)self + 4));
		ptr = (db*)(*(int*)self);
		if (ptr != last)
		{
			do
			{
				Module1.HandleFree(ptr);
				ptr = (db*)((byte*)ptr + 4);
			}
			while (ptr != last);
		}
	}

	/// <summary>
	/// first and last both start at _Dest, so an immediate rollback frees nothing.
	/// </summary>
	internal unsafe static std.fn* HandleBackoutConstruct(std.fn* self, db* _Dest, std.eo* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((byte*)self + 4) = (int)_Dest;
		*(int*)((byte*)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static void HandleBackoutEmplace(std.fn* self, db* value)
	{
		Module1.HandleCopy((db*)(*(int*)((byte*)self + 4)), value);
		*(int*)((byte*)self + 4) += 4;
	}

	internal unsafe static void HandleBackoutEmplaceConst(std.fn* self, db* value)
	{
		Module1.HandleCopy((db*)(*(int*)((byte*)self + 4)), value);
		*(int*)((byte*)self + 4) += 4;
	}

	internal unsafe static db* ForwardDb(db* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void HandleConstructAtConst(std.eo* allocator, db* _Ptr, db* source)
	{
		Module1.HandleCopy(_Ptr, source);
	}

	/// <summary>
	/// Returns null when _Count is 0 or the byte is absent in the first _Count bytes. Otherwise it
	/// returns the first match.
	/// </summary>
	internal unsafe static sbyte* CharFind(sbyte* _First, uint _Count, sbyte* _Ch)
	{
		sbyte* ptr = _First;
		uint remaining = _Count;
		sbyte* result = (sbyte*)0;
		if (_Count != 0)
		{
			sbyte ch = *_Ch;
			if (*(sbyte*)_First != ch)
			{
				do
				{
					if (remaining == 1)
					{
						return result;
					}
					remaining -= 1;
					ptr++;
				}
				while (*(sbyte*)ptr != ch);
			}
			result = ptr;
		}
		return result;
	}

	/// <summary>
	/// Accepts letters, digits, '+' and '/'. The '=' padding is not accepted here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsBase64Char(byte c)
	{
		bool result = Module1.isalnum((int)c) != 0 || c == 43 || c == 47;
		return result;
	}

	/// <summary>
	/// The byte count is last minus first of the source vector, so an empty vector encodes to an
	/// empty string.
	/// </summary>
	internal unsafe static std.bb* Base64Encode(std.hz* _Buffer, std.bb* _EncodedString)
	{
		byte* data = (byte*)(*(int*)_Buffer);
		uint length = (uint)(*(int*)((byte*)_Buffer + 4)) - (uint)((int)data);
		return Module1.abk(data, length, _EncodedString);
	}

	internal unsafe static byte* ByteVectorAt(std.hz* self, uint _Pos)
	{
		return (byte*)(*(int*)self) + _Pos;
	}

	internal unsafe static uint ByteVectorSize(std.hz* self)
	{
		return (uint)(*(int*)((byte*)self + 4) - (uint)(*(int*)self));
	}

	internal unsafe static void ByteVectorPushBack(std.hz* self, byte* _Val)
	{
		Module1.abp(self, _Val);
	}

	internal unsafe static uint StringSize(std.bb* self)
	{
		return (uint)(*(int*)((byte*)self + 16));
	}

	internal unsafe static sbyte* StringAt(std.bb* self, uint _Off)
	{
		sbyte* ptr = (sbyte*)self;
		int isLarge;
		if (16u > (uint)(*(int*)((byte*)self + 20)))
		{
			isLarge = 0;
		}
		else
		{
			isLarge = 1;
		}
		if ((byte)isLarge != 0)
		{
			ptr = (sbyte*)(*(int*)self);
		}
		return ptr + _Off;
	}

	internal unsafe static std.bb* StringAppendChar(std.bb* self, sbyte _Ch)
	{
		Module1.aca(self, _Ch);
		return self;
	}

	internal unsafe static byte** ByteVectorLastPtr(std.ia* self)
	{
		return (byte**)((byte*)self + 4);
	}

	internal unsafe static byte** ByteVectorLastPtrConst(std.ia* self)
	{
		return (byte**)((byte*)self + 4);
	}

	internal unsafe static byte** ByteVectorFirstPtr(std.ia* self)
	{
		return (byte**)self;
	}

	internal unsafe static std.ib* IaAsIb(std.ia* self)
	{
		return (std.ib*)self;
	}

	internal unsafe static void ByteOrphanRangeNoop(std.hz* self, byte* first, byte* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ByteVectorHasUnusedCapacity(std.hz* self)
	{
		int hasCapacity;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)self + 4))
		{
			hasCapacity = 0;
		}
		else
		{
			hasCapacity = 1;
		}
		return (byte)hasCapacity != 0;
	}

	internal unsafe static std.ib* IcAsIb(std.ic* self)
	{
		return (std.ib*)self;
	}

	internal unsafe static byte** ByteVectorEndPtr(std.ia* self)
	{
		return (byte**)((byte*)self + 8);
	}

	internal unsafe static std.ie* IaAsIe(std.ia* self)
	{
		return (std.ie*)self;
	}

	internal unsafe static std.ie* IaAsIeConst(std.ia* self)
	{
		return (std.ie*)self;
	}

	internal unsafe static std.ie* IcAsIe(std.ic* self)
	{
		return (std.ie*)self;
	}

	internal unsafe static std.ie* IcAsIeConst(std.ic* self)
	{
		return (std.ie*)self;
	}

	internal unsafe static byte* ForwardByte(byte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static byte* UnfancyByte(byte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ConstructByte(std.ib* allocator, byte* _Ptr, byte* source)
	{
		*(byte*)_Ptr = *(byte*)source;
	}

	internal unsafe static byte** ByteVectorFirstPtrConst(std.ia* self)
	{
		return (byte**)self;
	}

	/// <summary>
	/// Same 1.5x growth rule as the handle vector, in bytes, capped against 2147483647. For
	/// example, capacity 100 with a request of 120 gives 150.
	/// </summary>
	internal unsafe static uint ByteVectorCalculateGrowth(std.hz* self, uint _Newsize)
	{
		uint oldCapacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self);
		uint growth;
		uint half;
		uint geometric = (half = oldCapacity >> 1) + oldCapacity;
		if (oldCapacity <= 2147483647u - half)
		{
			uint result;
			if (geometric >= _Newsize)
			{
				result = geometric;
			}
			else
			{
				result = _Newsize;
			}
			growth = result;
		}
		else
		{
			growth = _Newsize;
		}
		return growth;
	}

	internal unsafe static void ByteOrphanRangeNoopConst(std.hz* self, byte* _First, byte* _Last)
	{
	}

	internal unsafe static void ByteVectorMoveRange(std.hz* self, byte* _First, byte* _Last, byte* _Dest)
	{
		Module1.ByteCopyRange(_First, _Last, _Dest, (std.ib*)self);
	}

	internal unsafe static byte* ByteVectorMoveRangeReturn(std.hz* self, byte* _First, byte* _Last, byte* _Dest)
	{
		return Module1.ByteCopyRange(_First, _Last, _Dest, (std.ib*)self);
	}

	internal unsafe static uint ByteVectorMaxSize(std.hz* self)
	{
		return 2147483647u;
	}

	internal unsafe static byte* AllocateByteArray(std.ib* self, uint _Count)
	{
		void* result;
		if (_Count >= 4096u)
		{
			result = Module1.AllocateManuallyVectorAligned(_Count);
		}
		else if (_Count != 0)
		{
			result = Module1.@new(_Count);
		}
		else
		{
			result = (void*)0;
		}
		return (byte*)result;
	}

	internal unsafe static uint IbMaxSize(std.ib* allocator)
	{
		return uint.MaxValue;
	}

	internal unsafe static byte** ByteVectorEndPtrConst(std.ia* self)
	{
		return (byte**)((byte*)self + 8);
	}

	internal unsafe static std.ib* IaAsIbConst(std.ia* self)
	{
		return (std.ib*)self;
	}

	internal unsafe static void DestroyIa(std.ia* self)
	{
	}

	internal unsafe static void ByteVectorMoveRangeTagged(std.hz* self, byte* _First, byte* _Last, byte* _Dest, std.bg tag)
	{
		Module1.ByteCopyRange(_First, _Last, _Dest, (std.ib*)self);
	}

	internal unsafe static uint ByteVectorCapacity(std.hz* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - (uint)(*(int*)self));
	}

	internal unsafe static std.ib* IcAsIbConst(std.ic* self)
	{
		return (std.ib*)self;
	}

	internal unsafe static void ByteDestroyRangeNoop(byte* _First, byte* _Last, std.ib* _Al)
	{
	}

	internal unsafe static byte* ByteCopyRange(byte* _First, byte* _Last, byte* _Dest, std.ib* _Al)
	{
		uint byteCount = (uint)(_Last - _First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		// Returns one past the last written byte, which callers chain into the next copy.
		return (byte*)(byteCount + (int)_Dest);
	}

	internal unsafe static int ByteDistance(byte** _First, byte** _Last)
	{
		return (int)((uint)(*(int*)_Last) - (uint)(*(int*)_First));
	}

	internal unsafe static void ByteDestroyRangeNoopTagged(byte* first, byte* last, std.ib* allocator, std.bg tag)
	{
	}

	internal unsafe static byte* UnfancyByteConst(byte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int ByteDistanceTagged(byte** _First, byte** _Last, std.random_access_iterator_tag tag)
	{
		return (int)((uint)(*(int*)_Last) - (uint)(*(int*)_First));
	}

	internal unsafe static byte* UnwrapByte(byte* _Src, int unused)
	{
		return _Src;
	}

	internal unsafe static std._Really_trivial_ptr_iterator_tag* ConstructReallyTrivialTag(std._Really_trivial_ptr_iterator_tag* self, byte** first, byte** last)
	{
		return self;
	}

	internal unsafe static byte* ByteCopyRangeTagged(byte* _First, byte* _Last, byte* _Dest, std.ib* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.bg tag)
	{
		uint byteCount = (uint)(_Last - _First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (byte*)(byteCount + (int)_Dest);
	}

	internal unsafe static void SeekByteIterator(byte** _It, byte* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	internal unsafe static byte* ByteCopy(byte* _First, byte* _Last, byte* _Dest)
	{
		uint byteCount = (uint)(_Last - _First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (byte*)(byteCount + (int)_Dest);
	}

	internal unsafe static void MD5Init(MD5Context* ctx)
	{
		*(int*)ctx = 1732584193;
		*(int*)((byte*)ctx + 4) = -271733879;
		*(int*)((byte*)ctx + 8) = -1732584194;
		*(int*)((byte*)ctx + 12) = 271733878;
		*(int*)((byte*)ctx + 16) = 0;
		*(int*)((byte*)ctx + 20) = 0;
	}

	internal unsafe static void MD5Transform(uint* buf, uint* @in)
	{
		uint origB = (uint)(*(int*)((byte*)buf + 4));
		uint regB = origB;
		uint origC = (uint)(*(int*)((byte*)buf + 8));
		uint regC = origC;
		uint origD = (uint)(*(int*)((byte*)buf + 12));
		uint regD = origD;
		uint origA = (uint)(*(int*)buf);
		uint word0 = (uint)(*(int*)@in);
		// Round one has sixteen steps using ((d ^ c) & b) ^ d with left rotations of 7, 12, 17 and
		// 22. Each right/left shift pair below is one of these rotations.
		uint regA = origA + (((regD ^ regC) & regB ^ regD) + word0) - 680876936u;
		regA = ((regA >> 25) | (regA << 7)) + regB;
		uint word1 = (uint)(*(int*)((byte*)@in + 4));
		regD = ((regC ^ regB) & regA ^ regC) + word1 + regD - 389564586u;
		regD = ((regD >> 20) | (regD << 12)) + regA;
		uint word2 = (uint)(*(int*)((byte*)@in + 8));
		regC = ((regB ^ regA) & regD ^ regB) + word2 + regC + 606105819u;
		regC = ((regC >> 15) | (regC << 17)) + regD;
		uint word3 = (uint)(*(int*)((byte*)@in + 12));
		regB = ((regD ^ regA) & regC ^ regA) + word3 + regB - 1044525330u;
		regB = ((regB << 22) | (regB >> 10)) + regC;
		uint word4 = (uint)(*(int*)((byte*)@in + 16));
		regA = ((regD ^ regC) & regB ^ regD) + word4 + regA - 176418897u;
		regA = ((regA >> 25) | (regA << 7)) + regB;
		uint word5 = (uint)(*(int*)((byte*)@in + 20));
		regD = ((regC ^ regB) & regA ^ regC) + word5 + regD + 1200080426u;
		regD = ((regD >> 20) | (regD << 12)) + regA;
		uint word6 = (uint)(*(int*)((byte*)@in + 24));
		regC = ((regB ^ regA) & regD ^ regB) + word6 + regC - 1473231341u;
		regC = ((regC >> 15) | (regC << 17)) + regD;
		uint word7 = (uint)(*(int*)((byte*)@in + 28));
		regB = ((regD ^ regA) & regC ^ regA) + word7 + regB - 45705983u;
		regB = ((regB << 22) | (regB >> 10)) + regC;
		uint word8 = (uint)(*(int*)((byte*)@in + 32));
		regA = ((regD ^ regC) & regB ^ regD) + word8 + regA + 1770035416u;
		regA = ((regA >> 25) | (regA << 7)) + regB;
		uint word9 = (uint)(*(int*)((byte*)@in + 36));
		regD = ((regC ^ regB) & regA ^ regC) + word9 + regD - 1958414417u;
		regD = ((regD >> 20) | (regD << 12)) + regA;
		uint word10 = (uint)(*(int*)((byte*)@in + 40));
		regC = ((regB ^ regA) & regD ^ regB) + word10 + regC - 42063u;
		regC = ((regC >> 15) | (regC << 17)) + regD;
		uint word11 = (uint)(*(int*)((byte*)@in + 44));
		regB = ((regD ^ regA) & regC ^ regA) + word11 + regB - 1990404162u;
		regB = ((regB << 22) | (regB >> 10)) + regC;
		uint word12 = (uint)(*(int*)((byte*)@in + 48));
		regA = ((regD ^ regC) & regB ^ regD) + word12 + regA + 1804603682u;
		regA = ((regA >> 25) | (regA << 7)) + regB;
		uint word13 = (uint)(*(int*)((byte*)@in + 52));
		regD = ((regC ^ regB) & regA ^ regC) + word13 + regD - 40341101u;
		regD = ((regD >> 20) | (regD << 12)) + regA;
		uint word14 = (uint)(*(int*)((byte*)@in + 56));
		regC = ((regB ^ regA) & regD ^ regB) + word14 + regC - 1502002290u;
		regC = ((regC >> 15) | (regC << 17)) + regD;
		uint word15 = (uint)(*(int*)((byte*)@in + 60));
		regB = ((regD ^ regA) & regC ^ regA) + word15 + regB + 1236535329u;
		regB = ((regB << 22) | (regB >> 10)) + regC;
		// Round two takes the words in the order 1, 6, 11, 0, 5, and so on, with rotations of 5,
		// 9, 14 and 20.
		regA = ((regC ^ regB) & regD ^ regC) + word1 + regA - 165796510u;
		regA = ((regA >> 27) | (regA << 5)) + regB;
		regD = ((regB ^ regA) & regC ^ regB) + word6 + regD - 1069501632u;
		regD = ((regD >> 23) | (regD << 9)) + regA;
		regC = ((regD ^ regA) & regB ^ regA) + word11 + regC + 643717713u;
		regC = ((regC >> 18) | (regC << 14)) + regD;
		regB = ((regD ^ regC) & regA ^ regD) + word0 + regB - 373897302u;
		regB = ((regB << 20) | (regB >> 12)) + regC;
		regA = ((regC ^ regB) & regD ^ regC) + word5 + regA - 701558691u;
		regA = ((regA >> 27) | (regA << 5)) + regB;
		regD = ((regB ^ regA) & regC ^ regB) + word10 + regD + 38016083u;
		regD = ((regD >> 23) | (regD << 9)) + regA;
		regC = ((regD ^ regA) & regB ^ regA) + word15 + regC - 660478335u;
		regC = ((regC >> 18) | (regC << 14)) + regD;
		regB = ((regD ^ regC) & regA ^ regD) + word4 + regB - 405537848u;
		regB = ((regB << 20) | (regB >> 12)) + regC;
		regA = ((regC ^ regB) & regD ^ regC) + word9 + regA + 568446438u;
		regA = ((regA >> 27) | (regA << 5)) + regB;
		regD = ((regB ^ regA) & regC ^ regB) + word14 + regD - 1019803690u;
		regD = ((regD >> 23) | (regD << 9)) + regA;
		regC = ((regD ^ regA) & regB ^ regA) + word3 + regC - 187363961u;
		regC = ((regC >> 18) | (regC << 14)) + regD;
		regB = ((regD ^ regC) & regA ^ regD) + word8 + regB + 1163531501u;
		regB = ((regB << 20) | (regB >> 12)) + regC;
		regA = ((regC ^ regB) & regD ^ regC) + word13 + regA - 1444681467u;
		regA = ((regA >> 27) | (regA << 5)) + regB;
		regD = ((regB ^ regA) & regC ^ regB) + word2 + regD - 51403784u;
		regD = ((regD >> 23) | (regD << 9)) + regA;
		regC = ((regD ^ regA) & regB ^ regA) + word7 + regC + 1735328473u;
		regC = ((regC >> 18) | (regC << 14)) + regD;
		// temp1 is reused as the xor term in the first step of round three, which uses b ^ c ^ d
		// with rotations of 4, 11, 16 and 23.
		uint temp1 = regD ^ regC;
		regB = (temp1 & regA ^ regD) + word12 + regB - 1926607734u;
		regB = ((regB << 20) | (regB >> 12)) + regC;
		regA = (temp1 ^ regB) + word5 + regA - 378558u;
		regA = ((regA >> 28) | (regA << 4)) + regB;
		regD = (regC ^ regB ^ regA) + word8 + regD - 2022574463u;
		regD = ((regD >> 21) | (regD << 11)) + regA;
		regC = (regD ^ regB ^ regA) + word11 + regC + 1839030562u;
		regC = ((regC >> 16) | (regC << 16)) + regD;
		uint temp2 = regD ^ regC;
		regB = (temp2 ^ regA) + word14 + regB - 35309556u;
		regB = ((regB << 23) | (regB >> 9)) + regC;
		regA = (temp2 ^ regB) + word1 + regA - 1530992060u;
		regA = ((regA >> 28) | (regA << 4)) + regB;
		regD = (regC ^ regB ^ regA) + word4 + regD + 1272893353u;
		regD = ((regD >> 21) | (regD << 11)) + regA;
		regC = (regD ^ regB ^ regA) + word7 + regC - 155497632u;
		regC = ((regC >> 16) | (regC << 16)) + regD;
		uint temp3 = regD ^ regC;
		regB = (temp3 ^ regA) + word10 + regB - 1094730640u;
		regB = ((regB << 23) | (regB >> 9)) + regC;
		regA = (temp3 ^ regB) + word13 + regA + 681279174u;
		regA = ((regA >> 28) | (regA << 4)) + regB;
		regD = (regC ^ regB ^ regA) + word0 + regD - 358537222u;
		regD = ((regD >> 21) | (regD << 11)) + regA;
		regC = (regD ^ regB ^ regA) + word3 + regC - 722521979u;
		regC = ((regC >> 16) | (regC << 16)) + regD;
		uint temp4 = regD ^ regC;
		regB = (temp4 ^ regA) + word6 + regB + 76029189u;
		regB = ((regB << 23) | (regB >> 9)) + regC;
		regA = (temp4 ^ regB) + word9 + regA - 640364487u;
		regA = ((regA >> 28) | (regA << 4)) + regB;
		regD = (regC ^ regB ^ regA) + word12 + regD - 421815835u;
		regD = ((regD >> 21) | (regD << 11)) + regA;
		regC = (regD ^ regB ^ regA) + word15 + regC + 530742520u;
		regC = ((regC >> 16) | (regC << 16)) + regD;
		regB = (regD ^ regC ^ regA) + word2 + regB - 995338651u;
		regB = ((regB << 23) | (regB >> 9)) + regC;
		// Round four uses (~d | b) ^ c with rotations of 6, 10, 15 and 21.
		regA = ((~regD | regB) ^ regC) + word0 + regA - 198630844u;
		regA = ((regA >> 26) | (regA << 6)) + regB;
		regD = ((~regC | regA) ^ regB) + word7 + regD + 1126891415u;
		regD = ((regD >> 22) | (regD << 10)) + regA;
		regC = ((~regB | regD) ^ regA) + word14 + regC - 1416354905u;
		regC = ((regC >> 17) | (regC << 15)) + regD;
		regB = ((~regA | regC) ^ regD) + word5 + regB - 57434055u;
		regB = ((regB << 21) | (regB >> 11)) + regC;
		regA = ((~regD | regB) ^ regC) + word12 + regA + 1700485571u;
		regA = ((regA >> 26) | (regA << 6)) + regB;
		regD = ((~regC | regA) ^ regB) + word3 + regD - 1894986606u;
		regD = ((regD >> 22) | (regD << 10)) + regA;
		regC = ((~regB | regD) ^ regA) + word10 + regC - 1051523u;
		regC = ((regC >> 17) | (regC << 15)) + regD;
		regB = ((~regA | regC) ^ regD) + word1 + regB - 2054922799u;
		regB = ((regB << 21) | (regB >> 11)) + regC;
		regA = ((~regD | regB) ^ regC) + word8 + regA + 1873313359u;
		regA = ((regA >> 26) | (regA << 6)) + regB;
		regD = ((~regC | regA) ^ regB) + word15 + regD - 30611744u;
		regD = ((regD >> 22) | (regD << 10)) + regA;
		regC = ((~regB | regD) ^ regA) + word6 + regC - 1560198380u;
		regC = ((regC >> 17) | (regC << 15)) + regD;
		regB = ((~regA | regC) ^ regD) + word13 + regB + 1309151649u;
		regB = ((regB << 21) | (regB >> 11)) + regC;
		regA = ((~regD | regB) ^ regC) + word4 + regA - 145523070u;
		regA = ((regA >> 26) | (regA << 6)) + regB;
		regD = ((~regC | regA) ^ regB) + word11 + regD - 1120210379u;
		regD = ((regD >> 22) | (regD << 10)) + regA;
		regC = ((~regB | regD) ^ regA) + word2 + regC + 718787259u;
		regC = ((regC >> 17) | (regC << 15)) + regD;
		// The last step's rotation and "+ regC" are folded into the store of buf[1] just below.
		// Splitting them back out must keep that order.
		regB = ((~regA | regC) ^ regD) + word9 + regB - 343485551u;
		*(int*)buf = (int)(origA + regA);
		*(int*)((byte*)buf + 4) = (int)(((regB << 21) | (regB >> 11)) + origB + regC);
		*(int*)((byte*)buf + 8) = (int)(origC + regC);
		*(int*)((byte*)buf + 12) = (int)(origD + regD);
	}

	/// <summary>
	/// The 16-byte HMAC-MD5 result is written straight into the object's own storage, so the object
	/// must be at least 16 bytes.
	/// </summary>
	internal unsafe static EMHmacMd5* HmacMd5Construct(EMHmacMd5* self, byte* text, uint text_len, byte* key, uint key_len)
	{
		Module1.MD5HMAC(text, text_len, key, key_len, (byte*)self);
		return self;
	}

	/// <summary>
	/// The digest is the object itself, so the returned pointer is only valid while the object
	/// lives.
	/// </summary>
	internal unsafe static byte* HmacMd5Digest(EMHmacMd5* self)
	{
		return (byte*)self;
	}

	/// <summary>
	/// Only the flag byte at offset 24 is set. The other fields of the 28-byte Position stay
	/// uninitialized.
	/// </summary>
	internal unsafe static MediaLib.Position* PositionConstruct(MediaLib.Position* self)
	{
		*(sbyte*)((byte*)self + 24) = 0;
		return self;
	}

	internal unsafe static MediaLib.Position* PositionConstruct(MediaLib.Position* self, [MarshalAs(UnmanagedType.U1)] bool pb)
	{
		*(bool*)((byte*)self + 24) = pb;
		return self;
	}

	/// <summary>
	/// Called from native code on a stream event and forwarded to the MediaWrapper singleton. The
	/// singleton must exist before streams can raise events.
	/// </summary>
	internal unsafe static void OnStreamEvent(HEMSTREAM__* _hStream, uint _dwContext, EEMStreamPipeEvent _Event, uint _dwParam1, uint _dwParam2)
	{
		MediaLib.MediaWrapper.getInstance().onStreamCallback(_hStream, _dwContext, _Event, _dwParam1, _dwParam2);
	}

	/// <summary>
	/// Handset events take the same forwarding path as stream events.
	/// </summary>
	internal unsafe static void OnHandsetEvent(HEMHANDSET__* _hHandset, uint _dwContext, EEMHandsetEvents _Event, uint _dwParam1, uint _dwParam2)
	{
		MediaLib.MediaWrapper.getInstance().onHandsetCallback(_hHandset, _dwContext, _Event, _dwParam1, _dwParam2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PositionConstIteratorNotEqual(std.jn* self, std.jn* _Right)
	{
		return (byte)((byte)((*(int*)self == *(int*)_Right) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	internal unsafe static MediaLib.Position* PositionIteratorDeref(std.jp* self)
	{
		return (MediaLib.Position*)(*(int*)self);
	}

	internal unsafe static MediaLib.Position* UnfancyPosition(MediaLib.Position* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.jp* PositionIteratorConstruct(std.jp* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static uint PositionVectorSize(std.jq* self)
	{
		// Position elements are 28 bytes, so the byte span is divided by 28. For example, 84 bytes
		// is 3 elements.
		return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 28);
	}

	internal unsafe static std.jp* PositionVectorEnd(std.jq* self, std.jp* result)
	{
		*(int*)result = (int)(*(int*)((byte*)self + 4));
		return result;
	}

	internal unsafe static std.jp* PositionVectorBegin(std.jq* self, std.jp* result)
	{
		*(int*)result = (int)(*(int*)self);
		return result;
	}

	internal unsafe static std.jp* PositionVectorInsert(std.jq* self, std.jp* result, std.jn _Where, MediaLib.Position* _Val)
	{
		Module1.agn(self, result, _Where, _Val);
		return result;
	}

	internal unsafe static void PositionVectorPushBack(std.jq* self, MediaLib.Position* _Val)
	{
		Module1.afi(self, _Val);
	}

	internal unsafe static void PositionVectorDestruct(std.jq* self)
	{
		Module1.afw(self);
	}

	internal unsafe static std.jq* PositionVectorConstruct(std.jq* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Self-assignment is skipped, since wx could otherwise overwrite its own source.
	/// </summary>
	internal unsafe static std.bb* StringAssignCopy(std.bb* self, std.bb* _Right)
	{
		if (self != _Right)
		{
			sbyte* ptr = (sbyte*)_Right;
			int isLarge;
			if (16u > (uint)(*(int*)((byte*)_Right + 20)))
			{
				isLarge = 0;
			}
			else
			{
				isLarge = 1;
			}
			if ((byte)isLarge != 0)
			{
				ptr = (sbyte*)(*(int*)_Right);
			}
			Module1.wx(self, ptr, (uint)(*(int*)((byte*)_Right + 16)));
		}
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PositionConstIteratorEqual(std.jn* self, std.jn* _Right)
	{
		return (byte)((*(int*)self == *(int*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static MediaLib.Position* PositionConstIteratorDeref(std.jn* self)
	{
		return (MediaLib.Position*)(*(int*)self);
	}

	internal unsafe static std.jn* PositionConstIteratorConstruct(std.jn* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static std.jp* PositionIteratorIncrement(std.jp* self)
	{
		*(int*)self += 28;
		return self;
	}

	internal unsafe static std.jp* PositionIteratorConstruct(std.jp* self, MediaLib.Position* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static MediaLib.Position** PositionVectorLastPtr(std.jr* self)
	{
		return (MediaLib.Position**)((byte*)self + 4);
	}

	internal unsafe static MediaLib.Position** PositionVectorLastPtrConst(std.jr* self)
	{
		return (MediaLib.Position**)((byte*)self + 4);
	}

	internal unsafe static MediaLib.Position** PositionVectorFirstPtr(std.jr* self)
	{
		return (MediaLib.Position**)self;
	}

	internal unsafe static MediaLib.Position** PositionVectorFirstPtrConst(std.jr* self)
	{
		return (MediaLib.Position**)self;
	}

	internal unsafe static std.js* JrAsJs(std.jr* self)
	{
		return (std.js*)self;
	}

	internal unsafe static std.jt* JrAsJt(std.jr* self)
	{
		return (std.jt*)self;
	}

	internal unsafe static std.jr* ConstructJr(std.jr* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void PositionOrphanRangeNoop(std.jq* self, MediaLib.Position* first, MediaLib.Position* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PositionVectorHasUnusedCapacity(std.jq* self)
	{
		int hasCapacity;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)self + 4))
		{
			hasCapacity = 0;
		}
		else
		{
			hasCapacity = 1;
		}
		return (byte)hasCapacity != 0;
	}

	internal unsafe static void EdAllocatorNoop(std.ed* self, std.es* _Al)
	{
	}

	internal unsafe static std.js* JuAsJs(std.ju* self)
	{
		return (std.js*)self;
	}

	internal unsafe static std.jt* JuAsJt(std.ju* self)
	{
		return (std.jt*)self;
	}

	internal unsafe static void PositionCompatNoop(std.jn* self, std.jn* _Right)
	{
	}

	internal unsafe static std.jn* PositionConstIteratorIncrement(std.jn* self)
	{
		*(int*)self += 28;
		return self;
	}

	internal unsafe static std.jn* PositionConstIteratorConstruct(std.jn* self, MediaLib.Position* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static MediaLib.Position** PositionVectorEndPtr(std.jr* self)
	{
		return (MediaLib.Position**)((byte*)self + 8);
	}

	internal unsafe static MediaLib.Position** PositionVectorEndPtrConst(std.jr* self)
	{
		return (MediaLib.Position**)((byte*)self + 8);
	}

	internal unsafe static std.js* JrAsJsConst(std.jr* self)
	{
		return (std.js*)self;
	}

	internal unsafe static void DestroyJr(std.jr* self)
	{
	}

	internal unsafe static void PositionOrphanRangeNoopConst(std.jq* self, MediaLib.Position* _First, MediaLib.Position* _Last)
	{
	}

	internal unsafe static uint PositionVectorCapacity(std.jq* self)
	{
		return (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 28);
	}

	internal unsafe static std.js* JuAsJsConst(std.ju* self)
	{
		return (std.js*)self;
	}

	internal unsafe static std.js* IdentityJs(std.js* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Position is moved with a raw memmove, so it must stay trivially copyable. The return value
	/// is one past the last copied element.
	/// </summary>
	internal unsafe static MediaLib.Position* PositionCopyRange(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (MediaLib.Position*)(byteCount + (int)_Dest);
	}

	internal unsafe static MediaLib.Position* UnfancyPositionConst(MediaLib.Position* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void PositionDestroyAtNoop(std.jt* allocator, MediaLib.Position* _Ptr)
	{
	}

	internal unsafe static MediaLib.Position* ForwardPosition(MediaLib.Position* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.bb* IdentityBbValue(std.bb* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ju* ConstructJu(std.ju* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void PropagateAllocatorNoop(std.es* _Left, std.es* _Right)
	{
	}

	internal unsafe static void PositionDestroyRangeNoop(MediaLib.Position* _First, MediaLib.Position* _Last, std.jt* _Al)
	{
	}

	internal unsafe static std.js* ConstructJs(std.js* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static std.jp* PositionMakeIterator(std.jr* self, std.jp* result, MediaLib.Position* _Ptr)
	{
		*(int*)result = (int)_Ptr;
		return result;
	}

	/// <summary>
	/// Same growth rule for 28-byte Position elements. 153391689 is uint.MaxValue / 28 rounded
	/// down, the most elements whose byte size still fits in 32 bits.
	/// </summary>
	internal unsafe static uint PositionVectorCalculateGrowth(std.jq* self, uint _Newsize)
	{
		uint oldCapacity = (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 28);
		uint growth;
		uint half;
		uint geometric = (half = oldCapacity >> 1) + oldCapacity;
		if (oldCapacity <= 153391689u - half)
		{
			uint result;
			if (geometric >= _Newsize)
			{
				result = geometric;
			}
			else
			{
				result = _Newsize;
			}
			growth = result;
		}
		else
		{
			growth = _Newsize;
		}
		return growth;
	}

	internal unsafe static void PositionVectorMoveRange(std.jq* self, MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		Module1.PositionUninitializedMove(_First, _Last, _Dest, (std.jt*)self);
	}

	internal unsafe static MediaLib.Position* PositionVectorMoveRangeReturn(std.jq* self, MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		return Module1.PositionUninitializedMove(_First, _Last, _Dest, (std.jt*)self);
	}

	internal unsafe static uint PositionVectorMaxSize(std.jq* self)
	{
		return 153391689u;
	}

	/// <summary>
	/// count * 28 saturates to uint.MaxValue past 153391689 so an overflowing request fails instead
	/// of giving a short buffer.
	/// </summary>
	internal unsafe static MediaLib.Position* AllocatePositions(std.jt* self, uint _Count)
	{
		uint byteCount = _Count * 28u;
		if (153391689u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		void* result;
		if (byteCount >= 4096u)
		{
			result = Module1.AllocateManuallyVectorAligned(byteCount);
		}
		else if (byteCount != 0)
		{
			result = Module1.@new(byteCount);
		}
		else
		{
			result = (void*)0;
		}
		return (MediaLib.Position*)result;
	}

	internal unsafe static std.jt* SelectJt(std.jt* self)
	{
		return self;
	}

	internal unsafe static uint JtMaxSize(std.jt* allocator)
	{
		return 153391689u;
	}

	internal unsafe static std.jt* JrAsJtConst(std.jr* self)
	{
		return (std.jt*)self;
	}

	internal unsafe static void PositionVectorMoveRangeTagged(std.jq* self, MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest, std.bg tag)
	{
		Module1.PositionUninitializedMove(_First, _Last, _Dest, (std.jt*)self);
	}

	internal unsafe static std.jt* JuAsJtConst(std.ju* self)
	{
		return (std.jt*)self;
	}

	internal unsafe static std._Trivially_copyable_ptr_iterator_tag* ConstructTriviallyCopyableTag(std._Trivially_copyable_ptr_iterator_tag* self, MediaLib.Position** first, MediaLib.Position** last)
	{
		return self;
	}

	internal unsafe static MediaLib.Position* PositionCopyRangeTagged(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest, std._Trivially_copyable_ptr_iterator_tag tag)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (MediaLib.Position*)(byteCount + (int)_Dest);
	}

	internal unsafe static MediaLib.Position* ForwardPositionArg(MediaLib.Position* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// _Dest is the end of the target range, so the copy lands at _Dest - bytes. memmove keeps
	/// overlapping shifts within one vector correct.
	/// </summary>
	internal unsafe static MediaLib.Position* PositionCopyBackward(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		return (MediaLib.Position*)Module1.memmove((void*)((byte*)_Dest - byteCount), (void*)_First, byteCount);
	}

	internal unsafe static void PropagateAllocatorNoop(std.es* left, std.es* right, std.bu tag)
	{
	}

	internal unsafe static void PositionDestroyRangeNoopTagged(MediaLib.Position* first, MediaLib.Position* last, std.jt* allocator, std.bg tag)
	{
	}

	internal unsafe static MediaLib.Position* PositionUninitializedMove(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest, std.jt* _Al)
	{
		std._Unused_parameter unusedParameter = default(std._Unused_parameter);
		std._General_ptr_iterator_tag iteratorTag = default(std._General_ptr_iterator_tag);
		return Module1.ahw(_First, _Last, _Dest, _Al, iteratorTag, unusedParameter);
	}

	internal unsafe static int PositionDistance(MediaLib.Position** _First, MediaLib.Position** _Last)
	{
		return (*(int*)_Last - *(int*)_First) / 28;
	}

	internal static uint PositionByteCount(uint _Count)
	{
		uint byteCount = _Count * 28u;
		return (_Count <= 153391689u) ? byteCount : uint.MaxValue;
	}

	internal unsafe static MediaLib.Position* PositionCopy(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (MediaLib.Position*)(byteCount + (int)_Dest);
	}

	internal unsafe static MediaLib.Position* ForwardPositionValue(MediaLib.Position* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MediaLib.Position* PositionCopyBackwardTagged(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest, std._Trivially_copyable_ptr_iterator_tag tag)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		return (MediaLib.Position*)Module1.memmove((void*)((byte*)_Dest - byteCount), (void*)_First, byteCount);
	}

	internal unsafe static MediaLib.Position* UnfancyPositionValue(MediaLib.Position* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int PositionDistanceTagged(MediaLib.Position** _First, MediaLib.Position** _Last, std.random_access_iterator_tag tag)
	{
		return (*(int*)_Last - *(int*)_First) / 28;
	}

	internal unsafe static MediaLib.Position* UnwrapPosition(MediaLib.Position* _Src, int unused)
	{
		return _Src;
	}

	internal unsafe static void SeekPositionIterator(MediaLib.Position** _It, MediaLib.Position* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	internal unsafe static MediaLib.Position* PositionBackoutRelease(std.jw* self)
	{
		int last = *(int*)((byte*)self + 4);
		*(int*)self = last;
		return (MediaLib.Position*)last;
	}

	internal unsafe static void DestroyJw(std.jw* self)
	{
	}

	internal unsafe static std.jw* PositionBackoutConstruct(std.jw* self, MediaLib.Position* _Dest, std.jt* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((byte*)self + 4) = (int)_Dest;
		*(int*)((byte*)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static MediaLib.Position* PositionCopyBackwardUnchecked(MediaLib.Position* _First, MediaLib.Position* _Last, MediaLib.Position* _Dest)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		return (MediaLib.Position*)Module1.memmove((void*)((byte*)_Dest - byteCount), (void*)_First, byteCount);
	}

	internal unsafe static sbyte* strstr(sbyte* _String, sbyte* _SubString)
	{
		return Module1.anb(_String, _SubString);
	}

	internal unsafe static long Time64(long* _Time)
	{
		return Module1._time64(_Time);
	}

	/// <summary>
	/// Codes 8 to 10 share one result, and 22 and 23 share another. Any code not listed maps to the
	/// same value as 0.
	/// </summary>
	internal static int LookupMappedValue(int code)
	{
		switch (code)
		{
		case 0:
			return 7;
		case 1:
			return 12;
		case 2:
			return 11;
		case 3:
			return 22;
		case 4:
			return 14;
		case 5:
			return 17;
		case 6:
			return 24;
		case 7:
			return 13;
		case 8:
			return 4;
		case 9:
			return 4;
		case 10:
			return 4;
		case 11:
			return 5;
		case 20:
			return 6;
		case 21:
			return 2;
		case 22:
		case 23:
			return 3;
		default:
			return 7;
		}
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new b.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new b.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Copies the native GUID field by field: 4-byte Data1, two 2-byte fields, then eight single
	/// bytes.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToGuid(_GUID* guid)
	{
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *(byte*)((byte*)guid + 8), *(byte*)((byte*)guid + 9), *(byte*)((byte*)guid + 10), *(byte*)((byte*)guid + 11), *(byte*)((byte*)guid + 12), *(byte*)((byte*)guid + 13), *(byte*)((byte*)guid + 14), *(byte*)((byte*)guid + 15));
		return result;
	}

	/// <summary>
	/// DllMain reasons 0 and 1 (process detach and attach) run under the loader lock, so managed
	/// code is refused there.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
		if (__scrt_native_dllmain_reason <= 1)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Does nothing. It returns 0 as the domain-callback success code.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int EmptyDomainCallback(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInitialization()
	{
		int result;
		if (Module1.aio() && !Module1.sg || Module1.aip() && !Module1.sn && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ReadStateFlag()
	{
		return Module1.se;
	}

	internal static void ResetInitialized()
	{
		Module1.initialized = 0;
	}

	internal static void ResetUninitializing()
	{
		Module1.uninitializing = 0;
	}

	internal static void ResetEntered()
	{
		Module1.entered = false;
	}

	internal static void ResetAppDomainInitProgress()
	{
		Module1.appDomainInitProgress = b.Progress.NotStarted;
	}

	internal static void ResetProcessInitProgress()
	{
		Module1.processInitProgress = b.Progress.NotStarted;
	}

	internal static void ResetVtableInitProgress()
	{
		Module1.vtableInitProgress = b.Progress.NotStarted;
	}

	internal static void ResetNativeInitProgress()
	{
		Module1.nativeInitProgress = b.Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(b.LanguageSupport* self)
	{
		// The message is set before the step runs, so a throw from ais reports this stage.
		Module1.SetErrorMessage((nl*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.ais();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void InitializeUninitializer(b.LanguageSupport* self)
	{
		// DomainUnload is registered to run the teardown when the domain unloads.
		Module1.SetErrorMessage((nl*)self, "The C++ module failed to load during registration for the unload events.\n");
		Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
	}

	[SecurityCritical]
	internal static void UninitializeAppDomain()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Native runtime exit (_cexit) runs only if sk shows the native side was started here. The
	/// startup state is then reset so a later load can start it again.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int ExitDefaultDomainCallback(void* cookie)
	{
		Module1._exit_callback();
		Module1.sg = false;
		if (Module1.sk)
		{
			Module1._cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			Module1.sk = false;
		}
		Module1.sn = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void DomainUnload(object sender, EventArgs e)
	{
		// Runs the teardown at most once: the exchange lets only the first caller through, and
		// only after initialization has finished.
		if (Module1.initialized != 0 && Interlocked.Exchange(ref Module1.uninitializing, 1) == 0)
		{
			// sh counts the domains that initialized this module. The domain that takes it to zero
			// also runs the process-wide teardown in ajj.
			bool lastDomain = Interlocked.Decrement(ref Module1.sh) == 0;
			Module1.UninitializeAppDomain();
			if (lastDomain)
			{
				Module1.ajj();
			}
		}
	}

	/// <summary>
	/// Undoes a failed initialization: it drops the domain count, runs the domain exit callbacks,
	/// and on the last domain the process teardown. A failure during cleanup is wrapped together
	/// with the original exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void Cleanup(b.LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref Module1.sh) == 0;
			Module1.UninitializeAppDomain();
			if (lastDomain)
			{
				Module1.ajj();
			}
		}
		catch (Exception nestedException)
		{
			Module1.ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			Module1.ThrowNestedModuleLoadException(innerException, (Exception)null);
		}
	}

	[SecurityCritical]
	internal unsafe static b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* self)
	{
		Module1.AllocErrorMessage((nl*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void LanguageSupportDestruct(b.LanguageSupport* self)
	{
		Module1.FreeErrorMessage((nl*)self);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void LanguageSupportInitialize(b.LanguageSupport* self)
	{
		// flag records whether sh was incremented, so a failure undoes the count only if it was
		// taken.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.SetErrorMessage((nl*)self, "The C++ module failed to load.\n");
			// The increment and the flag are set inside a finally of a constrained region, so a
			// thread abort cannot separate them.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.sh);
				flag = true;
			}
			Module1.ajg(self);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				Module1.Cleanup(self, innerException);
			}
			// Rethrows as a module-load error carrying the last message set, which names the stage
			// that failed.
			Module1.ThrowModuleLoadException(Module1.GetErrorMessage((nl*)self), innerException);
		}
		catch
		{
			if (flag)
			{
				Module1.Cleanup(self, null);
			}
			Module1.ThrowModuleLoadException(Module1.GetErrorMessage((nl*)self), (Exception)null);
		}
	}

	[SecuritySafeCritical]
	internal unsafe static string GetErrorMessage(nl* self)
	{
		IntPtr pointer = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)pointer;
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static nl* SetErrorMessage(nl* self, string message)
	{
		IntPtr pointer = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = message;
		return self;
	}

	/// <summary>
	/// Releases the message handle and zeroes the slot. The slot must not be used afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeErrorMessage(nl* self)
	{
		IntPtr pointer = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// The message slot starts as a GCHandle to null. SetErrorMessage later swaps its target
	/// without allocating a new handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static nl* AllocErrorMessage(nl* self)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)pointer.ToPointer();
		return self;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		Module1.__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockHandle()
	{
		if (Module1.lockHandle != (void*)0)
		{
			IntPtr pointer = new IntPtr(Module1.lockHandle);
			return (ValueType)GCHandle.FromIntPtr(pointer);
		}
		return null;
	}

	/// <summary>
	/// Clears the stored handle before handing the new lock object to ajw.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetLockHandle(object value)
	{
		Module1.lockHandle = (void*)0;
		Module1.ajw(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool LockExists()
	{
		int result;
		if (Module1.ajx() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// The first reference creates the lock object and resets the count, so the count always starts
	/// at 1.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!Module1.LockExists())
		{
			Module1.SetLockHandle(new object());
			Module1.lockRefCount = 0;
		}
		Module1.lockRefCount++;
	}

	/// <summary>
	/// Dropping the last reference releases the lock through ajy. Calls must pair with AddLockRef.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockRef()
	{
		Module1.lockRefCount--;
		if (Module1.lockRefCount == 0)
		{
			Module1.ajy();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		Monitor.Enter(Module1.ajx());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(Module1.ajx());
	}

	/// <summary>
	/// Returns false without blocking when no lock exists, so callers must skip the guarded work.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (Module1.LockExists())
		{
			Module1.EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (Module1.LockExists())
		{
			Module1.ExitLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		Module1.AddLockRef();
		return Module1.LockExists();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void TerminateLock()
	{
		Module1.ReleaseLockRef();
	}

	/// <summary>
	/// Appends func to an encoded exit-callback list. It returns 0 on success and -1 for a null
	/// func, a missing lock, or a failed allocation.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool flag = true;
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (Module1.TryEnterLock() == flag)
		{
			try
			{
				// The list bounds are kept encoded and are decoded only while the lock is held.
				delegate*<void>* begin = (delegate*<void>*)Module1.DecodePointer((void*)(*__ponexitbegin_e));
				delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer((void*)(*__ponexitend_e));
				int usedBytes = (int)((byte*)end - (byte*)begin);
				// Grows the list when it has no free slot left.
				if (*__pexit_list_size - 1u < (uint)(usedBytes >> 2))
				{
					try
					{
						uint oldBytes = *__pexit_list_size * 4u;
						// Grows by the current size, capped at 512 entries (2048 bytes). For
						// example, 32 entries become 64, and 1000 entries become 1512.
						uint growBytes = (oldBytes < 2048u) ? oldBytes : 2048u;
						IntPtr newSize = new IntPtr((int)(oldBytes + growBytes));
						IntPtr oldBlock = new IntPtr((void*)begin);
						IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
						end = (delegate*<void>*)((byte*)newBlock.ToPointer() + usedBytes);
						begin = (delegate*<void>*)newBlock.ToPointer();
						uint oldCount = *__pexit_list_size;
						uint growCount = (512u < oldCount) ? 512u : oldCount;
						*__pexit_list_size = oldCount + growCount;
					}
					catch (OutOfMemoryException)
					{
						IntPtr newSize = new IntPtr((int)(*__pexit_list_size * 4u + 16u));
						IntPtr oldBlock = new IntPtr((void*)begin);
						IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
						end = (delegate*<void>*)((byte*)newBlock.ToPointer() + usedBytes);
						begin = (delegate*<void>*)newBlock.ToPointer();
						*__pexit_list_size += 4u;
					}
				}
				*end = func;
				// Entries are 4-byte pointers.
				end = (delegate*<void>*)((byte*)end + 4);
				registered = func;
				*__ponexitbegin_e = (delegate*<void>*)Module1.EncodePointer((void*)begin);
				*__ponexitend_e = (delegate*<void>*)Module1.EncodePointer((void*)end);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				Module1.TryExitLock();
			}
		}
		if (registered != null)
		{
			return 0;
		}
		return -1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (Module1.InitializeLock() == flag)
		{
			// 128 bytes holds 32 four-byte entries, matching the size set below. begin and end
			// start equal for an empty list.
			IntPtr ptr = Marshal.AllocHGlobal(128);
			Module1.sx = (delegate*<void>*)Module1.EncodePointer(ptr.ToPointer());
			Module1.tb = Module1.sx;
			Module1.sy = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		// Returns 1 even when the lock could not be created. In that case the list stays
		// unallocated and later registrations fail.
		if (Module1.InitializeLock() == true)
		{
			IntPtr ptr = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(ptr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the value as a metadata token, resolves it against this module and returns the
	/// method's native entry.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
