/*
 * Wraps the process-wide MediaLib.MediaWrapper as a lazily created singleton. It adds a lock,
 * settings from MediaInfo and re-raising of the wrapper's events. init loads the MediaInfo
 * settings, initializes the wrapper with the configured devices, pushes ringer and
 * processing-module settings, and subscribes this instance's fire methods to the wrapper's events.
 * start then binds media to the selected network address. Most other methods lock this instance
 * and forward one call to the wrapper, so callers on different threads are serialized here.
 * shutdown removes the subscriptions before shutting the wrapper down, and restart chains
 * shutdown, init and start.
 */
#pragma warning disable 108, 114, 1591

namespace App {
    using System;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using MediaLib;
    using System.Runtime.InteropServices;
    using NLog;
    using msclr;
    using System.Reflection;

    /// <summary>
    /// Implements IDisposable only to run releaseResources from Dispose. The wrapper is not shut
    /// down and events are not detached here; that is shutdown's job and must be called on its own.
    /// </summary>
    internal class Media : System.IDisposable {

        #region - Members -

        /// <summary>
        /// The single instance handed out by getInstance. It stays null until the first getInstance
        /// call, and testAudioDevices checks it so that it does nothing before then.
        /// </summary>
        private static App.Media ourInstance = null;

        /// <summary>
        /// Settings loaded by init and reloaded in place by updateData. It is null until init runs,
        /// so setModules, setRingerData, updateData and the set...Device methods need init to have
        /// run first.
        /// </summary>
        private MediaInfo myMediaInfo = null;

        /// <summary>
        /// Passed to the wrapper as the single-shot flag on each startRing call. It is false from
        /// the constructor until setSingleShot changes it.
        /// </summary>
        private bool mySingleShot;

        /// <summary>
        /// Remembered from init so that restart can call init again with the same value.
        /// </summary>
        private bool mySilentMode;

        /// <summary>
        /// Only stored by useSecureConnection and read back by isSecureConnectionUsed. startVoice
        /// does not read it and takes its own secureMedia argument instead.
        /// </summary>
        private bool mySecureConnection;

        /// <summary>
        /// Shared logger for the class, created in the static constructor.
        /// </summary>
        public static NLog.Logger ourLogger;

        /// <summary>
        /// The wrapper's default device id, copied once in the static constructor and exposed here
        /// as uint.
        /// </summary>
        public static uint DEFAULT_DEVICE;

        public static int MONITOR_TIMEOUT;
        #endregion

        public class MonitorException : ApplicationException {

            public MonitorException(string err) : 
                    base(err) {
            }
        }

        /// <summary>
        /// The bool parameters of these delegates are marshalled as one-byte values. fireHook and
        /// the other fire methods have the same shapes, so init can wrap them in the wrapper's own
        /// handler types and subscribe them.
        /// </summary>
        public delegate void HookHandler([MarshalAs(UnmanagedType.U1)] bool hook);

        public delegate void SpeakerHandler();

        public delegate void MuteHandler([MarshalAs(UnmanagedType.U1)] bool mute);

        public delegate void DeviceHandler();

        public delegate void MixerHandler(int levelIn, int levelOut);

        public delegate void VoiceHandler([MarshalAs(UnmanagedType.U1)] bool on);

        public delegate void RecordHandler([MarshalAs(UnmanagedType.U1)] bool on);

        /// <summary>
        /// The timestamp arrives typed as ValueType, so it is boxed and handlers must cast or unbox
        /// it to its actual type before use.
        /// </summary>
        public delegate void RecordStartHandler(string filename, System.ValueType dateTime);

        public delegate void VolumeHandler(int level);

        public delegate void SrtpActivationHandler([MarshalAs(UnmanagedType.U1)] bool srtpActive);

        /// <summary>
        /// Runs once before the first use of Media, so the logger and DEFAULT_DEVICE are ready even
        /// for static calls such as testAudioDevices. Because DEFAULT_DEVICE is read from the
        /// wrapper here, touching Media at all loads MediaLib.
        /// </summary>
        static Media() {
            MONITOR_TIMEOUT = 100;
            ourLogger = NLog.LogManager.GetCurrentClassLogger();
            Media.DEFAULT_DEVICE = ((uint)(MediaLib.MediaWrapper.DEFAULT_DEVICE));
        }

        /// <summary>
        /// Private, so instances come only from getInstance. Both flags start false, which makes
        /// startRing non-single-shot until setSingleShot is called.
        /// </summary>
        private Media() {
            mySingleShot = false;
            this.mySilentMode = false;
        }

        #region - onKeypadEvent handler -

