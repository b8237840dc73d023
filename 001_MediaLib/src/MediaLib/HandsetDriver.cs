/*
 * Picks one handset driver at init by probing for attached HID devices in a fixed order. It then
 * forwards call-control commands to that driver and sends the driver's button events to the
 * MediaWrapper singleton. Init, shutdown and every command lock on the instance, and each command
 * does nothing while no handset is selected, so calls before init or after shutdown are harmless.
 * Shutdown detaches the handlers, shuts the handset down and disposes it. The link state is cached
 * so linkDevice and unlinkDevice run only when the requested state changes.
 */
using System;


using DriverLib;
using HIDLibrary;
using NLog;

namespace MediaLib
{
    /// <summary>
    /// Driver of headsets
    /// </summary>
    public class HandsetDriver : IDisposable
    {
        /// <summary>
        /// The selected driver, or null when nothing matched, the connected check failed, init
        /// threw, or shutdown ran; every command tests it under the lock.
        /// </summary>
        private HandsetInterface myHandset = null;
        /// <summary>
        /// The last link state sent to the handset; setLink compares against it to skip repeated
        /// requests.
        /// </summary>
        private bool myLink = false;

        /// <summary>
        /// Ctor
        /// </summary>
        public HandsetDriver()
        {
        }

        /// <summary>
        /// Dispose of driver
        /// </summary>
        /// <param name="disposing"></param>
        /// Protected implementation of Dispose pattern.
        protected virtual void Dispose (bool disposing) {
        }

