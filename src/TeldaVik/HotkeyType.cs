/*
 * Defines the two kinds of hotkey: a key or a program.
 */
using System.Windows.Forms;

namespace TeldaVik
{
	public enum HotkeyType
	{
		Key,
		Program
	}
}
