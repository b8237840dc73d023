/*
 * Low-level helpers over raw memory that read and write fixed byte offsets inside native-layout
 * structures: byte, string and buffer copies, address and port fields, 12-byte list nodes, and
 * character buffers that keep short text inline. Every stored pointer is held as a 32-bit integer.
 * Sockets and timer ids live in GCHandles whose handle value sits in the first four bytes of a
 * slot; lpy creates a handle, lpu, lpv, lpw and lpr work through it, and lpx frees it and zeroes
 * the slot. The UDP and TCP receive paths fetch the Socket through that slot, log failures to the
 * "PBX Integration" logger, and hand received bytes on to meh or log.
 */
namespace Sample
{
    using System;
    using System.Net.NetworkInformation;


    internal partial class Module1
    {
        /// <summary>
        /// Packs bytes into 32-bit words in little-endian order, four input bytes per word. bytePtr
        /// starts at input + 2, so offsets -2..1 cover the four bytes of the current group. The
        /// word count is len rounded up to a multiple of four, divided by four; for example len 5
        /// gives lastIndex 4, then 4 &gt;&gt; 2 = 1, plus 1 gives 2 words. If len is 0, nothing is
        /// written.
        /// </summary>
        internal static unsafe void lmm(uint* output, byte* input, uint len)
        {
            uint lastIndex;
            uint wordCount;
            byte* bytePtr;
            uint remaining;
            uint* wordPtr;

            if (0 < len)
            {
                lastIndex = len - 1;
                wordCount = (lastIndex >> 2) + 1;

                // Each pass builds one word as b[3]<<24 | b[2]<<16 | b[1]<<8 | b[0], where b is
                // the current group of four bytes.
                for (bytePtr = input + 2, wordPtr = output, remaining = wordCount; remaining > 0; wordPtr++, bytePtr += 4, remaining--)
                {
                    *((int*)wordPtr) = (((bytePtr[1] << 8) | bytePtr[0]) << 8) | bytePtr[-1];
                    *((int*)wordPtr) <<= 8;
                    *((int*)wordPtr) |= bytePtr[-2];
                }
            }
        }
        /// <summary>
        /// Copies len bytes forward, one byte at a time, from input to output. It indexes each
        /// destination byte by its fixed distance to the matching source byte, so only one pointer
        /// has to advance.
        /// </summary>
        internal static unsafe void lmn(byte* output, byte* input, uint len)
        {
            byte* dest;
            long offset;
            uint remaining;

            if (0 < len)
            {
                dest = output;
                // This distance is applied to dest in the loop, so dest[offset] reads the source
                // byte that lines up with dest.
                offset = (long)((ulong)input - (ulong)output);
                remaining = len;

                while (remaining > 0)
                {
                    *dest = dest[offset];
                    ++dest;
                    remaining--;
                }
            }
        }
        /// <summary>
        /// Compares _Count bytes as unsigned values and returns -1, 1 or 0 at the first byte that
        /// differs, so byte 0x80 ranks above 0x7F. When _Count is 0 the result is 0.
        /// </summary>
        internal static unsafe int lmp(sbyte* _First1, sbyte* _First2, uint _Count)
        {
            byte* left;
            byte* right;
            uint remaining;

            left = (byte*)_First1;
            right = (byte*)_First2;

            for (remaining = _Count; remaining > 0; remaining--, left++, right++)
            {
                if (*left < *right)
                {
                    return -1;
                }
                if (*left > *right)
                {
                    return 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Returns the number of bytes before the first zero byte. An empty string gives 0 because
        /// the loop is skipped.
        /// </summary>
        internal static unsafe uint lmq(sbyte* _First)
        {

            sbyte* end;

            end = _First;

            if (*_First != 0)
            {
                do
                {
                    end++;
                }
                while (*end != 0);
            }

            return (uint)(end - _First);
        }
        /// <summary>
        /// Returns the address of the first of the _Count bytes that equals *_Ch, or null if there
        /// is none. Only the first byte at _Ch is used.
        /// </summary>
        internal static unsafe sbyte* lmr(sbyte* _First, uint _Count, sbyte* _Ch)
        {
            sbyte* current;
            uint remaining;
            sbyte target;


            current = _First;

            target = *_Ch;

            for (remaining = _Count; remaining > 0; remaining--, current++)
            {
                if (*current == target)
                {
                    return current;
                }
            }

            return null;
        }
        internal static unsafe sbyte* lms(sbyte* _First1, sbyte* _First2, uint _Count)
        {
            return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
        }
        /// <summary>
        /// Copies the zero-terminated string at s into self, including the terminator. One pointer
        /// walks the source and the fixed distance self - s places each byte. The copy stops only
        /// on a zero byte, so s must be terminated.
        /// </summary>
        internal static unsafe IaSatTerminalSipId* lmt(IaSatTerminalSipId* self, IaSatTerminalSipId* s)
        {

            sbyte* mem;
            sbyte chr;
            long delta;

            mem = (sbyte*)s;

            delta = (long)((ulong)self - (ulong)s);

            do
            {
                chr = *mem;
                *(sbyte*)(delta + (long)mem) = chr;
                mem++;

            } while (chr != 0);

            return self;

        }

        /// <summary>
        /// Copies 8 bytes field by field, as two 16-bit values at offsets 0 and 2 and a 32-bit
        /// value at offset 4, then returns self.
        /// </summary>
        internal static unsafe IaSatFragmentInfoC* lmu(IaSatFragmentInfoC* self, IaSatFragmentInfoC* fi)
        {

            *(ushort*)self = *(ushort*)fi;
            *(ushort*)((long)self + 2) = *(ushort*)((long)fi + 2);
            *(int*)((long)self + 4) = *(int*)((long)fi + 4);

            return self;

        }

        /// <summary>
        /// Returns the low 16 bits of the first 32-bit value in the structure.
        /// </summary>
        internal static unsafe ushort lmv(DlTypApplicationPortC* self)
        {
            return (ushort)(*(int*)self);
        }

        /// <summary>
        /// Zeroes the first six bytes: a 32-bit value at offset 0 and a 16-bit value at offset 4.
        /// </summary>
        internal static unsafe SipSockAddr* lmw(SipSockAddr* self)
        {
            *(int*)self = 0;
            *(short*)((long)self + 4) = 0;
            return self;
        }

        /// <summary>
        /// The ArTypDataStruct helpers below share one layout: a 16-bit used count at offset 0, a
        /// 16-bit capacity at offset 2, and data from offset 4. This method returns the start of
        /// the data area.
        /// </summary>
        internal static unsafe byte* lmx(ArTypDataStruct* self)
        {
            return (byte*)((long)self + 4);
        }
        internal static unsafe ushort lmy(ArTypDataStruct* self)
        {
            return (ushort)(*(ushort*)self);
        }


        /// <summary>
        /// Returns the data byte at index, or 0 when index is not below the used count. A stored 0
        /// byte and an out-of-range index therefore give the same result.
        /// </summary>
        internal static unsafe byte lmx(ArTypDataStruct* self, ushort index)
        {

            int value;
            
            if (index < *(ushort*)self)
            {
                value = *(byte*)((long)self + index + 4);
            }
            else
            {
                value = 0;
            }

            return (byte)value;

        }


        /// <summary>
        /// Appends len bytes after the used part, but only if the result stays within capacity. For
        /// example, with used 10 and capacity 16, len 6 is copied and used becomes 16, while len 7
        /// is dropped with no signal to the caller.
        /// </summary>
        internal static unsafe void lmz(ArTypDataStruct* self, byte* dataP, ushort len)
        {

            ushort used;

            used = *(ushort*)self;

            // The ushort operands are promoted to int, so used + len cannot wrap around before it
            // is compared with capacity.
            if (used + len <= *(ushort*)((long)self + 2))
            {
                memmove((void*)((long)self + used + 4), (void*)dataP, len);
                *(short*)self = (short)(*(ushort*)self + len);
            }
        }
        /// <summary>
        /// In DlTypTcpipAddressC the 32-bit address is at offset 4 and the 16-bit port at offset 8.
        /// These accessors store and return the values unchanged, with no byte-order conversion.
        /// </summary>
        internal static unsafe uint lnb(DlTypTcpipAddressC* self)
        {
            return (uint)(*(int*)((long)self + 4));
        }
        internal static unsafe void lnc(DlTypTcpipAddressC* self, uint ipAddr)
        {
            *(int*)((long)self + 4) = (int)ipAddr;
        }
        internal static unsafe ushort lnd(DlTypTcpipAddressC* self)
        {
            return (ushort)(*(ushort*)((long)self + 8));
        }
        internal static unsafe void lne(DlTypTcpipAddressC* self, ushort port)
        {
            *(ushort*)((long)self + 8) = port;
        }
        /// <summary>
        /// Compares the socket id stored at offset 32 with sockId.
        /// </summary>
        internal static unsafe System.Boolean lnf(DlSktAsyncSocketC* self, int sockId)
        {
            return *(int*)((long)self + 32) == sockId;
        }

        /// <summary>
        /// Returns false without writing dataP, error or address, so callers get no data and no
        /// error code from this method.
        /// </summary>
        internal static unsafe System.Boolean lnh(DlSktAsyncUdpSocketC* self, ArTypDataStruct** dataP, int* error, DlTypTcpipAddressC* address)
        {
            return false;
        }

        /// <summary>
        /// Copies only the address (offset 4) and port (offset 8) from other. The first four bytes
        /// of self keep their value.
        /// </summary>
        internal static unsafe DlTypTcpipAddressC* lnj(DlTypTcpipAddressC* self, DlTypTcpipAddressC* other)
        {

            *(int*)((long)self + 4) = *(int*)((long)other + 4);
            *(ushort*)((long)self + 8) = *(ushort*)((long)other + 8);

            return self;

        }

        /// <summary>
        /// True when hvk returns null for the timer id wrapped by self.
        /// </summary>
        internal static unsafe System.Boolean lnl(ArLibTimerC.TimerIdWrapper* self)
        {
            return (byte)(hvk((cp*)self) == null ? 1 : 0) != 0;
        }

        /// <summary>
        /// Copies two 32-bit fields and one byte, 9 bytes in all, from other into self.
        /// </summary>
        internal static unsafe IaSatTransceiverC.TransactionMapC.Iterator* lnm(IaSatTransceiverC.TransactionMapC.Iterator* self, IaSatTransceiverC.TransactionMapC.Iterator* other)
        {
            *(int*)self = *(int*)other;
            *(int*)((long)self + 4) = *(int*)((long)other + 4);
            *(byte*)((long)self + 8) = *(byte*)((long)other + 8);
            return self;
        }

        /// <summary>
        /// Reads the 32-bit value at offset 8 and uses it as the transceiver pointer.
        /// </summary>
        internal static unsafe IaSatTransceiverC* lnn(IaSatUserAgentC* self)
        {
            return (IaSatTransceiverC*)*(int*)((long)self + 8);
        }
        internal static unsafe void osDeallocMem(void* memP)
        {
            free(memP);
        }

        internal static unsafe void osDeallocSignal(osSignalT* signalP)
        {
            free((void*)signalP);
        }

        /// <summary>
        /// Frees the buffer that *buf points to, if any, and zeroes the slot so it cannot be freed
        /// twice through buf. A null buf does nothing.
        /// </summary>
        internal static unsafe void osOseFreeBuf(void** buf)
        {
            if (buf != null)
            {
                byte* memP = (byte*)*(int*)buf;

                if ((int)memP != 0)
                {
                    free((void*)memP);
                }

                *(int*)buf = 0;

            }
        }

        /// <summary>
        /// These four wrappers use IPAddress byte-order conversion. On a little-endian host they
        /// swap bytes, for example ntohs(0x5000) gives 0x0050; on a big-endian host the value comes
        /// back unchanged.
        /// </summary>
        internal static uint ntohl(uint network)
        {
            return (uint)System.Net.IPAddress.NetworkToHostOrder((int)network);
        }
        internal static ushort ntohs(ushort network)
        {
            return (ushort)System.Net.IPAddress.NetworkToHostOrder((short)network);
        }
        internal static uint htonl(uint host)
        {
            return (uint)System.Net.IPAddress.HostToNetworkOrder((int)host);
        }
        internal static ushort htons(ushort host)
        {
            return (ushort)System.Net.IPAddress.HostToNetworkOrder((short)host);
        }
        /// <summary>
        /// Binds the socket held in the handle slot at offset 36 to the local IP at offset 24 and
        /// the port at offset 28. It sets bsw on success. On any exception it logs a warning and
        /// returns false, and error is not written.
        /// </summary>
        internal static unsafe System.Boolean lnx(DlSktAsyncUdpSocketC* self, DlTypTcpipAddressC* addr, int* error)
        {
            ushort port;
            System.Net.IPAddress ip;

            System.Net.EndPoint localEp;

            port = (ushort)(*(ushort*)((long)self + 28));
            // The IP is stored as a host-order 32-bit value and is converted to network order
            // before it is passed to the IPAddress constructor.
            ip = new System.Net.IPAddress((long)(uint)System.Net.IPAddress.HostToNetworkOrder(*(int*)((long)self + 24)));

            localEp = new System.Net.IPEndPoint(ip, (int)port);

            try
            {
                lpu((adg*)((long)self + 36)).Bind(localEp);

                bsw = true;

            }
            catch (System.Exception ex)
            {
                var logger = NLog.LogManager.GetLogger("PBX Integration");
                logger.WarnException("DlSktAsyncUdpSocketC::open: Exception caught", ex);

                return false;
            }

            return true;

        }
        /// <summary>
        /// Forwards to lnt, treating the UDP socket as its DlSktAsyncSocketC base.
        /// </summary>
        internal static unsafe System.Boolean lny(DlSktAsyncUdpSocketC* self, int* error)
        {
            return lnt((DlSktAsyncSocketC*)self, error);
        }
        /// <summary>
        /// Waits for one datagram and passes it to meh together with the sender's endpoint. A
        /// timeout is logged and still returns true. Only a SocketException makes the result false.
        /// </summary>
        internal static unsafe System.Boolean lnz(DlSktAsyncUdpSocketC* self)
        {
            System.Net.Sockets.SocketException socketError;
            System.Exception receiveError;

            System.Net.EndPoint remoteIpEndPoint = null;
            byte[] packetIn;

            receiveError = null;
            socketError = null;

            // One byte more than the largest payload read here; ReceiveFrom fails on a datagram
            // that does not fit, and that SocketException reaches the outer handler.
            packetIn = new byte[1473];


            remoteIpEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);

            try
            {
                try
                {
                    DlSktAsyncUdpSocketC* sk_ptr;

                    sk_ptr = (DlSktAsyncUdpSocketC*)((long)self + 36);
                    // Poll takes microseconds, so 65,000,000 waits up to 65 seconds for readable
                    // data before logging the keep-alive warning.
                    if (lpu((adg*)sk_ptr).Poll(65000000, System.Net.Sockets.SelectMode.SelectRead))
                    {
                        lpu((adg*)sk_ptr).ReceiveFrom(packetIn, ref remoteIpEndPoint);

                        meh(packetIn, remoteIpEndPoint);
                    }
                    else
                    {
                        NLog.LogManager.GetLogger("PBX Integration").Warn("No packet received for >60s (but expecting keep alive requests)");
                    }
                }
                catch (System.Exception caught)
                {
                    // A SocketException is passed on to the outer handler, which returns false;
                    // any other exception is logged here and the method returns true.
                    if (caught is System.Net.Sockets.SocketException)
                    {
                        throw;
                    }

                    receiveError = caught;

                    NLog.LogManager.GetLogger("PBX Integration").Warn("Exception caught: No packet received for >60s (but expecting keep alive requests)", receiveError);
                }
            }
            catch (System.Net.Sockets.SocketException socketCaught)
            {
                socketError = socketCaught;

                NLog.LogManager.GetLogger("PBX Integration").Info("Socket interrupted");

                return false;
            }

            return true;

        }

        /// <summary>
        /// Receives from the TCP socket in the handle slot at offset 36, copies the whole 2048-byte
        /// buffer into memory from mmq, and passes it to log with the received byte count and the
        /// socket id at offset 32. It returns true only when log accepts the data, in which case
        /// the block is released with mmp.
        /// </summary>
        internal static unsafe System.Boolean lof(DlSktAsyncTcpClientSocketC* self)
        {
            byte[] buffer = new byte[2048];

            // The socket id is read before the receive so the same value reaches log whatever
            // happens to the structure meanwhile.
            int idx = *(int*)((long)self + 32);

            try
            {
                int bytes;

                bytes = lpu((adg*)((long)self + 36)).Receive(buffer);

                byte* destination;
                int i;

                destination = (byte*)mmq((uint)buffer.Length);

                // Copies all 2048 bytes, not just the received ones; the real length is passed to
                // log separately as bytes.
                for (i = 0; i < buffer.Length; i++)
                {
                    *(byte*)(i + (long)destination) = buffer[i];
                }

                if (log(self, destination, (uint)buffer.Length, bytes, idx))
                {
                    byte* a_free = destination;
                    mmp(a_free);
                    return true;
                }

            }
            catch (System.Exception ex)
            {
                NLog.LogManager.GetLogger("PBX Integration").WarnException("SocketException caught", ex);
            }

            return false;
        }
        
        /// <summary>
        /// Ignores addr and passes the peer address stored at offset 52 of the socket object to
        /// lnv.
        /// </summary>
        internal static unsafe void loj(DlSktAsyncTcpClientSocketC* self, byte* rcvdDataP, uint rcvdDataLen, SipSockAddr* addr)
        {
            lnv((DlSktAsyncSocketC*)self, rcvdDataP, rcvdDataLen, (SipSockAddr*)((long)self + 52));
        }

        /// <summary>
        /// Resets the TCP data state: clears the buffers at offsets 8 and 40 to length 0 through
        /// lrn, zeroes the 16-bit fields at 32, 34, 64 and 72, and sets offset 36 to 0xFFFF.
        /// </summary>
        internal static unsafe void lpb(DlSktSipTcpSocketDataC* self)
        {
            lrn((std.bh*)((long)self + 8), 0);
            
            *(short*)((long)self + 32) = 0;
            *(short*)((long)self + 34) = 0;
            *(short*)((long)self + 36) = unchecked((short)0xFFFF);
            lrn((std.bh*)((long)self + 40), 0);
            *(short*)((long)self + 64) = 0;
            *(short*)((long)self + 72) = 0;
        }
        /// <summary>
        /// Returns the address of the data-pointer slot at offset 68, so callers can read or
        /// replace the pointer in place.
        /// </summary>
        internal static unsafe ArTypDataStruct** lpk(DlSktSipTcpSocketDataC* self)
        {
           return (ArTypDataStruct**)((long)self + 68);
        }

        internal static unsafe void lpm(ArLibTimerC.TimerIdWrapper* self)
        {
            hvm((cp*)self);
        }
        /// <summary>
        /// Replaces the target of self's existing GCHandle with other's timer id. self's handle
        /// must already be allocated, or the cast from the stored value fails.
        /// </summary>
        internal static unsafe ArLibTimerC.TimerIdWrapper* lpr(ArLibTimerC.TimerIdWrapper* self, ArLibTimerC.TimerIdWrapper* other)
        {

            Common.AamThread.AamTimerId aamTimerId;

            aamTimerId = hvk((cp*)other);

            var gcHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);

            gcHandle.Target = aamTimerId;

            return self;

        }

        /// <summary>
        /// Returns the Socket behind the GCHandle stored in the first four bytes. After lpx has
        /// zeroed the slot, converting the zero value to a GCHandle throws
        /// InvalidOperationException.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe System.Net.Sockets.Socket lpu(adg* self)
        {

            var gcHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);

            return (System.Net.Sockets.Socket)gcHandle.Target;

        }

