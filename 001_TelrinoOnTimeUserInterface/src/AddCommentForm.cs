/*
 * Modal dialog that collects a comment body for one item and builds a Comment from the caller-set
 * CurrentUser, ItemId, ItemType and CommentType. Save stays disabled until the trimmed text is
 * non-empty. On Save the comment is written through Comments.AddComment only when SaveComment is
 * true; otherwise it is only handed back through the Comment property. The caller must set
 * CurrentUser before Save, since its UserId is read there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Asks the user for a comment on an item. Saving gives the comment (Comment), stored at once
	/// when SaveComment is set; cancelling gives none.
	/// </summary>
	public class AddCommentForm : BaseForm
	{
		private readonly Label commentLabel = new Label();
		private readonly TextBox commentTextBox = new TextBox();
		private readonly Button saveButton = new Button();
		private readonly Button cancelButton = new Button();

		public AddCommentForm()
		{
			commentLabel.SetBounds( 8, 8, 400, 16 );
			commentLabel.Text = "res_addComment_CommentLabel";
			commentTextBox.SetBounds( 8, 28, 400, 150 );
			commentTextBox.Multiline = true;
			commentTextBox.ScrollBars = ScrollBars.Vertical;
			// Whitespace-only text keeps Save disabled, so a stored body is never empty after
			// trimming.
			commentTextBox.TextChanged += delegate { saveButton.Enabled = commentTextBox.Text.Trim().Length > 0; };
			saveButton.SetBounds( 252, 186, 75, 23 );
			saveButton.Text = "res_saveButton";
			saveButton.Enabled = false;
			saveButton.Click += saveButton_Click;
			cancelButton.SetBounds( 333, 186, 75, 23 );
			cancelButton.Text = "res_cancelButton";
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.AddRange( new Control[] { commentLabel, commentTextBox, saveButton, cancelButton } );
			CancelButton = cancelButton;
			ClientSize = new Size( 416, 217 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_addComment_FormTitle";
		}

		public User CurrentUser { get; set; }
		public int ItemId { get; set; }
		public Comment.CommentItemType ItemType { get; set; }
		public Comment.CommentType CommentType { get; set; }
		public bool SaveComment { get; set; }
		public Comment Comment { get; private set; }

		private void saveButton_Click( object sender, EventArgs e )
		{
			Comment comment = new Comment();
			comment.ItemType = ItemType;
			comment.ItemId = ItemId;
			comment.Type = CommentType;
			comment.Body = commentTextBox.Text.Trim();
			comment.UserId = CurrentUser.UserId;
			comment.UserType = UserTypes.Standard;
			// Local clock time, not UTC.
			comment.CreatedDateTime = DateTime.Now;
			if( SaveComment )
			{
				new Comments().AddComment( comment, false );
			}
			Comment = comment;
			// Setting DialogResult closes the modal dialog, and Comment is set first so the caller
			// can read it once ShowDialog returns OK.
			DialogResult = DialogResult.OK;
		}
	}
}
