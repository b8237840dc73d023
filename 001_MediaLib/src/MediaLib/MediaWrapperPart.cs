using System;
using System.Collections;
using System.Net;
using System.Runtime.InteropServices;
using DriverLib;
using static MediaLib.Module1;

namespace MediaLib
{
    public unsafe partial class MediaWrapper
    {
        /// <summary>Notification message an MCI device sends to the message window.</summary>
        public const int MM_MCINOTIFY = 0x03B9;

        private string myRingName;
        private bool myDirectSound;

        // Ring melodies: per step the two frequencies (Hz) and the duration (ms) at base 5; each step
        // plays 10 dB below full level, a step of frequency 0 is a pause.
        private static readonly int[][] ourRingMelodies = {
            new[] { 1000, 1333, 400, 0, 0, 200, 1000, 1333, 400, 0, 0, 2000 },
            new[] { 800, 0, 1000, 0, 0, 4000 },
            new[] { 1400, 0, 200, 1000, 0, 200, 1400, 0, 200, 1000, 0, 200, 0, 0, 2400 },
        };
        private static readonly IntPtr[] ourRingTones = new IntPtr[ourRingMelodies.Length];

        /// <summary>
        /// Opens the engine, its voice, player and ringer streams and the handset, chooses the devices
        /// by name and starts the headset driver.
        /// </summary>
        public void init(string inputDevice, string outputDevice, string ringDevice, [param: MarshalAs(UnmanagedType.U1)] bool directSound, int* toneCorrectionP, [param: MarshalAs(UnmanagedType.U1)] bool silentMode)
        {
            ourLogger.Info("Init media library, input=" + inputDevice + ", output=" + outputDevice + ", ring=" + ringDevice + ", directSound=" + directSound);
            mySilentMode = silentMode;
            myToneCorrectionP = toneCorrectionP;
            myToneTable = new ToneTable();
            myPlayer = new Player();
            myMixer = new Mixer();
            myDeviceManager = new DeviceManager();

            EMStreamInit();
            EMHandsetInit();
            secure_rtp_initialize();
            sdp_crypto_attribute_initialize();
            myVoiceStream = EMStreamOpen();
            myPlayerStream = EMStreamOpen();
            myRingerStream = EMStreamOpen();
            myHandset = EMHandsetOpen();

            myInputName = inputDevice;
            myOutputName = outputDevice;
            myRingName = ringDevice;
            myDirectSound = directSound;
            checkDevices(true);

            myDriver = new HandsetDriver();
            myDriver.init();
        }

        private void releaseResources()
        {
            if (myPlayer != null) myPlayer.close();
            if (myDeviceManager != null) myDeviceManager.Dispose();
            if (myToneTable != null) myToneTable.Dispose();
        }

        /// <summary>
        /// Reads the engine's device lists. When they changed, or when forced, the chosen devices are
        /// set again by name (a device that came back is used again, a missing one gives the default)
        /// and listeners hear of it. Returns whether that was done.
        /// </summary>
        private bool checkDevices([param: MarshalAs(UnmanagedType.U1)] bool force)
        {
            ArrayList inputs = new ArrayList(), outputs = new ArrayList();
            for (int i = 0; i < getInputDeviceCount(); i++) inputs.Add(getInputDeviceName(i));
            for (int i = 0; i < getOutputDeviceCount(); i++) outputs.Add(getOutputDeviceName(i));
            bool changed = !sameList(inputs, myInputDevices) || !sameList(outputs, myOutputDevices);
            ourLogger.Debug("Check devices, changed=" + changed + ", force=" + force);
            if (!changed && !force)
                return false;
            myInputDevices = inputs;
            myOutputDevices = outputs;
            setInputDevice(myInputName, myDirectSound);
            setOutputDevice(myOutputName, myDirectSound);
            setRingDevice(myRingName, myDirectSound);
            fireDevice();
            return true;
        }

        private static bool sameList(ArrayList a, ArrayList b)
        {
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
                if (!a[i].Equals(b[i])) return false;
            return true;
        }

