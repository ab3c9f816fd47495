namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An incoming e-mail account (a row of table EmailAccounts): the mailbox the server side
	/// logs in to, with the password as given, to fetch the mail sent to EmailAddress.
	/// </summary>
	public class EmailAccount
	{
		public int EmailAccountId { get; set; }
		public string EmailAddress { get; set; }
		public string Server { get; set; }
		public int Port { get; set; }
		public bool UseSsl { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
	}
}
