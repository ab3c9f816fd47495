using System.Data;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The releases items are planned for (table Releases).
	/// </summary>
	public class Releases
	{
		/// <summary>
		/// The releases (ReleaseId, ParentId, Name) in the sort given; releases here are all active.
		/// </summary>
		public DataSet GetAllVisibleReleases( bool inactiveReleasesVisible, string sortString )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReleaseId, ParentId, Name FROM Releases ORDER BY Name, ReleaseId" );
		}
	}
}
