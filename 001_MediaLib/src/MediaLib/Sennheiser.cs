/*
 * Drives a headset through DriverLib.Sennheiser by keeping a four-state call model in myState and
 * turning state changes into the driver's call-control calls. Input comes from three sources:
 * ringer for incoming ringing, MediaWrapper's voice and tone events subscribed in init, and the
 * headset's own events, which are passed back to MediaWrapper as speaker and mute notifications.
 * init must run first; if it fails, myHeadset is null and the other methods leave the headset
 * alone. No method takes a lock around myState.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;

using DriverLib;
using NLog;

namespace MediaLib
{
    class Sennheiser : HandsetInterface, IDisposable
    {
        /// <summary>
        /// Ring is entered by onStartRing, Tone by onTone, Speech by onVoice or a headset accept,
        /// and Idle when a call is ended.
        /// </summary>
        private enum AudioState
        {
            Idle,
            Ring,
            Tone,
            Speech
        };

        public Sennheiser()
        {
            myState = AudioState.Idle;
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
        /// Only logs; the headset is disconnected by shutdown, not by disposal.
        /// </summary>
        private void cleanup()
        {
            ourLogger.Debug("Sennheiser driver deleted");
        }

        public virtual void productInformation(string productName, string productVersion, [MarshalAs(UnmanagedType.U1)]bool isMainDevice, [MarshalAs(UnmanagedType.U1)]bool isDongle, string firmware, string serialNumber, string description)
        {
        }

        public virtual void informationOfHSState(int state)
        {
        }

        /// <summary>
        /// Any exception from the driver's init or the subscriptions sets myHeadset to null, which
        /// makes isConnected false and turns the headset methods into no-ops.
        /// </summary>
        public override void init()
        {
            myLinkActive = false;
            DriverLib.Sennheiser headset = new DriverLib.Sennheiser();
            myHeadset = headset;
            if (headset != null)
            {
                try
                {
                    myHeadset.init();
                    myHeadset.InCallAccepted += new EventHandler(onInCallAccepted);
                    myHeadset.CallEnded += new EventHandler(onCallEnded);
                    myHeadset.MuteSoftphone += new EventHandler(onMuteSoftphone);
                    myHeadset.UnmuteSoftphone += new EventHandler(onUnmuteSoftphone);
                    myHeadset.OffHook += new EventHandler(onOffHook);
                    myHeadset.OnHook += new EventHandler(onOnHook);
                    myHeadset.HeadsetDisconnected += new EventHandler(onHeadsetDisconnected);
                    myState = AudioState.Idle;
                    // From here, MediaWrapper's voice and tone events drive onVoice and onTone
                    // until shutdown removes them.
                    MediaWrapper.getInstance().onVoiceEvent += new MediaWrapper.VoiceHandler(onVoice);
                    MediaWrapper.getInstance().onToneEvent += new MediaWrapper.ToneHandler(onTone);
                    myState = AudioState.Idle;
                    ourLogger.Debug("Sennheiser driver initialised");
                }
                catch (Exception e)
                {
                    myHeadset = null;
                    ourLogger.Warn("Exception during hSennheiser initialisation=" + e.ToString());
                }
            }
        }

        /// <summary>
        /// Removes handlers with newly created delegates, which works because delegate removal
        /// matches on target and method. myHeadset is kept after disconnect, so isConnected still
        /// returns true.
        /// </summary>
        public override void shutdown()
        {
            ourLogger.Debug("Sennheiser headset shutdown");
            MediaWrapper.getInstance().onVoiceEvent -= new MediaWrapper.VoiceHandler(onVoice);
            MediaWrapper.getInstance().onToneEvent -= new MediaWrapper.ToneHandler(onTone);
            if (myHeadset != null)
            {
                myHeadset.InCallAccepted -= new EventHandler(onInCallAccepted);
                myHeadset.CallEnded -= new EventHandler(onCallEnded);
                myHeadset.MuteSoftphone -= new EventHandler(onMuteSoftphone);
                myHeadset.UnmuteSoftphone -= new EventHandler(onUnmuteSoftphone);
                myHeadset.OffHook -= new EventHandler(onOffHook);
                myHeadset.OnHook -= new EventHandler(onOnHook);
                myHeadset.HeadsetDisconnected -= new EventHandler(onHeadsetDisconnected);
                myHeadset.disconnect();
            }
        }

        public override void unplug()
        {
            shutdown();
        }

        public override void linkDevice()
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser linkDevice");
                // Pushes MediaWrapper's current mute state to the headset, so both agree when the
                // link starts.
                myHeadset.mute(MediaWrapper.getInstance().getMute());
                MediaWrapper.getInstance().setMixerEventProcessing(false);
                myLinkActive = true;
                MediaWrapper.getInstance().setMixerEventProcessing(true);
            }
        }

        public override void unlinkDevice()
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser driver unlinkDevice");
                MediaWrapper.getInstance().setMixerEventProcessing(false);
                myLinkActive = false;
                // Any call left open on the headset is ended, so unlinking always leaves the state
                // Idle.
                if (myState != AudioState.Idle)
                {
                    myHeadset.endCall();
                    myState = AudioState.Idle;
                }
                MediaWrapper.getInstance().setMixerEventProcessing(true);
            }
        }

        /// <summary>
        /// The singleshot timer does not stop ringing: ringTimeout only stops and drops the timer,
        /// so Ring lasts until ringer(false).
        /// </summary>
        public override void ringer([MarshalAs(UnmanagedType.U1)] bool on, [MarshalAs(UnmanagedType.U1)] bool singleshot)
        {
            ourLogger.Debug("Sennheiser driver ringer");
            if (on)
            {
                if (singleshot)
                {
                    if (myRingTimer != null)
                    {
                        myRingTimer.Dispose();
                    }
                    myRingTimer = new System.Timers.Timer();
                    myRingTimer.Elapsed += new ElapsedEventHandler(ringTimeout);
                    // 1000 ms. AutoReset keeps its default of true, and ringTimeout stops the
                    // timer on its first firing.
                    myRingTimer.Interval = 1000;
                    myRingTimer.Start();
                }
                onStartRing();
            }
            else
            {
                onStopRing();
            }
        }

        public override void mute([MarshalAs(UnmanagedType.U1)] bool muted)
        {
            DriverLib.Sennheiser headset = myHeadset;
            if (headset != null)
            {
                headset.mute(muted);
            }
        }

        public override string getName()
        {
            return "Sennheiser device";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool isConnected()
        {
            DriverLib.Sennheiser headset = myHeadset;
            return headset != null;
        }

        private void onStartRing()
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser driver onStartRing");
                if (myState == AudioState.Idle)
                {
                    myHeadset.inComingCall("");
                    myState = AudioState.Ring;
                }
            }
        }

        /// <summary>
        /// Acts only in the Ring state: the call is accepted and then ended on the headset,
        /// returning to Idle. In Tone or Speech, ringer(false) changes nothing.
        /// </summary>
        private void onStopRing()
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser driver onStopRing");
                if (myState == AudioState.Ring)
                {
                    myHeadset.acceptIncomingCall();
                    myHeadset.endCall();
                    myState = AudioState.Idle;
                }
            }
        }

        /// <summary>
        /// Voice off does nothing. Voice on moves to Speech from any other state, and the headset
        /// call depends on the starting state: Ring accepts the incoming call, Tone accepts the
        /// outgoing one, and Idle ends any call and starts a new outgoing one.
        /// </summary>
        private void onVoice([MarshalAs(UnmanagedType.U1)] bool on)
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser driver onVoice, on="+on+", myState=" + myState.ToString());
                if (on && myState != AudioState.Speech)
                {
                    switch (myState)
                    {
                        case AudioState.Ring:
                            myHeadset.acceptIncomingCall();
                            break;
                        case AudioState.Tone:
                            myHeadset.acceptOutgoingCall();
                            break;
                        default:
                            myHeadset.endCall();
                            myHeadset.outGoingCall("");
                            break;
                    }
                    myState = AudioState.Speech;
                }
            }
        }

        /// <summary>
        /// From Ring or Speech, the state becomes Tone with no headset call. For example, ringing
        /// followed by a tone event sets Tone, and a later voice event then calls
        /// acceptOutgoingCall rather than acceptIncomingCall.
        /// </summary>
        private void onTone([MarshalAs(UnmanagedType.U1)]bool on)
        {
            if (myHeadset != null)
            {
                ourLogger.Debug("Sennheiser driver onTone");
                if (on && myState != AudioState.Tone)
                {
                    if (myState != AudioState.Ring)
                    {
                        switch (myState)
                        {
                            case AudioState.Idle:
                                myHeadset.outGoingCall("");
                                break;

                            case AudioState.Speech:
                                break;

                            default:
                                myHeadset.endCall();
                                myHeadset.outGoingCall("");
                                break;
                        }
                    }
                    myState = AudioState.Tone;
                }
            }
        }

        /// <summary>
        /// Leaves myState unchanged.
        /// </summary>
        private void ringTimeout(object source, ElapsedEventArgs e)
        {
            myRingTimer.Stop();
            myRingTimer = null;
            ourLogger.Debug("Sennheiser driver, ringTimeout expired");
        }

        /// <summary>
        /// Moves Ring or Tone to Speech, leaves Idle and Speech as they are, and notifies
        /// MediaWrapper in every case.
        /// </summary>
        private void onInCallAccepted(object sender, EventArgs e)
        {
            if ((myState == AudioState.Ring) || (myState == AudioState.Tone))
            {
                myState = AudioState.Speech;
            }
            MediaWrapper.getInstance().fireSpeaker();
        }

        private void onCallEnded(object sender, EventArgs e)
        {
            myState = AudioState.Idle;
            MediaWrapper.getInstance().fireSpeaker();
        }

        private void onMuteSoftphone(object sender, EventArgs e)
        {
            MediaWrapper.getInstance().fireMute(true);
        }

        private void onUnmuteSoftphone(object sender, EventArgs e)
        {
            MediaWrapper.getInstance().fireMute(false);
        }

        /// <summary>
        /// Off hook and on hook both call fireSpeaker, the same call made when a call is accepted
        /// or ended.
        /// </summary>
        private void onOffHook(object sender, EventArgs e)
        {
            MediaWrapper.getInstance().fireSpeaker();
        }

        private void onOnHook(object sender, EventArgs e)
        {
            MediaWrapper.getInstance().fireSpeaker();
        }

        private void onHeadsetDisconnected(object sender, EventArgs e)
        {
        }

        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        private System.Timers.Timer myRingTimer;
        private AudioState myState;
        private DriverLib.Sennheiser myHeadset;
        private bool myLinkActive = false;
    }
}
