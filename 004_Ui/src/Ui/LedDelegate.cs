/*
 * Callback signature receiving one App.LedInfo value and returning nothing.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void LedDelegate(App.LedInfo ledInfo);
}
