/*
 * Adapts the Plantronics Spokes wrapper to the HandsetInterface driver API. Application calls such
 * as ringer, linkDevice, unlinkDevice and mute become Spokes call-state and audio-link requests,
 * and Spokes events come back as fireSpeakerEvent or fireMuteEvent calls. init must run first: it
 * reads a safe-mode flag from the registry, and that flag decides whether call answered/ended
 * events or dock and button events are subscribed; shutdown removes the same set. Event handlers
 * and the state-changing overrides take the static ourLock, and call progress lives in shared
 * flags and a call id that is only ever 0 or 1. Two one-shot 5-second timers delay ending a ring
 * and closing the audio link.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using Microsoft.Win32;
using NLog;

namespace DriverLib
{
    using Plantronics.UC.SpokesWrapper;
    
    public class SpokesDriver : HandsetInterface
    {

        /// <summary>
        /// Used both as the name passed to Connect and as the CallSource value that the call
        /// answered/ended handlers accept, so changing it affects both.
        /// </summary>
        private static string MY_APP_NAME = "MileTra"; // Constant used to identify this app when calling Spokes functions.

        /// <summary>
        /// Set to the wrapper singleton by init and cleared by shutdown; the other overrides
        /// dereference it without a null check.
        /// </summary>
        private Plantronics.UC.SpokesWrapper.Spokes m_spokes = null;
        /// <summary>
        /// Written only by multiLineStateChangedEventHandler and seeded by init; read by isVoip.
        /// </summary>
        private Plantronics.UC.SpokesWrapper.MultiLineStateFlags myMultiLineStates;
        /// <summary>
        /// Holds 0 (no call) or 1: getCallId raises it from 0 to 1, and init and unlinkDevice reset
        /// it to 0.
        /// </summary>
        private int myCallId;
        private bool myRingerOn;
        /// <summary>
        /// Set by linkDevice when a call id already exists, cleared by unlinkDevice. While set, it
        /// blocks the ring cool-down, the answered-event echo and link takedown.
        /// </summary>
        private bool myAnswering;
        private bool myIsConnected;

		private bool myMute;

        /// <summary>
        /// Loaded once by readSafeMode during init; it selects which Spokes events are subscribed
        /// and disables the button handlers' speaker events.
        /// </summary>
        private bool mySafeMode;
		
        private System.Timers.Timer m_Timer; // Timer for the ring cool down
        private System.Timers.Timer m_LinkTimer; // Cool down the link request

        /// <summary>
        /// Static, so all SpokesDriver instances share one lock.
        /// </summary>
        private static object ourLock = new object();

        public SpokesDriver()
        {
        }
        private void deviceHandler(object sender, Interop.Plantronics.COMDeviceListenerEventArgs e)
        {
            lock (ourLock)
            {
                NLog.LogManager.GetCurrentClassLogger().Info("Spokes Driver: Device event: " + e.ToString());
                // Only HeadsetButtonPressed is handled; every other device event type is logged
                // and ignored.
                switch (e.DeviceEventType)
                    {
                    // ANSWER BUTTON
                    case Interop.Plantronics.COMDeviceEventType.DeviceEventType_HeadsetButtonPressed:
                        // Proper way to do headset answer / reject with softphone 
                        fireSpeakerEvent();
                        break;
                    }
            }
        }

        /// <summary>
        /// Has a side effect: the first call after a reset assigns id 1. Any ringer, linkDevice or
        /// unlinkDevice call therefore makes myCallId &gt; 0, which later enables mute forwarding
        /// and the dock checks.
        /// </summary>
        private int getCallId()
        {
            if (myCallId==0)
            {
                myCallId++;
            }
            return myCallId;
        }
        private bool isVoip()
        {
            // True when the PC line is active and not held, or when no line (PC, desk phone,
            // mobile) is active at all. PCActive=true with PCHeld=true gives false, because the
            // second clause needs !PCActive. All three inactive gives true.
            return (myMultiLineStates.PCActive && !myMultiLineStates.PCHeld) || (!myMultiLineStates.PCActive && !myMultiLineStates.DeskphoneActive && !myMultiLineStates.MobileActive);
        }
        private bool isSafeMode()
        {
            return mySafeMode;
        }
        private void readSafeMode()
        {
            // Sets mySafeMode from the PlantronicsSafeMode value under the app's Media key in
            // HKCU. A missing key leaves safe mode off; a missing value is created as "0".
            string delimeter = "Software\\Elderix\\MileTra\\Media";
            string name = "PlantronicsSafeMode";
            // Opened writable because the value may be written back below. If the key does not
            // exist, this returns null and nothing is read.
            RegistryKey path = Registry.CurrentUser.OpenSubKey(delimeter, true);
            object value = null;

            mySafeMode = false;

            try
            {
                if (path != null)
                {
                    value = path.GetValue(name);
                    if (value!=null)
                    {
                        // Any stored value whose string form is not exactly "0" turns safe mode
                        // on. "1", "true" and an empty string all give true.
                        mySafeMode = !value.ToString().Equals("0");
                    }
                    else
                    {
                        // Seeds the value so it can be edited later; safe mode stays off for this
                        // run.
                        path.SetValue(name, "0");
                    }
                    path.Close();
                }
            }
            catch(System.Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn("Spokes Driver: readSafeMode " + e);
            }
            NLog.LogManager.GetCurrentClassLogger().Info("Spokes Driver: safeMode is " + mySafeMode);
        }

        public void callAnsweredEventHandler(object sender, CallAnsweredArgs e)
        {
            lock (ourLock)
            {
                // Only acts on events for this app's calls while a ring is in progress; answers of
                // other applications' calls are ignored.
                if (e.CallSource.Equals(MY_APP_NAME)&& myRingerOn)
                {
                    // linkDevice sets myAnswering when it answers a ringing call, so no speaker
                    // event is raised for that same answer.
                    if (myAnswering)
                    {
                        return;
                    }
                    fireSpeakerEvent();
                }
            }
        }

        public void callEndedEventHandler(object sender, CallEndedArgs e)
        {
            lock (ourLock)
            {
                if (e.CallSource.Equals(MY_APP_NAME))
                {
                    // With no call id there is no call of ours to end, so the event is dropped.
                    if (myCallId== 0)
                    {
                        Debug.WriteLine("return from callEndedHandler");
                        return;
                    }
                    fireSpeakerEvent();
                }
            }
        }

        public void dockedEventHandler(object sender, DockedStateArgs e)
        {
            lock (ourLock)
            {
                RegistryKey path = Registry.CurrentUser.OpenSubKey("Software\\Elderix\\MileTra\\Media");
                uint IgnoreDockEventFlag = 0;
                try
                {
                    // If the key is missing (path null) or the value is not numeric, the exception
                    // is swallowed and the flag stays 0, so dock events are handled.
                    IgnoreDockEventFlag = (uint)Convert.ToInt32(path.GetValue("IgnoreDockEvent"));
                }
                catch (System.Exception)
                {

                }
                if (IgnoreDockEventFlag == 1)
                {
                    Debug.WriteLine("return IgnoreDockEventFlag=1");
                    return;
                }
                // debug logging
                NLog.LogManager.GetCurrentClassLogger().Info("SPOKES_DEBUG " + MethodInfo.GetCurrentMethod().Name + " callId=" + myCallId + " isVoip=" + isVoip());

                // Docking raises a speaker event only during an established VoIP call: a call id
                // exists and the ringer is off.
                if (myCallId > 0 && isVoip() && !myRingerOn)
                {
                    fireSpeakerEvent();
                }
            }
        }
        
        public void undockedEventHandler(object sender, DockedStateArgs e)
        {
            lock (ourLock)
            {
                RegistryKey path = Registry.CurrentUser.OpenSubKey("Software\\Elderix\\MileTra\\Media");
                uint IgnoreDockEventFlag = 0;
                try
                {
                    IgnoreDockEventFlag = (uint)Convert.ToInt32(path.GetValue("IgnoreDockEvent"));
                }
                catch (System.Exception)
                {

                }
                if (IgnoreDockEventFlag == 1)
                {
                    Debug.WriteLine("return IgnoreDockEventFlag=1");
                    return;
                }
                // debug logging
                NLog.LogManager.GetCurrentClassLogger().Info("SPOKES_DEBUG " + MethodInfo.GetCurrentMethod().Name + " callId=" + myCallId + " isVoip=" + isVoip());

                // Undocking raises a speaker event when there is no call yet or a ring is in
                // progress, provided the active line counts as VoIP. A mid-call undock does not
                // fire.
                if (myCallId == 0 || myRingerOn)
                {
                    if (isVoip())
                    {
                        fireSpeakerEvent();
                    }
                }
            }
        }        

        public void muteChangedEventHandler(object sender, MuteChangedArgs e)
        {
            lock (ourLock)
            {
                // myMute is not changed here; only mute(), init and shutdown set it. A device mute
                // that already matches the app's state raises no event.
                if (myMute != e.m_muteon)
                {
                    fireMuteEvent(e.m_muteon);
                }
            }
        }
		
        public void buttonPressEventHandler(object sender, ButtonPressArgs e)
        {
            lock (ourLock)
            
            {
                switch (e.headsetButton)
                {
                    // ANSWER BUTTON
                    case Interop.Plantronics.DeviceHeadsetButton.HeadsetButton_Talk:
                        NLog.LogManager.GetCurrentClassLogger().Info("SPOKES_DEBUG " + MethodInfo.GetCurrentMethod().Name + " headsetButton= " + e.headsetButton + " " + e.audioType + " " + e.mute);

                        // Requires safe mode off, a VoIP line and an audio type other than NONE; a
                        // Talk press with no audio path raises nothing.
                        if (!isSafeMode() && isVoip() && e.audioType!=Interop.Plantronics.AudioType.AudioType_NONE)
                        {
                            // Proper way to do headset answer / reject with softphone 
                            Trace.TraceInformation("fire speaker");
                            fireSpeakerEvent();
                        }
                        break;
                }
            }
        }

        public void baseButtonPressEventHandler(object sender, BaseButtonPressArgs e)
        {
            lock (ourLock)
            {
                NLog.LogManager.GetCurrentClassLogger().Info("SPOKES_DEBUG " + MethodInfo.GetCurrentMethod().Name + " baseButton= " + e.baseButton);

                // Only the base VoipTalk button is handled; other base buttons are logged and
                // ignored.
                switch (e.baseButton)
                {
                    // ANSWER BUTTON
                    case Interop.Plantronics.DeviceBaseButton.BaseButton_VoipTalk:
                        // Proper way to do base answer / reject with softphone 
                        if (!isSafeMode() && isVoip())
                        {
                            fireSpeakerEvent();
                        }
                        break;
                }
            }
        }

        public void multiLineStateChangedEventHandler(object sender, MultiLineStateArgs e)
        {
            lock (ourLock)
            {
                // Replaces the cached state wholesale; isVoip reads the latest snapshot under the
                // same lock.
                myMultiLineStates = e.MultiLineState;
            }
        }

        /// <summary>
        /// Nested logger handed to the wrapper by init. Debug.WriteLine is compiled out unless
        /// DEBUG is defined, so release builds drop this output.
        /// </summary>
        public class DebugLogger : Plantronics.UC.SpokesWrapper.DebugLogger
        {
            void Plantronics.UC.SpokesWrapper.DebugLogger.DebugPrint(string methodname, string str)
            {
                // avoid performance issue with log
                Debug.WriteLine(methodname + " " + str);
            }
        }

        public override void init()
        {
            lock (ourLock)
            {
                // Must run before the subscriptions below, since mySafeMode selects which handlers
                // are attached.
                readSafeMode();

                myCallId = 0;
                myRingerOn = false;
                myAnswering = false;

                myMute = false;

				m_spokes = Plantronics.UC.SpokesWrapper.Spokes.Instance;
                // Seeds a state that makes isVoip true until the first MultiLineStateChanged event
                // arrives.
                myMultiLineStates.PCActive = true;
                myMultiLineStates.PCHeld = false;

                m_spokes.SetLogger(new DebugLogger());
                // Safe mode subscribes only call answered/ended events; otherwise dock and button
                // events are used. Mute and multi-line events are attached in both modes.
                if (isSafeMode())
                {
                    m_spokes.CallAnswered += new Spokes.CallAnsweredEventHandler(callAnsweredEventHandler);
                    m_spokes.CallEnded += new Spokes.CallEndedEventHandler(callEndedEventHandler);
                }
                else
                {
                    m_spokes.Docked += new Spokes.DockedEventHandler(dockedEventHandler);
                    m_spokes.UnDocked += new Spokes.DockedEventHandler(undockedEventHandler);
                    m_spokes.ButtonPress += new Spokes.ButtonPressEventHandler(buttonPressEventHandler);
                    m_spokes.BaseButtonPress += new Spokes.BaseButtonPressEventHandler(baseButtonPressEventHandler);
                }

                m_spokes.MuteChanged += new Spokes.MuteChangedEventHandler(muteChangedEventHandler);

                m_spokes.MultiLineStateChanged += new Spokes.MultiLineStateChangedEventHandler(multiLineStateChangedEventHandler);

                // A failed version check is only logged; the connection attempt still goes ahead.
                if (!m_spokes.IsSpokesInstalled(3))
                {
                    NLog.LogManager.GetCurrentClassLogger().Info("Spokes version is not OK");
                }
                // Up to two Connect attempts. After a failure, the wrapper is disconnected and a
                // PlantronicsURE process is killed before retrying. myIsConnected keeps the result
                // of the last attempt.
                for (int i1 = 1; i1 <= 2; i1++)
                {
                    myIsConnected = m_spokes.Connect(MY_APP_NAME);
                    if (myIsConnected)
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("Spokes Connect OK, device name= " + getName() + " (attempt= " + i1 + ")");
                        break;
                    }
                    NLog.LogManager.GetCurrentClassLogger().Info("Spokes Connect failed, device name= " + getName() + " (attempt= " + i1 + ")");
                    try
                    {
                        m_spokes.Disconnect();
                        // clean up any zombie PlantronicsURE processes
                        Process[] prc = Process.GetProcessesByName("PlantronicsURE");
                        // Only the first matching process is killed, waiting at most 5000 ms for
                        // it to exit; any exception here is logged and the loop continues.
                        if (prc.Length > 0)
                        {
                            prc[0].Kill();
                            prc[0].WaitForExit(5000);
                            NLog.LogManager.GetCurrentClassLogger().Info("Spokes Connect, process " + prc[0].ProcessName + " killed");
                        }
                    }
                    catch (System.Exception e)
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("Spokes Connect, Process killing failed " + e.ToString());
                    }
                }
            }
        }

        public override void shutdown()
        {
            lock (ourLock)
            {
                if (m_spokes != null)
                {
                    // Removal with new delegate instances works because delegates compare equal
                    // when target and method match. It removes exactly the set init attached,
                    // since mySafeMode only changes in readSafeMode.
                    if (isSafeMode())
                    {
                        m_spokes.CallAnswered -= new Spokes.CallAnsweredEventHandler(callAnsweredEventHandler);
                        m_spokes.CallEnded -= new Spokes.CallEndedEventHandler(callEndedEventHandler);
                    }
                    else
                    {
                        m_spokes.Docked -= new Spokes.DockedEventHandler(dockedEventHandler);
                        m_spokes.UnDocked -= new Spokes.DockedEventHandler(undockedEventHandler);
                        m_spokes.ButtonPress -= new Spokes.ButtonPressEventHandler(buttonPressEventHandler);
                        m_spokes.BaseButtonPress -= new Spokes.BaseButtonPressEventHandler(baseButtonPressEventHandler);
                    }
                    m_spokes.MuteChanged -= new Spokes.MuteChangedEventHandler(muteChangedEventHandler);
                    m_spokes.MultiLineStateChanged -= new Spokes.MultiLineStateChangedEventHandler(multiLineStateChangedEventHandler);
                    try
                    {
                        m_spokes.Disconnect();
                    }
                    catch (System.Exception e)
                    {
                        NLog.LogManager.GetCurrentClassLogger().Warn("SpokesDriver.shutdwon: exception: " + e);
                    }
                    // The logger is detached and the reference dropped, so init must run again
                    // before any other override uses m_spokes.
                    m_spokes.SetLogger(null);
                    m_spokes = null;
                }
                // Cleared even when m_spokes was already null, so isConnected reports false after
                // any shutdown.
                myIsConnected = false;
				myMute = false;
            }
        }

		public override void unplug()
		{
			lock (ourLock)
			{
				// Only disconnects; handlers stay subscribed and myIsConnected is left unchanged.
				m_spokes.Disconnect();
			}
		}

        public override void linkDevice()
        {
            lock (ourLock)
            {
                try
                {
                    // Stop the ring cool down timer if it's running
                    if ((m_Timer != null) && (m_Timer.Enabled))
                    {
                        // Stopping the pending ring cool-down keeps it from requesting a link
                        // takedown on a call being answered now.
                        m_Timer.Stop();
                        m_Timer = null;
                    }

                    // If we are already ringing, then don't want to disable headset since we're answering the call now
                    if (myCallId > 0)
                    {
                        // Checked before getCallId below, which would otherwise always make the id
                        // positive.
                        myAnswering = true;
                    }
                    // Marks the call as active on the device; the audio link is opened only if
                    // that succeeds.
                    if (m_spokes.OutgoingCall(getCallId(), ""))
                    {
                        // Toggles mixer processing off then on around opening the link;
                        // unlinkDevice uses the reverse order.
                        fireMixerProcessingEvent(false);
                        fireMixerProcessingEvent(true);
                        NLog.LogManager.GetCurrentClassLogger().Info("LinkDevice ok");
                        m_spokes.ConnectAudioLinkToDevice(true);
                    }
                    else
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("LinkDevice nok");
                    }
                    return;
                }
                catch (System.Exception e)
                {
                    NLog.LogManager.GetCurrentClassLogger().Info("SpokesDriver.linkDevice: exception=" + e);
                    return;
                }
            }
        }

        public override void unlinkDevice()
        {
            lock (ourLock)
            {
                try
                {
                    // If no call id exists, getCallId assigns 1 just for this EndCall, and the
                    // reset below returns it to 0.
                    if (m_spokes.EndCall(getCallId()))
                    {
                        fireMixerProcessingEvent(true);
                        fireMixerProcessingEvent(false);

                        NLog.LogManager.GetCurrentClassLogger().Info("UnlinkDevice ok");
                    }
                    else
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("UnlinkDevice nok");
                    }

                    // Call state is reset whether or not EndCall succeeded.
                    myCallId = 0;
                    myRingerOn = false;
                    myAnswering = false;
                    // The audio link is not closed here; takedownLink defers that by 5 seconds so
                    // a ring starting shortly after can keep it.
                    takedownLink();

                    // Drops the ring cool-down timer reference without stopping or detaching it.
                    m_Timer = null;

                    return;
                }
                catch (System.Exception e)
                {
                    NLog.LogManager.GetCurrentClassLogger().Info("SpokesDriver.unlinkDevice: exception=" + e);
                    return;
                }
            }
        }

        /* 
         * This takedownlink is to cool down the link request, 
         * the application requested a link takedown but the driver knows that ringing was recently started,
         * which implies speech wants to start very soon. 
         */
        private void takedownLink()
        {
            NLog.LogManager.GetCurrentClassLogger().Info("SpokesDriver.takedownLink requested (5 second timer started)");
            // Stop the linkTimer since it's running
            if ((m_LinkTimer != null) && (m_LinkTimer.Enabled))
            {
                m_LinkTimer.Stop();
                m_LinkTimer = null;
            }

            // A fresh one-shot timer replaces any pending one, so repeated takedown requests
            // restart the 5-second wait rather than stacking.
            m_LinkTimer = new System.Timers.Timer();
            m_LinkTimer.Interval = 5000;
            m_LinkTimer.AutoReset = false;
            m_LinkTimer.Elapsed += new ElapsedEventHandler(linkTimerElapsed);
            m_LinkTimer.Start();
        }

        // Callback for when cool down timer elapses
        private void linkTimerElapsed(object sender, ElapsedEventArgs e)
        {
            NLog.LogManager.GetCurrentClassLogger().Info("SpokesDriver.linkTimerElapsed timer has elapsed");
            
            m_LinkTimer.Enabled = false;
            m_LinkTimer = null;

            // Checked when the timer fires, not when takedown was requested. For example,
            // unlinkDevice at t=0 followed by ringer(true) at t=2s leaves myRingerOn set at t=5s,
            // so the link stays open.
            if (SpeechActive || ToneActive || myRingerOn || myAnswering)
            {
                NLog.LogManager.GetCurrentClassLogger().Info("SpokesDriver.linkTimerElapsed ignoring link takedown request, speech, ring or tone is active");

                return;
            }

            // No speech activity - go ahead and close the link
            if (m_spokes != null)
            {
                // m_spokes may have been cleared by shutdown during the wait.
                m_spokes.ConnectAudioLinkToDevice(false);
            }
        }

        public override void ringer(bool on, bool singleshot)
        {
            lock (ourLock)
            {
                if (on)
                {
                    // Puts the device into the ringing state; myRingerOn is set to on below even
                    // if this returns false.
                    if (m_spokes.IncomingCall(getCallId(), ""))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("ringer on ok");
                        if (singleshot)
                        {
                            if (m_Timer != null)
                            {
                                m_Timer.Stop();
                                m_Timer.Elapsed -= new ElapsedEventHandler(ringTimerElapsed);
                                m_Timer = null;
                            }
                            
                            // A single-shot ring gets a 5-second cool-down: at t=5s
                            // ringTimerElapsed ends the ring and requests link takedown, so the
                            // link closes at t=10s if nothing else is active.
                            m_Timer = new System.Timers.Timer();
                            m_Timer.Interval = 5000;
                            m_Timer.Elapsed += new ElapsedEventHandler(ringTimerElapsed);
                            m_Timer.AutoReset = false;
                            m_Timer.Start();
                        }
                        else
                        {   // !singleshot
                            // we are in the ringing state - kill the timer if started
                            if (m_Timer != null)
                            {
                                // A continuous ring cancels any pending cool-down so it is not cut
                                // short.
                                m_Timer.Stop();
                                m_Timer.Elapsed -= new ElapsedEventHandler(ringTimerElapsed);
                                m_Timer = null;
                            }
                        }
                    }
                    else
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("ringer on nok");
                    }
                }
                else
                {   // off
                    if (m_Timer != null)
                    {
                        m_Timer.Stop();
                        m_Timer.Elapsed -= new ElapsedEventHandler(ringTimerElapsed);
                        m_Timer = null;
                    }
                    // rings may go on/off/on very rapidly, only allow 1 cool down timer
                    if ((myRingerOn) && !(myAnswering))
                    {
                        // Started while myRingerOn is still true, but it is set false at the end
                        // of this method. When the timer fires, ringTimerElapsed therefore takes
                        // the not-ringing branch and only requests link takedown, about 10 seconds
                        // after ringer(false) in total.
                        m_Timer = new System.Timers.Timer();
                        m_Timer.Interval = 5000;
                        m_Timer.Elapsed += new ElapsedEventHandler(ringTimerElapsed);
                        m_Timer.AutoReset = false;
                        m_Timer.Start();
                    }
                    // OutgoingCall is used to leave the ringing state, keeping the call id for a
                    // later EndCall.
                    if (m_spokes.OutgoingCall(getCallId(), ""))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("ringer off ok");
                    }
                    else
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("ringer off nok");
                    }
                }
                // Set last, so the cool-down decision above sees whether a ring was in progress
                // before this call.
                myRingerOn = on;
            }
        }
        
        // ringTimerElapsed gets called after the cool down timer
        private void ringTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a System.Timers pool thread and clears the shared timer reference first.
            if (m_Timer != null)
            {
                m_Timer.Stop();
                m_Timer = null;
            }

            try { 
                // Still ringing means a single-shot ring was never turned off: the ring is ended
                // on the device, then link takedown is requested.
                if (myRingerOn)
                {
                    if (m_spokes.OutgoingCall(getCallId(), ""))
                    {
                        NLog.LogManager.GetCurrentClassLogger().Info("ringer off ok");
                    }
                    myRingerOn = false;

                    NLog.LogManager.GetCurrentClassLogger().Debug("SpokesDriver.ringTimerElapsed ring timer elapsed, request link takedown");
                    takedownLink();
                }
                else if (!myAnswering)
                {
                    // When the ring already ended and no answer is under way, only the link
                    // takedown is requested; an answer in progress keeps the link.
                    NLog.LogManager.GetCurrentClassLogger().Debug("SpokesDriver.ringTimerElapsed ring timer elapsed, request link takedown");
                    takedownLink();
                }
            }
            catch (System.Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn("SpokesDriver.ringTimerElapsed: exception=" + ex);
            }
        }

        public override void mute(bool muted)
        {

            lock (ourLock)
            {
                // Repeated calls with the same value do nothing.
                if (myMute != muted)
                {
                    myMute = muted;
                    // The new state is always recorded, but reaches the device only when a call id
                    // exists; without a call, no SetMute is sent.
                    if (myCallId > 0)
                    {
                        try
                        {
                            m_spokes.SetMute(muted);
                        }
                        catch (System.Exception e)
                        {
                            NLog.LogManager.GetCurrentClassLogger().Warn("SpokesDriver.mute: exception: " + e);
                        }
                    }
                }
            }
        }

        public override string getName()
        {
            // Read from a static field on the wrapper, so it reflects whatever device the wrapper
            // last recorded.
            return Plantronics.UC.SpokesWrapper.Spokes.m_devicename;
        }
        public override bool isConnected()
        {
            // Holds the outcome of the last Connect attempt in init; only shutdown resets it.
            return myIsConnected;
        }

    }
}
