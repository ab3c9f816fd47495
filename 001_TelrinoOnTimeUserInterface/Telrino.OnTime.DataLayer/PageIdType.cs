namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What the tree beside a list has selected, and so which page of rows a list reads
	/// (0: the projects tree).
	/// </summary>
	public enum PageIdType
	{
		Project = 0,
		Releases = 1,
		Customers = 2,
		CustomersAll = 3,
		ItemLists = 4,
		ProjectNode = Project,
		ReleaseNode = Releases,
		CustomerNode = Customers,
		AllCustomers = CustomersAll,
		WorkGroupsNode = ItemLists,
	}
}
