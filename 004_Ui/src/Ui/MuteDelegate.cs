/*
 * Callback taking a mute flag, marshalled to native code as a single byte.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ui
{
	internal delegate void MuteDelegate([MarshalAs(UnmanagedType.U1)] bool mute);
}
