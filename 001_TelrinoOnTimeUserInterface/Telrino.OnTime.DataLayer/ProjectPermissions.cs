namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The project ids that stand for more than one project in permission checks.
	/// </summary>
	public static class ProjectPermissions
	{
		/// <summary>
		/// All projects (a role granted it reaches every project).
		/// </summary>
		public const int AllProjects = 0;
	}
}