        /// <summary>
        /// Translates a wrapper keypad event into a key press for the MMI singleton. Digits, hash,
        /// star and the up, right and down keys are forwarded, and any other keypad value reaches
        /// default and is dropped. It runs on whatever thread the wrapper raises onKeypadEvent on.
        /// Unlike the other wrapper events, it is not re-raised as an event of this class.
        /// </summary>
        private void onKeypad(MediaLib.MediaWrapper.Keypad key) {
            switch (key) {
                case MediaLib.MediaWrapper.Keypad.Keypad0:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_0);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad1:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_1);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad2:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_2);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad3:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_3);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad4:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_4);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad5:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_5);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad6:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_6);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad7:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_7);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad8:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_8);
                    break;
                case MediaLib.MediaWrapper.Keypad.Keypad9:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.KEY_9);
                    break;
                case MediaLib.MediaWrapper.Keypad.KeypadHash:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.HASH);
                    break;
                case MediaLib.MediaWrapper.Keypad.KeypadStar:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.STAR);
                    break;
                // Only three navigation keys have cases. A new wrapper key needs its own case
                // here, or it falls through to default and nothing happens.
                case MediaLib.MediaWrapper.Keypad.KeypadUp:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.UP);
                    break;
                case MediaLib.MediaWrapper.Keypad.KeypadRight:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.RIGHT);
                    break;
                case MediaLib.MediaWrapper.Keypad.KeypadDown:
                    GarlaviaMMI.getInstance().executeKey(KeyCode.DOWN);
                    break;
                default: break;
            }
        }
        #endregion

        /// <summary>
        /// Checks the audio hardware against the saved settings and tells the user through a
        /// message box when they disagree. It reads a fresh MediaInfo instead of myMediaInfo, so it
        /// sees the saved settings even if updateData has not run. Example: inputCount 2 with
        /// outputCount 0 takes the else branch, logs a warning and shows the missing-device box.
        /// With 2 and 3 and an empty ringDevice, it shows the configuration-changed box instead.
        /// </summary>
        public static void testAudioDevices() {
            if (App.Media.ourInstance != null) {
                MediaInfo mediaInfo = new MediaInfo();
                mediaInfo.load();
                // Both counts come through this class's locked getters, which ask the wrapper for
                // the devices it currently sees.
                int inputCount = getInstance().getInputDeviceCount();
                int outputCount = getInstance().getOutputDeviceCount();
                if (((inputCount != 0) 
                            && (outputCount != 0))) {
                    // Any one of the three configured names being null or empty is enough to show
                    // the box. The names are not compared with the device names the wrapper lists.
                    if ((string.IsNullOrEmpty(mediaInfo.inputDevice) 
                                || (string.IsNullOrEmpty(mediaInfo.outputDevice) 
                                || string.IsNullOrEmpty(mediaInfo.ringDevice)))) {
                        App.Media.ourLogger.Info("Audio device configuration has changed");
                        System.Windows.Forms.MessageBox.Show(Ui.Language.getInstance().getString("Media.ConfigChanged"), Ui.Language.getInstance().getString("Media.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                else {
                    App.Media.ourLogger.Warn(("Missing audio device inputCount=" + (inputCount + (" outputCount=" + outputCount))));
                    System.Windows.Forms.MessageBox.Show(Ui.Language.getInstance().getString("Media.DeviceMissing"), Ui.Language.getInstance().getString("Media.Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                return;
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// The constructor only sets two flags, so creating the instance does not touch the
        /// wrapper.
        /// </summary>
        public static App.Media getInstance() {
            if ((App.Media.ourInstance == null)) {
                App.Media.ourInstance = new App.Media();
            }
            return App.Media.ourInstance;
        }

        private void releaseResources() {
        }

        /// <summary>
        /// Relayed from the wrapper's onHookEvent through fireHook once init has run. Handlers run
        /// on whatever thread the wrapper raises its event on.
        /// </summary>
        public event App.Media.HookHandler onHookEvent;

        /// <summary>
        /// The raise_ and fire methods of each event do the same thing. Copying the delegate into a
        /// local before the null check means a subscriber removed between the check and the call
        /// cannot make the invocation hit null.
        /// </summary>
        protected void raise_onHookEvent([MarshalAs(UnmanagedType.U1)] bool value0) {
            App.Media.HookHandler handler = this.onHookEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        /// <summary>
        /// This public form is the one init subscribes to the wrapper's onHookEvent and shutdown
        /// removes again, so its signature must stay compatible with the wrapper's HookHandler.
        /// </summary>
        public void fireHook([MarshalAs(UnmanagedType.U1)] bool hook) {
            App.Media.HookHandler handler = this.onHookEvent;
            if ((handler != null)) {
                handler(hook);
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onSpeakerEvent through fireSpeaker. It carries no data, so
        /// handlers must query state themselves.
        /// </summary>
        public event App.Media.SpeakerHandler onSpeakerEvent;

        protected void raise_onSpeakerEvent() {
            App.Media.SpeakerHandler handler = this.onSpeakerEvent;
            if ((handler != null)) {
                handler();
            }
        }

        /// <summary>
        /// Subscribed by init to the wrapper's onSpeakerEvent and removed by shutdown.
        /// </summary>
        public void fireSpeaker() {
            App.Media.SpeakerHandler handler = this.onSpeakerEvent;
            if ((handler != null)) {
                handler();
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onMuteEvent through fireMute. setMute on this class does not
        /// raise it directly.
        /// </summary>
        public event App.Media.MuteHandler onMuteEvent;

        protected void raise_onMuteEvent([MarshalAs(UnmanagedType.U1)] bool value0) {
            App.Media.MuteHandler handler = this.onMuteEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        /// <summary>
        /// Subscribed by init to the wrapper's onMuteEvent and removed by shutdown.
        /// </summary>
        public void fireMute([MarshalAs(UnmanagedType.U1)] bool mute) {
            App.Media.MuteHandler handler = this.onMuteEvent;
            if ((handler != null)) {
                handler(mute);
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onDeviceEvent through fireDevice. It carries no data;
        /// handlers can call the device count and name getters to see what changed.
        /// </summary>
        public event App.Media.DeviceHandler onDeviceEvent;

        protected void raise_onDeviceEvent() {
            App.Media.DeviceHandler handler = this.onDeviceEvent;
            if ((handler != null)) {
                handler();
            }
        }

        /// <summary>
        /// Subscribed by init to the wrapper's onDeviceEvent and removed by shutdown.
        /// </summary>
        public void fireDevice() {
            App.Media.DeviceHandler handler = this.onDeviceEvent;
            if ((handler != null)) {
                handler();
            }
        }

        /// <summary>
        /// Carries the input level first and the output level second. fireMixer passes both through
        /// unchanged, with no scaling or range check.
        /// </summary>
        public event App.Media.MixerHandler onMixerEvent;

        protected void raise_onMixerEvent(int value0, int value1) {
            App.Media.MixerHandler handler = this.onMixerEvent;
            if ((handler != null)) {
                handler(value0, value1);
            }
        }

        public void fireMixer(int levelIn, int levelOut) {
            App.Media.MixerHandler handler = this.onMixerEvent;
            if ((handler != null)) {
                handler(levelIn, levelOut);
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onVoiceEvent through fireVoice, with the on flag passed
        /// through as received.
        /// </summary>
        public event App.Media.VoiceHandler onVoiceEvent;

        protected void raise_onVoiceEvent([MarshalAs(UnmanagedType.U1)] bool value0) {
            App.Media.VoiceHandler handler = this.onVoiceEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        public void fireVoice([MarshalAs(UnmanagedType.U1)] bool on) {
            App.Media.VoiceHandler handler = this.onVoiceEvent;
            if ((handler != null)) {
                handler(on);
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onRecordEvent through fireRecord.
        /// </summary>
        public event App.Media.RecordHandler onRecordEvent;

        protected void raise_onRecordEvent([MarshalAs(UnmanagedType.U1)] bool value0) {
            App.Media.RecordHandler handler = this.onRecordEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        public void fireRecord([MarshalAs(UnmanagedType.U1)] bool on) {
            App.Media.RecordHandler handler = this.onRecordEvent;
            if ((handler != null)) {
                handler(on);
            }
        }

        /// <summary>
        /// Relayed from the wrapper's onRecordStartEvent through fireRecordStart, with the file
        /// name and the boxed timestamp passed through as received.
        /// </summary>
        public event App.Media.RecordStartHandler onRecordStartEvent;

        protected void raise_onRecordStartEvent(string value0, System.ValueType value1) {
            App.Media.RecordStartHandler handler = this.onRecordStartEvent;
            if ((handler != null)) {
                handler(value0, value1);
            }
        }

        public void fireRecordStart(string filename, System.ValueType dateTime) {
            App.Media.RecordStartHandler handler = this.onRecordStartEvent;
            if ((handler != null)) {
                handler(filename, dateTime);
            }
        }

        /// <summary>
        /// init wires the wrapper's volume events to fireInputVolume and fireOutputVolume only when
        /// MileTraContext reports silent mode. In other runs, these two events are raised only by
        /// direct calls to those methods.
        /// </summary>
        public event App.Media.VolumeHandler onInputVolumeEvent;

        protected void raise_onInputVolumeEvent(int value0) {
            App.Media.VolumeHandler handler = this.onInputVolumeEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        /// <summary>
        /// Same wiring rule as onInputVolumeEvent, tied to MileTraContext's silent mode.
        /// </summary>
        public event App.Media.VolumeHandler onOutputVolumeEvent;

        protected void raise_onOutputVolumeEvent(int value0) {
            App.Media.VolumeHandler handler = this.onOutputVolumeEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        public void fireInputVolume(int level) {
            App.Media.VolumeHandler handler = this.onInputVolumeEvent;
            if ((handler != null)) {
                handler(level);
            }
        }

        public void fireOutputVolume(int level) {
            App.Media.VolumeHandler handler = this.onOutputVolumeEvent;
            if ((handler != null)) {
                handler(level);
            }
        }

        /// <summary>
        /// init subscribes no wrapper event to fireSrtpActivation, so this event is raised only
        /// when code calls fireSrtpActivation or raise_onSrtpActivationEvent.
        /// </summary>
        public event App.Media.SrtpActivationHandler onSrtpActivationEvent;

        protected void raise_onSrtpActivationEvent([MarshalAs(UnmanagedType.U1)] bool value0) {
            App.Media.SrtpActivationHandler handler = this.onSrtpActivationEvent;
            if ((handler != null)) {
                handler(value0);
            }
        }

        public void fireSrtpActivation([MarshalAs(UnmanagedType.U1)] bool srtpActive) {
            App.Media.SrtpActivationHandler handler = this.onSrtpActivationEvent;
            if ((handler != null)) {
                handler(srtpActive);
            }
        }

        /// <summary>
        /// Loads settings and brings up the wrapper in a fixed order. The MediaInfo is created and
        /// loaded first because the wrapper's init needs its device names. setRingerData and
        /// setModules read myMediaInfo, so they must follow. The event subscriptions come last.
        /// Each call adds another set of subscriptions, so without shutdown in between, each
        /// wrapper event would reach these handlers twice. restart keeps that pairing.
        /// </summary>
        public unsafe void init([MarshalAs(UnmanagedType.U1)] bool silentMode) {
            App.MediaInfo mediaInfo;
            App.MediaInfo local_app_MediaInfo;
            {
                // The lock object takes a lock on this instance when constructed and releases it
                // when disposed. The flag records whether the body finished. If the body threw,
                // the finally block releases the lock before the exception leaves. If it finished,
                // the finally block skips and the Dispose after it releases the lock. Either way
                // the lock is released once. Every locked method below uses the same pattern.
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    this.mySilentMode = silentMode;
                    // A new MediaInfo replaces any earlier one on each init, so restart picks up
                    // whatever load returns at that moment.
                    local_app_MediaInfo = new App.MediaInfo();
                    this.myMediaInfo = local_app_MediaInfo;
                    local_app_MediaInfo.load();
                    mediaInfo = this.myMediaInfo;
                    // silentMode reaches the wrapper here as well as being stored in mySilentMode
                    // for restart.
                    MediaLib.MediaWrapper.getInstance().init(mediaInfo.inputDevice, mediaInfo.outputDevice, mediaInfo.ringDevice, mediaInfo.useDirectSound, mediaInfo.toneCorrectionP, silentMode);
                    // setRingerData and setModules lock this instance again while init already
                    // holds it. The lock is re-entrant on the same thread, so these nested calls
                    // do not block.
                    this.setRingerData();
                    this.setModules();
                    // The busy light as the settings left it (Settings applies later changes).
                    if (!silentMode) MediaLib.MediaWrapper.getInstance().setVisualSignalling(Common.Properties.getProperty(Common.Properties.UI_KEY, Ui.SettingsKeys.UseVisualSignalling, Ui.SettingsKeys.UseVisualSignalling_Default).toBool());
                    // Fresh delegate instances work for both += here and -= in shutdown because
                    // delegates compare equal when they have the same target and method. No
                    // references need to be kept.
                    MediaLib.MediaWrapper.getInstance().onHookEvent += new MediaLib.MediaWrapper.HookHandler(this.fireHook);
                    MediaLib.MediaWrapper.getInstance().onSpeakerEvent += new MediaLib.MediaWrapper.SpeakerHandler(this.fireSpeaker);
                    MediaLib.MediaWrapper.getInstance().onMuteEvent += new MediaLib.MediaWrapper.MuteHandler(this.fireMute);
                    MediaLib.MediaWrapper.getInstance().onDeviceEvent += new MediaLib.MediaWrapper.DeviceHandler(this.fireDevice);
                    MediaLib.MediaWrapper.getInstance().onMixerEvent += new MediaLib.MediaWrapper.MixerHandler(this.fireMixer);
                    MediaLib.MediaWrapper.getInstance().onVoiceEvent += new MediaLib.MediaWrapper.VoiceHandler(this.fireVoice);
                    MediaLib.MediaWrapper.getInstance().onRecordEvent += new MediaLib.MediaWrapper.RecordHandler(this.fireRecord);
                    MediaLib.MediaWrapper.getInstance().onRecordStartEvent += new MediaLib.MediaWrapper.RecordStartHandler(this.fireRecordStart);
                    MediaLib.MediaWrapper.getInstance().onKeypadEvent += new MediaLib.MediaWrapper.KeypadHandler(this.onKeypad);
                    // This checks MileTraContext's silent mode, not the silentMode argument.
                    // shutdown uses the same check, so the volume subscriptions are removed only
                    // if that check gives the same answer at shutdown time.
                    if ((MileTraContext.getSilentMode() == true)) {
                        MediaLib.MediaWrapper.getInstance().onInputVolumeEvent += new MediaLib.MediaWrapper.VolumeHandler(this.fireInputVolume);
                        MediaLib.MediaWrapper.getInstance().onOutputVolumeEvent += new MediaLib.MediaWrapper.VolumeHandler(this.fireOutputVolume);
                    }
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Starts the wrapper on the address that Network reports as selected. restart calls it
        /// after init, and a standalone call reads myMediaInfo nowhere, so only the address is
        /// passed.
        /// </summary>
        public void start() {
            @lock @synchronized;
            {
                @synchronized = new @lock(this);
                bool unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().start(App.Network.getInstance().getSelectedIpAddress());
                    unknown = true;
                }
                finally {
                    if (!unknown) {
                        ((System.IDisposable)(@synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(@synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Pushes useAec, useAgc, useNr, useVad and usePassband from myMediaInfo to the wrapper in
        /// that order. updateData reloads myMediaInfo but does not call this, so changed module
        /// settings take effect only when this method is called or init runs again.
        /// </summary>
        public void setModules() {
            App.MediaInfo mediaInfo;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    mediaInfo = this.myMediaInfo;
                    MediaLib.MediaWrapper.getInstance().setModules(mediaInfo.useAec, mediaInfo.useAgc, mediaInfo.useNr, mediaInfo.useVad, mediaInfo.usePassband);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Detaches each handler that init attached, in the same order, and only then shuts the
        /// wrapper down. As a result, events the wrapper raises while shutting down are no longer
        /// relayed through this instance.
        /// </summary>
        public void shutdown() {
            @lock local_synchronized;
            {
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().onHookEvent -= new MediaLib.MediaWrapper.HookHandler(this.fireHook);
                    MediaLib.MediaWrapper.getInstance().onSpeakerEvent -= new MediaLib.MediaWrapper.SpeakerHandler(this.fireSpeaker);
                    MediaLib.MediaWrapper.getInstance().onMuteEvent -= new MediaLib.MediaWrapper.MuteHandler(this.fireMute);
                    MediaLib.MediaWrapper.getInstance().onDeviceEvent -= new MediaLib.MediaWrapper.DeviceHandler(this.fireDevice);
                    MediaLib.MediaWrapper.getInstance().onMixerEvent -= new MediaLib.MediaWrapper.MixerHandler(this.fireMixer);
                    MediaLib.MediaWrapper.getInstance().onVoiceEvent -= new MediaLib.MediaWrapper.VoiceHandler(this.fireVoice);
                    MediaLib.MediaWrapper.getInstance().onRecordEvent -= new MediaLib.MediaWrapper.RecordHandler(this.fireRecord);
                    MediaLib.MediaWrapper.getInstance().onRecordStartEvent -= new MediaLib.MediaWrapper.RecordStartHandler(this.fireRecordStart);
                    MediaLib.MediaWrapper.getInstance().onKeypadEvent -= new MediaLib.MediaWrapper.KeypadHandler(this.onKeypad);
                    // Must use the same condition as init so that the two volume handlers are
                    // removed exactly when they were added.
                    if ((MileTraContext.getSilentMode() == true)) {
                        MediaLib.MediaWrapper.getInstance().onInputVolumeEvent -= new MediaLib.MediaWrapper.VolumeHandler(this.fireInputVolume);
                        MediaLib.MediaWrapper.getInstance().onOutputVolumeEvent -= new MediaLib.MediaWrapper.VolumeHandler(this.fireOutputVolume);
                    }
                    MediaLib.MediaWrapper.getInstance().shutdown();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Each of the three steps takes and releases the lock on its own, so another thread can
        /// call in between, for example after shutdown and before init, while the wrapper is down.
        /// init reuses mySilentMode from the previous init.
        /// </summary>
        public void restart() {
            this.shutdown();
            this.init(this.mySilentMode);
            this.start();
        }

        /// <summary>
        /// Sends the ringer setting to the wrapper, falling back to no file when the configured
        /// ring file is missing. Example: a ringFilename for a deleted file with useFileRingtone
        /// true gives filename "" and music false, so the wrapper gets disableRinger, false, "".
        /// File.Exists also returns false for a null or empty path, so those cases take the same
        /// fallback.
        /// </summary>
        public void setRingerData() {
            string filename;
            bool music;
            App.MediaInfo mediaInfo;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    mediaInfo = this.myMediaInfo;
                    filename = mediaInfo.ringFilename;
                    music = mediaInfo.useFileRingtone;
                    if ((File.Exists(filename) == false)) {
                        filename = "";
                        music = false;
                    }
                    // disableRinger is read from myMediaInfo directly and passed through
                    // regardless of the file check.
                    MediaLib.MediaWrapper.getInstance().setRingerData(this.myMediaInfo.disableRinger, music, filename);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Reloads the existing MediaInfo in place and re-sends only the ringer data. Device and
        /// module changes in the reloaded settings reach the wrapper only through setInputDevice,
        /// setOutputDevice, setRingDevice, setModules or another init.
        /// </summary>
        public void updateData() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    this.myMediaInfo.load();
                    this.setRingerData();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Only stores the flag; nothing in this class changes its media handling because of it.
        /// </summary>
        public void useSecureConnection([MarshalAs(UnmanagedType.U1)] bool secure) {
            this.mySecureConnection = secure;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool isSecureConnectionUsed() {
            return this.mySecureConnection;
        }

        /// <summary>
        /// The device queries go straight to the wrapper under the lock. The counts reflect the
        /// wrapper's view at call time, not the saved settings.
        /// </summary>
        public int getOutputDeviceCount() {
            int retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getOutputDeviceCount();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// deviceId is passed through without checks here, so its valid range is whatever the
        /// wrapper accepts, presumably 0 up to getOutputDeviceCount minus one.
        /// </summary>
        public string getOutputDeviceName(int deviceId) {
            string retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getOutputDeviceName(deviceId);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        public int getInputDeviceCount() {
            int retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getInputDeviceCount();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Same pass-through as getOutputDeviceName, for the input side and getInputDeviceCount.
        /// </summary>
        public string getInputDeviceName(int deviceId) {
            string retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getInputDeviceName(deviceId);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Applies the outputDevice name and useDirectSound flag currently held in myMediaInfo. It
        /// does not reload settings, so call updateData first if the saved settings may have
        /// changed.
        /// </summary>
        public void setOutputDevice() {
            App.MediaInfo mediaInfo;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    mediaInfo = this.myMediaInfo;
                    MediaLib.MediaWrapper.getInstance().setOutputDevice(mediaInfo.outputDevice, mediaInfo.useDirectSound);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Asks the wrapper for the device in use rather than reading myMediaInfo, so the result
        /// reflects what the wrapper actually applied.
        /// </summary>
        public string getOutputDevice() {
            string retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getOutputDevice();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Applies inputDevice with the same useDirectSound flag as the output and ring devices,
        /// read from the current myMediaInfo without reloading.
        /// </summary>
        public void setInputDevice() {
            App.MediaInfo mediaInfo;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    mediaInfo = this.myMediaInfo;
                    MediaLib.MediaWrapper.getInstance().setInputDevice(mediaInfo.inputDevice, mediaInfo.useDirectSound);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        public string getInputDevice() {
            string retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getInputDevice();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Applies ringDevice and useDirectSound from the current myMediaInfo. A ring file chosen
        /// in setRingerData plays through the device set here.
        /// </summary>
        public void setRingDevice() {
            App.MediaInfo mediaInfo;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    mediaInfo = this.myMediaInfo;
                    MediaLib.MediaWrapper.getInstance().setRingDevice(mediaInfo.ringDevice, mediaInfo.useDirectSound);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Reports the wrapper's current ring device, not the saved one.
        /// </summary>
        public string getRingDevice() {
            string retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getRingDevice();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Volume values pass through unchanged in both directions; this class applies no range
        /// check or clamping.
        /// </summary>
        public int getInputVolume() {
            int retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getInputVolume();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Setting a volume here does not raise onInputVolumeEvent itself; that event comes only
        /// from the wrapper, through fireInputVolume.
        /// </summary>
        public void setInputVolume(int volume) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setInputVolume(volume);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        public int getOutputVolume() {
            int retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getOutputVolume();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        public void setOutputVolume(int volume) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setOutputVolume(volume);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Ring volume has no relay event in this class, unlike the input and output volumes.
        /// </summary>
        public int getRingVolume() {
            int retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getRingVolume();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        public void setRingVolume(int volume) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setRingVolume(volume);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Reads the mute state from the wrapper under the lock; no copy of the state is kept here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool getMute() {
            bool retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().getMute();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Forwards the new state. Any onMuteEvent that follows comes from the wrapper through
        /// fireMute, not from this method.
        /// </summary>
        public void setMute([MarshalAs(UnmanagedType.U1)] bool mute) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setMute(mute);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Forwards the link flag to the wrapper under the lock.
        /// </summary>
        public void setLink([MarshalAs(UnmanagedType.U1)] bool link) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setLink(link);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// tone and base go through unchanged. The single-shot flag comes from mySingleShot, so
        /// setSingleShot must be called before startRing for a change to apply to that ring.
        /// </summary>
        public void startRing(int tone, int @base) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().startRing(tone, @base, this.mySingleShot);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Stops the ring started by startRing; a ring test is stopped by stopRingTest instead.
        /// </summary>
        public void stopRing() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().stopRing();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Takes its own single-shot flag, device id and file name and does not read mySingleShot
        /// or myMediaInfo. A test can therefore use values that are not yet in the saved settings.
        /// </summary>
        public void startRingTest(int ringTone, int @base, [MarshalAs(UnmanagedType.U1)] bool singleShot, int deviceId, string filename) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().startRingTest(ringTone, @base, singleShot, deviceId, filename);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        public void stopRingTest() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().stopRingTest();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Converts the call parameters to the wrapper's types before starting the media stream.
        /// peerAddress is treated as network byte order and swapped to host order. On a
        /// little-endian host, 0x0100007F becomes 0x7F000001, and the casts to int and back keep
        /// the bit pattern. codec, frameLength and eventPayloadType widen from byte to ushort
        /// without change.
        /// </summary>
        public void startVoice(uint peerAddress, ushort peerPort, ushort localPort, byte codec, byte frameLength, [MarshalAs(UnmanagedType.U1)] bool eventSupported, byte eventPayloadType, [MarshalAs(UnmanagedType.U1)] bool secureMedia, ushort authEncrySuite, string localKey, string remoteKey) {
            uint authTagType;
            uint encryptySuite;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    // Both start at 0, so an authEncrySuite outside 0 to 2 reaches the wrapper
                    // with 0 for both values.
                    authTagType = 0;
                    encryptySuite = 0;
                    // 0 selects HMAC_SHA1_80 with AES_CM_128, 1 selects HMAC_SHA1_32 with
                    // AES_CM_128, and 2 selects HMAC_SHA1_80 with AES_F8_128. The pair is computed
                    // and passed even when secureMedia is false.
                    switch (authEncrySuite) {
                        case 0:
                            authTagType = MediaLib.MediaWrapper.AUTHENTICATION_ALGORITHM_HMAC_SHA1_80;
                            encryptySuite = MediaLib.MediaWrapper.ENCRYPTION_ALGORITHM_AES_CM_128;
                            break;
                        case 1:
                            authTagType = MediaLib.MediaWrapper.AUTHENTICATION_ALGORITHM_HMAC_SHA1_32;
                            encryptySuite = MediaLib.MediaWrapper.ENCRYPTION_ALGORITHM_AES_CM_128;
                            break;
                        case 2:
                            authTagType = MediaLib.MediaWrapper.AUTHENTICATION_ALGORITHM_HMAC_SHA1_80;
                            encryptySuite = MediaLib.MediaWrapper.ENCRYPTION_ALGORITHM_AES_F8_128;
                            break;
                        default:
                            break;
                    }
                    MediaLib.MediaWrapper.getInstance().startVoice(((uint)(IPAddress.NetworkToHostOrder(((int)(peerAddress))))), peerPort, localPort, ((ushort)(codec)), ((ushort)(frameLength)), eventSupported, ((ushort)(eventPayloadType)), secureMedia, authTagType, encryptySuite, localKey, remoteKey);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Forwards to the wrapper under the lock; the statistics reported by getStatistics come
        /// from the wrapper after this as well.
        /// </summary>
        public void stopVoice() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().stopVoice();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// path and filename are passed separately and unchanged; the wrapper decides how they
        /// combine.
        /// </summary>
        public void startRecordVoice(string path, string filename) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().startRecordVoice(path, filename);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Forwards to the wrapper under the lock; any onRecordEvent that follows comes from the
        /// wrapper through fireRecord.
        /// </summary>
        public void stopRecordVoice() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().stopRecordVoice();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Returns the wrapper's result unchanged, so false means whatever the wrapper reports for
        /// a file it could not play.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool playFile(string filename) {
            bool retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().playFile(filename);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Registers tone under toneType with the wrapper. playTone and generateTone refer to tones
        /// by the same uint type.
        /// </summary>
        public void defineTone(uint toneType, MediaLib.ToneTable.Tone tone) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().defineTone(toneType, tone);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// singleShot and transparent are passed per call; mySingleShot is not used here.
        /// </summary>
        public void playTone(uint toneType, [MarshalAs(UnmanagedType.U1)] bool singleShot, [MarshalAs(UnmanagedType.U1)] bool transparent) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().playTone(toneType, singleShot, transparent);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Same arguments as playTone but forwarded to the wrapper's generateTone.
        /// </summary>
        public void generateTone(uint toneType, [MarshalAs(UnmanagedType.U1)] bool singleShot, [MarshalAs(UnmanagedType.U1)] bool transparent) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().generateTone(toneType, singleShot, transparent);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Lets settings changes after init reach the wrapper. init sends the saved value itself,
        /// but only when not in silent mode.
        /// </summary>
        public void setVisualSignalling([MarshalAs(UnmanagedType.U1)] bool enabled) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setVisualSignalling(enabled);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Forwards the presence flag to the wrapper under the lock.
        /// </summary>
        public void setPresence([MarshalAs(UnmanagedType.U1)] bool active) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setPresence(active);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// A managed copy of the wrapper's call statistics, filled field by field by getStatistics.
        /// A field added here must also be copied there, or it stays at its default.
        /// </summary>
        public class Statistics {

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

        /// <summary>
        /// Builds a new object on each call and fills it while the lock is held. The caller gets a
        /// snapshot it owns, and later wrapper activity does not change it.
        /// </summary>
        public App.Media.Statistics getStatistics() {
            App.Media.Statistics statistics;
            MediaLib.MediaWrapper.Statistics mediaWrapperStatistics;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    statistics = new App.Media.Statistics();
                    mediaWrapperStatistics = MediaLib.MediaWrapper.getInstance().getStatistics();
                    statistics.active = mediaWrapperStatistics.active;
                    statistics.bytesReceived = mediaWrapperStatistics.bytesReceived;
                    statistics.bytesSent = mediaWrapperStatistics.bytesSent;
                    statistics.jitter = mediaWrapperStatistics.jitter;
                    statistics.latePackets = mediaWrapperStatistics.latePackets;
                    statistics.latency = mediaWrapperStatistics.latency;
                    statistics.lostPackets = mediaWrapperStatistics.lostPackets;
                    statistics.outOfOrderPackets = mediaWrapperStatistics.outOfOrderPackets;
                    statistics.receivedPackets = mediaWrapperStatistics.receivedPackets;
                    statistics.sentPackets = mediaWrapperStatistics.sentPackets;
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return statistics;
            }
        }

        /// <summary>
        /// The value is passed through unchanged, with no range check here.
        /// </summary>
        public void setTos(uint tos) {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    MediaLib.MediaWrapper.getInstance().setTos(tos);
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return;
            }
        }

        /// <summary>
        /// Not locked. It only changes the flag read by later startRing calls and does not affect a
        /// ring already playing.
        /// </summary>
        public void setSingleShot([MarshalAs(UnmanagedType.U1)] bool singleShot) {
            this.mySingleShot = singleShot;
        }

        /// <summary>
        /// Asks the wrapper under the lock; no RTP state is cached in this class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isRtpActive() {
            bool retVal;
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    retVal = MediaLib.MediaWrapper.getInstance().isRtpActive();
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return retVal;
            }
        }

        /// <summary>
        /// Takes and releases the lock without calling the wrapper, and returns false in every
        /// case.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool handleDeviceRemoved() {
            {
                @lock local_synchronized;
                local_synchronized = new @lock(this);
                bool local_unknown = false;
                try {
                    local_unknown = true;
                }
                finally {
                    if (!local_unknown) {
                        ((System.IDisposable)(local_synchronized)).Dispose();
                    }
                }
                ((System.IDisposable)(local_synchronized)).Dispose();
                return false;
            }
        }

        /// <summary>
        /// Only the explicit path, with disposing true, calls releaseResources; with false, nothing
        /// runs.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if ((disposing != false)) {
                this.releaseResources();
            }
        }

        /// <summary>
        /// Runs the disposing path and then suppresses finalization.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
