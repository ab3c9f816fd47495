using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The tool strip of the client's dialogs and item lists.
	/// </summary>
	public class AxoToolStrip : ToolStrip
	{
	}
}
