using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A value of a pick list. A value of a child list names the value of the parent list it
	/// belongs under (ParentPickListValueId; 0 in a top-level list).
	/// </summary>
	public class PickListValue
	{
		public string Value;

		public int PickListValueId { get; set; }
		public int PickListId { get; set; }
		public int ParentPickListValueId { get; set; }
		public int DisplayOrder { get; set; }

		public PickListValue()
		{
		}

		internal PickListValue( DataRow row )
		{
			PickListValueId = ( int )row["PickListValueId"];
			PickListId = ( int )row["PickListId"];
			ParentPickListValueId = ( int )row["ParentPickListValueId"];
			Value = ( string )row["Value"];
			DisplayOrder = ( int )row["DisplayOrder"];
		}
	}
}
