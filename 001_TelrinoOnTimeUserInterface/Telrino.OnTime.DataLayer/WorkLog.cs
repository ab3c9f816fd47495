using System;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Work a user did on an item (a row of table WorkLogs): when, how long (in a time unit) and
	/// what.
	/// </summary>
	public class WorkLog
	{
		public int WorkLogId { get; set; }
		public int UserId { get; set; }
		public DateTime WorkDateTime { get; set; }
		public int ItemId { get; set; }
		public ItemTypes ItemType { get; set; }
		public float WorkDuration { get; set; }
		public int WorkDurationUnitTypeId { get; set; }
		public int WorkLogTypeId { get; set; }
		public string Description { get; set; } = string.Empty;
	}
}
