using System;
using System.Xml.Serialization;
using Telrino.Plugins.Mail;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// How the database's e-mail notifications go out: the SMTP server and account, the queue,
	/// who is told, and the links the e-mails carry. Kept as XML in table NotificationSettings.
	/// </summary>
	[Serializable]
	public class NotificationSettings
	{
		public string SmtpServer { get; set; } = "localhost";
		public int SmtpPort = 25;
		public bool SmtpUseSsl { get; set; }
		public bool SmtpRequiresAuth { get; set; }
		public string SmtpUserId { get; set; } = string.Empty;
		public string SmtpPassword { get; set; } = string.Empty;
		public bool SendNotifications { get; set; } = true;
		public bool DoNotNotifyCauser { get; set; }
		public bool IncludeHistory { get; set; }
		public bool SendNotificationsToInactiveUsers { get; set; }
		public bool UseEmailQueue { get; set; }
		public int EmailQueueMaxSendAttempts { get; set; } = 3;
		/// <summary>
		/// The largest attachment an e-mail carries, in KB.
		/// </summary>
		public int MaxAttachmentSize { get; set; } = 10240;
		public MessageEncoding DefaultMessageEncoding { get; set; }
		public string WebLinkBaseURL { get; set; } = string.Empty;
		/// <summary>
		/// Whether e-mails link items with "ontime:" links that open them in the program rather
		/// than with web links.
		/// </summary>
		public bool UseDirectWindowsLink { get; set; }

		/// <summary>
		/// The assembly that sends the e-mails.
		/// </summary>
		[XmlIgnore]
		public string SmtpAssembly
		{
			get { return typeof( System.Net.Mail.SmtpClient ).Namespace; }
		}

		/// <summary>
		/// When the settings were last stored.
		/// </summary>
		[XmlIgnore]
		public DateTime LastUpdated { get; set; }
		/// <summary>
		/// The web address item links for portal users start with: the customer portal's address
		/// (empty: none); those for users start with WebLinkBaseURL.
		/// </summary>
		[XmlIgnore]
		public string PortalBaseUrl { get { return new CustomerPortalSettingsHandler().GetCustomerPortalSettings().CustomerPortalBaseUrl; } }
	}
}
