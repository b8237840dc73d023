/*
 * Reads and writes fields of native SIP stack structures (messages, transport addresses, timers,
 * transactions, user agent queues and credentials) directly at fixed byte offsets through raw
 * pointers, and bridges a few of them to the managed driver layer. Several message setters, after
 * changing a field, pass the pointer cached at offset 80 to mmp and zero the slot. Transaction
 * accessors first compare the int at offset 8 with a fixed marker and report through mig instead
 * of reading when it differs. A single user agent instance is kept in the static cph: mip creates
 * it on demand, and mgq tears it down and clears cph so the next mip call builds a fresh one.
 * Incoming datagrams are packed by meh into a signal buffer and handed to Driver.Transport.
 */
using System;
using System.Net;

internal partial class Module1

{

    internal static unsafe void lwg(osSignalT* msgP)

    {

    }

    internal static unsafe SrtpInfo* lwh()

    {

        return default;

    }

    /// <summary>
    /// Returns a pointer into the socket object at offset 20, not a copy, so writes through it
    /// change the socket itself.
    /// </summary>
    internal static unsafe DlTypTcpipAddressC* lwj(DlSktAsyncSocketC* self)

    {

        return (DlTypTcpipAddressC*)((nint)self + new nint(20));

    }

    internal static void lwk(sbyte tos)

    {

        bso = tos;

    }

    /// <summary>
    /// Two addresses count as equal when both the int at offset 4 and the ushort at offset 8 match;
    /// bytes 0 to 3 are never compared. mer below returns the exact negation.
    /// </summary>
    internal static unsafe bool lwl(DlTypTcpipAddressC* self, DlTypTcpipAddressC* rhs)

    {

        byte result;

        if (*(int*)((nint)self + new nint(4)) == *(int*)((nint)rhs + new nint(4)) && *(ushort*)((nint)self + new nint(8)) == *(ushort*)((nint)rhs + new nint(8)))

        {

            result = 1;

        }

        else

        {

            result = 0;

        }

        return result != 0;

    }

    internal static unsafe bool lwm(IaSatSipMsgC* self)

    {

        return *(byte*)((nint)self + new nint(468)) != 0;

    }

    internal static unsafe ushort lwn(IaSatSipMsgC* self)

    {

        return *(ushort*)((nint)self + new nint(4));

    }

    internal static unsafe IaSatTerminalSipId* lwo(IaSatSipMsgC* self)

    {

        return (IaSatTerminalSipId*)((nint)self + new nint(6));

    }

    internal static unsafe DlTypTcpipAddressC* lwp(IaSatSipMsgC* self)

    {

        return (DlTypTcpipAddressC*)((nint)self + new nint(20));

    }

    internal static unsafe uint lwq(IaSatSipMsgC* self)

    {

        return (uint)*(int*)((nint)self + new nint(24));

    }

    /// <summary>
    /// Copies the NUL-terminated id into the id stored inline at offset 6 and the address fields
    /// into the address at offset 20, then drops the cached pointer at offset 80. The same
    /// cache-clearing step appears in lww and mew whenever a field they own changes.
    /// </summary>
    internal static unsafe void lwr(IaSatSipMsgC* self, IaSatTerminalSipId* sipId, DlTypTcpipAddressC* addr)

    {

        IaSatTerminalSipId* cursor;

        uint cachedBuffer;

        sbyte character;

        IaSatTerminalSipId* messageSipId = (IaSatTerminalSipId*)((nint)self + new nint(6));

        // The copy is skipped when the caller passes the message's own id buffer, since copying it
        // onto itself would change nothing.
        if ((long)sipId != (long)messageSipId)

        {

            cursor = sipId;

            // The destination is reached as cursor plus the distance between the two buffers; for
            // example, with the source at 1000 and the destination at 1006 the offset is 6. The
            // caller must make sure the source string fits in the destination, because the loop
            // copies until it finds a terminator.
            int offset = (int)((nint)messageSipId - (nint)sipId);

            // The test runs after the write, so the terminating zero is copied too and the
            // destination is always a complete string.
            do

            {

                character = *(sbyte*)cursor;

                *(sbyte*)((nint)(offset + (long)cursor)) = character;

                cursor = (IaSatTerminalSipId*)((nint)cursor + 1);

            }

            while (character != 0);

        }

        *(int*)((nint)self + new nint(20) + 4) = *(int*)((nint)addr + new nint(4));

        *(ushort*)((nint)self + new nint(20) + 8) = *(ushort*)((nint)addr + new nint(8));

        // The cached pointer is held as a 32-bit int; zero means nothing is cached, so the release
        // below is skipped and never done twice.
        cachedBuffer = (uint)(*(int*)((nint)self + new nint(80)));

        if (cachedBuffer != 0)

        {

            mmp((void*)cachedBuffer);

            *(int*)((nint)self + new nint(80)) = 0;

        }

    }

    internal static unsafe DlTypTcpipAddressC* lws(IaSatSipMsgC* self)

    {

        return (DlTypTcpipAddressC*)((nint)self + new nint(44));

    }

    /// <summary>
    /// Only the fields at +4 and +8 are copied into the address at offset 44; bytes 0 to 3 of the
    /// target keep their old value, the same as in nhw.
    /// </summary>
    internal static unsafe void lwt(IaSatSipMsgC* self, DlTypTcpipAddressC* addr)

