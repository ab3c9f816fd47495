namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The user the application published in its AppDomain under the name "CurrentUser".
	/// </summary>
	public class User
	{
	}
}
