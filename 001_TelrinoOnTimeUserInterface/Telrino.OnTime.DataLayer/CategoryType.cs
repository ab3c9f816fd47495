using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A category of items. Categories of owner 0 are the shared list; the others belong to
	/// the user whose id their owner is.
	/// </summary>
	public class CategoryType
	{
		public string Name;

		public int CategoryTypeId { get; internal set; }
		public int DisplayOrder { get; set; }
		public int OwnerId { get; set; }

		public CategoryType()
		{
		}

		internal CategoryType( DataRow row )
		{
			CategoryTypeId = ( int )row["CategoryTypeId"];
			Name = ( string )row["Name"];
			DisplayOrder = ( int )row["DisplayOrder"];
			OwnerId = ( int )row["OwnerId"];
		}
	}
}
