/*
 * Collects file paths and one description, then on OK stores each file as an attachment of the
 * record given by the source id and type. The list box is the only store of paths: FileNames reads
 * and replaces it, Browse appends to it, and OK walks it. Each stored file overwrites Attachment,
 * and the dialog result is set to OK only after the loop has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// Attaches files (FileNames, or files picked with Browse) with a description to a project or
	/// item; OK stores them in the database as attachments of the current user.
	/// </summary>
	public class AddEditAttachmentForm : BaseForm
	{
		private readonly Label filesLabel = new Label { Location = new Point( 12, 12 ), AutoSize = true, Text = "res_addAttachment_Files" };
		private readonly ListBox filesListBox = new ListBox { Location = new Point( 12, 32 ), Size = new Size( 316, 82 ) };
		private readonly Button browseButton = new Button { Location = new Point( 336, 32 ), Text = "res_addAttachment_Browse" };
		private readonly Label descriptionLabel = new Label { Location = new Point( 12, 122 ), AutoSize = true, Text = "res_addAttachment_Description" };
		private readonly TextBox descriptionTextBox = new TextBox { Location = new Point( 12, 142 ), Width = 399 };
		private readonly Button okButton = new Button { Location = new Point( 255, 176 ), Text = "res_okButton" };
		private readonly Button cancelButton = new Button { Location = new Point( 336, 176 ), Text = "res_cancelButton", DialogResult = DialogResult.Cancel };
		/// <summary>
		/// Id and type of the record every attachment is stored against; they are fixed for the
		/// life of the form.
		/// </summary>
		private readonly int _sourceId;
		private readonly AttachmentSourceTypes _sourceType;

		public AddEditAttachmentForm( int sourceId, AttachmentSourceTypes sourceType )
		{
			_sourceId = sourceId;
			_sourceType = sourceType;
			Text = "res_addAttachment_Title";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size( 423, 211 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			browseButton.Click += browseButton_Click;
			okButton.Click += okButton_Click;
			Controls.AddRange( new Control[] { filesLabel, filesListBox, browseButton, descriptionLabel, descriptionTextBox, okButton, cancelButton } );
			// CurrentUser starts from _currentUser, and OK reads its UserId for every file, so a
			// caller that replaces it must leave a non-null user.
			CurrentUser = _currentUser;
		}

		/// <summary>
		/// The item's ItemId and AttachmentSourceType become the record the files are stored
		/// against.
		/// </summary>
		public AddEditAttachmentForm( OnTimeItem item ) : this( item.ItemId, item.AttachmentSourceType )
		{
		}

		public User CurrentUser { get; set; }

		/// <summary>
		/// The files the browse dialog offers, and the attachment stored last.
		/// </summary>
		public string Filter { get; set; } = "*.*|*.*";
		public Attachment Attachment { get; private set; }

		/// <summary>
		/// Getting returns a fresh copy of the listed paths, so changing that array leaves the list
		/// alone; setting replaces the whole list.
		/// </summary>
		public string[] FileNames
		{
			get
			{
				string[] fileNames = new string[filesListBox.Items.Count];
				filesListBox.Items.CopyTo( fileNames, 0 );
				return fileNames;
			}
			set
			{
				filesListBox.Items.Clear();
				filesListBox.Items.AddRange( value );
			}
		}

		private void browseButton_Click( object sender, EventArgs e )
		{
			using( OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Filter = Filter } )
			{
				if( dialog.ShowDialog( this ) == DialogResult.OK )
				{
					// Appends rather than replaces, so several browses add up, and a file picked
					// twice is listed twice and stored twice.
					filesListBox.Items.AddRange( dialog.FileNames );
				}
			}
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			Attachments attachments = new Attachments();
			// Every listed file gets the same description and user. With no files nothing is
			// stored and Attachment keeps its previous value, yet the dialog still closes with OK.
			foreach( string fileName in FileNames )
			{
				// Attachment keeps only the name part of the path, so C:\docs\a.txt gives a.txt.
				Attachment = new Attachment { AttachmentId = attachments.AddAttachment( _sourceType, _sourceId, fileName, descriptionTextBox.Text, CurrentUser.UserId ), FileName = System.IO.Path.GetFileName( fileName ) };
			}
			DialogResult = DialogResult.OK;
		}
	}
}
