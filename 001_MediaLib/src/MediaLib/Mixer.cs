namespace MediaLib
{
    /// <summary>
    /// The mixer of the chosen voice devices: a level changed on a device (a headset's volume keys)
    /// is told to the media wrapper's listeners, unless a headset driver has paused that while it
    /// switches its audio link, or the mixer was shut down until a device is chosen again.
    /// </summary>
    class Mixer
    {
        private bool myProcessEvents = true;
        private bool myOpen = false;

        public void open()
        {
            myOpen = true;
        }

        public void shutdown()
        {
            myOpen = false;
        }

        public void setProcessEvents(bool process)
        {
            myProcessEvents = process;
        }

        public void levelChanged()
        {
            if (myOpen && myProcessEvents)
                MediaWrapper.getInstance().fireMixer();
        }
    }
}
