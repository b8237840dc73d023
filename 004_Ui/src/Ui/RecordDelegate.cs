/*
 * Callback taking one on/off flag, marshalled as a single byte.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ui
{
	internal delegate void RecordDelegate([MarshalAs(UnmanagedType.U1)] bool on);
}