        /// <summary>
        /// Initialization
        /// </summary>
        public void init()
        {
            // Locking on this serialises init against shutdown and every command, so no command
            // sees a half-initialised handset.
            lock (this)
            {
                // An already active driver is kept with its handlers and link state
                if (myHandset != null)
                {
                    return;
                }

                // Initialize
                if (myHandset == null)
                {
                    // Spokes client
                    if (HidDevices.Enumerate(1151).Length > 0)
                    {
                        // Each later probe runs only while myHandset is still null, so the first
                        // Enumerate call that returns any device decides the driver; for example,
                        // devices matching both 1151 and 3709 give a SpokesDriver.
                        myHandset = new SpokesDriver();
                    }
                }
                
                if (myHandset == null)
                {
                    // Jabra based
                     if (HidDevices.Enumerate(2830).Length > 0)
                     {
                         myHandset = new Jabra();
                     }
                 }

                    // Sennheiser
                if (myHandset == null)
                {
                    if (HidDevices.Enumerate(5013).Length > 0)
                    {
                        myHandset = new Sennheiser();
                    }
                }

                // Eutectics
                if (myHandset == null)
                {
                    if (HidDevices.Enumerate(3709).Length > 0)
                    {
                        myHandset = new Eutectics();
                    }
                }
                // If nothing matched, the driver stays null and commands fall back to their
                // no-handset results, such as getName returning the generic name.
                if (myHandset != null)
                {
                    try
                    {
                        myHandset.init();

                        // Check if handset is connected
                        if (!myHandset.isConnected())
                        {
                            // A handset that initialised but reports no connection is shut down
                            // and disposed before being dropped, leaving myHandset null so a later
                            // init probes again.
                            myHandset.shutdown();

                            IDisposable disposable = myHandset as IDisposable;
                            if (disposable != null)
                                disposable.Dispose();

                            myHandset = null;
                        }
                        else
                        {
                            // The handset starts unlinked, matching myLink being false after init,
                            // so the first setLink(true) takes effect.
                            myHandset.unlinkDevice();
                            // Handlers are attached only to a connected handset; the forwarding
                            // methods they call take no lock.
                            myHandset.onSpeakerRequestEvent += new EventHandler(this.speakerRequest);
                            myHandset.onMuteEvent += new MuteHandler(this.muteRequest);
                            myHandset.onVolumeEvent += new VolumeHandler(this.volumeRequest);
                            myHandset.onMixerProcessingEvent += new MixerProcessingHandler(this.mixerProcessRequest);
                            myHandset.onKeypdadEvent += new KeypadHandler(this.keypadRequest);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure in init, isConnected or handler wiring drops the reference and
                        // is only logged, so later commands act as if no handset exists.
                        if (myHandset != null)
                        {
                            myHandset = null;
                        }
                        var logger = LogManager.GetLogger("Handset driver");
                        logger.Warn("Init exception" + e.ToString());
                    }
                }
                // Link state resets on every init that selects a driver, so the next setLink(true)
                // always reaches the driver.
                myLink = false;
            }
        }

        /// <summary>
        /// Shutdown
        /// </summary>
        public void shutdown()
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    // Removing a newly created delegate works because delegates with the same
                    // target and method compare equal, so these lines undo the subscriptions made
                    // in init.
                    myHandset.onSpeakerRequestEvent -= new EventHandler(this.speakerRequest);
                    myHandset.onMuteEvent -= new MuteHandler(this.muteRequest);
                    myHandset.onVolumeEvent -= new VolumeHandler(this.volumeRequest);
                    myHandset.onMixerProcessingEvent -= new MixerProcessingHandler(this.mixerProcessRequest);
                    myHandset.onKeypdadEvent -= new KeypadHandler(this.keypadRequest);

                    myHandset.shutdown();

                    // Only drivers that implement IDisposable are disposed; the others are just
                    // shut down.
                    IDisposable disposable = myHandset as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();

                    myHandset = null;
                }
            }
        }

        /// <summary>
        /// Forwards straight to the MediaWrapper singleton on the thread that raised the event,
        /// without taking this object's lock.
        /// </summary>
        public void speakerRequest(object sender, EventArgs e)
        {
            MediaWrapper.getInstance().fireSpeaker();
        }

        public void muteRequest(bool mute)
        {
            MediaWrapper.getInstance().fireMute(mute);
        }

        public void volumeRequest(int delta)
        {
            MediaWrapper.getInstance().handleVolume(delta);
        }

        public void mixerProcessRequest(bool process)
        {
            MediaWrapper.getInstance().setMixerEventProcessing(process);
        }

        public void keypadRequest(KeypadEnu key)
        {
            // Keypad0 is the fallback, so a KeypadEnu value not listed below is reported as
            // Keypad0; listed values map by name, for example KeypadHash becomes
            // MediaWrapper.Keypad.KeypadHash.
            MediaWrapper.Keypad keypad = MediaWrapper.Keypad.Keypad0;
            switch (key)
            {
                case KeypadEnu.Keypad0: keypad = MediaWrapper.Keypad.Keypad0; break;
                case KeypadEnu.Keypad1: keypad = MediaWrapper.Keypad.Keypad1; break;
                case KeypadEnu.Keypad2: keypad = MediaWrapper.Keypad.Keypad2; break;
                case KeypadEnu.Keypad3: keypad = MediaWrapper.Keypad.Keypad3; break;
                case KeypadEnu.Keypad4: keypad = MediaWrapper.Keypad.Keypad4; break;
                case KeypadEnu.Keypad5: keypad = MediaWrapper.Keypad.Keypad5; break;
                case KeypadEnu.Keypad6: keypad = MediaWrapper.Keypad.Keypad6; break;
                case KeypadEnu.Keypad7: keypad = MediaWrapper.Keypad.Keypad7; break;
                case KeypadEnu.Keypad8: keypad = MediaWrapper.Keypad.Keypad8; break;
                case KeypadEnu.Keypad9: keypad = MediaWrapper.Keypad.Keypad9; break;
                case KeypadEnu.KeypadHash: keypad = MediaWrapper.Keypad.KeypadHash; break;
                case KeypadEnu.KeypadStar: keypad = MediaWrapper.Keypad.KeypadStar; break;
                case KeypadEnu.KeypadClear: keypad = MediaWrapper.Keypad.KeypadClear; break;
                case KeypadEnu.KeypadRedial: keypad = MediaWrapper.Keypad.KeypadRedial; break;
                case KeypadEnu.KeypadRed: keypad = MediaWrapper.Keypad.KeypadRed; break;
            }
            MediaWrapper.getInstance().fireKeypad(keypad);
        }

        /// <summary>
        /// Example: after init myLink is false, so setLink(false) does nothing, setLink(true) calls
        /// linkDevice and stores true, and a second setLink(true) is skipped. With no handset the
        /// request is dropped and myLink is not updated.
        /// </summary>
        public void setLink(bool link)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    // Change of state?
                    if (link != myLink)
                    {
                        if (link)
                        {
                            myHandset.linkDevice();
                        }
                        else
                        {
                            // Unlinking also clears mute so the speech path is not left muted once
                            // the handset is unlinked.
                            myHandset.unlinkDevice();
                            // Unmute on unlink
                            myHandset.mute(false);
                        }

                        // Remember state
                        myLink = link;
                    }
                }
            }
        }

        public void ringer(bool on, bool singleshot)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    myHandset.ringer(on, singleshot);
                }
            }
        }

        public void mute(bool muted)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    myHandset.mute(muted);
                }
            }
        }

        public bool isConnected()
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    return myHandset.isConnected();
                }
            }
            // Reached only when no handset is selected; a selected handset's answer is returned
            // from inside the lock.
            return false;
        }

        public void setSpeechActive(bool active)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    myHandset.SpeechActive = active;
                }
            }
        }

        public void setRingActive(bool active)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    myHandset.RingActive = active;
                }
            }
        }

        public void setToneActive(bool active)
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    myHandset.ToneActive = active;
                }
            }
        }

        public String getName()
        {
            lock (this)
            {
                if (myHandset != null)
                {
                    return myHandset.getName();
                }
                else
                {
                    // This name is returned while no handset driver is selected.
                    return ("Generic driver");
                }
            }
        }

        // Dispose() calls Dispose(true)
        public void Dispose() {
            // Dispose(true) runs the empty Dispose(bool), so disposing releases nothing; the
            // handset is only released by shutdown.
            Dispose(true) ;
            System.GC.SuppressFinalize (this) ;
        }
    }
}
