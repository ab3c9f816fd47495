using System;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A multi-line text box of plain text that wraps its lines. With a ResourceManager it has a
	/// context menu to copy its text, worded from that string table ("copy").
	/// </summary>
	public class AxoPlainTextBox : TextBox
	{
		private ResourceManager _resourceManager;

		public AxoPlainTextBox()
		{
			Multiline = true;
			WordWrap = true;
			ScrollBars = ScrollBars.Vertical;
		}

		public ResourceManager ResourceManager
		{
			get { return _resourceManager; }
			set
			{
				_resourceManager = value;
				ContextMenuStrip = null;
				if( value != null )
				{
					ContextMenuStrip = new ContextMenuStrip();
					ContextMenuStrip.Items.Add( value.GetString( "copy" ), null, delegate( object sender, EventArgs e ) { if( SelectionLength == 0 ) SelectAll(); Copy(); } );
				}
			}
		}
	}
}
