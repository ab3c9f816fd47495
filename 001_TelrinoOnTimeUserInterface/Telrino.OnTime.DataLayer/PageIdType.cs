namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What the tree beside a list has selected, and so which page of rows a list reads
	/// (0: the projects tree; the users tree reads the item lists' page; 5-8: the e-mail folders).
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
		MyEmails = 5,
		PublicProjectFolders = 6,
		PublicCustomerFolders = 7,
		PrivateFolders = 8,
		None = Project,
		Unknown = Project,
		Release = Releases,
		Customer = Customers,
		CustomerPortal = Customers,
		NoCustomer = CustomersAll,
		User = ItemLists,
	}
}
