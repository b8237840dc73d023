/*
 * Drives a USB status light to show call activity and presence, either a Busylight through its SDK
 * or a Blynclight through its controller. init detects the attached device once and blinks it
 * yellow. Callers then report call events through setState, which only records the new state and
 * restarts a one-shot 750 ms timer. When the timer fires, _setState reads the shared state and
 * presence flag and sends the matching colour to the device, so a burst of events inside 750 ms
 * shows only the last one. shutdown stops the timer, shows yellow for two seconds and releases the
 * device.
 */
using System;
using System.Linq;
using System.Threading;
using System.Timers;
using NLog;

using Blynclight;
using Busylight;

namespace DriverLib
{
    public class BusyLight
    {
        /// <summary>
        /// Picks the idle colour: blue on a Busylight or cyan on a Blynclight when true, green or
        /// white when false.
        /// </summary>
        private bool myPresenceActive;
        private BlynclightController myBLyncLight;
        private Busylight.SDK myBusyLight;
        /// <summary>
        /// Stays UNKNOWN until init finds a device, and init skips detection entirely once it holds
        /// any other value.
        /// </summary>
        private DeviceType myDevice;

        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// setState only ever stores IDLE or a START value here, so the STOP values act purely as
        /// inputs.
        /// </summary>
        private LightState myState;
        private System.Timers.Timer myTimer;

        /// <summary>
        /// Count returned by InitBlyncDevices, which shutdown passes back to CloseDevices; only
        /// device index 0 is ever driven.
        /// </summary>
        private int myBlyncLightCount;

        /// <summary>
        /// Each START value sets a lit state and the matching STOP returns to IDLE, subject to the
        /// overlap rules in setState.
        /// </summary>
        public enum LightState
        {
            IDLE = 0,
            RING_START,
            RING_STOP,
            TONE_START,
            TONE_STOP,
            SPEECH_START,
            SPEECH_STOP
        }


        public BusyLight()
        {
            myPresenceActive = false;
            myDevice = DeviceType.UNKNOWN;
            myBlyncLightCount = 0;

            // With AutoReset false, each Start yields a single Elapsed call 750 ms later on a
            // thread-pool thread, which then renders myState.
            myTimer = new System.Timers.Timer();
            myTimer.AutoReset = false;
            myTimer.Elapsed += onStateTimer;
            myTimer.Interval = 750;
        }


        public bool PresenceActive
        {
            get
            {
                return myPresenceActive;
            }
            set
            {
                myPresenceActive = value;
                // Resubmitting the current state restarts the timer, so the idle colour is redrawn
                // with the new presence value about 750 ms later.
                setState(myState);
            }
        }
 
        private enum DeviceType
        { 
            UNKNOWN = 0,
            BLYNCLIGHT = 1,
            BLYNCLIGHT_NEW = 2,
            BUSYLIGHT = 3,
          }

        public void init()
        {
            try
            {
                // The timer is not started here, so nothing is rendered until the first setState.
                myState = LightState.IDLE;
                if (myDevice == DeviceType.UNKNOWN)
                {
                   // check for busylight
                   myBusyLight = new SDK();
                   // A Busylight takes priority: when one is attached, the Blynclight controller
                   // is never created.
                   if (myBusyLight.GetAttachedBusylightDeviceList().Count() > 0)
                   {
                       myDevice = DeviceType.BUSYLIGHT;
                       blinkYellow();
                       return;
                   }

                   myBLyncLight = new BlynclightController();
                   myBlyncLightCount = 0;
                   myBlyncLightCount = myBLyncLight.InitBlyncDevices();

                   if (myBlyncLightCount > 0)
                   {
                       // Only device 0's type is read: bytes 1-2 map to BLYNCLIGHT and 3-7 to
                       // BLYNCLIGHT_NEW. Any other byte leaves myDevice UNKNOWN, so blinkYellow
                       // then does nothing.
                       byte t = myBLyncLight.GetDeviceType(0);
                       switch (t)
                       {
                           case 1:
                           case 2:
                               myDevice = DeviceType.BLYNCLIGHT;
                               break;
                           case 3:
                           case 4:
                           case 5:
                           case 6:
                           case 7:
                               myDevice = DeviceType.BLYNCLIGHT_NEW;
                               break;
                           default:
                               break;
                       }
                       blinkYellow();
                   } else {

                       myDevice = DeviceType.UNKNOWN;
                   }
                }  
            }
            catch (Exception ex)
            {
                // Detection failures are logged and swallowed, and myDevice keeps whatever value
                // it reached.
                logger.Warn("Exception caught=" + ex.ToString());
            }
        }

