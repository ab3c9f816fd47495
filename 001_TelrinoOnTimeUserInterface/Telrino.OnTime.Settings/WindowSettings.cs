using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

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

		/// <summary>
		/// The audit trails list's columns as AuditTrailsGridSettings.GetSettings writes them, and
		/// the auto-refresh interval of the main tabs in minutes (0: off).
		/// </summary>
		public string AuditTrailsGridSettings { get; set; }
		public int AutoRefresh { get; set; }

		/// <summary>
		/// The e-mails list's columns as EmailsGridSettings.GetSettings writes them.
		/// </summary>
		public string EmailsGridSettings { get; set; }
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

		/// <summary>
		/// The main window's size and place, the tree panel's width, the mini dashboard's height,
		/// and its toolbar: where it is docked, whether it is shown, and the buttons the user hid.
		/// </summary>
		public int SizeWidth { get; set; } = 1024;
		public int SizeHeight { get; set; } = 768;
		public int LocationX { get; set; }
		public int LocationY { get; set; }
		public bool IsMaximized { get; set; }
		public int TreeViewWidth { get; set; } = 250;
		public int MiniDashboardHeight { get; set; } = 200;
		public DockStyle MainToolbarDocking { get; set; } = DockStyle.Top;
		public bool IsMainToolbarVisible { get; set; } = true;
		public string[] ToolbarHiddenButtons { get; set; }
		/// The names of the e-mails toolbar's hidden buttons, and the e-mails list's sort (a field
		/// name, " DESC" after it for descending).
		/// </summary>
		public string[] EmailsToolbarHiddenButtons { get; set; }
		public string[] EmailsSortStrings { get; set; } = { "SentDate DESC" };

		/// <summary>
		/// Whether the customers tree shows its nodes a page at a time.
		/// </summary>
		public bool CustomersTreePagingEnabled { get; set; } = true;

		/// <summary>
		/// The split height kept for a main tab; tabs without one of their own share the defects'.
		/// </summary>
		public int GetSplitWindowHeight( MainTabs mainTab )
		{
			switch( mainTab )
			{
				case MainTabs.Features: return FeaturesListViewHeight;
				case MainTabs.Tasks: return TasksListViewHeight;
				case MainTabs.Incidents: return IncidentsListViewHeight;
				case MainTabs.AuditTrails: return AuditTrailsListViewHeight;
				case MainTabs.Emails: return EmailsListViewHeight;
				case MainTabs.Projects: return ProjectWikiHeight;
				default: return DefectsListViewHeight;
			}
		}

		public void SetSplitWindowHeight( MainTabs mainTab, int height )
		{
			switch( mainTab )
			{
				case MainTabs.Features: FeaturesListViewHeight = height; break;
				case MainTabs.Tasks: TasksListViewHeight = height; break;
				case MainTabs.Incidents: IncidentsListViewHeight = height; break;
				case MainTabs.AuditTrails: AuditTrailsListViewHeight = height; break;
				case MainTabs.Emails: EmailsListViewHeight = height; break;
				case MainTabs.Projects: ProjectWikiHeight = height; break;
				default: DefectsListViewHeight = height; break;
			}
		}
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
