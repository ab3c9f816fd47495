namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The kinds of people who use the database and receive its e-mails: users of the program
	/// (Standard) and users of the web portal (User), who have no Windows client.
	/// </summary>
	public enum UserTypes
	{
		Standard = 0,
		User = 1
	}
}