    {

        *(int*)((nint)self + new nint(44) + 4) = *(int*)((nint)addr + new nint(4));

        *(ushort*)((nint)self + new nint(44) + 8) = *(ushort*)((nint)addr + new nint(8));

    }

    internal static unsafe uint lwu(IaSatSipMsgC* self)

    {
        uint result;

        result = (uint)*(int*)((nint)self + new nint(68));

        return result;

    }

    internal static unsafe ushort lwv(IaSatSipMsgC* self)

    {

        return *(ushort*)((nint)self + new nint(72));

    }

    /// <summary>
    /// When the int at offset 0 equals 1, the call changes nothing: neither the id at 72 nor the
    /// cache at 80 is touched.
    /// </summary>
    internal static unsafe void lww(IaSatSipMsgC* self, ushort cId)

    {

        uint cachedBuffer;
        if (*(int*)self != 1)

        {

            *(ushort*)((nint)self + new nint(72)) = cId;

            cachedBuffer = (uint)(*(int*)((nint)self + new nint(80)));

            if (cachedBuffer != 0)

            {

                mmp((void*)cachedBuffer);

                *(int*)((nint)self + new nint(80)) = 0;

            }

        }

    }

    internal static unsafe long lwx(ArLibTimerC* self)

    {

        return *(long*)((nint)self + new nint(8));

    }

    /// <summary>
    /// The timeout is read through the pointer and copied, so the caller's variable can change
    /// afterwards without affecting the timer.
    /// </summary>
    internal static unsafe void lwy(ArLibTimerC* self, long* timeout)

    {

        *(long*)((nint)self + new nint(8)) = *timeout;

    }

    internal static unsafe sbyte* lwz(IaSatTransceiverC.IaSatTransactionC* self)

    {

        return lux((IaSatSipMsgC*)((nint)self + new nint(20)));

    }

    internal static unsafe ushort lxp(IaSatTransceiverC.TransactionMapC* self)

    {

        return *(ushort*)((nint)self + new nint(4));

    }

    /// <summary>
    /// Maps the transport value at offset 40 to a flag: 0 gives false, 1 and 2 give true, and any
    /// other value gives false; for example 5 yields false.
    /// </summary>
    internal static unsafe bool lye(IaSatTransceiverC* self)

    {

        bool result;

        int transportType = *(int*)((nint)self + new nint(40));

        switch (transportType)

        {

            case 0:

                {

                    result = false;

                    break;

                }

            case 1:

                {

                    result = true;

                    break;

                }

            default:

                {

                    byte isSecure;

                    if (transportType == 2)

                    {

                        isSecure = 1;

                    }

                    else

                    {

                        isSecure = 0;

                    }

                    result = isSecure != 0;
                    break;

                }

        }

        return result;

    }

    internal static unsafe IaSatTransceiverC.TransportTypeEnu lyf(IaSatTransceiverC* self)

    {

        return (IaSatTransceiverC.TransportTypeEnu)(*(int*)((nint)self + new nint(40)));

    }

    internal static unsafe void lyl(IaSatTransceiverC* self, int sockId)

    {

        mef(sockId);

    }

    internal static unsafe void lyn(IaSatTransceiverC* self)

    {

        meg();

    }

    internal static unsafe void lyo(IaSatTransceiverC* self, byte* dataP, uint length, SipSockAddr* inAddr)

    {

        meh(dataP, length, inAddr);

    }

    internal static unsafe void lyp(IaSatTransceiverC* self)

    {

        mei();

    }

    /// <summary>
    /// Copy-assigns the two compared address fields and returns self so the call can be chained;
    /// bytes 0 to 3 of self are left as they were.
    /// </summary>
    internal static unsafe DlTypTcpipAddressC* nhw(DlTypTcpipAddressC* self, DlTypTcpipAddressC* source)

    {

        *(int*)((nint)self + new nint(4)) = *(int*)((nint)source + new nint(4));

        *(ushort*)((nint)self + new nint(8)) = *(ushort*)((nint)source + new nint(8));

        return self;

    }

    internal static unsafe bool lyz(IaSatTransceiverC* self, DlTypTcpipAddressC* addr, sbyte* sipMsg)

    {

        return true;

    }

    /// <summary>
    /// Reads the int at offset 20 only when the marker at offset 8 matches the constant. Otherwise
    /// mig receives the object, the marker actually read and a per-method code (6 here; 8, 9, 11,
    /// 13 and 39 in the sibling checks), and the fallback 8 is returned.
    /// </summary>
    internal static unsafe IaSatSipMsgC.Method lzp(IaSatTransceiverC.IaSatTransactionC* self)

