/*
 * Callback signature with no parameters and no return value.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	internal delegate void InvokeDelegate();
}
