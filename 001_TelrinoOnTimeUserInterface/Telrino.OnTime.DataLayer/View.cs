namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A view of an item list saved by a user (a row of table Views), known by its name.
	/// </summary>
	public class View
	{
		public int ViewId { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// The list the view is of, and the view's settings (ViewData of the list as XML, null for
		/// a view saved without them); a view with settings applies each part of them.
		/// </summary>
		public Items.ItemTypes ItemType { get; set; }
		public string ViewXml { get; set; }

		private ViewData Settings
		{
			get
			{
				if( string.IsNullOrEmpty( ViewXml ) ) return null;
				using( System.IO.StringReader reader = new System.IO.StringReader( ViewXml ) )
				{
					return ( ViewData )new System.Xml.Serialization.XmlSerializer( typeof( ViewData ) ).Deserialize( reader );
				}
			}
		}

		public bool UseFilterSelection { get { return ViewXml != null; } }
		public bool UseGroupSelection { get { return ViewXml != null; } }
		public bool UseSearchCriteria { get { return ViewXml != null; } }
		public bool UseDetailsSelection { get { return ViewXml != null; } }
		public bool UseColumnSettings { get { return ViewXml != null; } }
		public bool UseColorCodingSettings { get { return ViewXml != null; } }
		public string SearchField { get { return Settings == null ? string.Empty : Settings.SearchField; } }
		public string SearchString { get { return Settings == null ? string.Empty : Settings.SearchString; } }
		public int DetailsTabIndex { get { return Settings == null ? 0 : Settings.DetailsTabIndex; } }

		/// <summary>
		/// What the main window had selected when the view was saved (tree tab, project, customer,
		/// user, release); views keep no such selection yet (ViewData.UserData is not saved), so a
		/// view applies none of it.
		/// </summary>
		public UserSettings.UserViewSettings UserData { get { return Settings == null ? null : Settings.UserData; } }
		public bool UseTreeViewSelection { get { return UserData != null; } }
		public bool UseProjectSelection { get { return UserData != null; } }
		public bool UseCustomerSelection { get { return UserData != null; } }
		public bool UseUserSelection { get { return UserData != null; } }
		public bool UseReleasesSelection { get { return UserData != null; } }

		/// <summary>
		/// Makes the view's settings the user's view of the list.
		/// </summary>
		public void ApplyToUserSettings( UserSettings settings )
		{
			ViewData view = Settings;
			if( view == null ) return;
			ViewData current = settings.GetItemView( ItemType );
			current.BoldMyItems = view.BoldMyItems;
			current.ColorCodingForeground = view.ColorCodingForeground;
			current.ColorCodingBackground = view.ColorCodingBackground;
			current.DetailsTabIndex = view.DetailsTabIndex;
			current.FilterEnabled = view.FilterEnabled;
			current.FilterId = view.FilterId;
			current.GroupByField = view.GroupByField;
			current.IncludeArchived = view.IncludeArchived;
			current.SearchField = view.SearchField;
			current.SearchString = view.SearchString;
			current.WindowsData = view.WindowsData;
		}
	}
}
