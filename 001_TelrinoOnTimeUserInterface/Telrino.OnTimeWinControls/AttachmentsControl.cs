using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The files attached to an item or e-mail (table Attachments): listed, added from disk,
	/// opened and removed.
	/// </summary>
	public class AttachmentsControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, Name = "attachmentsListView" };
		private readonly ToolStrip _toolStrip = new ToolStrip();
		private readonly ToolStripButton _addButton = new ToolStripButton( "Add" ) { Name = "addButton" };
		private readonly ToolStripButton _openButton = new ToolStripButton( "Open" ) { Name = "openButton" };
		private readonly ToolStripButton _removeButton = new ToolStripButton( "Remove" ) { Name = "removeButton" };
		private int _itemId;

		public event EventHandler AttachmentAdded;
		public event EventHandler LastAttachmentRemoved;

		public AttachmentsControl()
		{
			_listView.Columns.Add( "File", 200 );
			_listView.Columns.Add( "Size", 80 );
			_listView.Columns.Add( "Added", 140 );
			_toolStrip.Items.AddRange( new ToolStripItem[] { _addButton, _openButton, _removeButton } );
			_addButton.Click += delegate { AddFiles(); };
			_openButton.Click += delegate { OpenSelected(); };
			_removeButton.Click += delegate { RemoveSelected(); };
			_listView.DoubleClick += delegate { OpenSelected(); };
			Controls.Add( _listView );
			Controls.Add( _toolStrip );
		}

		public AttachmentSourceTypes SourceType { get; set; }
		public int EmailMessageId { get; set; }

		/// <summary>
		/// The item whose attachments are shown (0: none).
		/// </summary>
		public int ItemId
		{
			get { return _itemId; }
			set
			{
				_itemId = value;
				RefreshList();
			}
		}

		private void RefreshList()
		{
			_listView.Items.Clear();
			_toolStrip.Enabled = _itemId > 0;
			if( _itemId <= 0 ) return;
			using( DataSet ds = new Attachments().GetByItem( SourceType, _itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					_listView.Items.Add( new ListViewItem( new[] { row["FileName"].ToString(), row["FileSize"].ToString(), row["CreatedDateTime"].ToString() } ) { Tag = row["AttachmentId"] } );
				}
			}
		}

		/// <summary>
		/// Stores the files as attachments of the item.
		/// </summary>
		public void AddFiles( params string[] fileNames )
		{
			if( fileNames.Length == 0 )
			{
				using( OpenFileDialog dialog = new OpenFileDialog { Multiselect = true } )
				{
					if( dialog.ShowDialog( this ) != DialogResult.OK ) return;
					fileNames = dialog.FileNames;
				}
			}
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			foreach( string fileName in fileNames )
			{
				new Attachments().AddAttachment( new Attachment { SourceType = SourceType, ItemId = _itemId, FileName = Path.GetFileName( fileName ), FileData = File.ReadAllBytes( fileName ), UserId = user == null ? 0 : user.UserId } );
			}
			RefreshList();
			if( AttachmentAdded != null ) AttachmentAdded( this, EventArgs.Empty );
		}

		/// <summary>
		/// Writes the selected attachment to a temporary file and opens it.
		/// </summary>
		private void OpenSelected()
		{
			if( _listView.SelectedItems.Count != 1 ) return;
			Attachment attachment = new Attachments().GetByAttachmentId( ( int )_listView.SelectedItems[0].Tag );
			if( attachment == null ) return;
			string path = Path.Combine( Path.GetTempPath(), attachment.AttachmentId + "_" + attachment.FileName );
			File.WriteAllBytes( path, attachment.FileData );
			Process.Start( path );
		}

		private void RemoveSelected()
		{
			if( _listView.SelectedItems.Count == 0 ) return;
			foreach( ListViewItem item in _listView.SelectedItems )
			{
				new Attachments().Delete( ( int )item.Tag );
			}
			RefreshList();
			if( _listView.Items.Count == 0 && LastAttachmentRemoved != null ) LastAttachmentRemoved( this, EventArgs.Empty );
		}
	}
}
