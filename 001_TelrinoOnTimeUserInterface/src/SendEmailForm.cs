using System;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Writes an e-mail about an item and sends it over SMTP (the notification settings' server);
	/// a sent e-mail is kept with the item (table ItemEmails). "{0}" in the subject is the item's id.
	/// </summary>
	public class SendEmailForm : Form
	{
		private readonly TextBox _toTextBox = new TextBox { Name = "toTextBox", Left = 10, Top = 10, Width = 400 };
		private readonly TextBox _subjectTextBox = new TextBox { Name = "subjectTextBox", Left = 10, Top = 40, Width = 400 };
		private readonly TextBox _bodyTextBox = new TextBox { Name = "bodyTextBox", Left = 10, Top = 70, Width = 400, Height = 200, Multiline = true };
		private readonly Button _sendButton = new Button { Name = "sendButton", Text = "Send", Left = 250, Top = 280 };
		private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 335, Top = 280 };

		public SendEmailForm()
		{
			Text = "Send e-mail";
			ClientSize = new System.Drawing.Size( 420, 310 );
			Controls.AddRange( new Control[] { _toTextBox, _subjectTextBox, _bodyTextBox, _sendButton, _cancelButton } );
			CancelButton = _cancelButton;
			_sendButton.Click += delegate { Send(); };
		}

		public int ItemId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int ProjectId { get; set; }
		public string To { get { return _toTextBox.Text; } set { _toTextBox.Text = value; } }
		public string Subject { get { return _subjectTextBox.Text; } set { _subjectTextBox.Text = string.Format( value ?? string.Empty, ItemId ); } }

		private void Send()
		{
			NotificationSettings settings = new NotificationSettingsHandler().GetNotificationSettings();
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			using( SmtpClient client = new SmtpClient( settings.SmtpServer, settings.SmtpPort ) { EnableSsl = settings.SmtpUseSsl } )
			using( MailMessage message = new MailMessage( user != null && !string.IsNullOrEmpty( user.Email ) ? user.Email : "ontime@localhost", To, Subject, _bodyTextBox.Text ) )
			{
				if( settings.SmtpRequiresAuth ) client.Credentials = new System.Net.NetworkCredential( settings.SmtpUserId, settings.SmtpPassword );
				client.Send( message );
			}
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO ItemEmails (ItemType, ItemId, EmailTo, Subject, SentDateTime) VALUES (@type, @item, @to, @subject, @date)",
				new MySqlParameter( "@type", ( int )ItemType ), new MySqlParameter( "@item", ItemId ), new MySqlParameter( "@to", To ), new MySqlParameter( "@subject", Subject ), new MySqlParameter( "@date", DateTime.Now ) );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