        /// <summary>
        /// Yellow is the start-up and shutdown signal: a pulse on a Busylight, flashing at speed 2
        /// on BLYNCLIGHT_NEW, and steady on BLYNCLIGHT.
        /// </summary>
        private void blinkYellow()
        {
            if (myDevice != DeviceType.UNKNOWN)
            {
                if (myDevice == DeviceType.BUSYLIGHT)
                {
                    PulseSequence p = new PulseSequence();
                    p.Color = BusylightColor.Yellow;
                    p.Step1 = 0;
                    p.Step2 = 0;
                    p.Step3 = 255;
                    p.Step4 = 255;
                    p.Step5 = 255;
                    p.Step6 = 0;
                    p.Step7 = 0;
                    myBusyLight.Pulse(p);
                }
                else
                {
                    resetBlynclight();
                    if (myDevice == DeviceType.BLYNCLIGHT_NEW)
                    {
                        myBLyncLight.TurnOnYellowLight(0);
                        myBLyncLight.SelectLightFlashSpeed(0, 2);
                        myBLyncLight.StartLightFlash(0);
                    }
                    else
                    {
                        myBLyncLight.TurnOnYellowLight(0);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Turns device 0 off and, on BLYNCLIGHT_NEW, stops its flash; does nothing for a Busylight
        /// or UNKNOWN.
        /// </summary>
        private void resetBlynclight()
        {
            if (myDevice == DeviceType.BLYNCLIGHT_NEW || myDevice == DeviceType.BLYNCLIGHT)
            {
                myBLyncLight.ResetLight(0);
                if (myDevice == DeviceType.BLYNCLIGHT_NEW)
                {
                    myBLyncLight.StopLightFlash(0);
                }
            }
        }

        public void shutdown()
        {
            try
            {
                // Either handle being set means init ran; any device kind other than BUSYLIGHT,
                // UNKNOWN included, is closed through the Blynclight branch.
                if (myBusyLight != null || myBLyncLight != null)
                {
                    if (myTimer.Enabled)
                    {
                        // Stopped first so that a pending render cannot overwrite the yellow
                        // shutdown signal.
                        myTimer.Stop();
                    }
                    blinkYellow();
                    // Blocks the calling thread for two seconds so the yellow stays visible before
                    // the light goes off.
                    Thread.Sleep(2000);
                    if (myDevice == DeviceType.BUSYLIGHT)
                    {
                        myBusyLight.Light(BusylightColor.Off);
                        myBusyLight.Terminate();
                        myBusyLight = null;
                    }
                    else
                    {
                        resetBlynclight();
                        myBLyncLight.CloseDevices(myBlyncLightCount);
                        myBLyncLight = null;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn("Exception caught=" + ex.ToString());
            }
        }

        /// <summary>
        /// Records a call event and restarts the timer; device output happens later in _setState.
        /// RING_STOP keeps SPEECH_START and SPEECH_STOP keeps TONE_START. For example, SPEECH_START
        /// then RING_STOP leaves the light red, while TONE_STOP always returns to IDLE.
        /// </summary>
        public void setState(LightState state)
        {
            try
            {
                if (myTimer != null && myTimer.Enabled)
                {
                    // Stopping before Start resets the countdown, so only the state from the last
                    // call in a quick series is rendered.
                    myTimer.Stop();
                }

                switch (state)
                {
                    case LightState.IDLE:
                        myState = LightState.IDLE;
                        break;
                    case LightState.RING_START:
                        myState = LightState.RING_START;
                        break;
                    case LightState.RING_STOP:
                        if (myState != LightState.SPEECH_START)
                        {
                            myState = LightState.IDLE;
                        }
                        break;
                    case LightState.TONE_START:
                        myState = LightState.TONE_START;
                        break;
                    case LightState.TONE_STOP:
                        myState = LightState.IDLE;
                        break;
                    case LightState.SPEECH_START:
                        myState = LightState.SPEECH_START;
                        break;
                    case LightState.SPEECH_STOP:
                        if (myState != LightState.TONE_START)
                        {
                            myState = LightState.IDLE;
                        }
                        break;
                  }
                myTimer.Start();
            }
            catch (Exception ex)
            {
                logger.Warn("Exception caught=" + ex.ToString());
            }
        }
        
        /// <summary>
        /// Runs on the timer thread and pushes myState and the presence flag to the detected
        /// device; nothing is sent for UNKNOWN.
        /// </summary>
        private void _setState()
        {
            try
            {
                myTimer.Stop();
                if (myDevice == DeviceType.BUSYLIGHT)
                {
                    PulseSequence p = null;
                    switch (myState)
                    {
                        case LightState.IDLE:
                            if (myPresenceActive)
                            {
                                myBusyLight.Light(BusylightColor.Blue);
                            }
                            else
                            {
                                myBusyLight.Light(BusylightColor.Green);
                            }
                            break;
                        case LightState.RING_START:
                            {
                                // Uses the same step pattern as the yellow start-up pulse, so a
                                // ringing call blinks red.
                                p = new PulseSequence();
                                p.Color = BusylightColor.Red;
                                p.Step1 = 0;
                                p.Step2 = 0;
                                p.Step3 = 255;
                                p.Step4 = 255;
                                p.Step5 = 255;
                                p.Step6 = 0;
                                p.Step7 = 0;
                                myBusyLight.Pulse(p);
                                break;
                            }
                        case LightState.TONE_START:
                            myBusyLight.Light(BusylightColor.Red);
                            break;
                        case LightState.SPEECH_START:
                            myBusyLight.Light(BusylightColor.Red);
                            break;
                        default:
                            myBusyLight.Light(BusylightColor.Red);
                            break;
                    }
                }
                else if (myDevice == DeviceType.BLYNCLIGHT || myDevice == DeviceType.BLYNCLIGHT_NEW)
				{
                    // Stops any flash left by the yellow blink or an earlier ring before the new
                    // colour is shown.
                    myBLyncLight.StopLightFlash(0);
					switch (myState)
					{
                        case LightState.IDLE:
                            if (myPresenceActive)
                            {
                                myBLyncLight.Display(BlynclightController.Color.Cyan);
                            }
                            else
                            {
                                myBLyncLight.Display(BlynclightController.Color.White);
                            }
							break;
						case LightState.RING_START:
                                
                            // BLYNCLIGHT_NEW flashes red at speed 2, while BLYNCLIGHT, which is
                            // never put into flash mode, shows steady red.
                            resetBlynclight();
                            if (myDevice == DeviceType.BLYNCLIGHT_NEW)
                            {
                                myBLyncLight.TurnOnRedLight(0);
                                myBLyncLight.SelectLightFlashSpeed(0, 2);
                                myBLyncLight.StartLightFlash(0);
                            } else {
                            
                                myBLyncLight.TurnOnRedLight(0);
                            }

							break;
                        case LightState.TONE_START:
                            myBLyncLight.Display(BlynclightController.Color.Red);
                            break;
                        case LightState.SPEECH_START:
                            myBLyncLight.Display(BlynclightController.Color.Red);
                            break;
						default:
                            myBLyncLight.Display(BlynclightController.Color.Red);
                            break;
					}
				}
            }
            catch (Exception ex)
            {
                logger.Warn("Exception caught=" + ex.ToString());
            }
        }

        /// <summary>
        /// Because the timer is one-shot, this fires once per setState and not again until setState
        /// starts it anew.
        /// </summary>
        private void onStateTimer(object sender, ElapsedEventArgs e)
        {
            _setState();
        }
    }
}