        public string getInputDeviceName(int deviceId)
        {
            sbyte* name = stackalloc sbyte[256];
            return EMStreamAudioInputNameGet((uint)deviceId, name, 256) == 0 ? new string(name) : "";
        }

        public string getOutputDeviceName(int deviceId)
        {
            sbyte* name = stackalloc sbyte[256];
            return EMStreamAudioOutputNameGet((uint)deviceId, name, 256) == 0 ? new string(name) : "";
        }

        private int getIdFromInputDeviceName(string name)
        {
            for (int i = 0; i < getInputDeviceCount(); i++)
                if (getInputDeviceName(i) == name) return i;
            return -1;
        }

        private int getIdFromOutputDeviceName(string name)
        {
            for (int i = 0; i < getOutputDeviceCount(); i++)
                if (getOutputDeviceName(i) == name) return i;
            return -1;
        }

        /// <summary>The voice stream takes the microphone of that name, or the default one.</summary>
        public void setInputDevice(string name, [param: MarshalAs(UnmanagedType.U1)] bool directSound)
        {
            int id = getIdFromInputDeviceName(name);
            ourLogger.Debug("set input device=" + name + ", id=" + id);
            myInputName = name;
            EMStreamAudioIdsSet(myVoiceStream, id >= 0 ? (uint)id : uint.MaxValue, 0xFFFFFFFEu, directSound);
        }

        /// <summary>Voice and tones play on the output device of that name, or the default one.</summary>
        public void setOutputDevice(string name, [param: MarshalAs(UnmanagedType.U1)] bool directSound)
        {
            int id = getIdFromOutputDeviceName(name);
            ourLogger.Debug("set output device=" + name + ", id=" + id);
            myOutputName = name;
            myMixer.open();
            EMStreamAudioIdsSet(myVoiceStream, 0xFFFFFFFEu, id >= 0 ? (uint)id : uint.MaxValue, directSound);
            EMStreamAudioIdsSet(myPlayerStream, 0xFFFFFFFEu, id >= 0 ? (uint)id : uint.MaxValue, directSound);
        }

        /// <summary>The device names in use; the default device gives an empty name.</summary>
        public string getInputDevice()
        {
            uint input, output;
            EMStreamAudioIdsGet(myVoiceStream, &input, &output);
            return input == uint.MaxValue ? "" : getInputDeviceName((int)input);
        }

        public string getOutputDevice()
        {
            uint input, output;
            EMStreamAudioIdsGet(myVoiceStream, &input, &output);
            return output == uint.MaxValue ? "" : getOutputDeviceName((int)output);
        }

        public string getRingDevice()
        {
            uint input, output;
            EMStreamAudioIdsGet(myRingerStream, &input, &output);
            return output == uint.MaxValue ? "" : getOutputDeviceName((int)output);
        }

        public int getInputVolume()
        {
            ushort level;
            EMStreamAudioInputLevelGet(myVoiceStream, &level);
            return level;
        }

        public int getOutputVolume()
        {
            ushort level;
            EMStreamAudioOutputLevelGet(myVoiceStream, &level);
            return level;
        }

        public int getRingVolume()
        {
            ushort level;
            EMStreamAudioOutputLevelGet(myRingerStream, &level);
            return level;
        }

        public void setInputVolume(int volume)
        {
            EMStreamAudioInputLevelSet(myVoiceStream, (ushort)volume);
            fireInputVolume(volume);
        }

