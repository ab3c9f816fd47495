namespace Telrino.Plugins.Mail
{
	/// <summary>
	/// The character encodings messages go out in; the numbers run from 0 in this order and are
	/// stored in the notification settings.
	/// </summary>
	public enum MessageEncoding
	{
		UTF8 = 0,
		ASCII = 1,
		Unicode = 2,
		ISO88591 = 3
	}
}
