/*
 * Callback signature receiving an array of App.MenuInfo entries.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void UpdateMenuDelegate(App.MenuInfo[] menuInfos);
}