        /// <summary>Voice and tones share the output level.</summary>
        public void setOutputVolume(int volume)
        {
            EMStreamAudioOutputLevelSet(myVoiceStream, (ushort)volume);
            EMStreamAudioOutputLevelSet(myPlayerStream, (ushort)volume);
            fireOutputVolume(volume);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getMute()
        {
            bool mute;
            EMStreamAudioInputMuteGet(myVoiceStream, &mute);
            return mute;
        }

        /// <summary>
        /// Opens the RTP stream from the local address to the peer with the codec, DTMF events and
        /// (for secure media) the keys, and starts it; ducking, busy light and driver hear of it.
        /// </summary>
        public void startVoice(uint peerAddress, ushort peerPort, ushort localPort, ushort codec, ushort frameLength, [param: MarshalAs(UnmanagedType.U1)] bool eventSupported, ushort eventPayloadType, [param: MarshalAs(UnmanagedType.U1)] bool secureMedia, uint authTagType, uint encryptionSuite, string localKey, string remoteKey)
        {
            ourLogger.Info("start voice peer=" + peerAddress + ":" + peerPort + ", local port=" + localPort + ", codec=" + codec + ", secure=" + secureMedia);
            if (myVoiceRtpStream != null)
                stopVoice();
            uint localAddress = (uint)IPAddress.NetworkToHostOrder((int)IPAddress.Parse(myIpAddress).Address);
            IntPtr name = Marshal.StringToHGlobalAnsi("voice");
            myVoiceRtpStream = EMStreamRtpOpen(myVoiceStream, localAddress, localPort, (sbyte*)name, EEMStreamPipeTransportType.EMSTREAM_PIPE_TRANSPORT_UDP, secureMedia);
            if (secureMedia)
            {
                secure_rtp_configure(encryptionSuite, authTagType, 0, 0);
                fixed (byte* key = System.Text.Encoding.ASCII.GetBytes(localKey))
                    secure_rtp_encrypt_key_set((sbyte*)name, key, (uint)localKey.Length);
                fixed (byte* key = System.Text.Encoding.ASCII.GetBytes(remoteKey))
                    secure_rtp_decrypt_key_set((sbyte*)name, key, (uint)remoteKey.Length);
            }
            Marshal.FreeHGlobal(name);

            EMStreamRtpFormatSet(myVoiceStream, myVoiceRtpStream, convertCodec(codec), frameLength);
            EMStreamRtpAddressRemoteSet(myVoiceStream, myVoiceRtpStream, peerAddress, peerPort);
            EMStreamRtpEventOutputSet(myVoiceStream, myVoiceRtpStream, eventSupported, eventPayloadType, !eventSupported);
            EMStreamRtpTOSSet(myVoiceStream, myVoiceRtpStream, myTos);
            EMStreamModulesSet(myVoiceStream, (myUseAec ? 1u : 0) | (myUseAgc ? 2u : 0) | (myUseNr ? 4u : 0) | (myUseVad ? 8u : 0) | (myUsePassband ? 16u : 0), true);
            if (!EMStreamStreamOutputIsStarted(myVoiceStream))
                EMStreamStreamStart(myVoiceStream);
            EMStreamRtpStreamStart(myVoiceStream, myVoiceRtpStream);

            DriverLib.MediaUtils.onDuck(getOutputDevice(), true);
            fireVoice(true);
            if (!mySilentMode)
                if (myBusyLight != null)
                    myBusyLight.setState(BusyLight.LightState.SPEECH_START);
            if (myDriver != null)
                myDriver.setSpeechActive(true);
        }

        public Statistics getStatistics()
        {
            Statistics statistics = new Statistics();
            statistics.active = isRtpActive();
            if (statistics.active)
            {
                SEMStreamStats stats;
                EMStreamRtpStatisticsGet(myVoiceStream, myVoiceRtpStream, &stats);
                statistics.bytesReceived = stats.bytesReceived;
                statistics.bytesSent = stats.bytesSent;
                statistics.jitter = stats.jitter;
                statistics.latePackets = stats.latePackets;
                statistics.latency = stats.latency;
                statistics.lostPackets = stats.lostPackets;
                statistics.outOfOrderPackets = stats.outOfOrderPackets;
                statistics.receivedPackets = stats.receivedPackets;
                statistics.sentPackets = stats.sentPackets;
            }
            return statistics;
        }

        /// <summary>Plays a sound file once (a recording); false when it cannot be played.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool playFile(string filename)
        {
            myPlayer.stop();
            myPlayer.close();
            return myPlayer.play(filename, false);
        }

        /// <summary>The ring file plays until stopRing, or once for a single shot.</summary>
        private bool startFileRing([param: MarshalAs(UnmanagedType.U1)] bool singleShot)
        {
            myPlayer.close();
            return myPlayer.play(myRingFilename, !singleShot);
        }

        /// <summary>
        /// Rings once on the given output device, from the file when one is named and it plays,
        /// otherwise with the ring melody on a stream of its own.
        /// </summary>
        public void startRingTest(int ringTone, int @base, [param: MarshalAs(UnmanagedType.U1)] bool singleShot, int deviceId, string filename)
        {
            ourLogger.Debug("start ring test ringTone=" + ringTone + ", device=" + deviceId + ", file=" + filename);
            stopRingTest();
            if (myDriver != null)
                myDriver.ringer(true, singleShot);
            if (!string.IsNullOrEmpty(filename) && myPlayer.play(filename, !singleShot))
                return;

            myRingerTestStream = EMStreamOpen();
            EMStreamAudioIdsSet(myRingerTestStream, 0xFFFFFFFEu, deviceId >= 0 ? (uint)deviceId : uint.MaxValue, false);
            EMStreamAudioOutputLevelSet(myRingerTestStream, (ushort)getRingVolume());
            EMStreamStreamStart(myRingerTestStream);
            int repeat = getRingTonePatternLength(ringTone);
            SEMStreamPipeGeneratorTone* tones = (SEMStreamPipeGeneratorTone*)allocateMemory((uint)(repeat + 1) * 20);
            for (int i = 0; i < repeat; i++)
            {
                tones[i] = getRingTone(ringTone)[i];
                tones[i].iDurationMs = (int)scaleRingDuration((uint)tones[i].iDurationMs, @base);
            }
            tones[repeat] = new SEMStreamPipeGeneratorTone();
            EMStreamGeneratorDefine(myRingerTestStream, EEMStreamPipeGeneratorType.EMSTREAM_PIPE_GENERATOR_TYPE_TONES, tones, (uint)(singleShot ? repeat + 1 : repeat));
            myRingTestGenerator = EMStreamGeneratorStart(myRingerTestStream, EEMStreamPipeGeneratorType.EMSTREAM_PIPE_GENERATOR_TYPE_TONES, 0, true, null, true, 0, false);
            freeMemory(tones);
        }

        /// <summary>The melody of a ring tone id; ids beyond the table wrap round.</summary>
        private static SEMStreamPipeGeneratorTone* getRingTone(int ringTone)
        {
            int m = Math.Abs(ringTone) % ourRingMelodies.Length;
            lock (ourRingTones)
            {
                if (ourRingTones[m] == IntPtr.Zero)
                {
                    int[] steps = ourRingMelodies[m];
                    SEMStreamPipeGeneratorTone* t = (SEMStreamPipeGeneratorTone*)Marshal.AllocHGlobal(steps.Length / 3 * 20);
                    for (int i = 0; i < steps.Length / 3; i++)
                    {
                        t[i].iFrequency0 = steps[3 * i];
                        t[i].iIntensity0 = steps[3 * i] != 0 ? 10 : 0;
                        t[i].iFrequency1 = steps[3 * i + 1];
                        t[i].iIntensity1 = steps[3 * i + 1] != 0 ? 10 : 0;
                        t[i].iDurationMs = steps[3 * i + 2];
                    }
                    ourRingTones[m] = (IntPtr)t;
                }
                return (SEMStreamPipeGeneratorTone*)ourRingTones[m];
            }
        }

        private static int getRingTonePatternLength(int ringTone)
        {
            return ourRingMelodies[Math.Abs(ringTone) % ourRingMelodies.Length].Length / 3;
        }

        /// <summary>Base 5 keeps a duration; each step below or above it is a sixth shorter or longer.</summary>
        private static uint scaleRingDuration(uint duration, int @base)
        {
            return (uint)(duration * (@base + 1) / 6);
        }

        private static void* allocateMemory(uint size)
        {
            return (void*)Marshal.AllocHGlobal((int)size);
        }

        private static void freeMemory(void* memory)
        {
            Marshal.FreeHGlobal((IntPtr)memory);
        }
    }
}
