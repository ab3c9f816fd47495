using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Something a user marked as a favourite (a row of table Favorites).
	/// </summary>
	public class Favorite
	{
		public int FavoriteId { get; internal set; }
		public int UserId { get; set; }
		public Favorites.SourceTypes SourceType { get; set; }
		public int SourceId { get; set; }
		public DateTime CreatedDateTime { get; set; }

		/// <summary>
		/// Whether the favourite is shown with what lies below it (a project's subprojects).
		/// </summary>
		public bool IncludeChildren { get; set; }
	}
}
