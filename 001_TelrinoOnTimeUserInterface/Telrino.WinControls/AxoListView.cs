using System;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The list view of the client's dialogs; it tells when its items scroll vertically (scroll bar
	/// or mouse wheel), so editors laid over its rows can be closed.
	/// </summary>
	public class AxoListView : ListView
	{
		private const int WM_VSCROLL = 0x115;
		private const int WM_MOUSEWHEEL = 0x20A;

		public delegate void ListViewVScrollEventHandler( object sender, EventArgs e );

		public event ListViewVScrollEventHandler ListViewVScroll;

		/// <summary>
		/// Removes every row.
		/// </summary>
		public void ClearItems()
		{
			Items.Clear();
		}

		/// <summary>
		/// Adds a group; with sorted, the groups are kept in the order of their headers. The tag
		/// given, when there is one, replaces the group's.
		/// </summary>
		public void AddGroup( ListViewGroup group, object tag, bool sorted )
		{
			if( tag != null )
			{
				group.Tag = tag;
			}
			int index = Groups.Count;
			while( sorted && index > 0 && string.Compare( Groups[index - 1].Header, group.Header, StringComparison.CurrentCulture ) > 0 )
			{
				index--;
			}
			Groups.Insert( index, group );
		}

		public void AddItem( ListViewItem item )
		{
			Items.Add( item );
		}

		protected override void WndProc( ref Message m )
		{
			base.WndProc( ref m );
			if( ( m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL ) && ListViewVScroll != null )
			{
				ListViewVScroll( this, EventArgs.Empty );
			}
		}
	}
}
