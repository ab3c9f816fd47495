using System;
using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A project (a row of table Projects); projects form a tree through ParentId (0: top level).
	/// </summary>
	[Serializable]
	public class Project
	{
		public int ProjectId { get; internal set; }
		public int ParentId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime DueDate { get; set; }
		public bool IsActive { get; set; } = true;

		/// <summary>
		/// The ids from the top project down to this one, each between bars ("|2|5|").
		/// </summary>
		public string Path { get; internal set; }
		public bool HasChildren { get; internal set; }

		/// <summary>
		/// The project of a row of Projects; HasChildren comes from a HasChildren column when the
		/// row has one.
		/// </summary>
		public static Project FromDataRow( DataRow row )
		{
			Project project = new Project();
			project.ProjectId = ( int )row["ProjectId"];
			project.ParentId = ( int )row["ParentId"];
			project.Name = ( string )row["Name"];
			project.Description = row["Description"] as string ?? string.Empty;
			project.StartDate = ( DateTime )row["StartDate"];
			project.DueDate = ( DateTime )row["DueDate"];
			project.IsActive = Convert.ToBoolean( row["IsActive"] );
			project.Path = ( string )row["Path"];
			project.HasChildren = row.Table.Columns.Contains( "HasChildren" ) && Convert.ToBoolean( row["HasChildren"] );
			return project;
		}
	}
}
