namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The global features that code checks, each the FeatureKey of its row of SecurityFeatures.
	/// </summary>
	public static class SecuredFeatures
	{
		public const string Misc_System_ManageAllUsersFilters = "Misc_System_ManageAllUsersFilters";
		public const string Administration_Views_AccessToModify = "Administration_Views_AccessToModify";
		public const string CodeRelease_Enhancement = "CodeRelease_Enhancement";
	}
}
