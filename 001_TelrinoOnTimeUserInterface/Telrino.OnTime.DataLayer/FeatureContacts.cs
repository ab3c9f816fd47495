namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The people of a feature one can e-mail from its list.
	/// </summary>
	public enum FeatureContacts
	{
		Assignee = 0,
		Reporter = 1,
		Customer = 2
	}
}
