using System;
using System.Collections.Generic;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The tabs below an item list, in order: the built-in ones by name, and text or comment tabs
	/// for a detail field (TabName: its column).
	/// </summary>
	public class DetailsTabSettings
	{
		public List<TabSetting> TabSettings { get; set; } = new List<TabSetting>();
	}

	[Serializable]
	public class TabSetting : IComparable<TabSetting>
	{
		public string TabName { get; set; }
		public string TabLabel { get; set; }
		public bool Visible { get; set; } = true;
		public bool TextTab { get; set; }
		public bool CommentsTab { get; set; }
		public int DisplayOrder { get; set; }

		public int CompareTo( TabSetting other )
		{
			return DisplayOrder.CompareTo( other.DisplayOrder );
		}
	}
}
