/*
 * Same signature as LedDelegate: one App.LedInfo argument, no result.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void LedInfoHandler(App.LedInfo ledInfo);
}
