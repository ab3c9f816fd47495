using System;
using System.IO;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds a file (or the files dropped on an item) as an attachment of an item, with a
	/// description; Attachment is the one stored last.
	/// </summary>
	public class AddEditAttachmentForm : Form
	{
		private readonly TextBox _fileTextBox = new TextBox { Name = "fileTextBox", Left = 10, Top = 10, Width = 280 };
		private readonly Button _browseButton = new Button { Text = "...", Left = 295, Top = 9, Width = 30 };
		private readonly TextBox _descriptionTextBox = new TextBox { Name = "descriptionTextBox", Left = 10, Top = 40, Width = 315 };
		private readonly Button _okButton = new Button { Name = "okButton", Text = "OK", Left = 170, Top = 70 };
		private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 250, Top = 70 };
		private readonly int _itemId;
		private readonly AttachmentSourceTypes _sourceType;

		public AddEditAttachmentForm( int itemId, AttachmentSourceTypes sourceType )
		{
			_itemId = itemId;
			_sourceType = sourceType;
			Text = "Add attachment";
			ClientSize = new System.Drawing.Size( 335, 100 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Controls.AddRange( new Control[] { _fileTextBox, _browseButton, _descriptionTextBox, _okButton, _cancelButton } );
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			_browseButton.Click += delegate
			{
				using( OpenFileDialog dialog = new OpenFileDialog { Filter = Filter } )
				{
					if( dialog.ShowDialog( this ) == DialogResult.OK ) _fileTextBox.Text = dialog.FileName;
				}
			};
			_okButton.Click += delegate { Save(); };
		}

		public AddEditAttachmentForm( OnTimeItem item ) : this( item.ItemId, item.AttachmentSourceType )
		{
		}

		public User CurrentUser { get; set; }
		public string Filter { get; set; } = "*.*|*.*";
		public Attachment Attachment { get; private set; }

		/// <summary>
		/// Files to attach at once (dropped on the item): the first is shown, all are stored.
		/// </summary>
		public string[] FileNames
		{
			get { return _fileTextBox.Text.Split( '|' ); }
			set { _fileTextBox.Text = value == null ? string.Empty : string.Join( "|", value ); }
		}

		private void Save()
		{
			foreach( string fileName in FileNames )
			{
				if( !File.Exists( fileName ) )
				{
					MessageBox.Show( this, fileName, Text );
					return;
				}
			}
			foreach( string fileName in FileNames )
			{
				Attachment = new Attachment { SourceType = _sourceType, ItemId = _itemId, FileName = Path.GetFileName( fileName ), Description = _descriptionTextBox.Text,
					FileData = File.ReadAllBytes( fileName ), UserId = CurrentUser == null ? 0 : CurrentUser.UserId };
				new Attachments().AddAttachment( Attachment );
			}
			DialogResult = DialogResult.OK;
		}
	}
}
