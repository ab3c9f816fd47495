using System;

namespace Telrino.OnTime.Settings
{
	/// <summary>
	/// The window layout a user keeps in the user's settings.
	/// </summary>
	[Serializable]
	public class WindowSettings
	{
		public MainWindowSettings MainWindow { get; set; } = new MainWindowSettings();
		public ReadEmailSettings ReadEmailSettings { get; set; } = new ReadEmailSettings();
	}

	/// <summary>
	/// The heights of the split lists of the main window.
	/// </summary>
	[Serializable]
	public class MainWindowSettings
	{
		public int DefectsListViewHeight { get; set; } = 500;
		public int FeaturesListViewHeight { get; set; } = 500;
		public int TasksListViewHeight { get; set; } = 500;
		public int IncidentsListViewHeight { get; set; } = 500;
		public int ProjectWikiHeight { get; set; } = 500;
		public int AuditTrailsListViewHeight { get; set; } = 500;
		public int EmailsListViewHeight { get; set; } = 500;
	}

	/// <summary>
	/// When an opened e-mail is marked read; the delay (1 to 10) counts with DelayedAmount only.
	/// </summary>
	[Serializable]
	public class ReadEmailSettings
	{
		public ReadEmailTypes ReadEmailType { get; set; }
		public int ReadEmailDelay { get; set; }
	}
}
