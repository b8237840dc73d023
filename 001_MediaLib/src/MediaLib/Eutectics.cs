using System;

using DriverLib;
using HIDLibrary;
using NLog;

namespace MediaLib
{
    /// <summary>
    /// Manges an Eutectics
    /// </summary>
    partial class Eutectics : HandsetInterface, IDisposable {
        /// <summary>
        /// Logger
        /// </summary>
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Hook handle for DLL
        /// </summary>
        private IntPtr myEutecticsDll;

        private bool myLinkActive;

       /// <summary>
        /// Setup pointers
        /// </summary>
        unsafe public Eutectics()
        {
            // Initiall nulls 
            myEutecticsDll = IntPtr.Zero;

            // Every native entry point starts null, and stopAndExitThread being non-null is what
            // marks a running driver for ReleaseDriver.
            myLinkActive = false;

            startThread = null;
            stopThread = null;
            stopAndExitThread = null;
            deviceConnected = null;
            getDevicePath = null;

            getHookState = null;
            registerHookMessage = null;
            unRegisterHookMessage = null;
            ourLogger.Debug("Eutectics driver started");
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                ReleaseDriver () ;
            }
        }

        // Dispose() calls Dispose(true)
        public sealed override void Dispose() {
            Dispose(true) ;
            System.GC.SuppressFinalize (this) ;
        }

        private void ReleaseDriver () {

            // A non-null stop entry point at dispose means shutdown was never called, so it is
            // forced here.
            if (stopAndExitThread != null)
            {
                ourLogger.Warn("Eutectics driver stopped in destructor. Has shutdown been called?");
                // Force a shutdown
                shutdown();
            }
        }

        /// <summary>
        /// An unplugged device takes the same path as an explicit shutdown.
        /// </summary>
        public override void unplug() {
            shutdown () ;
        }

        /// <summary>
        /// Link the handset for two-way communication
        /// </summary>
        public override void linkDevice()
        {
            // Linking only records a flag and makes no device call.
            myLinkActive = true;
        }

        /// <summary>
        /// Unlink the handset and turn it into a one-way i.e. music device only
        /// </summary>
        public override void unlinkDevice()
        {
            myLinkActive = false;
        }

        /// <summary>
        /// Turn on/off ringer
        /// </summary>
        /// <param name="on">True if ringer is turned on. False if ringer is turned off</param>
        /// <param name="singleshot">True if ringer is only ringing once</param>
        public override void ringer(bool on, bool singleshot)
        {
        }

        /// <summary>
        /// Turn the speech path of the handset on or off
        /// </summary>
        /// <param name="muted">True if handset is muted otherwise false</param>
        public override void mute(bool muted)
        {
        }
    }
}
