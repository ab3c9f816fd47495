using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The tool strip of the client's dialogs and item lists.
	/// </summary>
	public class AxoToolStrip : ToolStrip
	{
		/// <summary>
		/// The names of the buttons the user hid, and hiding them again (the texts localized).
		/// </summary>
		public string[] GetState()
		{
			System.Collections.Generic.List<string> hidden = new System.Collections.Generic.List<string>();
			foreach( ToolStripItem item in Items )
			{
				if( !item.Available && !string.IsNullOrEmpty( item.Name ) ) hidden.Add( item.Name );
			}
			return hidden.ToArray();
		}

		public void SetState( System.Resources.ResourceManager rm, string[] hiddenButtons )
		{
			foreach( ToolStripItem item in Items )
			{
				item.Available = hiddenButtons == null || System.Array.IndexOf( hiddenButtons, item.Name ) < 0;
			}
		}
	}
}
