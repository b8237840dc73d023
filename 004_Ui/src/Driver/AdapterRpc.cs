/*
 * Callback receiving a raw signed-byte buffer, its length and a one-byte flag.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Driver
{
	internal unsafe delegate void Ad2MessageHandler([MarshalAs(UnmanagedType.U1)] bool maintenance, sbyte* contentP, int length);
}
