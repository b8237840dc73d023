namespace Elderix.Lib.Utils
{
    /// <summary>Win32 constants for AnimateWindow, SetWindowPos, ShowWindow and WM_SYSCOMMAND.</summary>
    public class Win32Flags
    {
        public const int AW_HOR_POSITIVE = 0x00000001;
        public const int AW_HOR_NEGATIVE = 0x00000002;
        public const int AW_VER_POSITIVE = 0x00000004;
        public const int AW_VER_NEGATIVE = 0x00000008;
        public const int AW_HIDE = 0x00010000;
        public const int AW_SLIDE = 0x00040000;

        public const int HWND_TOPMOST = -1;
        public const int HWND_NOTOPMOST = -2;

        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOACTIVATE = 0x0010;

        public const int SW_HIDE = 0;
        public const int SW_SHOWNOACTIVATE = 4;
        public const int SW_SHOWNA = 8;

        public const int SC_MINIMIZE = 0xF020;
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_CLOSE = 0xF060;
        public const int SC_RESTORE = 0xF120;

        public const int WM_NCRBUTTONUP = 0x00A5;
        public const int WM_SYSCOMMAND = 0x0112;
    }
}
