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
	}
}
