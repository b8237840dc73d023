/*
 * Callback taking one on/off flag, marshalled to native code as one byte.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ui
{
	internal delegate void RingDelegate([MarshalAs(UnmanagedType.U1)] bool on);
}
