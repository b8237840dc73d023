/*
 * Drives a native audio engine through a single shared object: it opens and closes voice, player,
 * ringer and ring-test streams, builds tone tables for the ring and tone generators, records RTP
 * voice to WAV files, and forwards handset, device and mixer changes as .NET events. Callers get
 * the object from getInstance, configure it (setModules, setRingerData, setVisualSignalling), call
 * start, and later call shutdown, which tears things down in a fixed order. Native handles live in
 * pointer fields that are set to null once closed, and most methods test them before use. Every
 * busy-light call is gated by mySilentMode and a null check. Device changes arm a one-second timer
 * that polls until checkDevices succeeds or ten tries have passed.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;
using System.Timers;
using DriverLib;
using NLog;
using System.Text;
using System.IO;
using HIDLibrary;
using JabraHidTelephonyApi;
using static MediaLib.Module1;

namespace MediaLib
{
    public unsafe partial class MediaWrapper : IDisposable
    {
        /// <summary>
        /// Mutable holder of one flag and nine unsigned counters; it has no behaviour of its own.
        /// </summary>
        public class Statistics
        {
            public bool active;
            public uint bytesReceived;
            public uint bytesSent;
            public uint jitter;
            public uint latePackets;
            public uint latency;
            public uint lostPackets;
            public uint outOfOrderPackets;
            public uint receivedPackets;
            public uint sentPackets;
        }

        public delegate void DeviceHandler();
        /// <summary>
        /// MarshalAs U1 makes the bool a single byte when this delegate is marshalled to or from
        /// native code; the other bool delegates below follow the same rule.
        /// </summary>
        public delegate void HookHandler([param: MarshalAs(UnmanagedType.U1)] bool hook);
        /// <summary>
        /// Only Keypad0 has an explicit value, so each digit equals its number and the rest count
        /// on from there: KeypadHash is 10, KeypadStar 11, up to KeypadDown at 17.
        /// </summary>
        public enum Keypad : int
        {
            Keypad0 = 0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadHash, KeypadStar, KeypadClear, KeypadRedial, KeypadRed, KeypadUp, KeypadRight, KeypadDown
        }
        public delegate void KeypadHandler(Keypad key);
        public delegate void MixerHandler(int levelIn, int levelOut);
        public delegate void MuteHandler([param: MarshalAs(UnmanagedType.U1)] bool mute);
        public delegate void RecordHandler([param: MarshalAs(UnmanagedType.U1)] bool on);
        public delegate void RecordStartHandler(string filename, ValueType dateTime);
        public delegate void SpeakerHandler();
        public delegate void ToneHandler([param: MarshalAs(UnmanagedType.U1)] bool on);
        public delegate void VolumeHandler(int level);
        public delegate void VoiceHandler([param: MarshalAs(UnmanagedType.U1)] bool on);

        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created lazily by getInstance; the constructor is private, so this is the only instance
        /// handed out.
        /// </summary>
        private static MediaWrapper ourInstance = null;
        private DeviceManager myDeviceManager;
        private HandsetDriver myDriver;
        private Mixer myMixer;
        private BusyLight myBusyLight;
        /// <summary>
        /// Native stream handles; null means not open. shutdown and stopRingTest close them and
        /// reset them to null, so repeated teardown skips them.
        /// </summary>
        private HEMSTREAM__* myVoiceStream;
        private HEMSTREAM__* myPlayerStream;
        private HEMSTREAM__* myRingerStream;
        private HEMSTREAM__* myRingerTestStream;
        private HEMSTREAMRTP__* myVoiceRtpStream;
        private HEMSTREAMRECORDER__* myRecorder;
        /// <summary>
        /// Non-null while playTone's generator runs; playTone uses it to decide whether a stop
        /// request has anything to stop.
        /// </summary>
        private HEMSTREAMGENERATOR__* myPlayerGenerator;
        private HEMSTREAMGENERATOR__* myRingGenerator;
        private HEMSTREAMGENERATOR__* myToneGenerator;
        private HEMSTREAMGENERATOR__* myRingTestGenerator;
        private HEMHANDSET__* myHandset;
        private uint myTos;
        private ToneTable myToneTable;
        private string myIpAddress;
        private Player myPlayer;
        private bool myUseAec;
        private bool myUseAgc;
        private bool myUseNr;
        private bool myUsePassband;
        private bool myUseVad;
        private bool myUseFileRingtone;
        private bool myDisableRinger;
        private bool mySilentMode;
        private string myRingFilename;
        private string myInputName;
        private string myOutputName;
        /// <summary>
        /// Read by playTone as an int array: element 0 is a correction applied to every tone, and
        /// the element at a tone's id adds a correction for that tone alone.
        /// </summary>
        private int* myToneCorrectionP;
        private Timer myDevicePollTimer;
        /// <summary>
        /// Counts timer ticks since the last onDeviceChanged reset it to 0; onPollDevices gives up
        /// waiting after ten ticks.
        /// </summary>
        private int myPollCount;
        private ArrayList myInputDevices;
        private ArrayList myOutputDevices;
        /// <summary>
        /// Static but assigned in the constructor; onDeviceChanged locks on it so two device
        /// notifications cannot both reset the count and start the timer.
        /// </summary>
        private static object ourLock = null;

        public static uint ENCRYPTION_ALGORITHM_AES_CM_128 = 1;
        public static uint ENCRYPTION_ALGORITHM_AES_F8_128 = 8;
        public static uint AUTHENTICATION_ALGORITHM_HMAC_SHA1_32 = 1;
        public static uint AUTHENTICATION_ALGORITHM_HMAC_SHA1_80 = 2;

        /// <summary>
        /// Sentinel device ids; both are negative, so a lookup such as setRingDevice's id &gt;= 0
        /// test treats them as no specific device.
        /// </summary>
        public static int DEFAULT_DEVICE = -1;
        public static int UNDEF_DEVICE = -2;

        public event VoiceHandler onVoiceEvent;
        public event SpeakerHandler onSpeakerEvent;
        public event HookHandler onHookEvent;
        public event KeypadHandler onKeypadEvent;
        public event ToneHandler onToneEvent;
        public event DeviceHandler onDeviceEvent;
        public event MixerHandler onMixerEvent;
        public event VolumeHandler onInputVolumeEvent;
        public event VolumeHandler onOutputVolumeEvent;
        public event MuteHandler onMuteEvent;
        public event RecordHandler onRecordEvent;
        public event RecordStartHandler onRecordStartEvent;

        /// <summary>
        /// Each fire method copies the event to a local before invoking it, so a handler removed on
        /// another thread between the null test and the call cannot cause a null invocation.
        /// </summary>
        public void fireKeypad(Keypad key) { KeypadHandler deleg = onKeypadEvent; deleg?.Invoke(key); }
        public void fireTone([param: MarshalAs(UnmanagedType.U1)] bool on) { ToneHandler deleg = onToneEvent; deleg?.Invoke(on); }
        public void fireHook([param: MarshalAs(UnmanagedType.U1)] bool hook) { HookHandler deleg = onHookEvent; deleg?.Invoke(hook); }
        public void fireMute([param: MarshalAs(UnmanagedType.U1)] bool mute) { MuteHandler deleg = onMuteEvent; deleg?.Invoke(mute); }
        public void fireSpeaker() { SpeakerHandler deleg = onSpeakerEvent; deleg?.Invoke(); }
        public void fireDevice() { DeviceHandler deleg = onDeviceEvent; deleg?.Invoke(); }
        /// <summary>
        /// Volume levels are read at fire time, so handlers receive the current mixer state rather
        /// than values captured earlier.
        /// </summary>
        public void fireMixer() { int inLevel = getInputVolume(); int outLevel = getOutputVolume(); MixerHandler deleg = onMixerEvent; deleg?.Invoke(inLevel, outLevel); }
        public void fireVoice([param: MarshalAs(UnmanagedType.U1)] bool on) { VoiceHandler deleg = onVoiceEvent; deleg?.Invoke(on); }
        public void fireRecord([param: MarshalAs(UnmanagedType.U1)] bool on) { RecordHandler deleg = onRecordEvent; deleg?.Invoke(on); }
        public void fireRecordStart(string filename, ValueType dateTime) { RecordStartHandler deleg = onRecordStartEvent; deleg?.Invoke(filename, dateTime); }
        public void fireInputVolume(int level) { VolumeHandler deleg = onInputVolumeEvent; deleg?.Invoke(level); }
        public void fireOutputVolume(int level) { VolumeHandler deleg = onOutputVolumeEvent; deleg?.Invoke(level); }

        /// <summary>
        /// Adds delta to the current output volume, clamps the sum to 0..65535, applies it, then
        /// tells the mixer that the level changed.
        /// </summary>
        public void handleVolume(int delta)
        {
            int newVolume = getOutputVolume() + delta;
            // The upper bound is the largest ushort; for example, 65000 + 1000 gives 65535, and
            // 200 - 500 gives 0.
            if (newVolume > 65535) newVolume = 65535;
            else if (newVolume < 0) newVolume = 0;
            setOutputVolume(newVolume);
            myMixer.levelChanged();
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same object on every later call.
        /// </summary>
        public static MediaWrapper getInstance()
        {
            if(null == ourInstance) ourInstance = new MediaWrapper();
            return ourInstance;
        }

        /// <summary>
        /// Only records the address and sets the busy light to idle; no streams are opened here.
        /// </summary>
        public void start(string ipAddress)
        {
            ourLogger.Info("Media ip address=" + ipAddress);

            myIpAddress = ipAddress;

            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.setState(BusyLight.LightState.IDLE);
        }

        /// <summary>
        /// Releases everything in dependency order: the poll timer first, then the RTP session
        /// before its voice stream, then the driver and mixer, the streams, the handset, and
        /// finally the engine-wide shutdown calls.
        /// </summary>
        public void shutdown()
        {
            ourLogger.Info("Shutdown media library");
            // Stopping the timer first keeps onPollDevices from reinitialising the driver while it
            // is being torn down.
            if (myDevicePollTimer.Enabled)
                myDevicePollTimer.Stop();
            myInputName = "";
            myOutputName = "";

            if (myRingerStream != null && EMStreamStreamOutputIsStarted(myRingerStream))
                EMStreamStreamStop(myRingerStream);

            // Listeners hear voice-off before the RTP session closes; input and output are stopped
            // separately, each only if it is running.
            if (myVoiceStream != null && myVoiceRtpStream != null)
            {
                VoiceHandler deleg = onVoiceEvent;
                if (deleg != null) deleg(false);

                if (EMStreamRtpStreamInputIsStarted(myVoiceStream, myVoiceRtpStream))
                    EMStreamRtpStreamInputStop(myVoiceStream, myVoiceRtpStream);

                if (EMStreamRtpStreamOutputIsStarted(myVoiceStream, myVoiceRtpStream))
                    EMStreamRtpStreamOutputStop(myVoiceStream, myVoiceRtpStream);

                EMStreamRtpClose(myVoiceStream, myVoiceRtpStream);
                myVoiceRtpStream = null;

                // The voice stream is only stopped here; it is closed further down after the
                // driver and mixer are shut down.
                EMStreamStreamStop(myVoiceStream);
            }

            // The second null test is always true at that point; the field is nulled afterwards so
            // a repeated shutdown skips the driver.
            if (myDriver != null)
            {
                myDriver.shutdown();
                if (myDriver != null) myDriver.Dispose();
                myDriver = null;
            }

            myMixer.shutdown();

            if (myVoiceStream != null)
            {
                EMStreamClose(myVoiceStream);
                myVoiceStream = null;
            }

            if (myPlayerStream != null)
            {
                EMStreamClose(myPlayerStream);
                myPlayerStream = null;
            }

            if (myRingerStream != null)
            {
                EMStreamClose(myRingerStream);
                myRingerStream = null;
            }

            if (myRingerTestStream != null)
            {
                EMStreamClose(myRingerTestStream);
                myRingerTestStream = null;
            }

            // The handset is closed before the handset subsystem is shut down, and the pointer is
            // nulled so the pair runs at most once per open handset.
            if (myHandset != null)
            {
                EMHandsetClose(myHandset);
                EMHandsetShutdown();
                myHandset = null;
            }

            // Engine-wide shutdowns run after every handle above is closed.
            EMStreamShutdown(true);
            secure_rtp_shutdown();
            sdp_crypto_attribute_shutdown();

            if (!mySilentMode)
                if (myBusyLight != null) myBusyLight.shutdown();
        }

        /// <summary>
        /// Sets defaults: AEC, AGC and passband on; NR and VAD off; silent mode off, so busy-light
        /// calls go through once a light exists.
        /// </summary>
        private MediaWrapper()
        {
            myVoiceStream = null;
            myPlayerStream = null;
            myRingerStream = null;
            myVoiceRtpStream = null;
            myRecorder = null;
            myPlayerGenerator = null;
            myRingGenerator = null;
            myToneGenerator = null;
            myHandset = null;
            myTos = 0;
            myUseAec = true;
            myUseAgc = true;
            myUseNr = false;
            myUsePassband = true;
            myUseVad = false;

            ourLock = new object();

            // System.Timers timer firing onPollDevices one second after each Start; onPollDevices
            // stops it first, so ticks do not overlap.
            myDevicePollTimer = new Timer();
            myDevicePollTimer.Interval = 1000;
            myDevicePollTimer.Elapsed += new ElapsedEventHandler(onPollDevices);

            myInputDevices = new ArrayList();
            myOutputDevices = new ArrayList();
            mySilentMode = false;
        }

        /// <summary>
        /// Only stores the processing flags; nothing in this method applies them to an open stream.
        /// </summary>
        public void setModules([param: MarshalAs(UnmanagedType.U1)] bool aec, [param: MarshalAs(UnmanagedType.U1)] bool agc, [param: MarshalAs(UnmanagedType.U1)] bool nr, [param: MarshalAs(UnmanagedType.U1)] bool vad, [param: MarshalAs(UnmanagedType.U1)] bool passband)
        {
            ourLogger.Debug("Set modules, aec=" + aec + ", agc=" + agc + ",nr =" + nr + ", vad =" + vad + ", passband=" + passband);
            myUseAec = aec;
            myUseAgc = agc;
            myUseNr = nr;
            myUseVad = vad;
            myUsePassband = passband;
        }

        /// <summary>
        /// Stores the settings read later by startRing and stopRing; a disabled ringer still drives
        /// the handset ringer and busy light.
        /// </summary>
        public void setRingerData([param: MarshalAs(UnmanagedType.U1)] bool disableRinger, [param: MarshalAs(UnmanagedType.U1)] bool useFileRingtone, string ringFilename)
        {
            ourLogger.Debug("Set ringer data, bool disableRinger=" + disableRinger + ", useFileRingtone=" + useFileRingtone + ", ringFilename=" + ringFilename);
            myDisableRinger = disableRinger;
            myUseFileRingtone = useFileRingtone;
            myRingFilename = ringFilename;
        }

        /// <summary>
        /// The engine's unsigned count is cast to int for callers.
        /// </summary>
        public int getOutputDeviceCount()
        {
            return (int)EMStreamAudioOutputCountGet();
        }

        public int getInputDeviceCount()
        {
            return (int)EMStreamAudioInputCountGet();
        }

        /// <summary>
        /// Resolves the name to an output id; any negative result, such as -1 or -2, passes
        /// uint.MaxValue as the id instead.
        /// </summary>
        public void setRingDevice(string name, [param: MarshalAs(UnmanagedType.U1)] bool directSound)
        {
            int id = getIdFromOutputDeviceName(name);

            ourLogger.Debug("set ring device=" + name + ", id=" + id + ", directSound=" + directSound);
            if (id >= 0)
            {
                EMStreamAudioIdsSet(myRingerStream, 0xFFFFFFFEu, (uint)id, directSound);
                ourLogger.Debug("ring device has been set");
            }
            else
            {
                EMStreamAudioIdsSet(myRingerStream, 0xFFFFFFFEu, uint.MaxValue, directSound);
            }
        }

        /// <summary>
        /// The cast keeps only the low 16 bits, so 70000 becomes 4464; handleVolume's clamp keeps
        /// the output volume inside this range.
        /// </summary>
        public void setRingVolume(int volume)
        {
            EMStreamAudioOutputLevelSet(myRingerStream, (ushort)volume);
        }

        /// <summary>
        /// Mutes the voice stream's input and mirrors the state to the handset driver when one
        /// exists.
        /// </summary>
        public void setMute([param: MarshalAs(UnmanagedType.U1)] bool mute)
        {
            EMStreamAudioInputMuteSet(myVoiceStream, mute);
            if (myDriver != null)
                myDriver.mute(mute);
        }

        public void setLink([param: MarshalAs(UnmanagedType.U1)] bool link)
        {
            if (myDriver != null) myDriver.setLink(link);
        }

        /// <summary>
        /// Drives the handset ringer, then plays a file or tone ring, then signals the busy light.
        /// </summary>
        public void startRing(int ringTone, int @base, [param: MarshalAs(UnmanagedType.U1)] bool singleShot)
        {
            ourLogger.Debug("start ring ringer disabled=" + myDisableRinger + ", ringTone=" + ringTone + ", base=" + @base + ", singleShot=" + singleShot);

            if (myDriver != null)
            {
                // The driver's second flag is false only for repeating rings with tone numbers
                // below 20; single-shot rings and tones 20 and up pass true.
                if (!singleShot && ringTone < 20)
                    myDriver.ringer(true, false);
                else
                    myDriver.ringer(true, true);
            }

            // The else belongs to the inner if, so a disabled ringer plays no audio at all; the
            // file ringtone is tried only for tone numbers below 20 and falls back to a tone ring
            // when startFileRing returns false.
            if (!myDisableRinger)
                if (ringTone < 20 && myUseFileRingtone)
                {
                    if (!startFileRing(singleShot))
                    {
                        startToneRing(ringTone, @base, singleShot);
                    }
                }
                else
                {
                    startToneRing(ringTone, @base, singleShot);
                }

            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.setState(BusyLight.LightState.RING_START);

        }

        /// <summary>
        /// Builds a tone table from the ring pattern, with durations scaled by base, and starts it
        /// as a repeating generator on the ringer stream.
        /// </summary>
        public void startToneRing(int ringTone, int @base, [param: MarshalAs(UnmanagedType.U1)] bool singleShot)
        {
            ourLogger.Debug("start tone ring ringTone=" + ringTone + ", base=" + @base + ", singleShot=" + singleShot);
            int repeat;
            // Any running ring generator is stopped first, so only one ring pattern plays at a
            // time.
            if (myRingGenerator != null)
                EMStreamGeneratorStop(myRingerStream, myRingGenerator);
            if (!EMStreamStreamOutputIsStarted(myRingerStream))
                EMStreamStreamStart(myRingerStream);

            SEMStreamPipeGeneratorTone* ringTonePtr = getRingTone(ringTone);
            repeat = getRingTonePatternLength(ringTone);
            // A single shot adds one slot for an all-zero terminator entry; for example, a 4-step
            // pattern gives repeat 5.
            if (singleShot)
                repeat = repeat + 1;
            int tableLength;
            // Each entry is 20 bytes, five ints. The bound keeps repeat * 20 within int range, so
            // 5 entries give 100 bytes; larger counts give -1, which the cast turns into
            // uint.MaxValue.
            if ((uint)repeat <= 214748364u)
                tableLength = repeat * 20;
            else
                tableLength = -1;

            SEMStreamPipeGeneratorTone* toneTablePtr = (SEMStreamPipeGeneratorTone*)allocateMemory((uint)tableLength);
            for (int i = 0; i < repeat; i++)
            {
                // Only the extra terminator slot is zeroed, so the source pattern is read no
                // further than its own length.
                if (singleShot && i == repeat - 1)
                {
                    toneTablePtr[i].iIntensity0 = 0;
                    toneTablePtr[i].iFrequency0 = 0;
                    toneTablePtr[i].iIntensity1 = 0;
                    toneTablePtr[i].iFrequency1 = 0;
                    toneTablePtr[i].iDurationMs = 0;
                }
                else
                {
                    toneTablePtr[i].iIntensity0 = ringTonePtr[i].iIntensity0;
                    toneTablePtr[i].iFrequency0 = ringTonePtr[i].iFrequency0;
                    toneTablePtr[i].iIntensity1 = ringTonePtr[i].iIntensity1;
                    toneTablePtr[i].iFrequency1 = ringTonePtr[i].iFrequency1;
                    toneTablePtr[i].iDurationMs = (int)scaleRingDuration((uint)ringTonePtr[i].iDurationMs, @base);
                }
            }
            EMStreamGeneratorDefine(myRingerStream, EEMStreamPipeGeneratorType.EMSTREAM_PIPE_GENERATOR_TYPE_TONES, toneTablePtr, (uint)repeat);
            myRingGenerator = EMStreamGeneratorStart(myRingerStream, EEMStreamPipeGeneratorType.EMSTREAM_PIPE_GENERATOR_TYPE_TONES, 0, true, null, true, 0, false);
            // The table buffer exists only for this call and is freed after the generator has been
            // defined and started.
            freeMemory(toneTablePtr);
        }

        /// <summary>
        /// Stops the handset ringer, any file player, and the ring generator, then stops the ringer
        /// stream output without closing the stream, so startToneRing can start it again.
        /// </summary>
        public void stopRing()
        {
            ourLogger.Debug("stop ring");
            if (myDriver != null)
                myDriver.ringer(false, false);
            // The player is touched only when file ringtones are enabled.
            if (myUseFileRingtone)
            {
                myPlayer.stop();
                myPlayer.close();
            }
            if (myRingGenerator != null)
            {
                EMStreamGeneratorStop(myRingerStream, myRingGenerator);
                myRingGenerator = null;
            }
            if (EMStreamStreamOutputIsStarted(myRingerStream))
                EMStreamStreamStop(myRingerStream);
            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.setState(BusyLight.LightState.RING_STOP);
        }

        /// <summary>
        /// Unlike stopRing, this always stops and closes the player, and it closes the ring-test
        /// stream and sets it to null.
        /// </summary>
        public void stopRingTest()
        {
            if (myDriver != null)
                myDriver.ringer(false, true);
            myPlayer.stop();
            myPlayer.close();
            if (myRingTestGenerator != null)
            {
                EMStreamGeneratorStop(myRingerStream, myRingTestGenerator);
                myRingTestGenerator = null;
            }
            if (myRingerTestStream != null)
            {
                if (EMStreamStreamOutputIsStarted(myRingerTestStream))
                    EMStreamStreamStop(myRingerTestStream);
                EMStreamClose(myRingerTestStream);
                myRingerTestStream = null;
            }
        }

        public void defineTone(uint toneId, ToneTable.Tone tone)
        {
            myToneTable.addTone((ToneTable.ToneId)(toneId), tone);
        }

        /// <summary>
        /// Tone ids 0 and 0xFFFF stop the current tone; any other id plays that tone from
        /// myToneTable on the player stream, replacing one that is already playing.
        /// </summary>
        public void playTone(uint toneId, [param: MarshalAs(UnmanagedType.U1)] bool singleShot, [param: MarshalAs(UnmanagedType.U1)] bool transparent)
        {
            switch (toneId)
            {
                case 0:
                case 0xFFFF:
                    {
                        // A stop request with no generator running does nothing, so listeners see
                        // tone-off only when a tone was actually playing.
                        if (myPlayerGenerator != null)
                        {
                            ToneHandler deleg = onToneEvent;
                            if (deleg != null) deleg(false);
                            ourLogger.Debug("Stop playing tone");
                            EMStreamGeneratorStop(myPlayerStream, myPlayerGenerator);
                            myPlayerGenerator = null;
                            EMStreamStreamStop(myPlayerStream);

                            if (!mySilentMode)
                                if (myBusyLight != null)
                                    myBusyLight.setState(BusyLight.LightState.TONE_STOP);

                            if (myDriver != null)
                                myDriver.setToneActive(false);
                        }
                        break;
                    }
                default:
                    {
                        // Tone id 13 also ends the voice path through stopVoice before the tone
                        // starts.
                        if (toneId == 13)
                            stopVoice();

                        ToneHandler deleg = onToneEvent;
                        if (deleg != null) deleg(true);
                        if (myDriver != null)
                            myDriver.setToneActive(true);
                        // A tone already playing is stopped and its stream stopped, then the
                        // stream is started again below for the new table.
                        if (myPlayerGenerator != null)
                        {
                            EMStreamGeneratorStop(myPlayerStream, myPlayerGenerator);
                            myPlayerGenerator = null;
                            EMStreamStreamStop(myPlayerStream);
                        }
                        if (!EMStreamStreamOutputIsStarted(myPlayerStream))
                            EMStreamStreamStart(myPlayerStream);

                        ToneTable.Tone tone = myToneTable.getTone((ToneTable.ToneId)toneId);
                        ArrayList elems = tone.getElements();
                        int toneCount = elems.Count;
                        // A caller's single-shot flag or the tone's own flag adds one slot for a
                        // zero terminator; 3 elements become 4 entries.
                        if (singleShot || tone.getSingleShot())
                            toneCount = toneCount + 1;

                        int toneTableLength;
                        if ((uint)toneCount <= 214748364u)
                            toneTableLength = toneCount * 20;
                        else
                            toneTableLength = -1;
                        SEMStreamPipeGeneratorTone* toneTable = (SEMStreamPipeGeneratorTone*)allocateMemory((uint)toneTableLength);
                        int i = 0;
                        foreach (ToneTable.ToneElement elem in elems)
                        {
                            // The loop fills entries 0 to elems.Count - 1; when a terminator slot
                            // was added, it stays for the block after the loop.
                            SEMStreamPipeGeneratorTone* entry = toneTable + i;
                            entry->iDurationMs = elem.getDuration();
                            int numFreq = elem.getFrequencies().Length;
                            for (int f = 0; f < numFreq; f++)
                            {
                                // Writes by raw offset: for frequency f, the int at byte f*8+4
                                // gets the frequency and f*8+8 the intensity, so slot 0 uses bytes
                                // 4 and 8 and slot 1 uses bytes 12 and 16.
                                int* freqPtr = (int*)((byte*)entry + f * 8);
                                freqPtr[1] = elem.getFrequencies()[f].getFrequency();
                                int intensity = elem.getFrequencies()[f].getVolume();
                                freqPtr[2] = intensity;

                                // The global correction is subtracted first and the tone-specific
                                // one is then added: intensity 10 with global 2 and tone
                                // correction 3 gives 11. Id 0 never reaches here, so element 0
                                // serves as the global value.
                                int toneCorr = *myToneCorrectionP;
                                if (toneCorr != 0)
                                    freqPtr[2] = intensity - toneCorr;
                                int toneSpecificCorr = myToneCorrectionP[toneId];
                                if (toneSpecificCorr != 0)
                                    freqPtr[2] += toneSpecificCorr;

                                // A single-frequency element leaves the second frequency and
                                // intensity at zero.
                                if (numFreq == 1)
                                {
                                    entry->iFrequency1 = 0;
                                    entry->iIntensity1 = 0;
                                }
                            }

                            i++;
                        }
                        if (singleShot || tone.getSingleShot())
                        {
                            // The terminator goes in the extra slot added when toneCount was
                            // increased; the count passed to the generator below includes it.
                            SEMStreamPipeGeneratorTone* last = toneTable + (toneCount - 1);
                            last->iIntensity0 = 0;
                            last->iFrequency0 = 0;
                            last->iIntensity1 = 0;
                            last->iFrequency1 = 0;
                            last->iDurationMs = 0;
                        }

                        ourLogger.Debug("Playtone= " + ((ToneTable.ToneId)toneId).ToString());
                        // The generator type comes from the tone id, and the count includes any
                        // terminator slot; the buffer is freed once the generator is started.
                        EMStreamGeneratorDefine(myPlayerStream, ToneTable.toneToEyeP((ToneTable.ToneId)toneId), toneTable, (uint)toneCount);
                        myPlayerGenerator = EMStreamGeneratorStart(myPlayerStream, ToneTable.toneToEyeP((ToneTable.ToneId)toneId), 0, true, null, true, 0, false);
                        freeMemory(toneTable);

                        if (!mySilentMode)
                            if (myBusyLight != null)
                                myBusyLight.setState(BusyLight.LightState.TONE_START);

                        break;
                    }
            }
        }

        /// <summary>
        /// Unlike playTone, no table is built here; a generator is started on the voice stream with
        /// the RTP stream passed in, and its handle is kept in myToneGenerator.
        /// </summary>
        public void generateTone(uint toneId, [param: MarshalAs(UnmanagedType.U1)] bool singleShot, [param: MarshalAs(UnmanagedType.U1)] bool transparent)
        {
            ourLogger.Debug("Generate tone= " + ((ToneTable.ToneId)toneId).ToString());
            myToneGenerator = EMStreamGeneratorStart(myVoiceStream, ToneTable.toneToEyeP((ToneTable.ToneId)toneId), 80, true, myVoiceRtpStream, true, 0, false);
        }

        /// <summary>
        /// Ends the voice path: it unducks output, stops any recording, and closes the RTP session
        /// and stops the voice stream. It then always fires voice-off and clears speech state on
        /// the busy light and driver.
        /// </summary>
        public void stopVoice()
        {
            ourLogger.Info("stop voice");
            // Unducking is tied to an RTP session existing, checked before that session is cleared
            // below.
            if (myVoiceRtpStream != null)
                DriverLib.MediaUtils.onDuck(getOutputDevice(), false);
            // The recording must stop first: stopRecordVoice does nothing once myVoiceRtpStream is
            // null, which happens a few lines later.
            if (myRecorder != null)
                stopRecordVoice();

            HEMSTREAM__* vstr = myVoiceStream;
            if (vstr != null)
            {
                HEMSTREAMRTP__* vrstr = myVoiceRtpStream;
                if (vrstr != null)
                {
                    if (EMStreamRtpStreamInputIsStarted(vstr, vrstr))
                        EMStreamRtpStreamInputStop(myVoiceStream, myVoiceRtpStream);
                    if (EMStreamRtpStreamOutputIsStarted(myVoiceStream, myVoiceRtpStream))
                        EMStreamRtpStreamOutputStop(myVoiceStream, myVoiceRtpStream);
                    EMStreamRtpClose(myVoiceStream, myVoiceRtpStream);
                    myVoiceRtpStream = null;
                    EMStreamStreamStop(myVoiceStream);
                }
            }

            // These notifications run even when no voice stream was open.
            VoiceHandler deleg = onVoiceEvent;
            if (deleg != null) deleg(false);
            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.setState(BusyLight.LightState.SPEECH_STOP);

            if (myDriver != null)
                myDriver.setSpeechActive(false);
        }

        /// <summary>
        /// Builds a unique WAV name from the filename plus the short date, then starts a recorder
        /// on the RTP voice session if one is open; the name is built and logged even when no
        /// recording starts.
        /// </summary>
        public void startRecordVoice(string path, string filename)
        {
            // The name is encoded with code page 1251 and decoded as ASCII, so any byte above 127
            // becomes '?', leaving plain ASCII letters unchanged.
            byte[] utf8Bytes = System.Text.Encoding.GetEncoding(1251).GetBytes(filename);
            string sss = System.Text.Encoding.ASCII.GetString(utf8Bytes);
            System.DateTime now = System.DateTime.Now;
            // Date separators are made file-safe: '/' becomes '-' and ':' becomes a space.
            sss = sss + "_" + now.ToShortDateString();
            sss = sss.Replace("/", "-");
            sss = sss.Replace(":", " ");
            // If the base name exists, suffixes are tried from 1 upward: with name.wav and
            // name_1.wav present, k ends at 2 and name_2.wav is used.
            if (File.Exists(path + "\\" + sss + ".wav"))
            {
                int k = 1;
                if (File.Exists(path + "\\" + sss + "_" + 1 + ".wav"))
                {
                    do
                    {
                        k++;
                    } while (File.Exists(path + "\\" + sss + "_" + k + ".wav"));
                }
                sss = sss + "_" + k;
            }
            sss = sss + ".wav";
            ourLogger.Debug("Record started, filename=" + path + "\\" + sss);

            // The ANSI copy of the full path is allocated for the native call and freed after the
            // recorder starts and both events have fired.
            if (myVoiceStream != null && myVoiceRtpStream != null)
            {
                IntPtr filePtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(path + "\\" + sss);
                unsafe
                {
                    myRecorder = EMStreamRecorderStart(myVoiceStream, (sbyte*)(void*)filePtr, myVoiceRtpStream, 0xffffffff);
                }
                RecordHandler deleg = onRecordEvent;
                if (deleg != null) deleg(true);
                // Handlers get the bare file name with its .wav extension, not the path, and the
                // timestamp boxed as ValueType.
                RecordStartHandler dg = onRecordStartEvent;
                if (dg != null) dg(sss, now);
                unsafe
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)(void*)filePtr);
                }
            }
        }

        /// <summary>
        /// Stops only while both voice handles exist; with no RTP session the recorder field is
        /// left as it is and no event fires.
        /// </summary>
        public void stopRecordVoice()
        {
            if (myVoiceStream != null && myVoiceRtpStream != null)
            {
                EMStreamRecorderStop(myVoiceStream, myRecorder);
                myRecorder = null;
                RecordHandler deleg = onRecordEvent;
                if (deleg != null) deleg(false);
            }
        }

        /// <summary>
        /// Only stores the value.
        /// </summary>
        public void setTos(uint tos)
        {
            myTos = tos;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isRtpActive()
        {
            // True if either RTP direction is running; false when no RTP session is open.
            if (myVoiceStream != null && myVoiceRtpStream != null)
            {
                bool input = EMStreamRtpStreamInputIsStarted(myVoiceStream, myVoiceRtpStream);
                bool output = EMStreamRtpStreamOutputIsStarted(myVoiceStream, myVoiceRtpStream);

                return input || output;
            }

            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isToneActive()
        {
            // A tone counts as active whenever the player stream output is running.
            if (myPlayerStream != null)
                if (EMStreamStreamOutputIsStarted(myPlayerStream))
                    return true;

            return false;
        }

        public void setMixerEventProcessing([param: MarshalAs(UnmanagedType.U1)] bool process)
        {
            if (myMixer != null)
                myMixer.setProcessEvents(process);
        }

        /// <summary>
        /// Only level events are handled, and only by logging their two parameters.
        /// </summary>
        public void onStreamCallback(HEMSTREAM__* _hStream, uint _dwContext, EEMStreamPipeEvent _Event, uint _dwParam1, uint _dwParam2)
        {
            if (_Event == EEMStreamPipeEvent.EMSTREAM_PIPE_EVENT_LEVEL)
            {
                ourLogger.Debug("Level event _dwParam1=" + _dwParam1 + ", _dwParam2=" + _dwParam2);
            }
        }

        public void onHandsetCallback(HEMHANDSET__* _hHandset, uint _dwContext, EEMHandsetEvents _Event, uint _dwParam1, uint _dwParam2)
        {
            // Hookswitch changes become speaker events only when a handset driver exists and
            // reports not connected; with no driver they are ignored.
            if (_Event == EEMHandsetEvents.EMHANDSET_EVENT_HOOKSWITCH)
            {
                if (myDriver != null && !myDriver.isConnected())
                {
                    ourLogger.Debug("Hookswitch event param1= " + _dwParam1 + " param2= " + _dwParam2);
                    SpeakerHandler deleg = onSpeakerEvent;
                    if (deleg != null) deleg();
                }
            }
        }

        /// <summary>
        /// Arms polling once per burst of notifications; while the timer runs, more calls neither
        /// reset the count nor restart the timer.
        /// </summary>
        public void onDeviceChanged()
        {
            lock (ourLock)
            {
                if (!myDevicePollTimer.Enabled)
                {
                    myPollCount = 0;
                    myDevicePollTimer.Start();
                }
            }
        }

        /// <summary>
        /// Each tick stops the timer, then restarts it only if checkDevices(false) fails and fewer
        /// than ten ticks have passed.
        /// </summary>
        public void onPollDevices(object sender, ElapsedEventArgs e)
        {
            myDevicePollTimer.Stop();

            int count = myPollCount++;
            // Ticks with counts 0 to 9 retry. The eleventh tick (count 10) forces
            // checkDevices(true), reinitialises the driver, shuts the mixer down and leaves the
            // timer stopped until the next onDeviceChanged.
            if (count < 10)
            {
                if (!checkDevices(false))
                {
                    myDevicePollTimer.Start();
                }

            }
            else
            {
                checkDevices(true);
                myDriver.shutdown();
                myDriver.init();
                myMixer.shutdown();
            }
        }

        public void onDuckNotify()
        {
            DriverLib.MediaUtils.onDuck(getOutputDevice(), true);
        }

        public void onUnduckNotify()
        {
            DriverLib.MediaUtils.onDuck(getOutputDevice(), false);
        }

        /// <summary>
        /// Enabling clears silent mode and creates and initialises a busy light once; disabling
        /// sets silent mode and shuts down, disposes and releases the light.
        /// </summary>
        public void setVisualSignalling([param: MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            if (enabled)
            {
                mySilentMode = false;
                if (myBusyLight == null)
                {
                    myBusyLight = new BusyLight();
                    myBusyLight.init();
                    myBusyLight.PresenceActive = false;
                }
            }
            else
            {
                mySilentMode = true;
                if (myBusyLight != null)
                {
                    myBusyLight.shutdown();
                    // Dispose is called only when BusyLight implements IDisposable.
                    if (myBusyLight is IDisposable)
                        (myBusyLight as IDisposable).Dispose();
                    myBusyLight = null;
                }
            }
        }

        public void setPresence([param: MarshalAs(UnmanagedType.U1)] bool active)
        {
            // Ignored in silent mode or when no busy light exists.
            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.PresenceActive = active;
        }

        /// <summary>
        /// Maps 8 to A-law, 18 to G.729A, and 0 or any other value to G711.
        /// </summary>
        private EEMStreamCodec convertCodec(uint codec)
        {
            switch (codec)
            {
                case 0:
                    return EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G711;
                case 8:
                    return EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G711ALAW;
                case 18:
                    return EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G729A;
                default:
                    return EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G711;
            }
        }

        /// <summary>
        /// Resources are released only on an explicit Dispose call.
        /// </summary>
        protected virtual void Dispose([param: MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                releaseResources();
        }

        /// <summary>
        /// Suppressing finalization keeps the finalizer from running after the explicit release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
