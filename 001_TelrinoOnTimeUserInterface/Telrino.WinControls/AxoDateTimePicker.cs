using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The date picker of the client's dialogs.
	/// </summary>
	public class AxoDateTimePicker : DateTimePicker
	{
	}
}
