using System.Collections.Generic;

namespace Telrino.Plugins.Mail
{
	/// <summary>
	/// A message the mail plug-in sends: recipients, sender, subject and a body of the message type.
	/// </summary>
	public interface IMailMessage
	{
		List<string> EmailTo { get; }
		string EmailFrom { get; set; }
		string EmailSubject { get; set; }
		string EmailMessage { get; set; }
		MessageType MessageType { get; set; }
	}
}
