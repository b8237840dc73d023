// Stands in for the EyeP EMStream media engine (EMStream*, EMHandset*, secure_rtp_*, sdp_crypto_*): the
// functions MediaWrapper calls, keeping streams, generators, RTP sessions, recorder, levels and mute as
// state. The recorder writes a silent WAV file of the recorded length. An RTP session binds its local port;
// while its output runs it sends one datagram of silence a frame (the codec's bytes, no RTP header, no
// encryption) to the remote address and port, and its statistics count the datagrams really sent and, while
// its input runs, received; jitter, latency and lost, late or out-of-order packets are not measured and stay 0.
// The handset's hook switch: RaiseHookSwitch (the stand-in's own entry, for a line of MILETRA_STUB_EVENTS).
// The audio devices are those of MILETRA_AUDIO_DEVICES (DeviceStubs.AttachedDevices).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace MediaLib
{
    public struct HEMSTREAM__ { }
    public struct HEMSTREAMRTP__ { }
    public struct HEMSTREAMRECORDER__ { }
    public struct HEMSTREAMGENERATOR__ { }
    public struct HEMHANDSET__ { }

    public struct SEMStreamPipeGeneratorTone
    {
        public int iDurationMs, iFrequency0, iIntensity0, iFrequency1, iIntensity1;
    }

    public struct SEMStreamStats
    {
        public uint bytesReceived, bytesSent, jitter, latePackets, latency, lostPackets, outOfOrderPackets, receivedPackets, sentPackets;
    }

    public enum EEMStreamCodec { EMSTREAM_AUDIO_CODEC_G711, EMSTREAM_AUDIO_CODEC_G711ALAW, EMSTREAM_AUDIO_CODEC_G729A }
    public enum EEMStreamPipeEvent { EMSTREAM_PIPE_EVENT_LEVEL }
    public enum EEMHandsetEvents { EMHANDSET_EVENT_HOOKSWITCH }
    public enum EEMStreamPipeTransportType { EMSTREAM_PIPE_TRANSPORT_UDP }
    public enum SecureRTPStatus_t { SECURE_RTP_OK }

    public enum EEMStreamPipeGeneratorType
    {
        EMSTREAM_PIPE_GENERATOR_TYPE_TONES, esgtToneSilence, esgtToneDial, esgtTonePeriodicRinging, esgtToneHangover,
        esgtTonePeriodicBusy, esgtToneDissuasion, esgtTonePager, esgtToneConference, esgtToneIntrusion, esgtToneCallWaiting,
        esgtToneHold, esgtTonePark, esgtToneDTMF1a, esgtToneDTMF1b, esgtToneDTMF1c, esgtToneDTMF1d, esgtToneDTMF2a,
        esgtToneDTMF2b, esgtToneDTMF2c, esgtToneDTMF2d, esgtToneDTMF3a, esgtToneDTMF3b, esgtToneDTMF3c, esgtToneDTMF3d,
        esgtToneDTMF4a, esgtToneDTMF4b, esgtToneDTMF4c, esgtToneDTMF4d
    }

    public static unsafe partial class Module1
    {
        public class Stream
        {
            public bool Started, Muted, DirectSound;
            public uint InputId = uint.MaxValue, OutputId = uint.MaxValue, Modules;
            public ushort InputLevel = 32767, OutputLevel = 32767;
            public Dictionary<EEMStreamPipeGeneratorType, SEMStreamPipeGeneratorTone[]> Tones = new Dictionary<EEMStreamPipeGeneratorType, SEMStreamPipeGeneratorTone[]>();
            public Dictionary<IntPtr, EEMStreamPipeGeneratorType> Generators = new Dictionary<IntPtr, EEMStreamPipeGeneratorType>();
            public Dictionary<IntPtr, Rtp> Rtps = new Dictionary<IntPtr, Rtp>();
        }

        public class Rtp
        {
            public string Name;
            public uint LocalAddress, LocalPort, RemoteAddress, FrameMs = 20, Tos;
            public ushort RemotePort, EventPayloadType;
            public EEMStreamCodec Codec;
            public bool InputStarted, OutputStarted, Secure, Events;
            public byte[] EncryptKey, DecryptKey;
            public UdpClient Socket;
            public Timer Output;
            public SEMStreamStats Stats;
        }

        /// <summary>Open streams and handsets by handle; a closed handle is removed.</summary>
        public static readonly Dictionary<IntPtr, Stream> Streams = new Dictionary<IntPtr, Stream>();
        public static readonly HashSet<IntPtr> Handsets = new HashSet<IntPtr>();
        private static readonly Dictionary<IntPtr, (string file, DateTime start)> ourRecorders = new Dictionary<IntPtr, (string, DateTime)>();
        private static long ourNextHandle = 0x1000;
        public static bool Initialised, HandsetInitialised, SecureInitialised;
        public static uint SecureEncryption, SecureAuthentication;

        private static IntPtr newHandle() => (IntPtr)(ourNextHandle += 16);
        private static Stream S(HEMSTREAM__* h) => Streams[(IntPtr)h];
        private static Rtp R(HEMSTREAM__* h, HEMSTREAMRTP__* r) => S(h).Rtps[(IntPtr)r];

        public static int EMStreamInit() { Initialised = true; return 0; }
        public static int EMStreamShutdown([MarshalAs(UnmanagedType.U1)] bool force) { Streams.Clear(); Initialised = false; return 0; }
        public static int EMHandsetInit() { HandsetInitialised = true; return 0; }
        public static int EMHandsetShutdown() { Handsets.Clear(); HandsetInitialised = false; return 0; }
        public static HEMHANDSET__* EMHandsetOpen() { IntPtr h = newHandle(); Handsets.Add(h); return (HEMHANDSET__*)h; }
        public static int EMHandsetClose(HEMHANDSET__* h) => Handsets.Remove((IntPtr)h) ? 0 : -1;
        // The hook switch of the open handsets, reported as Module1.OnHandsetEvent (001_MediaLib/src/Module1.cs) forwards it.
        public static void RaiseHookSwitch(uint offHook)
        {
            foreach (IntPtr h in Handsets.ToArray())
                MediaWrapper.getInstance().onHandsetCallback((HEMHANDSET__*)h, 0, EEMHandsetEvents.EMHANDSET_EVENT_HOOKSWITCH, offHook, 0);
        }
        public static SecureRTPStatus_t secure_rtp_initialize() { SecureInitialised = true; return 0; }
        public static SecureRTPStatus_t secure_rtp_shutdown() { SecureInitialised = false; return 0; }
        public static SecureRTPStatus_t sdp_crypto_attribute_initialize() => 0;
        public static SecureRTPStatus_t sdp_crypto_attribute_shutdown() => 0;

        public static HEMSTREAM__* EMStreamOpen() { IntPtr h = newHandle(); Streams[h] = new Stream(); return (HEMSTREAM__*)h; }
        public static int EMStreamClose(HEMSTREAM__* h) => Streams.Remove((IntPtr)h) ? 0 : -1;
        public static int EMStreamStreamStart(HEMSTREAM__* h) { S(h).Started = true; duck(); return 0; }
        public static int EMStreamStreamStop(HEMSTREAM__* h) { S(h).Started = false; S(h).Generators.Clear(); duck(); return 0; }

        // Windows' ducking notifications to the program's session: other sessions duck while a stream of it plays.
        private static bool ourDucked;
        private static void duck()
        {
            bool on = Streams.Values.Any(s => s.Started);
            if (on == ourDucked) return;
            ourDucked = on;
            if (on) MediaWrapper.getInstance().onDuckNotify(); else MediaWrapper.getInstance().onUnduckNotify();
        }
        public static bool EMStreamStreamOutputIsStarted(HEMSTREAM__* h) => S(h).Started;
        public static int EMStreamModulesSet(HEMSTREAM__* h, uint modules, [MarshalAs(UnmanagedType.U1)] bool on) { S(h).Modules = on ? modules : 0; return 0; }

        // Audio devices: 0xFFFFFFFE leaves an id as it is, uint.MaxValue is the default device.
        private static string[] devices(bool input) =>
            DeviceStubs.AttachedDevices.AudioDevices.Where(n => DeviceStubs.AttachedDevices.IsInput(n) == input).ToArray();
        public static uint EMStreamAudioInputCountGet() => (uint)devices(true).Length;
        public static uint EMStreamAudioOutputCountGet() => (uint)devices(false).Length;
        public static int EMStreamAudioInputNameGet(uint id, sbyte* name, uint size) => nameGet(devices(true), id, name, size);
        public static int EMStreamAudioOutputNameGet(uint id, sbyte* name, uint size) => nameGet(devices(false), id, name, size);
        private static int nameGet(string[] names, uint id, sbyte* name, uint size)
        {
            if (id >= names.Length || size == 0) return -1;
            byte[] b = System.Text.Encoding.Default.GetBytes(names[id]);
            int n = Math.Min(b.Length, (int)size - 1);
            Marshal.Copy(b, 0, (IntPtr)name, n);
            name[n] = 0;
            return 0;
        }
        public static int EMStreamAudioIdsSet(HEMSTREAM__* h, uint input, uint output, [MarshalAs(UnmanagedType.U1)] bool directSound)
        {
            Stream s = S(h);
            if (input != 0xFFFFFFFEu) s.InputId = input;
            if (output != 0xFFFFFFFEu) s.OutputId = output;
            s.DirectSound = directSound;
            return 0;
        }
        public static int EMStreamAudioIdsGet(HEMSTREAM__* h, uint* input, uint* output) { *input = S(h).InputId; *output = S(h).OutputId; return 0; }
        public static int EMStreamAudioInputLevelSet(HEMSTREAM__* h, ushort level) { S(h).InputLevel = level; return 0; }
        public static int EMStreamAudioInputLevelGet(HEMSTREAM__* h, ushort* level) { *level = S(h).InputLevel; return 0; }
        public static int EMStreamAudioOutputLevelSet(HEMSTREAM__* h, ushort level) { S(h).OutputLevel = level; return 0; }
        public static int EMStreamAudioOutputLevelGet(HEMSTREAM__* h, ushort* level) { *level = S(h).OutputLevel; return 0; }
        public static int EMStreamAudioInputMuteSet(HEMSTREAM__* h, [MarshalAs(UnmanagedType.U1)] bool mute) { S(h).Muted = mute; return 0; }
        public static int EMStreamAudioInputMuteGet(HEMSTREAM__* h, bool* mute) { *mute = S(h).Muted; return 0; }

        // Generators: a definition is copied, a started generator plays the tones defined for its type.
        public static int EMStreamGeneratorDefine(HEMSTREAM__* h, EEMStreamPipeGeneratorType type, SEMStreamPipeGeneratorTone* tones, uint count)
        {
            var copy = new SEMStreamPipeGeneratorTone[count];
            for (int i = 0; i < count; i++) copy[i] = tones[i];
            S(h).Tones[type] = copy;
            Console.WriteLine("EMStream: " + type + " defined with " + count + " tones");
            return 0;
        }
        public static HEMSTREAMGENERATOR__* EMStreamGeneratorStart(HEMSTREAM__* h, EEMStreamPipeGeneratorType type, uint level, [MarshalAs(UnmanagedType.U1)] bool output, HEMSTREAMRTP__* rtp, [MarshalAs(UnmanagedType.U1)] bool loop, int durationMs, [MarshalAs(UnmanagedType.U1)] bool mix)
        {
            IntPtr g = newHandle();
            S(h).Generators[g] = type;
            Console.WriteLine("EMStream: " + type + " started" + (rtp != null ? " into RTP" : ""));
            return (HEMSTREAMGENERATOR__*)g;
        }
        public static int EMStreamGeneratorStop(HEMSTREAM__* h, HEMSTREAMGENERATOR__* g)
        {
            if (!Streams.TryGetValue((IntPtr)h, out Stream s) || !s.Generators.TryGetValue((IntPtr)g, out EEMStreamPipeGeneratorType type)) return -1;
            s.Generators.Remove((IntPtr)g);
            Console.WriteLine("EMStream: " + type + " stopped");
            return 0;
        }

        // RTP sessions: addresses in host order; the socket is bound from open to close.
        private static IPAddress address(uint a) => new IPAddress((uint)IPAddress.HostToNetworkOrder((int)a));
        public static HEMSTREAMRTP__* EMStreamRtpOpen(HEMSTREAM__* h, uint localAddress, uint localPort, sbyte* name, EEMStreamPipeTransportType transport, [MarshalAs(UnmanagedType.U1)] bool secure)
        {
            IntPtr r = newHandle();
            Rtp p = new Rtp { Name = new string(name), LocalAddress = localAddress, LocalPort = localPort, Secure = secure };
            p.Socket = new UdpClient(new IPEndPoint(address(localAddress), (int)localPort));
            new Thread(() => receive(p)) { IsBackground = true }.Start();
            S(h).Rtps[r] = p;
            return (HEMSTREAMRTP__*)r;
        }
        public static int EMStreamRtpClose(HEMSTREAM__* h, HEMSTREAMRTP__* r) { EMStreamRtpStreamOutputStop(h, r); R(h, r).Socket.Close(); return S(h).Rtps.Remove((IntPtr)r) ? 0 : -1; }
        public static int EMStreamRtpFormatSet(HEMSTREAM__* h, HEMSTREAMRTP__* r, EEMStreamCodec codec, uint frameMs) { R(h, r).Codec = codec; R(h, r).FrameMs = frameMs; return 0; }
        public static int EMStreamRtpAddressRemoteSet(HEMSTREAM__* h, HEMSTREAMRTP__* r, uint address, ushort port) { R(h, r).RemoteAddress = address; R(h, r).RemotePort = port; return 0; }
        public static int EMStreamRtpEventOutputSet(HEMSTREAM__* h, HEMSTREAMRTP__* r, [MarshalAs(UnmanagedType.U1)] bool events, ushort payloadType, [MarshalAs(UnmanagedType.U1)] bool inband) { R(h, r).Events = events; R(h, r).EventPayloadType = payloadType; return 0; }
        public static int EMStreamRtpTOSSet(HEMSTREAM__* h, HEMSTREAMRTP__* r, uint tos) { R(h, r).Tos = tos; return 0; }
        public static int EMStreamRtpStreamStart(HEMSTREAM__* h, HEMSTREAMRTP__* r)
        {
            Rtp p = R(h, r);
            lock (p) p.InputStarted = p.OutputStarted = true;
            // A frame of silence: G.711 carries 8 bytes a ms (0xFF in u-law, 0xD5 in A-law), G.729 one (zeros).
            bool g729 = p.Codec == EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G729A;
            byte[] frame = Enumerable.Repeat(g729 ? (byte)0 : p.Codec == EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G711 ? (byte)0xFF : (byte)0xD5, (int)p.FrameMs * (g729 ? 1 : 8)).ToArray();
            p.Output = new Timer(_ => send(p, frame), null, 0, p.FrameMs);
            return 0;
        }
        public static int EMStreamRtpStreamInputStop(HEMSTREAM__* h, HEMSTREAMRTP__* r) { lock (R(h, r)) R(h, r).InputStarted = false; return 0; }
        public static int EMStreamRtpStreamOutputStop(HEMSTREAM__* h, HEMSTREAMRTP__* r) { Rtp p = R(h, r); lock (p) p.OutputStarted = false; p.Output?.Dispose(); return 0; }
        public static bool EMStreamRtpStreamInputIsStarted(HEMSTREAM__* h, HEMSTREAMRTP__* r) => R(h, r).InputStarted;
        public static bool EMStreamRtpStreamOutputIsStarted(HEMSTREAM__* h, HEMSTREAMRTP__* r) => R(h, r).OutputStarted;
        public static int EMStreamRtpStatisticsGet(HEMSTREAM__* h, HEMSTREAMRTP__* r, SEMStreamStats* stats) { lock (R(h, r)) *stats = R(h, r).Stats; return 0; }
        private static void send(Rtp p, byte[] frame)
        {
            lock (p)
            {
                if (!p.OutputStarted) return;
                try { p.Stats.bytesSent += (uint)p.Socket.Send(frame, frame.Length, new IPEndPoint(address(p.RemoteAddress), p.RemotePort)); p.Stats.sentPackets++; }
                catch (SocketException) { } // not sent, not counted
            }
        }
        private static void receive(Rtp p)
        {
            IPEndPoint from = null;
            try
            {
                while (true)
                {
                    byte[] b = p.Socket.Receive(ref from);
                    lock (p) if (p.InputStarted) { p.Stats.receivedPackets++; p.Stats.bytesReceived += (uint)b.Length; }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { } // the session was closed
        }
        public static SecureRTPStatus_t secure_rtp_configure(uint encryption, uint authentication, uint reserved0, uint reserved1) { SecureEncryption = encryption; SecureAuthentication = authentication; return 0; }
        public static SecureRTPStatus_t secure_rtp_encrypt_key_set(sbyte* name, byte* key, uint length) { rtpNamed(name).EncryptKey = bytes(key, length); return 0; }
        public static SecureRTPStatus_t secure_rtp_decrypt_key_set(sbyte* name, byte* key, uint length) { rtpNamed(name).DecryptKey = bytes(key, length); return 0; }
        private static Rtp rtpNamed(sbyte* name) => Streams.Values.SelectMany(s => s.Rtps.Values).First(p => p.Name == new string(name));
        private static byte[] bytes(byte* p, uint n) { var b = new byte[n]; Marshal.Copy((IntPtr)p, b, 0, (int)n); return b; }

        // Recorder: the file is written when recording stops, 8 kHz 16-bit mono silence of the recorded length.
        public static HEMSTREAMRECORDER__* EMStreamRecorderStart(HEMSTREAM__* h, sbyte* file, HEMSTREAMRTP__* r, uint maxMs)
        {
            R(h, r);
            IntPtr rec = newHandle();
            ourRecorders[rec] = (new string(file), DateTime.Now);
            return (HEMSTREAMRECORDER__*)rec;
        }
        public static int EMStreamRecorderStop(HEMSTREAM__* h, HEMSTREAMRECORDER__* rec)
        {
            if (!ourRecorders.TryGetValue((IntPtr)rec, out var r)) return -1;
            ourRecorders.Remove((IntPtr)rec);
            int data = (int)(DateTime.Now - r.start).TotalMilliseconds * 16;
            using (var w = new BinaryWriter(File.Create(r.file)))
            {
                w.Write(0x46464952); w.Write(36 + data); w.Write(0x45564157); w.Write(0x20746D66); w.Write(16);
                w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(0x61746164); w.Write(data); w.Write(new byte[data]);
            }
            return 0;
        }
    }
}
