using System;

namespace Telrino.OnTime.DataLayer
{
	[Serializable]
	public class MainTabSettings
	{
		public bool ShowDefectsTab { get; set; } = true;
		public bool ShowFeaturesTab { get; set; } = true;
		public bool ShowTasksTab { get; set; } = true;
		public bool ShowIncidentsTab { get; set; } = true;
		public bool ShowProjectsTab { get; set; } = true;
		public bool ShowWorklogsTab { get { return ShowTab( MainTabs.Worklogs ); } }

		/// <summary>
		/// Whether a main tab is shown; only the item kinds' tabs can be hidden.
		/// </summary>
		public bool ShowTab( MainTabs tab )
		{
			switch( tab )
			{
				case MainTabs.Defects:
					return ShowDefectsTab;
				case MainTabs.Features:
					return ShowFeaturesTab;
				case MainTabs.Tasks:
					return ShowTasksTab;
				case MainTabs.Incidents:
					return ShowIncidentsTab;
				default:
					return true;
			}
		}
	}
}
