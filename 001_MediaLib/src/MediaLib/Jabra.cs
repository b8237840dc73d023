/*
 * Connects a headset through the Jabra HID telephony library to the HandsetInterface contract and
 * passes its buttons on to MediaWrapper. init creates the device and integration services, takes
 * the first available device, locks it, puts it on hook and registers as a client. After that,
 * linkDevice and unlinkDevice set the hook state while MediaWrapper's mixer event processing is
 * paused. Button presses flow from the device's ButtonInput event into onButtonEvent, which turns
 * them into speaker, mute and keypad calls on MediaWrapper. Most methods run under one static
 * lock, and most catch exceptions and log them at debug level instead of rethrowing.
 */
using System;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using System.Timers;
using System.Runtime.InteropServices;
using DriverLib;

using NLog;

using JabraHidTelephonyApi;

namespace MediaLib
{
    class Jabra : HandsetInterface, IDisposable
    {
        public Jabra()
        {
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                this.cleanup();
            }
        }

        /// <summary>
        /// Has no body, so Dispose leaves the device, its event handlers and the integration client
        /// in place; only shutdown, directly or through unplug, releases them.
        /// </summary>
        private void cleanup()
        {
        }

        /// <summary>
        /// Runs in two stages, so a failure reading the hook delay does not undo a device that is
        /// already connected. A failure in the first stage returns early with myStarted false.
        /// </summary>
        public override void init()
        {
            lock (ourLock)
            {
                try
                {
                    // The new random id goes to ConnectClient here and to DisconnectClient in
                    // shutdown, so myGuid must keep the same value between the two calls.
                    Guid guid = Guid.NewGuid();
                    this.myGuid = new Guid(guid.ToString());
                    JabraHidTelephonyApi.IDeviceService deviceService = JabraHidTelephonyApi.ServiceFactory.CreateDeviceService();
                    this.myDeviceService = deviceService;
                    deviceService.DeviceAdded += this.onDeviceAdded;
                    deviceService.DeviceRemoved += this.onDeviceRemoved;
                    // Takes the first device the service lists. If this or any other step in the
                    // block throws, the catch below logs it, leaves myStarted false and skips
                    // reading the hook delay.
                    this.myDevice = this.myDeviceService.AvailableDevices[0];
                    this.myDevice.ButtonInput += this.onButtonEvent;
                    this.myDevice.StateChanged += this.onStateEvent;
                    // shutdown checks IsLocked before calling Unlock on this device.
                    this.myDevice.Lock();
                    // Starts the device on hook, matching myLinkActive, which is false when init
                    // ends.
                    this.myDevice.SetHookState(false);
                    this.myIntegration = JabraHidTelephonyApi.ServiceFactory.CreateIntegrationService();
                    this.myIntegration.ConnectClient(this.myGuid, "TelviTec 2380ip", Assembly.GetExecutingAssembly().GetName().Version);
                    this.myIntegration.ClientState = ClientStateId.ActiveForegroundClient;
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra service not running=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 == null) ? null : ex3.ToString()));
                    this.myStarted = false;
                    return;
                }
                try
                {
                    // Reset first, so a missing key, a missing value or a failed conversion all
                    // leave a delay of 0 milliseconds, which linkDevice treats as no wait.
                    this.myHookDelay = 0U;
                    RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Elderix\\2380ip\\Media");
                    if (null != registryKey)
                    {
                        // The default of 0 is used when the key exists but has no HookDelay value.
                        // A value that Convert.ToUInt32 cannot turn into an unsigned number throws
                        // and lands in the catch below, and the delay stays 0.
                        object value = registryKey.GetValue("HookDelay", 0U);
                        if (value != null)
                        {
                            this.myHookDelay = Convert.ToUInt32(value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger2 = ourLogger;
                    string message2 = "Exception getting hook delay=";
                    Exception ex3 = ex2;
                    logger2.Debug(message2 + ((ex3 == null) ? null : ex3.ToString()));
                }
                // Reached whenever the device stage succeeded; the delay stage cannot prevent it.
                this.myStarted = true;
                this.myLinkActive = false;
                ourLogger.Debug("Jabra service connected");
            }
        }

        /// <summary>
        /// Event handlers are detached whenever a device is held, but the device field, the service
        /// handlers and the client connection are cleared only when init had succeeded. A second
        /// call after a successful one finds myDevice null and myStarted false, and does nothing.
        /// </summary>
        public override void shutdown()
        {
            lock (ourLock)
            {
                try
                {
                    if (this.myDevice != null)
                    {
                        this.myDevice.ButtonInput -= this.onButtonEvent;
                        this.myDevice.StateChanged -= this.onStateEvent;
                        if (this.myDevice.IsLocked)
                        {
                            this.myDevice.Unlock();
                        }
                    }
                    if (this.myStarted)
                    {
                        this.myDevice = null;
                        this.myStarted = false;
                        this.myDeviceService.DeviceAdded -= this.onDeviceAdded;
                        this.myDeviceService.DeviceRemoved -= this.onDeviceRemoved;
                        // Uses the same id that init passed to ConnectClient.
                        this.myIntegration.DisconnectClient(this.myGuid);
                        ourLogger.Debug("Jabra service disconnected");
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 == null) ? null : ex3.ToString()));
                }
            }
        }

        public override void unplug()
        {
            this.shutdown();
        }

        /// <summary>
        /// Takes the device off hook. With no device held, it only returns.
        /// </summary>
        public override void linkDevice()
        {
            lock (ourLock)
            {
                try
                {
                    if (this.myDevice != null)
                    {
                        ourLogger.Debug("Jabra driver linkDevice");
                        // myHookDelay is the registry HookDelay value in milliseconds. For
                        // example, a value of 250 pauses here for a quarter second before the hook
                        // changes. The sleep happens while ourLock is held, so locked calls on
                        // every instance wait as well.
                        uint num = this.myHookDelay;
                        if (num != 0U)
                        {
                            Thread.Sleep((int)num);
                        }
                        // Mixer event processing is off only while the flag and the hook state
                        // change. The finally turns it back on even when SetHookState throws, and
                        // that exception then reaches the outer catch and is logged.
                        MediaWrapper.getInstance().setMixerEventProcessing(false);
                        try
                        {
                            // Set before SetHookState, so a hook switch report from the device
                            // already compares equal in onButtonEvent and is not forwarded as a
                            // user action.
                            this.myLinkActive = true;
                            this.myDevice.SetHookState(true);
                        }
                        finally
                        {
                            MediaWrapper.getInstance().setMixerEventProcessing(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        /// <summary>
        /// Puts the device back on hook, like linkDevice in reverse but with no hook delay.
        /// </summary>
        public override void unlinkDevice()
        {
            lock (ourLock)
            {
                try
                {
                    if (this.myDevice != null)
                    {
                        ourLogger.Debug("Jabra driver unlinkDevice");
                        MediaWrapper.getInstance().setMixerEventProcessing(false);
                        try
                        {
                            // Cleared before the hook change for the same reason as in linkDevice:
                            // the device's own hook report of false then matches and is ignored.
                            this.myLinkActive = false;
                            this.myDevice.SetHookState(false);
                        }
                        finally
                        {
                            MediaWrapper.getInstance().setMixerEventProcessing(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        /// <summary>
        /// With singleshot, a one-second timer turns the ringer back off in ringTimeout. Each call
        /// makes a new timer, so a second singleshot call before the first fires stops and replaces
        /// the first.
        /// </summary>
        public override void ringer([MarshalAs(UnmanagedType.U1)]bool on, [MarshalAs(UnmanagedType.U1)]bool singleshot)
        {
            lock (ourLock)
            {
                try
                {
                    if (this.myDevice != null)
                    {
                        if (on && singleshot)
                        {
                            if (this.myRingTimer != null)
                            {
                                this.myRingTimer.Stop();
                                this.myRingTimer.Dispose();
                            }
                            this.myRingTimer = new System.Timers.Timer();
                            // AutoReset false makes the timer fire once, 1000 ms after Start,
                            // calling ringTimeout.
                            this.myRingTimer.AutoReset = false;
                            this.myRingTimer.Elapsed += this.ringTimeout;
                            this.myRingTimer.Interval = 1000.0;
                            this.myRingTimer.Start();
                        }
                        // Runs on every call while a device is held, so ringer(false) turns the
                        // ringer off at once. A pending singleshot timer keeps running and later
                        // calls SetRinger(false) again. ringer(true, false) rings until
                        // ringer(false).
                        this.myDevice.SetRinger(on);
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        public override void mute([MarshalAs(UnmanagedType.U1)]bool muted)
        {
            lock (ourLock)
            {
                try
                {
                    if (this.myDevice != null)
                    {
                        ourLogger.Debug("Jabra mute set=" + muted);
                        // A device whose ToString equals this literal never receives the mute
                        // change, though the request is still logged above. The comparison uses
                        // ToString, not Name.
                        if (this.myDevice.ToString() != "Jabra Link 370")
                        {
                            this.myDevice.SetMicrophoneMuted(muted);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        /// <summary>
        /// Does not take ourLock. Returns the device name while one is held, a fixed fallback when
        /// none is, and a separate error text if reading the name throws.
        /// </summary>
        public override string getName()
        {
            try
            {
                JabraHidTelephonyApi.IHidTelephonyDevice hidTelephonyDevice = this.myDevice;
                if (hidTelephonyDevice == null)
                {
                    return "Jabra";
                }
                return hidTelephonyDevice.Name;
            }
            catch (Exception ex)
            {
                Exception ex2 = ex;
                ourLogger.Debug("Jabra driver exception=" + ((ex2 != null) ? ex2.ToString() : null));
            }
            return "Jabra device error";
        }

        /// <summary>
        /// Reports whether init succeeded and shutdown has not run since. It stays true after
        /// onDeviceRemoved clears myDevice.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool isConnected()
        {
            return this.myStarted;
        }

        /// <summary>
        /// Handles a device that appears after init: it becomes the current device, gets the button
        /// and state handlers and is put on hook. Unlike init, this handler does not call Lock on
        /// the new device.
        /// </summary>
        public void onDeviceAdded(object sender, JabraHidTelephonyApi.DeviceAddedEventArgs args)
        {
            lock (ourLock)
            {
                try
                {
                    if (args.Device != null)
                    {
                        this.myDevice = args.Device;
                        this.myDevice.ButtonInput += this.onButtonEvent;
                        this.myDevice.StateChanged += this.onStateEvent;
                        // Set on hook regardless of myLinkActive, so a device added during a
                        // linked call stays on hook until the next linkDevice.
                        this.myDevice.SetHookState(false);
                        ourLogger.Debug(string.Concat(new object[]
                        {
                            "Jabra device attached=",
                            this.myDevice.Name,
                            " ",
                            this.myDevice.AudioDeviceName
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        /// <summary>
        /// Checks args.Device only for null, then detaches and clears the held myDevice.
        /// Afterwards, the methods that check myDevice do nothing until a device is added again.
        /// </summary>
        public void onDeviceRemoved(object sender, JabraHidTelephonyApi.DeviceRemovedEventArgs args)
        {
            lock (ourLock)
            {
                try
                {
                    if (args.Device != null)
                    {
                        ourLogger.Debug("Jabra device " + this.myDevice.Name + " detached");
                        this.myDevice.ButtonInput -= this.onButtonEvent;
                        this.myDevice.StateChanged -= this.onStateEvent;
                        this.myDevice = null;
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        /// <summary>
        /// Only a true flag acts: MediaWrapper is told the device changed, and then shutdown
        /// releases it. shutdown takes ourLock again, which works because a C# lock is reentrant
        /// for the thread that already holds it.
        /// </summary>
        public void onShutdown([MarshalAs(UnmanagedType.U1)]bool serverIsShuttingDown)
        {
            lock (ourLock)
            {
                ourLogger.Debug("Jabra service shutdown=" + serverIsShuttingDown);
                if (serverIsShuttingDown)
                {
                    MediaWrapper.getInstance().onDeviceChanged();
                    this.shutdown();
                }
            }
        }

        /// <summary>
        /// Runs from the device's event without taking ourLock. Each button is logged, then mapped
        /// to at most one MediaWrapper call; a null Value is ignored for every button.
        /// </summary>
        public void onButtonEvent(object sender, JabraHidTelephonyApi.ButtonInputEventArgs button)
        {
            try
            {
                ourLogger.Debug("Jabra button press=" + button.Button.ToString());
                switch (button.Button)
                {
                    // The hook switch is forwarded only when the reported state differs from
                    // myLinkActive. For example, after linkDevice sets myLinkActive to true, a
                    // report of true is dropped. A later report of false differs and calls
                    // fireSpeaker.
                    case ButtonId.HookSwitch:
                        bool? value = button.Value;
                        if (value != null)
                        {
                            if (value.GetValueOrDefault() != this.myLinkActive)
                            {
                                MediaWrapper.getInstance().fireSpeaker();
                            }
                        }
                        break;

                    // Mute passes both true and false values, so fireMute receives the device's
                    // mute state in either direction.
                    case ButtonId.Mute:
                        bool? value4 = button.Value;
                        if (value4 != null)
                        {
                            MediaWrapper.getInstance().fireMute(value4.GetValueOrDefault());
                        }
                        break;
                    // Redial and every key below fire only on true, so each press produces one
                    // keypad event and the false report is ignored.
                    case ButtonId.Redial:
                        bool? value6 = button.Value;
                        if (value6 != null)
                        {
                            if (value6.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.KeypadRedial);
                            }
                        }
                        break;
                    // Reject and end both produce the same KeypadRed event.
                    case ButtonId.RejectCall:
                    case ButtonId.EndCall:
                        bool? value8 = button.Value;
                        if (value8 != null)
                        {
                            if (value8.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.KeypadRed);
                            }
                        }
                        break;
                    // These buttons, and any button not listed, are logged but trigger nothing.
                    case ButtonId.Flash:
                    case ButtonId.SpeedDial:
                    case ButtonId.VoiceMail:
                        break;
                    case ButtonId.Key0:
                        bool? value10 = button.Value;
                        if (value10 != null)
                        {
                            if (value10.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad0);
                            }
                        }
                        break;
                    case ButtonId.Key1:
                        bool? value12 = button.Value;
                        if (value12 != null)
                        {
                            if (value12.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad1);
                            }
                        }
                        break;
                    case ButtonId.Key2:
                        bool? value14 = button.Value;
                        if (value14 != null)
                        {
                            if (value14.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad2);
                            }
                        }
                        break;
                    case ButtonId.Key3:
                        bool? value16 = button.Value;
                        if (value16 != null)
                        {
                            if (value16.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad3);
                            }
                        }
                        break;
                    case ButtonId.Key4:
                        bool? value18 = button.Value;
                        if (value18 != null)
                        {
                            if (value18.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad4);
                            }
                        }
                        break;
                    case ButtonId.Key5:
                        bool? value20 = button.Value;
                        if (value20 != null)
                        {
                            if (value20.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad5);
                            }
                        }
                        break;
                    case ButtonId.Key6:
                        bool? value22 = button.Value;
                        if (value22 != null)
                        {
                            if (value22.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad6);
                            }
                        }
                        break;
                    case ButtonId.Key7:
                        bool? value24 = button.Value;
                        if (value24 != null)
                        {
                            if (value24.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad7);
                            }
                        }
                        break;
                    case ButtonId.Key8:
                        bool? value26 = button.Value;
                        if (value26 != null)
                        {
                            if (value26.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad8);
                            }
                        }
                        break;
                    case ButtonId.Key9:
                        bool? value28 = button.Value;
                        if (value28 != null)
                        {
                            if (value28.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.Keypad9);
                            }
                        }
                        break;
                    case ButtonId.KeyStar:
                        bool? value30 = button.Value;
                        if (value30 != null)
                        {
                            if (value30.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.KeypadStar);
                            }
                        }
                        break;
                    case ButtonId.KeyPound:
                        bool? value32 = button.Value;
                        if (value32 != null)
                        {
                            if (value32.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.KeypadHash);
                            }
                        }
                        break;
                    case ButtonId.KeyClear:
                        bool? value34 = button.Value;
                        if (value34 != null)
                        {
                            if (value34.GetValueOrDefault())
                            {
                                MediaWrapper.getInstance().fireKeypad(MediaWrapper.Keypad.KeypadClear);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Exception ex2 = ex;
                Logger logger = ourLogger;
                string message = "Jabra driver exception=";
                Exception ex3 = ex2;
                logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
            }
        }

        /// <summary>
        /// Only the out-of-range state is acted on, and only by logging it.
        /// </summary>
        public void onStateEvent(object sender, JabraHidTelephonyApi.StateChangeEventArgs state)
        {
            try
            {
                if (state.State == StateId.OutOfRange)
                {
                    ourLogger.Debug("Jabra, device out of range");
                }
            }
            catch (Exception ex)
            {
                Exception ex2 = ex;
                Logger logger = ourLogger;
                string message = "Jabra driver exception=";
                Exception ex3 = ex2;
                logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
            }
        }

        /// <summary>
        /// Fires on a thread-pool thread, so it takes ourLock before touching any field. The field
        /// is cleared only if it still holds this timer; if ringer has already replaced it, the
        /// newer timer is kept. The ringer is turned off even if ringing had already stopped.
        /// </summary>
        private void ringTimeout(object source, System.Timers.ElapsedEventArgs e)
        {
            lock (ourLock)
            {
                try
                {
                    System.Timers.Timer timer = (System.Timers.Timer)source;
                    timer.Stop();
                    timer.Dispose();
                    if (this.myRingTimer == timer)
                    {
                        this.myRingTimer = null;
                    }
                    if (this.myDevice != null)
                    {
                        this.myDevice.SetRinger(false);
                    }
                }
                catch (Exception ex)
                {
                    Exception ex2 = ex;
                    Logger logger = ourLogger;
                    string message = "Jabra driver exception=";
                    Exception ex3 = ex2;
                    logger.Debug(message + ((ex3 != null) ? ex3.ToString() : null));
                }
            }
        }

        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        private JabraHidTelephonyApi.IDeviceService myDeviceService;
        private JabraHidTelephonyApi.IIntegrationService myIntegration;
        private Guid myGuid;
        /// <summary>
        /// Current device: null before init, after a successful shutdown and after a removal. Most
        /// device methods check it before acting.
        /// </summary>
        private JabraHidTelephonyApi.IHidTelephonyDevice myDevice;
        /// <summary>
        /// True only between a successful init and a shutdown. isConnected returns it, and shutdown
        /// uses it to decide whether to release the services.
        /// </summary>
        private bool myStarted;
        private System.Timers.Timer myRingTimer;
        /// <summary>
        /// Expected hook state, set by linkDevice and unlinkDevice and compared with hook switch
        /// reports in onButtonEvent.
        /// </summary>
        private bool myLinkActive;
        private uint myHookDelay;
        /// <summary>
        /// Static, so every Jabra instance serialises its locked methods against every other
        /// instance.
        /// </summary>
        private static object ourLock = new object();
    }
}
