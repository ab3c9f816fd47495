using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The files attached to an e-mail (EmailMessageId), or when it has none set, to an item
	/// (SourceType, ItemId): listed, added from disk and removed (items), opened on a double click,
	/// or saved when nothing opens them.
	/// </summary>
	public class AttachmentsControl : UserControl
	{
		private readonly ListView _listView = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, Name = "attachmentsListView" };
		private readonly ToolStrip _toolStrip = new ToolStrip();
		private readonly ToolStripButton _addButton = new ToolStripButton( "Add" ) { Name = "addButton" };
		private readonly ToolStripButton _openButton = new ToolStripButton( "Open" ) { Name = "openButton" };
		private readonly ToolStripButton _removeButton = new ToolStripButton( "Remove" ) { Name = "removeButton" };
		private int _emailMessageId;
		private int _itemId;
		private AttachmentSourceTypes _sourceType;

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

		public int EmailMessageId
		{
			get { return _emailMessageId; }
			set { _emailMessageId = value; RefreshList(); }
		}

		/// <summary>
		/// The item whose attachments are shown (0: none).
		/// </summary>
		public int ItemId
		{
			get { return _itemId; }
			set { _itemId = value; RefreshList(); }
		}

		public AttachmentSourceTypes SourceType
		{
			get { return _sourceType; }
			set { _sourceType = value; RefreshList(); }
		}

		private void RefreshList()
		{
			_listView.Items.Clear();
			_toolStrip.Enabled = _itemId > 0 && _emailMessageId <= 0;
			if( DesignMode || ( _emailMessageId <= 0 && _itemId <= 0 ) ) return;
			using( DataSet ds = new Attachments().GetAttachments( _emailMessageId, _sourceType, _itemId ) )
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

		private void OpenSelected()
		{
			if( _listView.SelectedItems.Count != 1 ) return;
			int attachmentId = ( int )_listView.SelectedItems[0].Tag;
			if( !OpenAttachment( attachmentId, false ) )
			{
				SaveAttachment( attachmentId );
			}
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

		/// <summary>
		/// Writes the attachment to a folder of its own under the temporary folder and opens it with
		/// the program the system gives its kind; false when there is no such program (with
		/// showError the user is told).
		/// </summary>
		public static bool OpenAttachment( int attachmentId, bool showError )
		{
			DataRow row = new Attachments().GetAttachment( attachmentId );
			if( row == null )
			{
				return false;
			}
			string folder = Path.Combine( Path.Combine( Path.GetTempPath(), "OnTime" ), attachmentId.ToString() );
			string file = Path.Combine( folder, Path.GetFileName( ( string )row["FileName"] ) );
			try
			{
				Directory.CreateDirectory( folder );
				File.WriteAllBytes( file, ( byte[] )row["FileData"] );
				Process.Start( new ProcessStartInfo( file ) { UseShellExecute = true } );
				return true;
			}
			catch( Exception ex ) when( ex is IOException || ex is UnauthorizedAccessException || ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException )
			{
				if( showError )
				{
					MessageBox.Show( ex.Message );
				}
				return false;
			}
		}

		/// <summary>
		/// Asks where to save the attachment and saves it there.
		/// </summary>
		public static void SaveAttachment( int attachmentId )
		{
			DataRow row = new Attachments().GetAttachment( attachmentId );
			if( row == null )
			{
				return;
			}
			using( SaveFileDialog dialog = new SaveFileDialog() )
			{
				dialog.FileName = Path.GetFileName( ( string )row["FileName"] );
				if( dialog.ShowDialog() == DialogResult.OK )
				{
					File.WriteAllBytes( dialog.FileName, ( byte[] )row["FileData"] );
				}
			}
		}
	}
}
