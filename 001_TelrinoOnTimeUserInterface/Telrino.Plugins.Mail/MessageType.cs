namespace Telrino.Plugins.Mail
{
	/// <summary>
	/// The format of a message body; the numbers are stored with e-mail templates.
	/// </summary>
	public enum MessageType
	{
		None = 0,
		Html = 1,
		Text = 2
	}
}
