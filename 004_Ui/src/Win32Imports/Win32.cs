/*
 * Groups Win32 window-message, hit-test, show-window, window-position, window-long and style
 * constants as public static int fields inside nested structs, so callers write names such as
 * Win32.WM.WM_NCHITTEST or Win32.HT.HTCAPTION. Two helpers do arithmetic on raw values:
 * VK.IsKeyPressed tests the top bit of a key state read through Module1.GetAsyncKeyState, and Bit
 * splits a 32-bit value into its 16-bit halves. The types share no state and need no call order.
 * Aliases such as HTSIZE or WS_TILED are set from earlier fields of the same type, and C# runs
 * static field initialisers in textual order.
 */
using System.Runtime.InteropServices;

namespace Win32Imports
{
    /// <summary>
    /// Has no members of its own besides nested types, so it only serves to group them under one
    /// name.
    /// </summary>
    class Win32
    {
        /// <summary>
        /// IsKeyPressed accepts any virtual-key code, not only the four listed here.
        /// </summary>
        public struct VK   // VK_XXX VIRTUAL KEY CONSTANTS FOR _GetKeyState AND PostMessage
        {
            public static int VK_SHIFT = 0x10;
            public static int VK_CONTROL = 0x11;
            public static int VK_MENU = 0x12;   //ALT
            public static int VK_ESCAPE = 0x1b;

            /// <summary>
            /// Only bit 15 decides the result, and other bits such as bit 0 are ignored. Worked
            /// value: a state of 0x8001 becomes the short -32767, shifting by 15 gives -1, the byte
            /// cast gives 0xFF, and masking with 1 gives 1, so the result is true.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public static bool IsKeyPressed(int KeyCode)
            {
                // The cast to short keeps the sign, so the shift is arithmetic; the mask then
                // keeps bit 15 of the key state, e.g. 0x8000 gives true and 0x0001 gives false.
                return ((byte)(((short)Module1.GetAsyncKeyState(KeyCode))
                                                >> 15) & 0x01) == 0x01;
            }
        }



        /// <summary>
        /// The WM_NC group concerns the non-client area of a window: its frame, caption, borders
        /// and buttons.
        /// </summary>
        public struct WM   // WM_ WINDOW MESSAGES
        {
            /// <summary>
            /// Arrives when a hot key registered for the window is pressed.
            /// </summary>
            public static int WM_HOTKEY = 0x0312;

            public static int WM_MOUSEMOVE = 0x0200;
            public static int WM_MOUSEWHEEL = 0x020a;
            public static int WM_LBUTTONDOWN = 0x0201;
            public static int WM_LBUTTONUP = 0x0202;

            public static int WM_ENTERMENULOOP = 0x0211;
            public static int WM_EXITMENULOOP = 0x0212;
            public static int WM_INITMENU = 0x0116;
            public static int WM_INITMENUPOPUP = 0x0117;

            public static int WM_KEYDOWN = 0x0100;

            // ------ UTILES POUR DRAG FORM PAR LES BORDS OU LE MILIEU.
            public static int WM_NCCREATE = 0x0081;
            public static int WM_NCDESTROY = 0x0082;
            public static int WM_NCCALCSIZE = 0x0083;
            /// <summary>
            /// The window answers this message with one of the HT codes below. Answering HTCAPTION
            /// for a point in the client area makes a press there drag the window, as the title bar
            /// would.
            /// </summary>
            public static int WM_NCHITTEST = 0x0084;
            public static int WM_NCPAINT = 0x0085;
            public static int WM_NCACTIVATE = 0x0086;
            public static int WM_NCMOUSEMOVE = 0x00A0;
            public static int WM_NCLBUTTONDOWN = 0x00A1;
            public static int WM_NCLBUTTONUP = 0x00A2;
            public static int WM_NCLBUTTONDBLCLK = 0x00A3;
            public static int WM_NCRBUTTONDOWN = 0x00A4;
            public static int WM_NCRBUTTONUP = 0x00A5;
            public static int WM_NCRBUTTONDBLCLK = 0x00A6;
            public static int WM_NCMBUTTONDOWN = 0x00A7;
            public static int WM_NCMBUTTONUP = 0x00A8;
            public static int WM_NCMBUTTONDBLCLK = 0x00A9;
        }

        /// <summary>
        /// HTSIZEFIRST to HTSIZELAST spans codes 10 to 17, the four edges and four corners. A range
        /// test against those two bounds therefore selects every resize hit.
        /// </summary>
        public struct HT     // HT_ HIT TEST
        {
            /// <summary>
            /// These are the only negative codes. Test for them before any range check that assumes
            /// codes start at zero.
            /// </summary>
            public static int HTERROR = (-2);
            public static int HTTRANSPARENT = (-1);
            public static int HTNOWHERE = 0;
            public static int HTCLIENT = 1;
            public static int HTCAPTION = 2;
            public static int HTSYSMENU = 3;
            public static int HTGROWBOX = 4;
            public static int HTSIZE = HTGROWBOX;
            public static int HTMENU = 5;
            public static int HTHSCROLL = 6;
            public static int HTVSCROLL = 7;
            public static int HTMINBUTTON = 8;
            public static int HTREDUCE = HTMINBUTTON;
            public static int HTMAXBUTTON = 9;
            public static int HTZOOM = HTMAXBUTTON;
            public static int HTLEFT = 10;
            public static int HTRIGHT = 11;
            public static int HTTOP = 12;
            public static int HTTOPLEFT = 13;
            public static int HTTOPRIGHT = 14;
            public static int HTBOTTOM = 15;
            public static int HTBOTTOMLEFT = 16;
            public static int HTBOTTOMRIGHT = 17;
            public static int HTSIZEFIRST = HTLEFT;
            public static int HTSIZELAST = HTBOTTOMRIGHT;
            public static int HTBORDER = 18;
            public static int HTOBJECT = 19;
            public static int HTCLOSE = 20;
            public static int HTHELP = 21;
        }

