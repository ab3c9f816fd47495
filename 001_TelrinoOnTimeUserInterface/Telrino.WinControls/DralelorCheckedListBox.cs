using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The checked list box of the client's dialogs.
	/// </summary>
	public class DralelorCheckedListBox : CheckedListBox
	{
	}
}