    {

        uint marker;

        IaSatSipMsgC.Method result = (IaSatSipMsgC.Method)8;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            result = (IaSatSipMsgC.Method)(*(int*)((nint)self + new nint(20)));

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 6u);

        }

        return result;

    }

    /// <summary>
    /// Same marker check as lzp; on a mismatch the result stays 0 instead of reading the int at
    /// offset 88.
    /// </summary>
    internal static unsafe uint lzr(IaSatTransceiverC.IaSatTransactionC* self)

    {

        uint marker;

        uint result = 0u;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            result = (uint)(*(int*)((nint)self + new nint(88)));

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 8u);

        }

        return result;

    }

    /// <summary>
    /// Same marker check; on a mismatch it returns 0 instead of the ushort at offset 92.
    /// </summary>
    internal static unsafe ushort lzs(IaSatTransceiverC.IaSatTransactionC* self)

    {

        uint marker;

        ushort result = 0;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            result = *(ushort*)((nint)self + new nint(92));

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 9u);

        }

        return result;

    }

    /// <summary>
    /// After the marker check, a nonzero byte at offset 1028 selects the lyv call with the int at
    /// 12, the message inline at 560 and the address inline at 516. A zero byte instead reports
    /// through mig and passes along the int at offset 16.
    /// </summary>
    internal static unsafe void lzy(IaSatTransceiverC.IaSatClientTransactionC* self)

    {

        uint marker;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            if (*(byte*)((nint)self + new nint(1028)) != 0)

            {

                lyv(*(int*)((nint)self + new nint(12)), (IaSatSipMsgC*)((nint)self + new nint(560)), (DlTypTcpipAddressC*)((nint)self + new nint(516)));

            }

            else

            {

                mig((MaSysSevEnuC.Values)87, 38204, 2u, (uint)(*(int*)((nint)self + new nint(16))), 0u);

            }

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 11u);

        }

    }

    /// <summary>
    /// lus copies statusMsg into the message inline at offset 560 before lzk runs, so lzk sees the
    /// stored message already updated; false is returned without either call when the marker check
    /// fails.
    /// </summary>
    internal static unsafe bool mac(IaSatTransceiverC.IaSatServerTransactionC* self, IaSatSipMsgC* statusMsg)

    {

        uint marker;

        bool result = false;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            lus((IaSatSipMsgC*)((nint)self + new nint(560)), statusMsg);

            result = lzk((IaSatTransceiverC.IaSatTransactionC*)self, statusMsg);

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 13u);

        }

        return result;

    }

    /// <summary>
    /// This timer and each one below forward only the int stored at offset 24 of the timer object
    /// to their own handler; the timer pointer itself is not passed on.
    /// </summary>
    internal static unsafe void mar(IaSatTransceiverC.IaSatInviteClientTransactionC.IaSatTransTimerAC* self)

    {

        man(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mat(IaSatTransceiverC.IaSatInviteClientTransactionC.IaSatTransTimerBC* self)

    {

        mao(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mav(IaSatTransceiverC.IaSatInviteClientTransactionC.IaSatTransTimerDC* self)

    {

        map(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mbj(IaSatTransceiverC.IaSatNonInviteClientTransactionC.IaSatTransTimerEC* self)

    {

        mbf(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mbl(IaSatTransceiverC.IaSatNonInviteClientTransactionC.IaSatTransTimerFC* self)

    {

        mbg(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mbn(IaSatTransceiverC.IaSatNonInviteClientTransactionC.IaSatTransTimerKC* self)

    {

        mbh(*(int*)((nint)self + new nint(24)));

    }
    /// <summary>
    /// Returns true only when the ushort at offset 4 of the message (the value lwn reads and mes
    /// writes) is above 100 and the int at offset 16 of the transaction equals 3. For example 180
    /// with state 3 gives true, while 100 with state 3, or 180 with state 2, gives false.
    /// </summary>
    internal static unsafe bool mbu(IaSatTransceiverC.IaSatInviteServerTransactionC* self, IaSatSipMsgC* statusMsg)

    {

        uint marker;

        bool result = false;

        marker = (uint)(*(int*)((nint)self + new nint(8)));

        if (marker == 3201081347u)

        {

            int isProvisionalDone;

            if (*(ushort*)((nint)statusMsg + new nint(4)) > 100u && *(int*)((nint)self + new nint(16)) == 3)

            {

                isProvisionalDone = 1;

            }

            else

            {

                isProvisionalDone = 0;

            }

            result = isProvisionalDone != 0;

        }

        else

        {

            mig((MaSysSevEnuC.Values)69, 38226, self, marker, 39u);

        }

        return result;

    }
    internal static unsafe void mcb(IaSatTransceiverC.IaSatInviteServerTransactionC.IaSatTransTimerGC* self)

    {

        mbx(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mcd(IaSatTransceiverC.IaSatInviteServerTransactionC.IaSatTransTimerHC* self)

    {

        mby(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mcf(IaSatTransceiverC.IaSatInviteServerTransactionC.IaSatTransTimerIC* self)

    {

        mbz(*(int*)((nint)self + new nint(24)));

    }

    internal static unsafe void mcr(IaSatTransceiverC.IaSatNonInviteServerTransactionC.IaSatTransTimerJC* self)

    {

        mcp(*(int*)((nint)self + new nint(24)));

    }

    /// <summary>
    /// Clears the int at offset 0 and the short at offset 4 and returns self.
    /// </summary>
    internal static unsafe IaSatTransceiverC.TransactionMapC* mcs(IaSatTransceiverC.TransactionMapC* self)

    {

        *(int*)self = 0;

        *(short*)((nint)self + new nint(4)) = 0;

        return self;

    }

    /// <summary>
    /// Returns a pointer to the smaller value; on a tie inB is returned, so 5 versus 5 yields inB.
    /// </summary>
    internal static unsafe long* mcx(long* inA, long* inB)

    {

        long* result;

        if (*inA < *inB)

        {

            result = inA;

        }

        else

        {

            result = inB;

        }

        return result;

    }

    internal static unsafe DlTypApplicationPortC* mcy(DlTypApplicationPortC* self, ushort port)

    {

        *(int*)self = (int)port;

        return self;

    }

    /// <summary>
    /// Stores the address at offset 0 and the port at offset 4; later bytes are not touched.
    /// </summary>
    internal static unsafe SipSockAddr* lmw(SipSockAddr* self, uint _address, ushort _port)

    {

        *(int*)self = (int)_address;

        *(ushort*)((nint)self + new nint(4)) = _port;

        return self;

    }

    internal static unsafe void mcz(MD5Helper* self)

    {

    }

    /// <summary>
    /// The helper is cast to MD5_CTX, so its memory must begin with that context. The order of use
    /// is mdb once, then mdc for each chunk of input, then mdd, which writes the 16-byte digest
    /// into text; text must have room for all 16 bytes.
    /// </summary>
    internal static unsafe void mdb(MD5Helper* self)

    {

        MD5Init((MD5_CTX*)self);

    }

    internal static unsafe void mdc(MD5Helper* self, byte* text, uint length)

    {

        MD5Update((MD5_CTX*)self, text, length);

    }

    internal static unsafe void mdd(MD5Helper* self, byte* text)

    {

        MD5Final(text, (MD5_CTX*)self);

    }

    internal static unsafe void mde(osSignalT* inputP)

    {

    }

    /// <summary>
    /// Start and stop both act on the one shared SocketThread instance; mdh stops the thread that
    /// mdg started.
    /// </summary>
    internal static void mdg()

    {

        Driver.SocketThread.getInstance().startThread();

    }

    internal static void mdh()

    {

        Driver.SocketThread.getInstance().stopThread();

    }

    internal static uint mdi()

    {

        return 0u;

    }

    /// <summary>
    /// The port is kept in the static ciq, and mdl hands it back narrowed to ushort.
    /// </summary>
    internal static void mdj(ushort port)

    {

        ciq = port;

    }

    internal static uint mdk()

    {

        return 0u;

    }

    internal static ushort mdl()

    {

        return (ushort)ciq;

    }
    internal static ushort mdm()

    {

        return 18060;

    }

    /// <summary>
    /// Writes the same fixed value that mdm returns into the port's int field.
    /// </summary>
    internal static unsafe void mdn(DlTypApplicationPortC* sipPort)

    {

        *(int*)sipPort = 18060;

    }

    /// <summary>
    /// The managed MAC text is turned into an unmanaged ANSI copy for ltm and freed only after ltm
    /// returns, because ltm reads it. The result is true whatever ltm does with the text.
    /// </summary>
    internal static unsafe bool mdo(IaSatTerminalSipId* macAddr)

    {

        sbyte* macText = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(App.Network.getMacAddress()).ToPointer();

        ltm(macAddr, macText);

        System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)macText);

        return true;

    }

    internal static bool mdp()

    {

        return false;

    }

    internal static unsafe bool mdq(ushort* port)

    {

        return false;

    }

    internal static unsafe ushort mdr(sbyte* password, ushort passwordSize)

    {

        return 0;

    }

    internal static unsafe void mds(sbyte* password)

    {

    }

    internal static void mdt()

    {

    }

    internal static unsafe void mdu(sbyte* phoneNumber)

    {

    }

    internal static unsafe ushort mdv(sbyte* phoneNumber, ushort phoneNumberSize)

    {

        return 0;

    }

    internal static void mdw()

    {

    }

    internal static byte mdx()

    {

        return 0;

    }

    /// <summary>
    /// Reads the enum through the pointer and stores it in the static cir.
    /// </summary>
    internal static unsafe void mdy(IaSatTransceiverC.TransportTypeEnu* type)

    {
        cir = (IaSatTransceiverC.TransportTypeEnu)(*(int*)type);

    }

    internal static unsafe void mea(sbyte* mode)

    {

    }

    internal static unsafe void meb(byte* cryptedText, byte* clearText)

    {

    }

    internal static void mec(bool leftLed, bool rightLed)

    {

    }

    /// <summary>
    /// Null or zero-length content is dropped without reaching the transport.
    /// </summary>
    internal static unsafe void med(PbxTransportEnu msgSrc, sbyte* contentP, ushort length)

    {

        if (contentP != null && length != 0)

        {

            Driver.Transport.getInstance().tellAboutAtm((byte*)contentP, length);

        }

    }

    /// <summary>
    /// The boolean passed to the transport is true only when msgSrc equals 3; as in med, empty or
    /// null content is dropped first.
    /// </summary>
    internal static unsafe void mee(PbxTransportEnu msgSrc, sbyte* contentP, ushort length)

    {

        if (contentP != null && length != 0)

        {

            byte matchesSource;
            if (msgSrc == (PbxTransportEnu)3)

            {

                matchesSource = 1;

            }

            else

            {

                matchesSource = 0;

            }

            Driver.Transport.getInstance().tellAboutAd2(matchesSource != 0, contentP, length);

        }

    }

    internal static void meg()

    {

        Driver.SocketThread.getInstance().wakeUp();

    }
    /// <summary>
    /// Packs one received datagram into a signal of length plus 24 bytes: the int 132 at offset 0,
    /// the total size at 4, the IPv4 address at 8, the port at 12, the payload length at 16 and the
    /// payload from offset 20. For example, a 100-byte datagram allocates 124 bytes and records 124
    /// and 100. An empty buffer sends nothing.
    /// </summary>
    internal static unsafe void meh(byte[] buffer, EndPoint endPoint)

    {

        int length = buffer.Length;

        if (length != 0)

        {

            SipUaRecvDataMsg* message = (SipUaRecvDataMsg*)osAllocSignal((uint)(length + 24), true);

            *(int*)message = 132;

            *(int*)((nint)message + new nint(4)) = buffer.Length + 24;

            byte[] addressBytes = ((IPEndPoint)endPoint).Address.GetAddressBytes();

            if (BitConverter.IsLittleEndian)

            {

                Array.Reverse(addressBytes);

            }

            *(int*)((nint)message + new nint(8)) = (int)BitConverter.ToUInt32(addressBytes, 0);

            *(short*)((nint)message + new nint(12)) = (short)((IPEndPoint)endPoint).Port;

            *(int*)((nint)message + new nint(16)) = buffer.Length;

            int index = 0;

            if (0 < buffer.Length)

            {

                SipUaRecvDataMsg* payload = (SipUaRecvDataMsg*)((nint)message + new nint(20));

                do

                {

                    *((byte*)((nint)payload + index)) = buffer[index];

                    index++;

                }

                while (index < buffer.Length);

            }

            // The filled signal is passed to the transport's sendToUserAgent; this method keeps no
            // reference to it afterwards.
            Driver.Transport.getInstance().sendToUserAgent((osSignalT*)message);

        }

    }

    internal static unsafe uint mek(std.bh* self)

    {

        return (uint)(*(int*)((nint)self + new nint(16)));

    }

    /// <summary>
    /// Forwards to the C runtime _time64, which returns the current time in seconds and also stores
    /// it through _Time when that pointer is not null.
    /// </summary>
    internal static unsafe long mel(long* _Time)

    {

        return _time64(_Time);

    }


    /// <summary>
    /// Measures the string and copies it, terminator included, only when it is exactly 12
    /// characters long, which writes 13 bytes into self. Any other length, including an empty
    /// string, leaves self as an empty string.
    /// </summary>
    internal static unsafe IaSatTerminalSipId* lmt(IaSatTerminalSipId* self, sbyte* s)

    {
        sbyte* cursor;

        sbyte* end = s;

        if (*s != 0)

        {

            do

            {

                end = (sbyte*)((nint)end + 1);

            }

            while (*end != 0);

        }

        if ((long)((nint)end - (nint)s) == 12L)

        {

            cursor = s;

            sbyte character;

            // Same distance trick as in lwr: each byte read at cursor is written at cursor plus
            // the gap between the two buffers.
            int offset = (int)((nint)self - (nint)s);

            do

            {

                character = *cursor;

                *(sbyte*)((nint)(offset + (long)cursor)) = character;

                cursor = (sbyte*)((nint)cursor + 1);

            }

            while (character != 0);

        }

        else

        {

            *(sbyte*)self = 0;

        }

        return self;

    }

    /// <summary>
    /// Clears the header fields and the bytes and int at offsets 152 to 160, then sets up three
    /// 48-byte entries at offsets 0, 48 and 96. Each entry gets the int 4 at +8 and a zero byte at
    /// +12, which writes offsets 8, 56 and 104 of the struct.
    /// </summary>
    internal static unsafe IaSatMediaParamStruct* mem(IaSatMediaParamStruct* self)

    {

        byte index;

        *(int*)self = 0;

        *(short*)((nint)self + new nint(4)) = 0;

        *(sbyte*)((nint)self + new nint(152)) = 0;

        *(sbyte*)((nint)self + new nint(153)) = 0;

        *(sbyte*)((nint)self + new nint(154)) = 0;

        *(int*)((nint)self + new nint(156)) = 0;
        *(sbyte*)((nint)self + new nint(160)) = 0;

        // The byte counter runs 0, 1 and 2 and stops once it reaches 3, so exactly three entries
        // are set up.
        index = 0;

        do

        {

            IaSatMediaParamStruct* entry = (IaSatMediaParamStruct*)((nint)self + new nint(index * 48));

            *(int*)((nint)entry + new nint(8)) = 4;

            *(sbyte*)((nint)entry + new nint(12)) = 0;
            index = (byte)(1 + index);

        }
        while (index <= 2u);

        return self;
    }

    /// <summary>
    /// Increments the ushort counter at offset 0; at 65535 the short cast wraps it to 0.
    /// </summary>
    internal static unsafe IaSatFragmentInfoC* men(IaSatFragmentInfoC* self)

    {

        *(short*)self = (short)(*(ushort*)self + 1);

        return self;

    }

    /// <summary>
    /// True only for the first fragment, when the counter equals 1.
    /// </summary>
    internal static unsafe bool meo(IaSatFragmentInfoC* self)

    {

        byte result;

        if (*(ushort*)self == 1)

        {

            result = 1;

        }

        else

        {

            result = 0;

        }

        return result != 0;

    }

    /// <summary>
    /// True when the counter at offset 0 has reached the total at offset 2, for example 3 of 3; 2
    /// of 3 gives false.
    /// </summary>
    internal static unsafe bool mep(IaSatFragmentInfoC* self)

    {

        byte result;

        if (*(ushort*)self == *(ushort*)((nint)self + new nint(2)))

        {

            result = 1;

        }

        else

        {

            result = 0;

        }

        return result != 0;

    }

    /// <summary>
    /// Both overloads store the port widened to an int, zero by default.
    /// </summary>
    internal static unsafe DlTypApplicationPortC* meq(DlTypApplicationPortC* self)

    {

        *(int*)self = 0;

        return self;

    }

    internal static unsafe DlTypApplicationPortC* meq(DlTypApplicationPortC* self, ushort port)

    {

        *(int*)self = (int)port;

        return self;

    }

    internal static unsafe bool mer(DlTypTcpipAddressC* self, DlTypTcpipAddressC* rhs)

    {

        byte result;

        if (*(int*)((nint)self + new nint(4)) == *(int*)((nint)rhs + new nint(4)) && *(ushort*)((nint)self + new nint(8)) == *(ushort*)((nint)rhs + new nint(8)))

        {

            result = 0;

        }

        else

        {

            result = 1;

        }

        return result != 0;

    }

    /// <summary>
    /// Writes the field that lwn reads; unlike lww and mew, it leaves the cached pointer at offset
    /// 80 in place.
    /// </summary>
    internal static unsafe void mes(IaSatSipMsgC* self, ushort s)

    {

        *(ushort*)((nint)self + new nint(4)) = s;

    }

    internal static unsafe DlTypTcpipAddressC* meu(IaSatSipMsgC* self)

    {

        return (DlTypTcpipAddressC*)((nint)self + new nint(56));

    }

    internal static unsafe void mev(IaSatSipMsgC* self, DlTypTcpipAddressC* addr)

    {

        *(int*)((nint)self + new nint(56) + 4) = *(int*)((nint)addr + new nint(4));

        *(ushort*)((nint)self + new nint(56) + 8) = *(ushort*)((nint)addr + new nint(8));

    }

    /// <summary>
    /// The cache pointer is read before c is stored at offset 68 (the field lwu reads), and is then
    /// released and zeroed, so the cache never outlives the change.
    /// </summary>
    internal static unsafe void mew(IaSatSipMsgC* self, uint c)

    {

        uint cachedBuffer;

        cachedBuffer = (uint)(*(int*)((nint)self + new nint(80)));

        *(int*)((nint)self + new nint(68)) = (int)c;

        if (cachedBuffer != 0)

        {

            mmp((void*)cachedBuffer);

            *(int*)((nint)self + new nint(80)) = 0;

        }

    }

    internal static unsafe DlTypTcpipAddressC* mex(IaSatSipMsgC* self)

    {

        return (DlTypTcpipAddressC*)((nint)self + new nint(32));

    }

    /// <summary>
    /// mey, mfa, mfd and mfo return pointers stored as 32-bit ints inside the message (offsets 104,
    /// 108, 320 and 464), while the sbyte* getters below return addresses of buffers held inline in
    /// the message.
    /// </summary>
    internal static unsafe sbyte* mey(IaSatSipMsgC* self)

    {

        return (sbyte*)(*(int*)((nint)self + new nint(104)));
    }

    /// <summary>
    /// Points into the message itself at offset 145, so the string lives only as long as the
    /// message does.
    /// </summary>
    internal static unsafe sbyte* mez(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(145));

    }

    internal static unsafe sbyte* mfa(IaSatSipMsgC* self)

    {

        return (sbyte*)(*(int*)((nint)self + new nint(108)));

    }

    internal static unsafe IaSatSipMsgC.Qop mfb(IaSatSipMsgC* self)

    {

        return (IaSatSipMsgC.Qop)(*(int*)((nint)self + new nint(276)));

    }

    internal static unsafe sbyte* mfd(IaSatSipMsgC* self)

    {

        return (sbyte*)(*(int*)((nint)self + new nint(320)));

    }

    internal static unsafe int mfe(IaSatSipMsgC* self)

    {

        return *(int*)((nint)self + new nint(324));

    }

    internal static unsafe sbyte* mff(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(328));
    }

    internal static unsafe sbyte* mfg(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(361));

    }

    internal static unsafe sbyte* mfh(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(397));

    }

    internal static unsafe sbyte* mfi(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(430));

    }

    internal static unsafe ushort mfj(IaSatSipMsgC* self)

    {

        return *(ushort*)((nint)self + new nint(436));
    }

    internal static unsafe byte mfk(IaSatSipMsgC* self)

    {

        return *((byte*)self + 438);

    }

    internal static unsafe sbyte* mfl(IaSatSipMsgC* self)

    {

        return (sbyte*)((nint)self + new nint(439));

    }

    internal static unsafe IaSatSipMsgC.ContentType mfm(IaSatSipMsgC* self)

    {

        return (IaSatSipMsgC.ContentType)(*(int*)((nint)self + new nint(456)));

    }

    internal static unsafe ushort mfn(IaSatSipMsgC* self)

    {

        return *(ushort*)((nint)self + new nint(460));

    }

    internal static unsafe sbyte* mfo(IaSatSipMsgC* self)

    {

        return (sbyte*)(*(int*)((nint)self + new nint(464)));

    }

    internal static unsafe void mfp(IaSatSipMsgC* self)

    {

        *((byte*)self + 480) = 1;

    }

    internal static unsafe void mfq(IaSatSipMsgC* self, DlTypTcpipAddressC* receivedAddr)

    {

        *(int*)((nint)self + new nint(484) + 4) = *(int*)((nint)receivedAddr + new nint(4));

        *(ushort*)((nint)self + new nint(484) + 8) = *(ushort*)((nint)receivedAddr + new nint(8));

    }

    /// <summary>
    /// The timer counts as running whenever the int at offset 20 is nonzero.
    /// </summary>
    internal static unsafe bool mfr(ArLibTimerC* self)

    {

        byte result;

        byte running;

        if (*(int*)((nint)self + new nint(20)) == 0)

        {

            running = 0;

        }

        else

        {

            running = 1;

        }

        result = running;

        return result != 0;

    }

    /// <summary>
    /// The queues sit 12 bytes apart, each with its count at +8 and its flag at +10; QueueId 1
    /// therefore uses bytes 20 and 22, matching the layout that miy clears.
    /// </summary>
    internal static unsafe bool mfx(IaSatUserAgentC.MsgQueueC* self, IaSatUserAgentC.MsgQueueC.QueueId qid)

    {

        return *(byte*)((nint)self + (int)qid * 12 + 10) != 0;

    }

    internal static unsafe void mfy(IaSatUserAgentC.MsgQueueC* self, IaSatUserAgentC.MsgQueueC.QueueId qid, bool val)

    {

        *(bool*)((nint)self + (int)qid * 12 + 10) = val;

    }

    internal static unsafe ushort mfz(IaSatUserAgentC.MsgQueueC* self, IaSatUserAgentC.MsgQueueC.QueueId qid)

    {

        return *(ushort*)((nint)self + (int)qid * 12 + 8);

    }


    /// <summary>
    /// Copy-assignment that returns without copying when source and target are the same. Otherwise
    /// it copies five std.bh members through mjx at offsets 0, 24, 48, 76 and 104, plus the plain
    /// ints at 72 and 100.
    /// </summary>
    internal static unsafe IaSatUserAgentC.AuthParams* mgb(IaSatUserAgentC.AuthParams* target, IaSatUserAgentC.AuthParams* source)

    {

        if ((long)source != (long)target)

        {

            mjx((std.bh*)target, (std.bh*)source);

            mjx((std.bh*)((nint)target + new nint(24)), (std.bh*)((nint)source + new nint(24)));

            mjx((std.bh*)((nint)target + new nint(48)), (std.bh*)((nint)source + new nint(48)));

            *(int*)((nint)target + new nint(72)) = *(int*)((nint)source + new nint(72));

            mjx((std.bh*)((nint)target + new nint(76)), (std.bh*)((nint)source + new nint(76)));

            *(int*)((nint)target + new nint(100)) = *(int*)((nint)source + new nint(100));

            mjx((std.bh*)((nint)target + new nint(104)), (std.bh*)((nint)source + new nint(104)));

        }

        return target;
    }



    /// <summary>
    /// Resets each std.bh member with lrn and zero and clears the two int fields, covering the same
    /// seven members that mgb copies.
    /// </summary>
    internal static unsafe void mgc(IaSatUserAgentC.AuthParams* self)

    {

        lrn((std.bh*)((nint)self + new nint(24)), 0u);

        lrn((std.bh*)((nint)self + new nint(48)), 0u);

        lrn((std.bh*)self, 0u);

        *(int*)((nint)self + new nint(72)) = 0;

        lrn((std.bh*)((nint)self + new nint(76)), 0u);

        *(int*)((nint)self + new nint(100)) = 0;

        lrn((std.bh*)((nint)self + new nint(104)), 0u);

    }

    /// <summary>
    /// Each timer type here is passed to lpo as an ArLibTimerC, so its memory must begin with an
    /// ArLibTimerC.
    /// </summary>
    internal static unsafe void mge(IaSatUserAgentC.ReRegTimerC* self)

    {

        lpo((ArLibTimerC*)self);

    }

    internal static unsafe void mgg(IaSatUserAgentC.PollingTimerC* self)

    {

        lpo((ArLibTimerC*)self);

    }

    internal static unsafe void mgk(IaSatUserAgentC.RegResponseTimerC* self)

    {

        lpo((ArLibTimerC*)self);

    }

    internal static unsafe void mgm(IaSatUserAgentC.ResponseTimerC* self)

    {

        lpo((ArLibTimerC*)self);

    }

    /// <summary>
    /// Always runs lur. It releases the 496-byte object only when bit 0 of flags is set, yet still
    /// returns self, which the caller must not use after a releasing call.
    /// </summary>
    internal static unsafe void* mgp(IaSatSipMsgC* self, uint flags)

    {

        lur(self);

        if ((flags & 1u) != 0)

        {

            delete(self, 496u);

        }

        return self;

    }

    /// <summary>
    /// The pointer is copied to agent before teardown; cph is set to null afterwards, so the next
    /// mip call builds a new agent instead of returning the released one.
    /// </summary>
    internal static unsafe void mgq()

    {

        if (cph != null)

        {

            IaSatUserAgentC* agent = cph;

            mgo(cph);

            delete(agent, 1496u);

            cph = null;

        }

    }

    /// <summary>
    /// Same pattern as mgp: mgo always runs, and the 1496 bytes are released only when bit 0 of
    /// flags is set.
    /// </summary>
    internal static unsafe void* mgr(IaSatUserAgentC* self, uint flags)

    {

        mgo(self);
        if ((flags & 1u) != 0u)

        {

            delete(self, 1496u);

        }

        return self;

    }

    /// <summary>
    /// Finds the terminator to get the length and calls the overload that takes an explicit length;
    /// an empty string yields length 0.
    /// </summary>
    internal static unsafe void mht(IaSatUserAgentC* self, sbyte* buf, bool xStim, PbxTransMsgIdEnu msgType, PbxTransportEnu msgDest, bool isCallReleaseMsg)

    {

        sbyte* end = buf;

        if (*buf != 0)

        {

            do

            {

                end = (sbyte*)((nint)end + 1);

            }

            while (*end != 0);

        }

        int length = (int)((nint)end - (nint)buf);

        mht(self, buf, (uint)length, xStim, msgType, msgDest, isCallReleaseMsg);

    }

    /// <summary>
    /// Returns the value of one hex digit, in either case. The byte sum lowered + 159 wraps so that
    /// 'a' (97) gives 0 and 'f' (102) gives 5, which admits exactly a to f. For example 'B' lowers
    /// to 98 and becomes 11. Any non-hex character returns 0, the same as '0'.
    /// </summary>
    internal static unsafe byte mhy(IaSatUserAgentC* self, sbyte hexChar)

    {

        byte lowered = (byte)tolower(hexChar);

        byte result = 0;

        if (lowered >= 48 && lowered <= 57 || (byte)(lowered + 159) <= 5u)

        {

            byte digit;

            if (lowered >= 97)

            {

                digit = (byte)(lowered - 87);

            }

            else

            {

                digit = (byte)(lowered - 48);

            }

            result = digit;

        }

        return result;

    }

    internal static unsafe void mia(IaSatUserAgentC* self, IaSatTerminalSipId* termId, IaSatSipMsgC* message)

    {

        lvx();

    }

    internal static unsafe IaSatUserAgentC* mip()

    {

        if (cph == null)

        {

            IaSatUserAgentC* memory = (IaSatUserAgentC*)@new(1496u);

            bool constructed = false;

            IaSatUserAgentC* created;

            try

            {

                if (memory != null)

                {

                    created = mgn(memory);

                }

                else

                {

                    created = null;

                }

                constructed = true;

            }

            finally

            {

                if (!constructed)

                {

                    delete(memory, 1496u);

                }

            }

            cph = created;

        }

        return cph;

    }

    /// <summary>
    /// Timer callbacks ignore their own object and act on the shared agent, which mip creates if
    /// none exists yet.
    /// </summary>
    internal static unsafe void mir(IaSatUserAgentC.PollingTimerC* self)

    {

        mil(mip());

    }

    internal static unsafe void mis(IaSatUserAgentC.RegResponseTimerC* self)

    {

        mim(mip());

    }

    internal static unsafe void mit(IaSatUserAgentC.ResponseTimerC* self)

    {

        min(mip());

    }

    /// <summary>
    /// Stores the maximum length at offset 24 and clears both 12-byte queue slots: the head
    /// pointer, the int at +4, the count at +8 and the flag at +10.
    /// </summary>
    internal static unsafe IaSatUserAgentC.MsgQueueC* miy(IaSatUserAgentC.MsgQueueC* self, ushort maxQueueLen)

    {

        *(ushort*)((nint)self + new nint(24)) = maxQueueLen;

        *(int*)self = 0;

        *(int*)((nint)self + new nint(4)) = 0;

        *(short*)((nint)self + new nint(8)) = 0;

        *((byte*)self + 10) = 0;

        *(int*)((nint)self + new nint(12)) = 0;

        *(int*)((nint)self + new nint(16)) = 0;

        *(short*)((nint)self + new nint(20)) = 0;

        *((byte*)self + 22) = 0;

        return self;

    }

    /// <summary>
    /// Empties both queues, the loop count being 2. Each list is linked through the int at offset
    /// 496 of a node, and the link is read before the node is released. Each 500-byte node begins
    /// with a message, so lur can be run on it directly.
    /// </summary>
    internal static unsafe void miz(IaSatUserAgentC.MsgQueueC* self)

    {

        IaSatUserAgentC.MsgQueueC* queue = self;

        uint remaining = 2u;

        do

        {

            IaSatUserAgentC.MsgQueueC.QueuedMsg* next = (IaSatUserAgentC.MsgQueueC.QueuedMsg*)(*(int*)queue);

            if (next != null)

            {

                do

                {

                    IaSatUserAgentC.MsgQueueC.QueuedMsg* current = next;

                    next = (IaSatUserAgentC.MsgQueueC.QueuedMsg*)(*(int*)((nint)next + new nint(496)));

                    lur((IaSatSipMsgC*)current);

                    delete(current, 500u);

                }

                while (next != null);
            }

            queue = (IaSatUserAgentC.MsgQueueC*)((nint)queue + new nint(12));

            remaining = remaining - 1u;

        }

        while (remaining > 0);

    }


    /// <summary>
    /// Same conditional release as mgp, sized for the 500-byte queued node.
    /// </summary>
    internal static unsafe void* mja(IaSatUserAgentC.MsgQueueC.QueuedMsg* self, uint flags)

    {

        lur((IaSatSipMsgC*)self);
        if ((flags & 1u) != 0)

        {

            delete(self, 500u);

        }

        return self;

    }

    internal static unsafe void mjb(IaSatUserAgentC.MsgQueueC.QueuedMsg* self)

    {

        lur((IaSatSipMsgC*)self);

    }

}
