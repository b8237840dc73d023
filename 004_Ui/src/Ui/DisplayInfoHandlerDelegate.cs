/*
 * Callback signature that receives one App.DkbmDisplayInfo argument.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void DisplayInfoHandler(App.DkbmDisplayInfo dispInfo);
}
