/*
 * Callback signature receiving one App.LoginResult argument and returning nothing.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void LoginInvokeDelegate(App.LoginResult result);
}