        /// <summary>
        /// Several names share a value: SW_NORMAL and SW_SHOWNORMAL are both 1, SW_MAXIMIZE and
        /// SW_SHOWMAXIMIZED are both 3, and SW_MAX equals SW_FORCEMINIMIZE, 11, the highest code.
        /// </summary>
        public struct SW     // SW_ WINDOW STATE CONSTANTS  FOR SHOWWINDOW
        {
            public static int SW_HIDE = 0;
            public static int SW_SHOWNORMAL = 1;
            public static int SW_NORMAL = 1;
            public static int SW_SHOWMINIMIZED = 2;
            public static int SW_SHOWMAXIMIZED = 3;
            public static int SW_MAXIMIZE = 3;
            public static int SW_SHOWNOACTIVATE = 4;
            public static int SW_SHOW = 5;
            public static int SW_MINIMIZE = 6;
            public static int SW_SHOWMINNOACTIVE = 7;
            public static int SW_SHOWNA = 8;
            public static int SW_RESTORE = 9;
            public static int SW_SHOWDEFAULT = 10;
            public static int SW_FORCEMINIMIZE = 11;
            public static int SW_MAX = 11;
        }


        /// <summary>
        /// Bit flags meant to be combined with |. For example, SWP_NOSIZE | SWP_NOMOVE gives 0x0003
        /// and keeps both the size and the position.
        /// </summary>
        public struct SWP    // SWP_ WINDOW_POSITION CONSTANTS FOR SETWINDOWPOSITION
        {
            public static int SWP_NOSIZE = 0x0001;
            public static int SWP_NOMOVE = 0x0002;
            public static int SWP_NOZORDER = 0x0004;
            public static int SWP_NOREDRAW = 0x0008;
            public static int SWP_NOACTIVATE = 0x0010;
            public static int SWP_FRAMECHANGED = 0x0020;  /* The frame changed: send WM_NCCALCSIZE */
            public static int SWP_SHOWWINDOW = 0x0040;
            public static int SWP_HIDEWINDOW = 0x0080;
            public static int SWP_NOCOPYBITS = 0x0100;
            public static int SWP_NOOWNERZORDER = 0x0200; /* Don't do owner Z ordering */
            public static int SWP_NOSENDCHANGING = 0x0400; /* Don't send WM_WINDOWPOSCHANGING */

            public static int SWP_DRAWFRAME = SWP_FRAMECHANGED;
            public static int SWP_NOREPOSITION = SWP_NOOWNERZORDER;
        }


        /// <summary>
        /// These are the special insert-after values of SetWindowPos, stored as int. To fill a
        /// handle parameter they have to be widened, for example to new IntPtr(HWND_TOPMOST).
        /// </summary>
        public struct HWND   // POSITION HWND POUR SETWINDOWPOS
        {
            public static int HWND_TOP = 0;
            public static int HWND_BOTTOM = 1;
            public static int HWND_TOPMOST = -1;
            public static int HWND_NOTOPMOST = -2;
            public static int HWND_MESSAGE = -3;
        }


        /// <summary>
        /// The negative offsets select system fields of the window rather than its extra bytes.
        /// GWL_STYLE reads the WS_ flags below and GWL_EXSTYLE reads the WS_EX_ flags.
        /// </summary>
        public struct GWL   // GET WINDOW LONG (pour SETWINDOWLONG)
        {
            public static int GWL_WNDPROC = (-4);
            public static int GWL_HINSTANCE = (-6);
            public static int GWL_HWNDPARENT = (-8);
            public static int GWL_STYLE = (-16);
            public static int GWL_EXSTYLE = (-20);
            public static int GWL_USERDATA = (-21);
            public static int GWL_ID = (-12);
        }


