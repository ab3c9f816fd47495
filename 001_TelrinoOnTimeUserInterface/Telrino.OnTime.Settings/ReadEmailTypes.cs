namespace Telrino.OnTime.Settings
{
	/// <summary>
	/// When an e-mail opened in the e-mails list counts as read: at once, or after a delay.
	/// </summary>
	public enum ReadEmailTypes
	{
		Instantly = 0,
		DelayedAmount = 1,
		WithDelay = DelayedAmount
	}
}
