using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The tool strip of the client's dialogs and item lists. Once SetState has run, the user hides
	/// and shows its buttons from the drop-down at its end; GetState gives the names of the hidden ones.
	/// </summary>
	public class AxoToolStrip : ToolStrip
	{
		private ToolStripDropDownButton _customizeButton;

		/// <summary>
		/// The names of the buttons the user hid; null before SetState.
		/// </summary>
		public string[] GetState()
		{
			if( _customizeButton == null )
			{
				return null;
			}
			List<string> hidden = new List<string>();
			foreach( ToolStripMenuItem entry in _customizeButton.DropDownItems )
			{
				if( !entry.Checked )
				{
					hidden.Add( ( ( ToolStripItem )entry.Tag ).Name );
				}
			}
			return hidden.ToArray();
		}

		/// <summary>
		/// Hides the buttons named in hiddenItemNames (after the first call, the ones the user has
		/// hidden since), offering every named button in the drop-down to show or hide under its tool
		/// tip ("res_" texts are read from the string table); the items named in controlsToHide are
		/// hidden and not offered. It shows no item the caller has hidden.
		/// </summary>
		public void SetState( ResourceManager rm, string[] hiddenItemNames, string[] controlsToHide = null )
		{
			List<string> hidden = new List<string>( GetState() ?? hiddenItemNames ?? new string[0] );
			if( controlsToHide != null )
			{
				hidden.AddRange( controlsToHide );
			}
			if( _customizeButton == null )
			{
				_customizeButton = new ToolStripDropDownButton { Alignment = ToolStripItemAlignment.Right, DisplayStyle = ToolStripItemDisplayStyle.Text, Text = "\u00bb" };
				Items.Add( _customizeButton );
			}
			_customizeButton.ToolTipText = rm == null ? null : rm.GetString( "axoToolStrip_AddRemoveButtons" );
			_customizeButton.DropDownItems.Clear();
			foreach( ToolStripItem item in Items )
			{
				if( item == _customizeButton || item is ToolStripSeparator || string.IsNullOrEmpty( item.Name ) )
				{
					continue;
				}
				if( hidden.Contains( item.Name ) )
				{
					item.Visible = false;
				}
				if( controlsToHide != null && Array.IndexOf( controlsToHide, item.Name ) >= 0 )
				{
					continue;
				}
				string text = string.IsNullOrEmpty( item.ToolTipText ) ? item.Text : item.ToolTipText;
				if( rm != null && text != null && text.StartsWith( "res_" ) )
				{
					text = rm.GetString( text.Substring( 4 ) );
				}
				ToolStripMenuItem entry = new ToolStripMenuItem( text, item.Image ) { Tag = item, Checked = !hidden.Contains( item.Name ), CheckOnClick = true };
				entry.CheckedChanged += delegate { ( ( ToolStripItem )entry.Tag ).Visible = entry.Checked; };
				_customizeButton.DropDownItems.Add( entry );
			}
		}
	}
}
