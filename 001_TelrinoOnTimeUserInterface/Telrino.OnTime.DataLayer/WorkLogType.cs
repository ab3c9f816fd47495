using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A kind of work that work log entries record.
	/// </summary>
	public class WorkLogType
	{
		public string Name;

		public int WorkLogTypeId { get; internal set; }
		public int DisplayOrder { get; set; }

		public WorkLogType()
		{
		}

		internal WorkLogType( DataRow row )
		{
			WorkLogTypeId = ( int )row["WorkLogTypeId"];
			Name = ( string )row["Name"];
			DisplayOrder = ( int )row["DisplayOrder"];
		}
	}
}
