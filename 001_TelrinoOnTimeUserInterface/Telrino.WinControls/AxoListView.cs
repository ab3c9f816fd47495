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
		/// <summary>
		/// Whether sub-items show tool tips and images (the list draws them as the list view does).
		/// </summary>
		public bool ShowSubItemTooltips { get { return ShowItemToolTips; } set { ShowItemToolTips = value; } }
		public bool ShowSubItemImages { get; set; }

		/// <summary>
		/// Whether double-clicking a row toggles its check box as the list view does by itself;
		/// when false, the check a double-click would make is undone.
		/// </summary>
		public bool DoubleClickDoesCheck { get; set; } = true;
		private bool _doubleClicking;

		protected override void OnMouseDown( MouseEventArgs e )
		{
			_doubleClicking = e.Clicks > 1;
			// Mono gives a clicked list the keys only while its window already has them (never once a
			// window that had them closes, with no window manager to activate this one).
			if( !ContainsFocus ) Focus();
			base.OnMouseDown( e );
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			_doubleClicking = false;
			base.OnMouseUp( e );
		}

		protected override void OnItemCheck( ItemCheckEventArgs ice )
		{
			if( !DoubleClickDoesCheck && _doubleClicking ) ice.NewValue = ice.CurrentValue;
			base.OnItemCheck( ice );
		}

		private bool _uncheckingDoubleClick;

		protected override void OnItemChecked( ItemCheckedEventArgs e )
		{
			// Mono checks a double-clicked row without heeding OnItemCheck: the check is taken back.
			if( !DoubleClickDoesCheck && _doubleClicking )
			{
				if( _uncheckingDoubleClick ) return;
				_uncheckingDoubleClick = true;
				e.Item.Checked = !e.Item.Checked;
				_uncheckingDoubleClick = false;
				return;
			}
			base.OnItemChecked( e );
		}
	}
}
