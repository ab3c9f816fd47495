using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The filters of the e-mails list, kept in the user's settings: direction, portal visibility,
	/// the item kinds, the sent date range, and whether the messages of archived items show.
	/// </summary>
	[Serializable]
	public class EmailsFilter
	{
		[Flags]
		public enum DirectionFlags
		{
			None = 0,
			Incoming = 1,
			Outgoing = 2
		}

		[Flags]
		public enum PubliclyViewableFlags
		{
			None = 0,
			Yes = 1,
			No = 2
		}

		[Flags]
		public enum ItemTypeFlags
		{
			None = 0,
			Defects = 1,
			Features = 2,
			Tasks = 4,
			Incidents = 8
		}

		public bool IncludeArchived { get; set; }
		public DirectionFlags Direction { get; set; } = DirectionFlags.Incoming | DirectionFlags.Outgoing;
		public PubliclyViewableFlags PubliclyViewable { get; set; } = PubliclyViewableFlags.Yes | PubliclyViewableFlags.No;
		public ItemTypeFlags IncludeItemTypes { get; set; } = ItemTypeFlags.Defects | ItemTypeFlags.Features | ItemTypeFlags.Tasks | ItemTypeFlags.Incidents;
		public DateRangeSettings SentDateRange { get; set; } = new DateRangeSettings();
	}
}