        [System.Security.SecuritySafeCritical]
        internal static unsafe System.Net.Sockets.Socket lpv(adg* self)
        {
            var gcHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);

            return (System.Net.Sockets.Socket)gcHandle.Target;
        }

        /// <summary>
        /// Points the existing handle at a different Socket without allocating a new handle.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Security.SecurityCritical]
        internal static unsafe adg* lpw(adg* self, System.Net.Sockets.Socket t)
        {

            var gcHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);

            gcHandle.Target = t;

            return self;
        }

        /// <summary>
        /// Frees the handle and zeroes the slot. Each handle made by lpy needs one call here,
        /// because a normal GCHandle keeps its Socket reachable until it is freed.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Security.SecurityCritical]
        internal static unsafe void lpx(adg* self)
        {
            var gcHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)self);

            gcHandle.Free();
            *(int*)self = 0;
        }

        /// <summary>
        /// Allocates a normal GCHandle for t and stores its value as a 32-bit integer in the first
        /// four bytes. Any handle already in the slot is overwritten without being freed.
        /// </summary>
        internal static unsafe adg* lpy(adg* self, System.Net.Sockets.Socket t)
        {
            IntPtr p = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);

            *(int*)self = (int)p.ToPointer();

            return self;
        }
        /// <summary>
        /// Follows the node pointer held by the iterator and returns the address of the field at
        /// offset 8 of that node.
        /// </summary>
        internal static unsafe ArTypDataStruct** lqa(std.adh* self)
        {
            return (ArTypDataStruct**)(*(int*)self + 8);
        }
        /// <summary>
        /// The std.adm family holds the head node pointer at offset 0 and an element count at
        /// offset 4. This method is true when the count is 0.
        /// </summary>
        internal static unsafe System.Boolean lqh(std.adi* self)
        {
            int isEmpty;
            
            if (*(int*)((long)self + 4) == 0)
            {
                isEmpty = 1;
            }
            else
            {
                isEmpty = 0;
            }

            return (byte)isEmpty != 0;

        }
        internal static unsafe uint lqi(std.adi* self)
        {
            return (uint)(*(int*)((long)self + 4));
        }
        /// <summary>
        /// Zeroes head and count first, so that lsd runs on a defined object, then stores the node
        /// lsd returns as the head.
        /// </summary>
        internal static unsafe std.adi* lql(std.adi* self)
        {

            *(int*)self = 0;
            *(int*)((long)self + 4) = 0;

            *(int*)self = (int)lsd((std.adm*)self, 0, 0);

            return self;

        }

        /// <summary>
        /// Finds _Right inside self starting at index _Off and returns its index, or uint.MaxValue
        /// if it is absent. The data of both buffers is found with the capacity rule described at
        /// lqp.
        /// </summary>
        internal static unsafe uint lqn(std.bh* self, std.bh* _Right, uint _Off)
        {

            sbyte* leftData;
            sbyte* rightData;

            rightData = (sbyte*)_Right;

            if (16 <= *(int*)((long)_Right + 20))
            {
                rightData = (sbyte*)*(int*)_Right;
            }

            leftData = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                leftData = (sbyte*)*(int*)self;
            }

            return lsk(leftData, (uint)(*(int*)((long)self + 16)), _Off, rightData, (uint)(*(int*)((long)_Right + 16)));


        }

        internal static unsafe uint lqo(std.bh* self)
        {
            return (uint)(*(int*)((long)self + 16));
        }

        /// <summary>
        /// A std.bh keeps its length at offset 16 and its capacity at offset 20. When capacity is
        /// 16 or more, offset 0 holds a pointer to the characters; otherwise the characters are
        /// stored inline from offset 0.
        /// </summary>
        internal static unsafe sbyte* lqp(std.bh* self)
        {

            sbyte* data;

            data = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                data = (sbyte*)*(int*)self;
            }

            return data;

        }

        /// <summary>
        /// Returns the address of character _Off with no range check against the length; nhx does
        /// the same.
        /// </summary>
        internal static unsafe sbyte* lqq(std.bh* self, uint _Off)
        {
            sbyte* data;
            
            data = (sbyte*)self;
            
            if (16 <= *(int*)((long)self + 20))
            {
                data = (sbyte*)*(int*)self;
            }
            return (sbyte*)((long)data + _Off);
        }

        internal static unsafe sbyte* nhx(std.bh* self, uint _Off)
        {

            sbyte* data;

            data = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                data = (sbyte*)*(int*)self;
            }
            return (sbyte*)((long)data + _Off);
        }

        internal static unsafe void lqr(std.bh* self)
        {

            lrn(self, 0);
        }
        /// <summary>
        /// Appends _Ch through lro and returns self so calls can be chained.
        /// </summary>
        internal static unsafe std.bh* lqs(std.bh* self, sbyte _Ch)
        {
            lro(self, _Ch);
            return self;
        }

        internal static unsafe void lqt(std.adj* self)
        {
            lrb((std.adm*)self);
        }

        internal static unsafe ArTypDataStruct** lqv(std.adc* self)
        {
            return (ArTypDataStruct**)(*(int*)self + 8);
        }
        internal static unsafe std.adh* lqx(std.adh* self, std.adk* _Pnode, std.adl* _Plist)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }
        internal static unsafe uint* lqy(std.adm* self)
        {

            uint* size;

            size = (uint*)((long)self + 4);

            return size;
        }
        internal static unsafe uint* nhy(std.adm* self)
        {

            uint* size;

            size = (uint*)((long)self + 4);

            return size;
        }
        internal static unsafe std.adk** lqz(std.adm* self)
        {
            return (std.adk**)self;
        }
        internal static unsafe std.adl* lra(std.adm* self)
        {
            return (std.adl*)self;
        }
        /// <summary>
        /// Releases the 12-byte node whose pointer is held at offset 0.
        /// </summary>
        internal static unsafe void lrb(std.adm* self)
        {
            delete((void*)*(int*)self, 12);
        }
        internal static unsafe void lrc(std.adj* self, std.adk* _Pnode)
        {
            void* node;
            uint nodeSize;

            nodeSize = 12;
            node = (void*)_Pnode;

            
            delete((void*)_Pnode, 12);
            
        }

        /// <summary>
        /// Same steps as lql: clear head and count, then store the node from lsd as the head.
        /// </summary>
        internal static unsafe std.adj* lrd(std.adj* self)
        {
            std.adk* head;

            *(int*)self = 0;
            *(int*)((long)self + 4) = 0;

            head = (std.adk*)lsd((std.adm*)self, 0, 0);

            *(int*)self = (int)head;

            return self;
        }

        internal static unsafe void lre(std.adi* self)
        {
            lqb(self);
        }

        /// <summary>
        /// Builds an iterator by copying the head node pointer into result.
        /// </summary>
        internal static unsafe std.adn* lrh(std.adi* self, std.adn* result)
        {
            *(int*)result = *(int*)self;
            return result;
        }

        internal static unsafe std.adh* lri(std.adi* self, std.adh* result)
        {
            *(int*)result = *(int*)self;
            return result;
        }

        /// <summary>
        /// Calls lrz when _Off is past the length at offset 16. An offset equal to the length is
        /// accepted.
        /// </summary>
        internal static unsafe void lrk(std.bi* self, uint _Off)
        {
            if (*(int*)((long)self + 16) < _Off)
            {
                lrz();
            }
        }

        internal static unsafe sbyte* mqp(std.bi* self)
        {
            sbyte* data;

            data = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                data = (sbyte*)*(int*)self;
            }
            return data;
        }

        /// <summary>
        /// Puts the buffer into the empty inline state. Capacity 15 keeps it below 16, so the data
        /// is read from offset 0, where a zero byte now ends an empty string.
        /// </summary>
        internal static unsafe void lrm(std.bh* self)
        {
            *(int*)((long)self + 16) = 0;
            *(int*)((long)self + 20) = 15;
            *(sbyte*)self = 0;
        }

        /// <summary>
        /// Sets the length, then writes a zero byte at data[_Newsize] to end the string. _Newsize
        /// must not exceed the capacity, because nothing here checks it.
        /// </summary>
        internal static unsafe void lrn(std.bh* self, uint _Newsize)
        {

            sbyte* data;

            *(int*)((long)self + 16) = (int)_Newsize;

            data = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                data = (sbyte*)*(int*)self;
            }
            *(sbyte*)(_Newsize + (uint)data) = 0;
        }

        /// <summary>
        /// Measures the zero-terminated _Ptr and forwards it with that length to the overload of
        /// lrq that takes a length.
        /// </summary>
        internal static unsafe std.bh* lrq(std.bh* self, sbyte* _Ptr)
        {
            sbyte* end;
            int length;
            std.bh* result;

            end = _Ptr;

            if (*_Ptr != 0)
            {
                do
                {
                    end++;
                }
                while (*end != 0);
            }

            length = (int)(end - _Ptr);

            result = lrq(self, _Ptr, (uint)length);
            
            return result;
        }
        
        internal static unsafe std.adl* lrs(std.ado* self)
        {
            return (std.adl*)self;
        }
        /// <summary>
        /// These iterator constructors store only the node pointer; _Plist is not kept.
        /// </summary>
        internal static unsafe std.adn* lrt(std.adn* self, std.adk* _Pnode, std.adl* _Plist)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }
        internal static unsafe std.adc* lrv(std.adc* self, std.adk* _Pnode, std.adl* _Plist)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }
        internal static unsafe std.adl* nhz(std.adm* self)
        {
            return (std.adl*)self;
        }
        internal static unsafe std.adp* lrw(std.adm* self)
        {
            return (std.adp*)self;
        }
        internal static unsafe void lrx(std.adm* self, std.adk* _Pnode)
        {
            void* node;
            uint nodeSize;

            nodeSize = 12;
            node = (void*)_Pnode;

            
            delete((void*)_Pnode, 12);
            

        }

        internal static unsafe std.adm* lry(std.adm* self)
        {

            std.adk* head;

            *(int*)self = 0;
            *(int*)((long)self + 4) = 0;

            head = (std.adk*)lsd((std.adm*)self, 0, 0);

            *(int*)self = (int)head;

            return self;

        }

        internal static unsafe std.adl* nia(std.ado* self)
        {
            return (std.adl*)self;
        }
        internal static unsafe std.adp* lsa(std.ado* self)
        {
            return (std.adp*)self;
        }
        internal static unsafe std.ade* lsb(std.ade* self, std.adk* _Pnode, std.adl* _Plist)
        {
            *(int*)self = (int)_Pnode;
            return self;
        }
        internal static unsafe std.adk* lsc(std.adm* self)
        {
            return (std.adk*)lsd((std.adm*)self, 0, 0);
        }
        internal static unsafe std.adk* lse(std.adp* self, uint _Count)
        {
            uint size;
            void* memory;
            
            size = _Count * 12;
            
            if (357913941 < _Count)
            {
                size = 0xFFFFFFFF;
            }

            if (size >= 4096)
            {
                memory = cwx(size);
            }
            else if (size != 0)
            {
                memory = @new(size);
            }
            else
            {
                memory = null;
            }

            return (std.adk*)memory;

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        internal static unsafe System.Boolean lsg(std.bh* _Left, std.bh* _Right)
        {
            return ltb(_Left, _Right);
        }

        internal static unsafe std.adl* lsi(std.adl* _Val)
        {
            return _Val;
        }

        /// <summary>
        /// Finds the first match of the needle in the haystack at or after _Start_at and returns
        /// its index, or uint.MaxValue. An empty needle matches at _Start_at. For example, haystack
        /// "abcabc" (size 6), start 1 and needle "ca": the last start tried is index 4, the scan
        /// skips to the 'c' at index 2, and "a" matches at index 3, so 2 is returned.
        /// </summary>
        internal static unsafe uint lsk(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte* _Needle, uint _Needle_size)
        {

            sbyte* searchEnd;
            sbyte* candidate;
            sbyte firstChar;
            uint remaining;
            uint index;

            // Written as _Start_at <= _Hay_size - _Needle_size after checking _Needle_size <=
            // _Hay_size, so the unsigned subtraction cannot wrap.
            if (_Needle_size <= _Hay_size && _Start_at <= _Hay_size - _Needle_size)
            {
                if (_Needle_size == 0)
                {
                    return _Start_at;
                }

                // searchEnd is one past the last position where a needle of this length can still
                // start.
                searchEnd = _Haystack + (_Hay_size - _Needle_size + 1);

                candidate = _Haystack + _Start_at;

                firstChar = *_Needle;

                while (true)
                {
                    remaining = (uint)(searchEnd - candidate);

                    // Skips ahead to the next occurrence of the needle's first character; the
                    // remaining bytes are compared only at such a position.
                    while (remaining != 0 && *candidate != firstChar)
                    {
                        remaining--;
                        candidate++;
                    }

                    if (remaining == 0)
                    {
                        break;
                    }

                    for (index = 1; index < _Needle_size && candidate[index] == _Needle[index]; index++)
                    {
                    }

                    if (index == _Needle_size)
                    {
                        return (uint)(candidate - _Haystack);
                    }

                    candidate++;
                }
            }
            return uint.MaxValue;
        }

        internal static unsafe ArTypDataStruct** lsl(ArTypDataStruct** _Val)
        {
            return _Val;
        }

        internal static unsafe void lsm(std.adp* allocator, ArTypDataStruct** _Ptr)
        {
        }

        internal static unsafe void lsn(std.adp* _Al, std.adk* _Ptr)
        {
            void* node;
            uint nodeSize;
            
            nodeSize = 12;
            node = (void*)_Ptr;


            delete((void*)_Ptr, 12);
            

        }
        internal static unsafe std.adl* lso(std.adl* _Val)
        {
            return _Val;
        }
        internal static unsafe std.ado* lss(std.ado* self, std._Zero_then_variadic_args_t tag)
        {
            *(int*)self = 0;
            *(int*)((long)self + 4) = 0;
            return self;
        }
        internal static unsafe std.adk** lst(std.adk** _Val)
        {
            return _Val;
        }
        internal static unsafe void lsu(std.adp* allocator, std.adk** _Ptr, std.adk** value)
        {
            *(int*)_Ptr = *(int*)value;
        }
        internal static unsafe std.adl* lsv(std.adl* self)
        {
            *(int*)self = 0;
            *(int*)((long)self + 4) = 0;
            return self;
        }
        internal static unsafe std.adp* lsx(std.adp* self)
        {
            return self;
        }

        /// <summary>
        /// Equal only when the lengths match and every character matches. The data of each side is
        /// found with the same capacity rule as lqp.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        internal static unsafe System.Boolean ltb(std.bh* self, std.bh* _Right)
        {

            sbyte* rightData = (sbyte*)_Right;

            if (16 <= *(int*)((long)_Right + 20))
            {
                rightData = (sbyte*)(*(int*)_Right);
            }

            sbyte* leftData = (sbyte*)self;

            if (16 <= *(int*)((long)self + 20))
            {
                leftData = (sbyte*)(*(int*)self);
            }

            uint size;
            uint index;

            size = (uint)(*(int*)((long)self + 16));

            if (size != (uint)(*(int*)((long)_Right + 16)))
            {
                return false;
            }

            for (index = 0; index < size; index++)
            {
                if (leftData[index] != rightData[index])
                {
                    return false;
                }
            }

            return true;

        }


        internal static unsafe std.jn* ltc(std.jn* self)
        {
            return self;
        }
        /// <summary>
        /// This matches the 357913941-node limit in lse, the largest count whose 12-byte nodes
        /// still fit in 32 bits.
        /// </summary>
        internal static unsafe uint ltd(std.adi* self)
        {
            return 357913941;
        }
        internal static unsafe uint lte(std.adp* allocator)
        {
            return 357913941;
        }
        internal static unsafe std.adp* nib(std.adm* self)
        {
            return (std.adp*)self;
        }
        internal static unsafe std.adp* nic(std.ado* self)
        {
            return (std.adp*)self;
        }
        internal static unsafe ArTypDataStruct** ltf(ArTypDataStruct** _Arg)
        {
            return _Arg;
        }
        internal static unsafe void lth(std.adp* allocator, std.adk** _Ptr)
        {
        }
        internal static unsafe std.adk** lti(std.adk** _Arg)
        {
            return _Arg;
        }
        /// <summary>
        /// Same comparison as ltb, but on raw pointers with explicit sizes.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        internal static unsafe System.Boolean ltj(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
        {

            uint index;

            if (_Left_size != _Right_size)
            {
                return false;
            }

            for (index = 0; index < _Left_size; index++)
            {
                if (_Left[index] != _Right[index])
                {
                    return false;
                }
            }

            return true;

        }


        internal static unsafe void ltk(std.adp* allocator, ArTypDataStruct** _Ptr, ArTypDataStruct** value)
        {
            *(int*)_Ptr = *(int*)value;
        }
        internal static unsafe sbyte* strchr(sbyte* _String, int _Ch)
        {
            return nid(_String, _Ch);
        }

        internal static unsafe sbyte* strpbrk(sbyte* _String, sbyte* _Control)
        {
            return nie(_String, _Control);
        }

        internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString)
        {
            return nif(_String, _SubString);
        }

        /// <summary>
        /// Makes self an empty string by writing a zero byte at its start.
        /// </summary>
        internal static unsafe IaSatTerminalSipId* lmt(IaSatTerminalSipId* self)
        {
            *(sbyte*)self = 0;

            return self;
        }

        internal static unsafe void ltl(IaSatTerminalSipId* self)
        {
        }
    
        /// <summary>
        /// Copies the zero-terminated t into self unless both point to the same object, in which
        /// case nothing is copied.
        /// </summary>
        internal static unsafe IaSatTerminalSipId* ltm(IaSatTerminalSipId* self, IaSatTerminalSipId* t)
        {
            if (t != self)
            {
                sbyte* mem;
                sbyte chr;
                long delta;

                mem = (sbyte*)t;

                delta = (long)((ulong)self - (ulong)t);

                do
                {
                    chr = *mem;
                    *(sbyte*)(delta + (long)mem) = chr;
                    mem++;

                } while (chr != 0);


            }

            return self;
        }

        /// <summary>
        /// Copies s only when it has exactly 12 characters, 13 bytes with the terminator; any other
        /// length, including empty, leaves self empty. For example, an 11-character s gives an
        /// empty self.
        /// </summary>
        internal static unsafe IaSatTerminalSipId* ltm(IaSatTerminalSipId* self, sbyte* s)
        {

            sbyte* source;
            sbyte* end;

            end = s;

            if (*s != 0)
            {
                do
                {
                    end += 1;
                }
                while (*end != 0);
            }

            if (end - s != 12)
            {
                *(sbyte*)self = 0;
            }
            else
            {
                source = s;

                sbyte chr;


                long delta = (long)((ulong)self - (ulong)s);

                do
                {
                    chr = *source;
                    *(sbyte*)(delta + (long)source) = chr;
                    source++;

                } while (chr != 0);

            }
            return self;
        }

    }
}
