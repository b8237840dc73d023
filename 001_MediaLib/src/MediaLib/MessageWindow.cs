using System;
using System.Windows.Forms;

namespace MediaLib
{
    /// <summary>
    /// A native window just for getting the callback messages as MCI does not work from a .NET environment
    /// </summary>
    class MessageWindow : NativeWindow
    {
        public delegate void CallbackHandler(int msg);

        /// <summary>
        /// Callback event invoked for M.C.I device events
        /// </summary>
        public event CallbackHandler onMciCallback;

        /// <summary>
        /// Invoked by the Playback instance
        /// </summary>
        /// <param name="value0"></param>
        // ReSharper disable once InconsistentNaming
        protected void raise_onMciCallback(int value0)

        {
            // Copying the delegate before invoking means a handler that unsubscribes at the same
            // moment cannot cause a null call.
            var handler = onMciCallback;
            handler?.Invoke(value0);
        }

        /// <summary>
        /// Callback event invoked for DLL state change events
        /// </summary>
        public event CallbackHandler onHookCallback;

        // ReSharper disable once InconsistentNaming
        protected void raise_onHookCallback(int value0)

        {
            var handler = onHookCallback;
            handler?.Invoke(value0);
        }

        

        /// <summary>
        /// Constructor for creating the invisible window
        /// </summary>
        private unsafe MessageWindow()
        {
            // The window is created with no caption, size or style; only the parent setting below
            // matters.
            var p = new CreateParams();

            // Fill in the CreateParams details.

            // Specify the form as the parent and make it a pure Msg-only window.
            var HWND_MESSAGE = new IntPtr(-3);
            // Parent -3 (HWND_MESSAGE) makes a message-only window, which is never shown and
            // receives no broadcast messages, only messages posted to its handle.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) p.Parent = HWND_MESSAGE; else p.Caption = "";

            // Create the actual window
            CreateHandle(p);
            
        }

        /// <summary>
        /// Returns the singleton instance of the window
        /// </summary>
        /// <returns></returns>
        public static MessageWindow getInstance()
        {
            // No locking here, so the first call must come from a single thread, normally the UI
            // thread that will pump this window's messages.
            if (ourInstance == null)
            {
                ourInstance = new MessageWindow();
            }

            return ourInstance;
        }

        /// <summary>
        /// Callback function called by the operating system for each message
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Messages handled here are not passed to the base procedure, and all others are.
            switch (m.Msg)
            {
                // Media event from MCI device
                case MediaWrapper.MM_MCINOTIFY: raise_onMciCallback((int)m.WParam); break;

                // DLL changing state
                case 0x0400 + 42: raise_onHookCallback(HOOK_STATE); break;

                default: base.WndProc(ref m); break;
            }
        }

        /// <summary>
        /// Message for the hook state change
        /// </summary>
        public static int HOOK_STATE = 0x0400 + 42;

        /// <summary>
        /// Singleton instance of this class
        /// </summary>
        private static MessageWindow ourInstance = null;
    }
}
