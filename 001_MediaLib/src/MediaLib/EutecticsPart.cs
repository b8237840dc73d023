using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MediaLib
{
    partial class Eutectics
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string name);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr module, string name);
        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr module);

        // Entry points of the handset's DLL
        private delegate int Call();
        private delegate int PathCall(StringBuilder path, int size);
        private delegate int WindowCall(IntPtr window, int message);
        private delegate int UnregisterCall(IntPtr window);
        private Call startThread, stopThread, stopAndExitThread, deviceConnected, getHookState;
        private PathCall getDevicePath;
        private WindowCall registerHookMessage;
        private UnregisterCall unRegisterHookMessage;

        private T entry<T>(string name)
        {
            IntPtr p = GetProcAddress(myEutecticsDll, name);
            if (p == IntPtr.Zero) throw new EntryPointNotFoundException(name);
            return Marshal.GetDelegateForFunctionPointer<T>(p);
        }

        /// <summary>
        /// Loads the DLL, has its hook changes posted to the message window and starts its thread.
        /// </summary>
        public override void init()
        {
            myEutecticsDll = LoadLibrary("Eutectics.dll");
            if (myEutecticsDll == IntPtr.Zero) throw new DllNotFoundException("Eutectics.dll");
            startThread = entry<Call>("StartThread");
            stopThread = entry<Call>("StopThread");
            stopAndExitThread = entry<Call>("StopAndExitThread");
            deviceConnected = entry<Call>("DeviceConnected");
            getDevicePath = entry<PathCall>("GetDevicePath");
            getHookState = entry<Call>("GetHookState");
            registerHookMessage = entry<WindowCall>("RegisterHookMessage");
            unRegisterHookMessage = entry<UnregisterCall>("UnRegisterHookMessage");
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
            FreeLibrary(myEutecticsDll);
            myEutecticsDll = IntPtr.Zero;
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
