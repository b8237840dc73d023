/*
 * Base class for handset drivers: it carries the events a handset raises toward the rest of the
 * program and virtual hooks that subclasses override for device control. Each fire method raises
 * its event synchronously on the caller's thread and does nothing when no handler is attached. The
 * base hooks do nothing, getName returns a fixed placeholder and isConnected reports false, so a
 * driver that overrides nothing looks disconnected.
 */
using System;


namespace DriverLib
{
    public delegate void MuteHandler(bool mute);
    public delegate void VolumeHandler(int delta);
    public delegate void MixerProcessingHandler(bool process);
    public delegate void KeypadHandler(KeypadEnu key);

    public enum KeypadEnu
    {
        /// <summary>
        /// Numbered from 0, so each digit key equals its digit, KeypadHash is 10 and KeypadRed is
        /// 14.
        /// </summary>
        Keypad0 = 0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadHash, KeypadStar, KeypadClear, KeypadRedial, KeypadRed
    }

    public class HandsetInterface
    {
        public event EventHandler onSpeakerRequestEvent;
        public void fireSpeakerEvent()
        {

            // Without this check, raising an event with no subscribers would throw
            // NullReferenceException.
            if (onSpeakerRequestEvent != null)
            {
                onSpeakerRequestEvent(this, EventArgs.Empty);
            }
        }

        public event MuteHandler onMuteEvent;
        public void fireMuteEvent(bool mute)
        {
            if (onMuteEvent != null)
            {

                onMuteEvent(mute);
            }
        }


        public event VolumeHandler onVolumeEvent;
        public void fireVolumeEvent(int delta)
        {
            if (onVolumeEvent != null)
            {
                onVolumeEvent(delta);
            }
        }
 
        public event MixerProcessingHandler onMixerProcessingEvent;
        public void fireMixerProcessingEvent(bool process)
        {
            if (onMixerProcessingEvent != null)
            {
                onMixerProcessingEvent(process);
            }
        }

        public event KeypadHandler onKeypdadEvent;
        public void fireKeypadEvent(KeypadEnu key)
        {
            if (onKeypdadEvent != null)
            {
                onKeypdadEvent(key);
            }
        }

        public HandsetInterface()
        {

        }



        public virtual void init()
        {
        }


        public virtual void shutdown()
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void unplug()
        {
        }

        public virtual void linkDevice()
        {
        }

        public virtual void unlinkDevice()
        {
        }

        public virtual void ringer(bool on, bool singleshot)
        {
        }
        
        public virtual void mute(bool muted)
        {
        }

        public virtual string getName()
        {
            return "problem";
        }

        public virtual bool isConnected()
        {
            return false;
        }

        /// <summary>
        /// These three are plain flags: setting them raises no event and makes no device call.
        /// </summary>
        public Boolean SpeechActive
        {
            get;
            set;
        }

        public Boolean ToneActive
        {
            get;
            set;
        }

        public Boolean RingActive
        {
            get;
            set;
        }
    }
}
