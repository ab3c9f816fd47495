using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using Telrino.Plugins.Mail;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Sends e-mail over SMTP (System.Net.Mail) to the server, port and account it is given.
	/// </summary>
	public class Mail
	{
		public string SmtpServer { get; set; }
		public int SmtpPort { get; set; } = 25;
		public bool SmtpUseSsl { get; set; }
		/// <summary>
		/// The account the server asks for; none when empty.
		/// </summary>
		public string SmtpUser { get; set; }
		public string SmtpPassword { get; set; }

		public static Mail CreateInstance()
		{
			return new Mail();
		}

		public static IMailMessage CreateMessageInstance()
		{
			return new Message();
		}

		/// <summary>
		/// Sends the message to each recipient that is not empty; false when the server could not
		/// be reached or refused it.
		/// </summary>
		public bool SendEmail( IMailMessage message )
		{
			try
			{
				using( MailMessage mail = new MailMessage() )
				using( SmtpClient client = new SmtpClient( SmtpServer, SmtpPort ) )
				{
					mail.From = new MailAddress( message.EmailFrom );
					foreach( string to in message.EmailTo )
					{
						if( to.Trim().Length > 0 )
						{
							mail.To.Add( to.Trim() );
						}
					}
					mail.Subject = message.EmailSubject;
					mail.Body = message.EmailMessage;
					mail.IsBodyHtml = message.MessageType == MessageType.Html;
					client.EnableSsl = SmtpUseSsl;
					if( !string.IsNullOrEmpty( SmtpUser ) )
					{
						client.Credentials = new NetworkCredential( SmtpUser, SmtpPassword );
					}
					client.Send( mail );
					return true;
				}
			}
			catch( Exception ex ) when( ex is SmtpException || ex is FormatException || ex is InvalidOperationException || ex is ArgumentException )
			{
				return false;
			}
		}

		private sealed class Message : IMailMessage
		{
			public List<string> EmailTo { get; } = new List<string>();
			public string EmailFrom { get; set; }
			public string EmailSubject { get; set; }
			public string EmailMessage { get; set; }
			public MessageType MessageType { get; set; }
		}
	}
}
