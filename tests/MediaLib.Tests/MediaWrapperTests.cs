using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Busylight;
using CSCore.CoreAudioAPI;
using DeviceStubs;
using MediaLib;
using Microsoft.Win32;
using Xunit;
using static MediaLib.Module1;

public unsafe class MediaWrapperTests
{
    static readonly MediaWrapper media = start();

    static MediaWrapper start()
    {
        int* correction = (int*)Marshal.AllocHGlobal(4 * 48);
        for (int i = 0; i < 48; i++) correction[i] = 0;
        correction[0] = 2;
        correction[(int)ToneTable.ToneId.Busy] = 1;
        MediaWrapper m = MediaWrapper.getInstance();
        m.init("Headset Microphone", "Headset Earphone", "Speakers", false, correction, false);
        AttachedDevices.VendorIds = new List<int> { 0x27BB };
        m.setVisualSignalling(true);
        m.start("127.0.0.1");
        return m;
    }

    [Fact]
    public void DefinedToneBecomesGeneratorTones()
    {
        var tone = new ToneTable.Tone(ToneTable.ToneId.Busy, true);
        var first = new ToneTable.ToneElement(500, 2);
        first.getFrequencies()[0] = new ToneTable.Frequency(425, -10);
        first.getFrequencies()[1] = new ToneTable.Frequency(450, -20);
        var second = new ToneTable.ToneElement(300, 1);
        second.getFrequencies()[0] = new ToneTable.Frequency(400, -5);
        tone.addElement(first);
        tone.addElement(second);
        media.defineTone((uint)ToneTable.ToneId.Busy, tone);

        media.playTone((uint)ToneTable.ToneId.Busy, false, false);
        var stream = Streams.Values.Single(s => s.Generators.ContainsValue(EEMStreamPipeGeneratorType.esgtTonePeriodicBusy));
        var tones = stream.Tones[EEMStreamPipeGeneratorType.esgtTonePeriodicBusy];
        // Intensities lose the global correction (2) and gain the tone's own (1); a single
        // frequency clears the second pair; the single-shot end mark is counted and all zero.
        Assert.Equal(3, tones.Length);
        Assert.Equal(new[] { 500, 425, 9, 450, 19 }, new[] { tones[0].iDurationMs, tones[0].iFrequency0, tones[0].iIntensity0, tones[0].iFrequency1, tones[0].iIntensity1 });
        Assert.Equal(new[] { 300, 400, 4, 0, 0 }, new[] { tones[1].iDurationMs, tones[1].iFrequency0, tones[1].iIntensity0, tones[1].iFrequency1, tones[1].iIntensity1 });
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { tones[2].iDurationMs, tones[2].iFrequency0, tones[2].iIntensity0, tones[2].iFrequency1, tones[2].iIntensity1 });
        Assert.True(media.isToneActive());

