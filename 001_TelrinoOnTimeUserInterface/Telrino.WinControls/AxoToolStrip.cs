using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The tool strip of the client's dialogs and item lists. Once SetState has been called, its
	/// context menu lets the user hide and show each button; GetState gives the hidden ones.
	/// </summary>
	public class AxoToolStrip : ToolStrip
	{
		/// <summary>
		/// The names of the hidden buttons, or null before SetState.
		/// </summary>
		public string[] GetState()
		{
			if( ContextMenuStrip == null )
			{
				return null;
			}
			List<string> hidden = new List<string>();
			foreach( ToolStripItem item in Items )
			{
				if( !( item is ToolStripSeparator ) && !item.Available )
				{
					hidden.Add( item.Name );
				}
			}
			return hidden.ToArray();
		}

		/// <summary>
		/// Hides the buttons named, and builds the context menu that shows and hides each button
		/// under its tool tip ("res_" texts are read from the string table).
		/// </summary>
		public void SetState( ResourceManager rm, string[] hiddenItemNames )
		{
			ContextMenuStrip = new ContextMenuStrip();
			foreach( ToolStripItem item in Items )
			{
				if( item is ToolStripSeparator || string.IsNullOrEmpty( item.Name ) )
				{
					continue;
				}
				item.Available = hiddenItemNames == null || System.Array.IndexOf( hiddenItemNames, item.Name ) < 0;
				string text = string.IsNullOrEmpty( item.ToolTipText ) ? item.Text : item.ToolTipText;
				ToolStripMenuItem menuItem = new ToolStripMenuItem( text != null && text.StartsWith( "res_" ) ? rm.GetString( text.Substring( 4 ) ) : text );
				menuItem.Checked = item.Available;
				menuItem.Tag = item;
				menuItem.Click += delegate( object sender, System.EventArgs e )
				{
					ToolStripMenuItem clicked = ( ToolStripMenuItem )sender;
					clicked.Checked = !clicked.Checked;
					( ( ToolStripItem )clicked.Tag ).Available = clicked.Checked;
				};
				ContextMenuStrip.Items.Add( menuItem );
			}
		}
	}
}
