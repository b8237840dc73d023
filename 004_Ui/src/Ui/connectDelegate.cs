/*
 * Same shape as InvokeDelegate: no parameters and no return value.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ui
{
	internal delegate void connectDelegate();
}
