using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The attachments of an e-mail (EmailMessageId), or when it has none set, of an item
	/// (SourceType, ItemId); a double click opens one, or saves it when nothing opens it.
	/// </summary>
	public class AttachmentsControl : UserControl
	{
		private readonly ListView attachmentsListView = new ListView();
		private int _emailMessageId;
		private int _itemId;
		private AttachmentSourceTypes _sourceType;

		public AttachmentsControl()
		{
			attachmentsListView.Dock = DockStyle.Fill;
			attachmentsListView.View = System.Windows.Forms.View.List;
			attachmentsListView.MultiSelect = false;
			attachmentsListView.DoubleClick += attachmentsListView_DoubleClick;
			Controls.Add( attachmentsListView );
		}

		public int EmailMessageId
		{
			get { return _emailMessageId; }
			set { _emailMessageId = value; RefreshAttachments(); }
		}

		public int ItemId
		{
			get { return _itemId; }
			set { _itemId = value; RefreshAttachments(); }
		}

		public AttachmentSourceTypes SourceType
		{
			get { return _sourceType; }
			set { _sourceType = value; RefreshAttachments(); }
		}

		private void RefreshAttachments()
		{
			attachmentsListView.Items.Clear();
			if( DesignMode || ( _emailMessageId <= 0 && _itemId <= 0 ) )
			{
				return;
			}
			using( DataSet ds = new Attachments().GetAttachments( _emailMessageId, _sourceType, _itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					attachmentsListView.Items.Add( new ListViewItem( ( string )row["FileName"] ) { Tag = row["AttachmentId"] } );
				}
			}
		}

		private void attachmentsListView_DoubleClick( object sender, EventArgs e )
		{
			if( attachmentsListView.SelectedItems.Count == 1 )
			{
				int attachmentId = ( int )attachmentsListView.SelectedItems[0].Tag;
				if( !OpenAttachment( attachmentId, false ) )
				{
					SaveAttachment( attachmentId );
				}
			}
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
