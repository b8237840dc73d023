/*
 * Implementers supply onShowMenu, which takes no arguments and returns nothing.
 */
using System.Runtime.CompilerServices;

namespace Ui
{
	public interface IShowMenu
	{
		void onShowMenu();
	}
}
