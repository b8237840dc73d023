using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elderix.Lib.Utils;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Low-level mouse hook over the whole desktop: raises OnMouseActivity with the cursor's
    /// screen position and the button pressed (None for moves and releases).
    /// </summary>
    public class GlobalMouseHook
    {
        public event MouseEventHandler OnMouseActivity;

        private IntPtr m_hook = IntPtr.Zero;
        private Win32.HookProc m_proc;

        public void Start()
        {
            if (m_hook != IntPtr.Zero)
                return;
            m_proc = new Win32.HookProc(MouseHookProc);
            m_hook = User32.SetWindowsHookEx(Win32.WH_MOUSE_LL, m_proc,
                Marshal.GetHINSTANCE(typeof(GlobalMouseHook).Module), 0);
        }

        public void Stop()
        {
            if (m_hook != IntPtr.Zero)
            {
                User32.UnhookWindowsHookEx(m_hook);
                m_hook = IntPtr.Zero;
            }
        }

        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && OnMouseActivity != null)
            {
                Win32.MSLLHOOKSTRUCT data = (Win32.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.MSLLHOOKSTRUCT));
                MouseButtons button = MouseButtons.None;
                switch ((Win32.WM)wParam.ToInt32())
                {
                    case Win32.WM.LBUTTONDOWN: button = MouseButtons.Left; break;
                    case Win32.WM.RBUTTONDOWN: button = MouseButtons.Right; break;
                }
                OnMouseActivity(this, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, data.pt.x, data.pt.y, 0));
            }
            return User32.CallNextHookEx(m_hook, nCode, wParam, lParam);
        }
    }
}
