/*
 * Matches the System.Timers elapsed signature: a sender plus ElapsedEventArgs.
 */
using System.Runtime.CompilerServices;
using System.Timers;

namespace Ui
{
	internal delegate void TimerHandlerDelegate(object sender, ElapsedEventArgs e);
}
