/*
 * Shows one item's comments as lines of text and lets a user add a new one. RefreshComments
 * records the item type, item id and user that AddComment reuses later, so it must run before
 * adding works. After a save, AddComment calls it again to reload the list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The comments given on an item, newest last, and a box to add one.
	/// </summary>
	public class CommentsControl : UserControl
	{
		private readonly ListBox _listBox = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
		private readonly TextBox _newComment = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 40 };
		private readonly Button _addButton = new Button { Dock = DockStyle.Bottom, Text = "Add" };
		private readonly Label _disabledLabel = new Label { Dock = DockStyle.Top, Visible = false };
		private Comment.CommentItemType _itemType;
		private User _user;

		public CommentsControl()
		{
			_addButton.Click += delegate { AddComment(); };
			// Docking is laid out from the last control added back to the first. The button takes
			// the bottom edge, the text box sits above it, the label takes the top and the list
			// fills the rest.
			Controls.Add( _listBox );
			Controls.Add( _disabledLabel );
			Controls.Add( _newComment );
			Controls.Add( _addButton );
		}

		public int ItemId { get; set; }
		public int ItemCount { get { return _listBox.Items.Count; } }
		public bool IsAddEdit { get; set; }
		public string DisabledLabelText { get { return _disabledLabel.Text; } set { _disabledLabel.Text = value; } }
		public bool ShowDisabledLabel { get; set; }

		/// <summary>
		/// Whether comments can be added.
		/// </summary>
		public bool FieldEditable
		{
			get { return _addButton.Enabled; }
			set
			{
				_addButton.Enabled = _newComment.Enabled = value;
				// ShowDisabledLabel is read only here, so changing it has no effect until
				// FieldEditable is set again.
				_disabledLabel.Visible = !value && ShowDisabledLabel;
			}
		}

		/// <summary>
		/// Shows the comments of the item (itemId -1: none).
		/// </summary>
		public void RefreshComments( Comment.CommentItemType itemType, int itemId, User user, int projectId, int fieldId, int selectedCommentId )
		{
			_itemType = itemType;
			_user = user;
			ItemId = itemId;
			_listBox.Items.Clear();
			// Adding is allowed only for a real item with a known user.
			FieldEditable = itemId > 0 && user != null;
			if( itemId <= 0 ) return;
			using( DataSet ds = new Comments().GetByItem( itemType, itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					// One line per comment: created time, a space, user name, a colon and the
					// body.
					_listBox.Items.Add( string.Format( "{0} {1}: {2}", row["CreatedDateTime"], row["UserName"], row["Body"] ) );
				}
			}
		}

		private void AddComment()
		{
			// Blank text, no item or no user makes the button do nothing.
			if( ItemId <= 0 || _user == null || _newComment.Text.Trim().Length == 0 ) return;
			new Comments().AddComment( new Comment { ItemType = _itemType, ItemId = ItemId, Body = _newComment.Text.Trim(), UserId = _user.UserId, UserType = UserTypes.Standard, CreatedDateTime = DateTime.Now }, false );
			_newComment.Clear();
			// Reloads so the new comment appears; the remaining arguments are passed as 0.
			RefreshComments( _itemType, ItemId, _user, 0, 0, 0 );
		}
	}
}
