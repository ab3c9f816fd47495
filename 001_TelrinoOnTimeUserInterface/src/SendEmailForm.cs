/*
 * Builds and sends an e-mail tied to an item, then stores a copy of it. OnLoad fills the To,
 * subject and body boxes once, using the public properties set before the form is shown. It either
 * starts fresh from To and Subject, or loads a stored message by MessageId and turns it into a
 * reply, reply to all or forward. The user may edit everything. Send parses the To box with
 * SplitAddresses, sends through Mail with the SMTP settings read at that moment, and only on
 * success adds an EmailMessage record and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.Plugins.Mail;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Writes an e-mail about an item: a new one (To, Subject; a "{0}" in the subject becomes the
	/// item's number), or a reply, reply to all or forward of the message MessageId. Send sends it
	/// over SMTP with the notification settings, from the user's address, and keeps it with the
	/// item's e-mails.
	/// </summary>
	public class SendEmailForm : BaseForm
	{
		private readonly Label toLabel = new Label();
		private readonly TextBox toTextBox = new TextBox();
		private readonly Label subjectLabel = new Label();
		private readonly TextBox subjectTextBox = new TextBox();
		private readonly TextBox messageTextBox = new TextBox();
		private readonly Button sendButton = new Button();
		private readonly Button cancelButton = new Button();

		public SendEmailForm()
		{
			toLabel.SetBounds( 8, 11, 70, 16 );
			toLabel.Text = "res_sendEmail_To";
			toTextBox.SetBounds( 80, 8, 472, 20 );
			subjectLabel.SetBounds( 8, 37, 70, 16 );
			subjectLabel.Text = "res_sendEmail_Subject";
			subjectTextBox.SetBounds( 80, 34, 472, 20 );
			messageTextBox.SetBounds( 8, 62, 544, 300 );
			messageTextBox.Multiline = true;
			messageTextBox.ScrollBars = ScrollBars.Vertical;
			sendButton.SetBounds( 396, 370, 75, 23 );
			sendButton.Text = "res_sendEmail_SendButton";
			sendButton.Click += sendButton_Click;
			cancelButton.SetBounds( 477, 370, 75, 23 );
			cancelButton.Text = "res_cancelButton";
			// Escape also reaches this button, since it is the form's CancelButton; closing this
			// way never sets DialogResult to OK.
			cancelButton.Click += delegate { Close(); };
			Controls.AddRange( new Control[] { toLabel, toTextBox, subjectLabel, subjectTextBox, messageTextBox, sendButton, cancelButton } );
			CancelButton = cancelButton;
			ClientSize = new Size( 560, 401 );
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_sendEmail_Title";
		}

		/// <summary>
		/// OnLoad reads all of these, so they have to be set before the form is shown; a MessageId
		/// of zero or less means a new message.
		/// </summary>
		public int ItemId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int ProjectId { get; set; }
		public int MessageId { get; set; }
		public bool ReplyToAll { get; set; }
		public bool Forward { get; set; }
		public string Subject { get; set; }
		public string To { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			string signature = TextHelper.ConvertHtmlToText( _currentUser.Settings.EmailSignature );
			// An empty signature leaves the body empty; otherwise two line breaks put the
			// signature two lines below where the text begins.
			string message = signature.Length > 0 ? Environment.NewLine + Environment.NewLine + signature : string.Empty;
			EmailMessage original = null;
			// A MessageId with no stored row behaves like no MessageId: original stays null and
			// the new-message path runs.
			if( MessageId > 0 )
			{
				using( DataSet ds = new EmailMessages().GetById( MessageId ) )
				{
					original = ds.Tables[0].Rows.Count > 0 ? EmailMessages.EmailMessageFromDataRow( ds.Tables[0].Rows[0] ) : null;
				}
			}
			if( original == null )
			{
				// Null To and Subject become empty, and every "{0}" in the subject is replaced,
				// e.g. Subject "Item {0} update" with ItemId 42 gives "Item 42 update".
				toTextBox.Text = To ?? string.Empty;
				subjectTextBox.Text = ( Subject ?? string.Empty ).Replace( "{0}", ItemId.ToString() );
				messageTextBox.Text = message;
				return;
			}
			List<string> to = new List<string>();
			// A forward starts with an empty To box; a reply always goes to the original sender,
			// even when that sender is the current user.
			if( !Forward )
			{
				to.Add( original.EmailFrom );
				if( ReplyToAll )
				{
					foreach( string address in SplitAddresses( original.EmailTo ) )
					{
						if( !string.Equals( address, _currentUser.Email, StringComparison.OrdinalIgnoreCase ) && !to.Contains( address ) )
						{
							to.Add( address );
						}
					}
				}
			}
			// SplitAddresses splits on this separator again at Send.
			toTextBox.Text = string.Join( "; ", to.ToArray() );
			string prefix = Forward ? "FW: " : "RE: ";
			// The prefix is added only when the subject doesn't already start with it, ignoring
			// case: "re: Build" stays as it is, "Build" becomes "RE: Build", and forwarding "RE:
			// Build" gives "FW: RE: Build".
			subjectTextBox.Text = original.Subject.StartsWith( prefix, StringComparison.OrdinalIgnoreCase ) ? original.Subject : prefix + original.Subject;
			// The quoted header is the resource format with {0} sender, {1} sent date, {2}
			// recipients and {3} subject; an HTML original is quoted as plain text.
			messageTextBox.Text = message + Environment.NewLine + Environment.NewLine + string.Format( _rm.GetString( "sendEmail_OriginalMessage" ), original.EmailFrom, original.SentDate, original.EmailTo, original.Subject ) +
				Environment.NewLine + Environment.NewLine + ( original.IsHtml ? TextHelper.ConvertHtmlToText( original.Body ) : original.Body );
		}

		private static string[] SplitAddresses( string addresses )
		{
			List<string> result = new List<string>();
			foreach( string address in ( addresses ?? string.Empty ).Split( ';', ',' ) )
			{
				if( address.Trim().Length > 0 )
				{
					result.Add( address.Trim() );
				}
			}
			return result.ToArray();
		}

		private void sendButton_Click( object sender, EventArgs e )
		{
			string[] to = SplitAddresses( toTextBox.Text );
			// With no address the form stays open and nothing is sent.
			if( to.Length == 0 )
			{
				MessageBox.Show( _rm.GetString( "sendEmail_NoAddress" ), Text );
				return;
			}
			IMailMessage message = Mail.CreateMessageInstance();
			message.EmailTo.AddRange( to );
			message.EmailFrom = _currentUser.Email;
			message.EmailSubject = subjectTextBox.Text;
			// The typed plain text is converted to HTML and sent as an HTML message, so the Body
			// stored below is that HTML.
			message.EmailMessage = TextHelper.ConvertTextToHtml( messageTextBox.Text );
			message.MessageType = MessageType.Html;
			NotificationSettings settings = new NotificationSettingsHandler().GetNotificationSettings();
			Mail mail = Mail.CreateInstance();
			mail.SmtpServer = settings.SmtpServer;
			mail.SmtpPort = settings.SmtpPort;
			mail.SmtpUseSsl = settings.SmtpUseSsl;
			// The user name and password are set only when the settings say the server needs them.
			if( settings.SmtpRequiresAuth )
			{
				mail.SmtpUser = settings.SmtpUserId;
				mail.SmtpPassword = settings.SmtpPassword;
			}
			// A failed send keeps the form open and stores nothing, so the user can try again.
			if( !mail.SendEmail( message ) )
			{
				MessageBox.Show( _rm.GetString( "sendEmail_SendFailed" ), Text );
				return;
			}
			// The record is written only after a successful send; its To holds the parsed
			// addresses joined with "; ", and SentDate is local time.
			EmailMessage email = new EmailMessage();
			email.ItemType = ItemType;
			email.ItemId = ItemId;
			email.EmailFrom = message.EmailFrom;
			email.EmailTo = string.Join( "; ", to );
			email.Subject = message.EmailSubject;
			email.Body = message.EmailMessage;
			email.SentDate = DateTime.Now;
			email.UserId = _currentUser.UserId;
			new EmailMessages().Add( email );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
