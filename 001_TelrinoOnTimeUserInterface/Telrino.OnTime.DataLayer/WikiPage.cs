using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A page of a project's wiki (a row of table WikiPages); its body is HTML.
	/// </summary>
	public class WikiPage
	{
		public int WikiPageId { get; internal set; }
		public int ProjectId { get; set; }
		public string Title { get; set; }
		public string Body { get; set; }
		public bool PubliclyEditable { get; set; }
		public bool PubliclyViewable { get; set; }
		public int CreatedById { get; set; }
		public UserTypes CreatedByType { get; set; }
		public DateTime CreatedDateTime { get; set; }
		public int LastUpdatedById { get; set; }
		public UserTypes LastUpdatedByType { get; set; }
		public DateTime LastUpdatedDateTime { get; set; }
	}
}
