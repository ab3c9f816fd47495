using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Stand-in for the feedback form, which sent its text to the maker's server (not part of
	/// this build): it shows the comments and on Send appends them to OnTimeFeedback.log beside
	/// the error log, as its first line tells the user.
	/// </summary>
	public class FeedbackForm : Form
	{
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		private readonly Label noticeLabel = new Label();
		private readonly TextBox commentsTextBox = new TextBox();
		private readonly Button sendButton = new Button();
		private readonly Button cancelButton = new Button();

		public string DefaultComments
		{
			get { return commentsTextBox.Text; }
			set { commentsTextBox.Text = value; }
		}

		public FeedbackForm()
		{
			// Sized first: the anchored controls keep their distance to the edges of this size.
			ClientSize = new Size( 500, 343 );
			noticeLabel.SetBounds( 8, 8, 484, 32 );
			commentsTextBox.Multiline = true;
			commentsTextBox.ScrollBars = ScrollBars.Both;
			commentsTextBox.SetBounds( 8, 44, 484, 260 );
			commentsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			sendButton.Text = "res_feedback_Send";
			sendButton.SetBounds( 336, 312, 75, 23 );
			sendButton.Anchor = cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			sendButton.Click += new EventHandler( sendButton_Click );
			cancelButton.Text = "res_cancel_Button";
			cancelButton.SetBounds( 417, 312, 75, 23 );
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add( noticeLabel );
			Controls.Add( commentsTextBox );
			Controls.Add( sendButton );
			Controls.Add( cancelButton );
			CancelButton = cancelButton;
			Text = "res_feedback_Title";
			StartPosition = FormStartPosition.CenterScreen;
			Utils.LocalizeControls( this, _rm, "res_" );
			noticeLabel.Text = string.Format( _rm.GetString( "feedback_SavedLocally" ), FeedbackPath );
		}

		private static string FeedbackPath
		{
			get { return Path.Combine( Path.GetDirectoryName( Utils.GetConfigPath() ), "OnTimeFeedback.log" ); }
		}

		private void sendButton_Click( object sender, EventArgs e )
		{
			Directory.CreateDirectory( Path.GetDirectoryName( FeedbackPath ) );
			File.AppendAllText( FeedbackPath, DateTime.Now.ToString( "u" ) + Environment.NewLine + commentsTextBox.Text + Environment.NewLine + Environment.NewLine );
			DialogResult = DialogResult.OK;
		}
	}
}