        public struct WS    // WS_ flag du style 
        {
            public static int WS_OVERLAPPED = 0x00000000;
            /// <summary>
            /// Literals above 0x7FFFFFFF are uint in C#, so they need unchecked casts to fit an
            /// int. WS_POPUP becomes int.MinValue.
            /// </summary>
            public static int WS_POPUP = unchecked((int)0x80000000);
            public static int WS_CHILD = (unchecked((int)0x40000000));
            public static int WS_MINIMIZE = (unchecked((int)0x20000000));
            public static int WS_VISIBLE = (unchecked((int)0x10000000));
            public static int WS_DISABLED = (unchecked((int)0x08000000));
            public static int WS_CLIPSIBLINGS = (unchecked((int)0x04000000));
            public static int WS_CLIPCHILDREN = (unchecked((int)0x02000000));
            public static int WS_MAXIMIZE = (unchecked((int)0x01000000));
            public static int WS_CAPTION = (unchecked((int)0x00C00000));     /* WS_BORDER | WS_DLGFRAME  */
            public static int WS_BORDER = (unchecked((int)0x00800000));
            public static int WS_DLGFRAME = (unchecked((int)0x00400000));
            public static int WS_VSCROLL = (unchecked((int)0x00200000));
            public static int WS_HSCROLL = (unchecked((int)0x00100000));
            public static int WS_SYSMENU = (unchecked((int)0x00080000));
            public static int WS_THICKFRAME = (unchecked((int)0x00040000)); 
            public static int WS_GROUP = (unchecked((int)0x00020000));
            public static int WS_TABSTOP = (unchecked((int)0x00010000));
            /// <summary>
            /// WS_MINIMIZEBOX shares bit 0x00020000 with WS_GROUP, and WS_MAXIMIZEBOX shares
            /// 0x00010000 with WS_TABSTOP. A test on the bit alone cannot tell which name was
            /// meant.
            /// </summary>
            public static int WS_MINIMIZEBOX = (unchecked((int)0x00020000));
            public static int WS_MAXIMIZEBOX = (unchecked((int)0x00010000));
            public static int WS_TILED = WS_OVERLAPPED;
            public static int WS_ICONIC = WS_MINIMIZE;
            public static int WS_SIZEBOX = WS_THICKFRAME;

            /// <summary>
            /// Worked value: 0 | 0x00C00000 | 0x00080000 | 0x00040000 | 0x00020000 | 0x00010000
            /// gives 0x00CF0000.
            /// </summary>
            public static int WS_OVERLAPPEDWINDOW = (WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX);
            public static int WS_TILEDWINDOW = WS_OVERLAPPEDWINDOW;
            public static int WS_POPUPWINDOW = (WS_POPUP | WS_BORDER | WS_SYSMENU);
            public static int WS_CHILDWINDOW = (WS_CHILD);
            /// <summary>
            /// The extended flags are stored in this same struct but go in the GWL_EXSTYLE field,
            /// not GWL_STYLE.
            /// </summary>
            public static int WS_EX_DLGMODALFRAME = (0x00000001);
            public static int WS_EX_NOPARENTNOTIFY = (0x00000004);
            public static int WS_EX_TOPMOST = (0x00000008);
            public static int WS_EX_ACCEPTFILES = (0x00000010);
            public static int WS_EX_TRANSPARENT = (0x00000020);

            public static int WS_EX_MDICHILD = (0x00000040);
            public static int WS_EX_TOOLWINDOW = (0x00000080);
            public static int WS_EX_WINDOWEDGE = (0x00000100);
            public static int WS_EX_CLIENTEDGE = (0x00000200);
            public static int WS_EX_CONTEXTHELP = (0x00000400);
            public static int WS_EX_RIGHT = 0x00001000;
            /// <summary>
            /// The zero-valued names here and at WS_EX_LTRREADING and WS_EX_RIGHTSCROLLBAR stand
            /// for the default layout. OR-ing them into a style changes nothing, so they cannot be
            /// detected with a bit test.
            /// </summary>
            public static int WS_EX_LEFT = 0x00000000;
            public static int WS_EX_RTLREADING = 0x00002000;
            public static int WS_EX_LTRREADING = 0x00000000;
            public static int WS_EX_LEFTSCROLLBAR = 0x00004000;
            public static int WS_EX_RIGHTSCROLLBAR = 0x00000000;
            public static int WS_EX_CONTROLPARENT = 0x00010000;
            public static int WS_EX_STATICEDGE = 0x00020000;
            public static int WS_EX_APPWINDOW = 0x00040000;

            /// <summary>
            /// Worked value: 0x00000100 | 0x00000200 gives 0x00000300.
            /// </summary>
            public static int WS_EX_OVERLAPPEDWINDOW = (WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE);
            /// <summary>
            /// Worked value: 0x00000100 | 0x00000080 | 0x00000008 gives 0x00000188.
            /// </summary>
            public static int WS_EX_PALETTEWINDOW = (WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST);
        }


        /// <summary>
        /// Each helper returns a half as a value from 0 to 65535 and never returns a negative
        /// number.
        /// </summary>
        public class Bit
        {
            public static int HiWord(int iValue)
            {
                // The right shift on int is arithmetic, so a negative input fills the top bits
                // with ones; the mask then clears them. For example,
                // HiWord(unchecked((int)0xFFFE0003)) gives 0xFFFE, which is 65534, not -2.
                return (iValue >> 16) & 0xffff;
            }
            public static int LoWord(int iValue)
            {
                // No shift is needed, because the mask alone keeps the low 16 bits. For example,
                // LoWord(0x00050003) gives 3, while HiWord of the same value gives 5.
                return iValue & 0xffff;
            }

        }
    }

}
