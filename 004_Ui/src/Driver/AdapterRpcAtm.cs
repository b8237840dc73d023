/*
 * Callback receiving a raw unsigned-byte buffer and its length.
 */
using System.Runtime.CompilerServices;

namespace Driver
{
	internal unsafe delegate void AtmMessageHandler(byte* contentP, int length);
}
