namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The main tabs of the program, numbered in the order of the main form's tab controls.
	/// </summary>
	public enum MainTabs
	{
		Defects = 0,
		Features = 1,
		Tasks = 2,
		Worklogs = 3,
		AuditTrails = 4,
		Incidents = 5,
		Projects = 6,
		Emails = 7,
		Dashboard = 8,
		PlanningBoard = 9,
		Work = Worklogs
	}
}
