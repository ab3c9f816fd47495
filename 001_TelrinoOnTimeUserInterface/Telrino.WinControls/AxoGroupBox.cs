using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The group box of the client's dialogs.
	/// </summary>
	public class AxoGroupBox : GroupBox
	{
	}
}
