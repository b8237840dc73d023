using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MediaLib
{
    partial class Eutectics
    {
        // Entry points of the handset's DLL
        private delegate int Call();
        private delegate int PathCall(StringBuilder path, int size);
        private delegate int WindowCall(IntPtr window, int message);
        private delegate int UnregisterCall(IntPtr window);
        private Call startThread, stopThread, stopAndExitThread, deviceConnected, getHookState;
        private PathCall getDevicePath;
        private WindowCall registerHookMessage;
        private UnregisterCall unRegisterHookMessage;

        [DllImport("Eutectics.dll")] private static extern int StartThread();
        [DllImport("Eutectics.dll")] private static extern int StopThread();
        [DllImport("Eutectics.dll")] private static extern int StopAndExitThread();
        [DllImport("Eutectics.dll")] private static extern int DeviceConnected();
        [DllImport("Eutectics.dll")] private static extern int GetDevicePath(StringBuilder path, int size);
        [DllImport("Eutectics.dll")] private static extern int GetHookState();
        [DllImport("Eutectics.dll")] private static extern int RegisterHookMessage(IntPtr window, int message);
        [DllImport("Eutectics.dll")] private static extern int UnRegisterHookMessage(IntPtr window);

        /// <summary>
        /// Binds the DLL's entry points, has its hook changes posted to the message window and starts its thread.
        /// </summary>
        public override void init()
        {
            startThread = StartThread;
            stopThread = StopThread;
            stopAndExitThread = StopAndExitThread;
            deviceConnected = DeviceConnected;
            getDevicePath = GetDevicePath;
            getHookState = GetHookState;
            registerHookMessage = RegisterHookMessage;
            unRegisterHookMessage = UnRegisterHookMessage;
            MessageWindow.getInstance().onHookCallback += onHook;
            registerHookMessage(MessageWindow.getInstance().Handle, MessageWindow.HOOK_STATE);
            startThread();
            ourLogger.Debug("Eutectics driver initialised");
        }

        public override void shutdown()
        {
            if (stopAndExitThread == null) return;
            MessageWindow.getInstance().onHookCallback -= onHook;
            unRegisterHookMessage(MessageWindow.getInstance().Handle);
            stopAndExitThread();
            startThread = stopThread = stopAndExitThread = deviceConnected = getHookState = null;
            getDevicePath = null;
            registerHookMessage = null;
            unRegisterHookMessage = null;
            ourLogger.Debug("Eutectics driver shut down");
        }

        public override bool isConnected()
        {
            return deviceConnected != null && deviceConnected() != 0;
        }

        public override string getName()
        {
            StringBuilder path = new StringBuilder(260);
            return getDevicePath != null && getDevicePath(path, path.Capacity) != 0 ? path.ToString() : "Eutectics";
        }

        /// <summary>A lifted or replaced handset asks for the speech path, as the hook key does.</summary>
        private void onHook(int msg)
        {
            ourLogger.Debug("Eutectics hook state=" + getHookState());
            fireSpeakerEvent();
        }
    }
}
