using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The recipients of a notification list (name and address). With edit permission a user
	/// picked above the list is added to it, and Remove (or the Delete key) takes the selected
	/// ones off. With ShowDisabledLabel it shows DisabledLabelText in place of the list.
	/// </summary>
	public class NotificationListControl : UserControl
	{
		private readonly ListView _listView = new ListView();
		private readonly Label _disabledLabel = new Label();
		private readonly Panel _editPanel = new Panel { Dock = DockStyle.Top, Height = 28, Visible = false };
		private readonly ComboBox _userComboBox = new ComboBox { Name = "userComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 2, Top = 3, Width = 200 };
		private readonly Button _addButton = new Button { Name = "addButton", Text = "res_add", Left = 207, Top = 2 };
		private readonly Button _removeButton = new Button { Name = "removeButton", Text = "res_delete", Left = 287, Top = 2 };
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
			_editPanel.Controls.AddRange( new Control[] { _userComboBox, _addButton, _removeButton } );
			_addButton.Click += delegate { AddUser(); };
			_removeButton.Click += delegate { RemoveSelected(); };
			Controls.Add( _listView );
			Controls.Add( _editPanel );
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
			_editPanel.Visible = HasEditPermission && itemId >= 0;
			if( HasEditPermission && itemId >= 0 && _userComboBox.DataSource == null )
			{
				_userComboBox.DataSource = new Users().GetUserNames().Tables[0];
				_userComboBox.DisplayMember = "Name";
				_userComboBox.ValueMember = "UserId";
			}
		}

		private void AddUser()
		{
			if( _userComboBox.SelectedValue == null ) return;
			new NotificationLists().AddUser( _itemId, _notificationType, ( int )_userComboBox.SelectedValue );
			RefreshNotificationList( _itemId, _notificationType );
		}

		private void listView_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.KeyCode == Keys.Delete ) RemoveSelected();
		}

		private void RemoveSelected()
		{
			if( HasEditPermission && _listView.SelectedItems.Count > 0 )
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
