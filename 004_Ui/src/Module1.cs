/*
 * Declares native entry points for a managed class to call: user32 functions for key state,
 * synthetic key presses, foreground windows, carets, screen metrics, hotkeys and window device
 * contexts; iphlpapi functions for the local IPv4 address table and route lookup; and msvcrt C
 * runtime functions for strings, characters, heap memory, errno, time and random numbers. Three
 * static fields sit at fixed addresses. The structs at the end are opaque blocks of the SDK sizes,
 * so callers reach their fields through pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each field at one address for its lifetime, so native code can
    /// keep a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int value1;
    [FixedAddressValueType]
    internal static int value2;
    [FixedAddressValueType]
    internal static bool flag;
    /// <summary>
    /// A key is down now when the result's high bit is set, i.e. the short is negative (0x8000
    /// reads as -32768).
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, SetLastError = false, EntryPoint = "GetAsyncKeyState")]
    public static extern short GetAsyncKeyState(int vKey);
    [DllImport("user32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, SetLastError = false, EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);
    /// <summary>
    /// dwFlags 0 presses the key and KEYEVENTF_KEYUP (2) releases it, so each press needs a
    /// matching release or the key stays logically down.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "keybd_event")]
    public static extern void keybd_event(byte bVk, byte Scan, uint dwFlags, IntPtr dwExtraInfo);
    /// <summary>
    /// HideCaret calls stack up, so each one needs its own ShowCaret before the caret appears
    /// again.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "HideCaret")]
    public static extern int HideCaret(IntPtr hWnd);
    [DllImport("user32.dll", EntryPoint = "SetCaretPos")]
    public static extern int SetCaretPos(int X, int Y);
    /// <summary>
    /// Call this before SetCaretPos or ShowCaret, since the caret belongs to the window that
    /// creates it.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "CreateCaret")]
    public static extern int CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);
    [DllImport("user32.dll", EntryPoint = "ShowCaret")]
    public static extern int ShowCaret(IntPtr hWnd);
    /// <summary>
    /// Returns 0 on failure. For example, index 0 (SM_CXSCREEN) gives the primary screen width.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
    public static extern int GetSystemMetrics(int idx);
    [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
    public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    /// <summary>
    /// fsModifiers ORs MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4 and MOD_WIN 8, so 6 means Ctrl+Shift.
    /// Registration fails if the combination is already taken, and UnregisterHotKey must get the
    /// same hWnd and id.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
    public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vlc);
    /// <summary>
    /// Fills the 16-byte RECT with left, top, right and bottom in screen coordinates, borders
    /// included.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
    public static extern unsafe bool GetWindowRect(IntPtr hWnd, RECT* rect);
    /// <summary>
    /// Each DC obtained here must be passed to ReleaseDC with the same hWnd, or GDI resources leak.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
    public static extern IntPtr GetWindowDC(IntPtr ptr);
    [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
    public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
    /// <summary>
    /// Returns 0 on success. If the buffer is too small it returns 122 (ERROR_INSUFFICIENT_BUFFER)
    /// and writes the needed size to pdwSize, so callers allocate that much and call again. Three
    /// addresses need 4 + 3 × 24 = 76 bytes. A nonzero bOrder sorts the rows.
    /// </summary>
    [DllImport("iphlpapi.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "GetIpAddrTable")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetIpAddrTable(_MIB_IPADDRTABLE* pIPAddrTable, uint* pdwSize, int bOrder);
    [DllImport("iphlpapi.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "GetBestRoute")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetBestRoute(uint dwDestAddr, uint dwSourceAddr, _MIB_IPFORWARDROW* pBestRoute);
    /// <summary>
    /// Returns a pointer into _String at the first match, or null. Both strings must be
    /// NUL-terminated.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strstr")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* FindString(sbyte* _String, sbyte* _Pattern);
    /// <summary>
    /// The C classifiers take EOF or an unsigned char value. Convert sbyte input through byte
    /// first, so (sbyte)-23 becomes 233.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "isxdigit")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isxdigit(int _C);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "toupper")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int toupper(int _C);
    /// <summary>
    /// Zero-fills NumOfElements × SizeOfElements bytes and returns null on failure. Release the
    /// block only with this runtime's free.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "calloc")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* calloc(uint _NumOfElements, uint _SizeOfElements);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "isalnum")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int _C);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "isalpha")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalpha(int _C);
    /// <summary>
    /// Unlike memcpy, this copies correctly when the source and destination overlap.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "memmove")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* _Dst, void* _Src, uint _Size);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strncmp")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strncmp(sbyte* _Str1, sbyte* _Str2, uint _MaxCount);
    /// <summary>
    /// The bytes are uninitialized and the result is null on failure. Pair every block with free.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "malloc")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(uint _Size);
    /// <summary>
    /// The text lives in a runtime-owned buffer that must not be freed and may be overwritten by
    /// the next call.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strerror")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strerror(int _ErrorNumber);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "free")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* _Block);
    /// <summary>
    /// Points to this thread's errno, which is separate from Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "_errno")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strchr")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* FindChar(sbyte* _String, int _Substr);
    /// <summary>
    /// Gives no error signal: "42px" yields 42 and "abc" yields 0.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "atoi")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atoi(sbyte* _Str);
    /// <summary>
    /// Writes no terminator when the source is MaxCount bytes or longer: "hello" with 3 leaves
    /// "hel" unterminated.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strncpy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strncpy(sbyte* _Dst, sbyte* _Src, uint _MaxCount);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strpbrk")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* FindAnyChar(sbyte* _String, sbyte* _SearchPool);
    /// <summary>
    /// Returns MaxCount when no NUL appears within the first MaxCount bytes.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strnlen")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint strnlen(sbyte* _Str, uint _MaxCount);
    /// <summary>
    /// Always adds a terminator, so _Dst needs strlen(_Dst) + MaxCount + 1 bytes.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "strncat")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strncat(sbyte* _Dst, sbyte* _Src, uint _MaxCount);
    /// <summary>
    /// Returns seconds since 1970 UTC and also stores them in *_Time when it is not null.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "_time64")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* _Time);
    /// <summary>
    /// Yields 0 to 32767 and repeats the same sequence each run unless srand seeds it, for example
    /// with _time64(null).
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "rand")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int rand();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "tolower")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int tolower(int _C);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "srand")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void srand(uint _Seed);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "isprint")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isprint(int _C);
}

// The Windows SDK structures the imports above point to (sizes as in the SDK).
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct RECT { }
/// <summary>
/// The 28 bytes are a 4-byte entry count plus one 24-byte address row, so larger tables need bigger
/// buffers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _MIB_IPADDRTABLE { }
/// <summary>
/// The 56 bytes are fourteen 4-byte route fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct _MIB_IPFORWARDROW { }
