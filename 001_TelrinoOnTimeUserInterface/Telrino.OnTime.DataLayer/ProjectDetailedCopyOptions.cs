namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a detailed copy of a project takes along: the copy's name, its subprojects and the
	/// items of each kind (with their subitems).
	/// </summary>
	public class ProjectDetailedCopyOptions
	{
		public string Name { get; set; }
		public bool CopySubprojects { get; set; }
		public bool CopyDefects { get; set; }
		public bool CopyFeatures { get; set; }
		public bool CopyTasks { get; set; }
	}
}
