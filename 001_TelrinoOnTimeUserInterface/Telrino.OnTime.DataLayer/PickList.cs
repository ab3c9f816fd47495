using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A list of values that custom fields offer. A child list (ParentPickListId not 0) holds
	/// values under the values of its parent list.
	/// </summary>
	public class PickList
	{
		public string Name;

		public int PickListId { get; set; }
		public int ParentPickListId { get; set; }

		public PickList()
		{
		}

		internal PickList( DataRow row )
		{
			PickListId = ( int )row["PickListId"];
			ParentPickListId = ( int )row["ParentPickListId"];
			Name = ( string )row["Name"];
		}
		public PickLists.PickListTypes PickListType { get; set; }
	}
}