        media.playTone(0, false, false);
        Assert.Empty(stream.Generators);
        Assert.False(media.isToneActive());
    }

    [Fact]
    public void VoiceStartsAndStops()
    {
        bool? voice = null;
        MediaWrapper.VoiceHandler onVoice = on => voice = on;
        media.onVoiceEvent += onVoice;
        var session = new AudioSessionControl { Process = Process.GetCurrentProcess() };
        MMDeviceEnumerator.Endpoints = new List<MMDevice> { new MMDevice { FriendlyName = "Speakers", DataFlow = DataFlow.Render, Sessions = { session } } };
        using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Elderix\MileTra\Media"))
            key.SetValue("UserDuckingPreference", 2);
        media.startVoice(0x7F000001, 4000, 5000, 8, 20, true, 101, false, 0, 0, "", "");
        Thread.Sleep(1000);
        Assert.Equal(BusylightColor.Red, SDK.Color);
        Assert.True(session.IsMuted);
        var stream = Streams.Values.Single(s => s.Rtps.Count == 1);
        var rtp = stream.Rtps.Values.Single();
        Assert.True(stream.Started && rtp.OutputStarted && rtp.InputStarted);
        Assert.Equal(EEMStreamCodec.EMSTREAM_AUDIO_CODEC_G711ALAW, rtp.Codec);
        Assert.Equal((ushort)4000, rtp.RemotePort);
        Assert.True(voice);
        Assert.True(media.getStatistics().active);

        media.stopVoice();
        media.onVoiceEvent -= onVoice;
        Registry.CurrentUser.OpenSubKey(@"Software\Elderix\MileTra\Media", true).DeleteValue("UserDuckingPreference");
        Thread.Sleep(1000);
        Assert.Equal(BusylightColor.Green, SDK.Color);
        Assert.False(session.IsMuted);
        Assert.Empty(stream.Rtps);
        Assert.False(stream.Started);
        Assert.False(voice);
        Assert.False(media.getStatistics().active);
    }

    [Fact]
    public void KeyTonesInACallFollowTheKeypadGrid()
    {
        media.startVoice(0x7F000001, 4000, 5000, 0, 20, false, 0, false, 0, 0, "", "");
        var stream = Streams.Values.Single(s => s.Rtps.Count == 1);
        foreach (var key in new[] { ToneTable.ToneId.Dtmf1, ToneTable.ToneId.DtmfA, ToneTable.ToneId.Dtmf9, ToneTable.ToneId.DtmfStar, ToneTable.ToneId.Dtmf0, ToneTable.ToneId.DtmfHash })
            media.generateTone((uint)key, false, false);
        Assert.Equal(new[] { EEMStreamPipeGeneratorType.esgtToneDTMF1a, EEMStreamPipeGeneratorType.esgtToneDTMF1d, EEMStreamPipeGeneratorType.esgtToneDTMF3c,
            EEMStreamPipeGeneratorType.esgtToneDTMF4a, EEMStreamPipeGeneratorType.esgtToneDTMF4b, EEMStreamPipeGeneratorType.esgtToneDTMF4c }, stream.Generators.Values.ToArray());
        media.stopVoice();
    }

    [Fact]
    public void RecordingGivesWaveFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), "rec" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string name = null;
        MediaWrapper.RecordStartHandler onStart = (file, date) => name = file;
        media.onRecordStartEvent += onStart;
        media.startVoice(0x7F000001, 4000, 5000, 0, 20, false, 0, false, 0, 0, "", "");
        media.startRecordVoice(dir, "call");
        string firstName = name;
        Thread.Sleep(200);
        media.stopRecordVoice();
        media.startRecordVoice(dir, "call");
        media.stopVoice();
        media.onRecordStartEvent -= onStart;

        long length = new FileInfo(Path.Combine(dir, firstName)).Length;
        Assert.InRange(length, 44 + 16 * 200, 44 + 16 * 2000);
        // A second recording of the same name gets the first free suffix.
        Assert.Equal(Path.GetFileNameWithoutExtension(firstName) + "_1.wav", name);
        Assert.True(File.Exists(Path.Combine(dir, name)));
    }

    [Fact]
    public void VolumeReadBack()
    {
        media.setInputVolume(222);
        media.setOutputVolume(65000);
        int[] mixer = null;
        MediaWrapper.MixerHandler onMixer = (levelIn, levelOut) => mixer = new[] { levelIn, levelOut };
        media.onMixerEvent += onMixer;
        media.handleVolume(1000);
        media.onMixerEvent -= onMixer;
        Assert.Equal(65535, media.getOutputVolume());
        Assert.Equal(new[] { 222, 65535 }, mixer);
    }

    [Fact]
    public void HookSwitchIsTheSpeakerKeyWithoutHeadset()
    {
        int speaker = 0;
        MediaWrapper.SpeakerHandler onSpeaker = () => speaker++;
        media.onSpeakerEvent += onSpeaker;
        media.onHandsetCallback(null, 0, EEMHandsetEvents.EMHANDSET_EVENT_HOOKSWITCH, 1, 0);
        media.onSpeakerEvent -= onSpeaker;
        Assert.Equal(1, speaker);
    }

    [Fact]
    public void ChosenDeviceFollowsDeviceChange()
    {
        // Chosen at start, the headset is not attached: the default devices are used.
        Assert.Equal(new[] { "Speakers" }, Enumerable.Range(0, media.getOutputDeviceCount()).Select(media.getOutputDeviceName));
        Assert.Equal("", media.getOutputDevice());
        Assert.Equal("Speakers", media.getRingDevice());

        int changes = 0;
        MediaWrapper.DeviceHandler onDevice = () => changes++;
        media.onDeviceEvent += onDevice;
        try
        {
            Environment.SetEnvironmentVariable("MILETRA_AUDIO_DEVICES", "Speakers,Microphone,Headset Earphone,Headset Microphone");
            media.onPollDevices(null, null);
            Assert.Equal(2, media.getInputDeviceCount());
            Assert.Equal("Headset Earphone", media.getOutputDevice());
            Assert.Equal("Headset Microphone", media.getInputDevice());
        }
        finally
        {
            Environment.SetEnvironmentVariable("MILETRA_AUDIO_DEVICES", null);
        }
        media.onPollDevices(null, null);
        media.onDeviceEvent -= onDevice;
        Assert.Equal(2, changes);
        Assert.Equal("", media.getOutputDevice());
        Assert.Equal("", media.getInputDevice());
    }
}
