/*
 * Callback taking x and y coordinates and a one-byte show flag.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ui
{
	internal delegate void CursorDelegate(int x, int y, [MarshalAs(UnmanagedType.U1)] bool show);
}
