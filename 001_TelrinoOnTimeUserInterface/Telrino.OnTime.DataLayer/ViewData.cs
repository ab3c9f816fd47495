using System.Xml.Serialization;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The view a user's lists are in, as it stands when taken: what the user has selected in
	/// the main window (tree tab, project, ...). The user's settings keep one per item kind
	/// (UserSettings.GetItemView): grouping, filter, search, colour coding, detail tab and the
	/// list's columns and sort (WindowsData).
	/// </summary>
	public class ViewData
	{
		public ViewData()
		{
		}

		public ViewData( User user )
		{
			UserData = user.Settings.UserView.Copy();
		}

		[XmlIgnore]
		public UserSettings.UserViewSettings UserData { get; }

		public bool BoldMyItems { get; set; }
		public ColorCodingType ColorCodingForeground { get; set; }
		public ColorCodingType ColorCodingBackground { get; set; }
		public int DetailsTabIndex { get; set; }
		public bool FilterEnabled { get; set; }
		public int FilterId { get; set; }
		public string GroupByField { get; set; } = string.Empty;
		public bool IncludeArchived { get; set; }
		public string SearchField { get; set; } = string.Empty;
		public string SearchString { get; set; } = string.Empty;
		public WindowsViewData WindowsData { get; set; } = new WindowsViewData();

		/// <summary>
		/// The list's columns (GridSettings.GetSettings), its sort (columns, " DESC" for
		/// descending) and the tool bar buttons the user hid.
		/// </summary>
		public class WindowsViewData
		{
			public string GridSettings { get; set; } = string.Empty;
			public string[] SortStrings { get; set; } = new string[0];
			public string[] ToolbarHiddenButtons { get; set; } = new string[0];
		}
	}
}
