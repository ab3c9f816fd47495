using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A kind of link between two items, with the words that describe each end of it.
	/// </summary>
	public class ItemRelationType
	{
		public int ItemRelationTypeId { get; internal set; }
		public string Name { get; set; }
		public string ParentDescription { get; set; }
		public string ChildDescription { get; set; }
		public int DisplayOrder { get; set; }

		public ItemRelationType()
		{
		}

		internal ItemRelationType( DataRow row )
		{
			ItemRelationTypeId = ( int )row["ItemRelationTypeId"];
			Name = ( string )row["Name"];
			ParentDescription = ( string )row["ParentDescription"];
			ChildDescription = ( string )row["ChildDescription"];
			DisplayOrder = ( int )row["DisplayOrder"];
		}
	}
}
