using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The recipients of a notification list (name and address). With edit permission the Delete
	/// key takes the selected ones off the list. With ShowDisabledLabel it shows
	/// DisabledLabelText in place of the list.
	/// </summary>
	public class NotificationListControl : UserControl
	{
		private readonly ListView _listView = new ListView();
		private readonly Label _disabledLabel = new Label();
		private int _itemId;
		private NotificationTypes _notificationType;

		public NotificationListControl()
		{
			_listView.View = System.Windows.Forms.View.Details;
			_listView.FullRowSelect = true;
			_listView.Dock = DockStyle.Fill;
			_listView.Columns.Add( "res_notificationList_Name", 150 );
			_listView.Columns.Add( "res_notificationList_Email", 200 );
			_listView.KeyDown += listView_KeyDown;
			_disabledLabel.Dock = DockStyle.Fill;
			_disabledLabel.Visible = false;
			Controls.Add( _listView );
			Controls.Add( _disabledLabel );
		}

		public bool HasEditPermission { get; set; }

		/// <summary>
		/// Whether the columns take the width of their widest text on each refresh.
		/// </summary>
		public bool ResizeColumns { get; set; }

		public string DisabledLabelText
		{
			get { return _disabledLabel.Text; }
			set { _disabledLabel.Text = value; }
		}

		public bool ShowDisabledLabel
		{
			get { return _disabledLabel.Visible; }
			set
			{
				_disabledLabel.Visible = value;
				_listView.Visible = !value;
			}
		}

		/// <summary>
		/// Shows the list of the item (0 for a list of every change) again.
		/// </summary>
		public void RefreshNotificationList( int itemId, NotificationTypes notificationType )
		{
			_itemId = itemId;
			_notificationType = notificationType;
			_listView.BeginUpdate();
			_listView.Items.Clear();
			using( DataSet ds = new NotificationLists().GetByItem( itemId, notificationType ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					ListViewItem item = new ListViewItem( new string[] { ( string )row["Name"], row["Email"] as string ?? string.Empty } );
					item.Tag = row["NotificationListId"];
					_listView.Items.Add( item );
				}
			}
			if( ResizeColumns )
			{
				_listView.AutoResizeColumns( ColumnHeaderAutoResizeStyle.ColumnContent );
			}
			_listView.EndUpdate();
		}

		private void listView_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.KeyCode == Keys.Delete && HasEditPermission && _listView.SelectedItems.Count > 0 )
			{
				foreach( ListViewItem item in _listView.SelectedItems )
				{
					new NotificationLists().Delete( ( int )item.Tag );
				}
				RefreshNotificationList( _itemId, _notificationType );
			}
		}
	}
}
