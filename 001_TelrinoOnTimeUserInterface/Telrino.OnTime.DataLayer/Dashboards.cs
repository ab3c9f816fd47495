using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What the dashboards and the planning board show: the defects, features and tasks of a
	/// project and its subprojects (of all projects when projectId is 0 or less), of one assignee
	/// only when assignedToId is above 0, archived ones only when includeArchived is set.
	/// </summary>
	public class Dashboards
	{
		private const string ItemsWhere = " WHERE (Archived = 0 OR @includeArchived)" +
			" AND (@projectId <= 0 OR ProjectId IN (SELECT ProjectId FROM Projects WHERE Path LIKE CONCAT('%|', @projectId, '|%')))" +
			" AND (@assignedToId <= 0 OR AssignedToId = @assignedToId)";

		/// <summary>
		/// The number of items (ItemCount) of each item type (ItemType: 0 defects, 1 features, 2
		/// tasks) and each value (Name) of the column grouped by: StatusTypeId, PriorityTypeId or
		/// AssignedToId. Values in the list's order (users by name); items without one last, named noneText.
		/// </summary>
		public DataSet GetItemCounts( string groupBy, int projectId, int assignedToId, bool includeArchived, string noneText )
		{
			string join = "StatusTypes t ON t.StatusTypeId = i.GroupId", name = "t.Name", order = "MIN(t.DisplayOrder)";
			if( groupBy == "PriorityTypeId" )
			{
				join = "PriorityTypes t ON t.PriorityTypeId = i.GroupId";
			}
			else if( groupBy == "AssignedToId" )
			{
				join = "Users t ON t.UserId = i.GroupId";
				name = "TRIM(CONCAT(t.FirstName, ' ', t.LastName))";
				order = "Name";
			}
			string items = "SELECT 0 AS ItemType, " + groupBy + " AS GroupId FROM Defects" + ItemsWhere +
				" UNION ALL SELECT 1, " + groupBy + " FROM Features" + ItemsWhere +
				" UNION ALL SELECT 2, " + groupBy + " FROM Tasks" + ItemsWhere;
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT i.ItemType, COALESCE(" + name + ", @none) AS Name, COUNT(*) AS ItemCount FROM (" + items + ") i LEFT JOIN " + join +
				" GROUP BY i.ItemType, COALESCE(" + name + ", @none) ORDER BY MIN(" + name + ") IS NULL, " + order + ", i.ItemType",
				new MySqlParameter( "@projectId", projectId ),
				new MySqlParameter( "@assignedToId", assignedToId ),
				new MySqlParameter( "@includeArchived", includeArchived ),
				new MySqlParameter( "@none", noneText ) );
		}

		/// <summary>
		/// The features and tasks (ItemType 1 or 2, ItemId, Name, Status, Priority, AssignedTo),
		/// by status in the list's order, then by name.
		/// </summary>
		public DataSet GetPlanningItems( int projectId, bool includeArchived )
		{
			string columns = " AS ItemId, i.Name, s.Name AS Status, p.Name AS Priority, TRIM(CONCAT(u.FirstName, ' ', u.LastName)) AS AssignedTo, s.DisplayOrder FROM (SELECT * FROM ";
			string joins = ItemsWhere + ") i LEFT JOIN StatusTypes s ON s.StatusTypeId = i.StatusTypeId LEFT JOIN PriorityTypes p ON p.PriorityTypeId = i.PriorityTypeId" +
				" LEFT JOIN Users u ON u.UserId = i.AssignedToId";
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT 1 AS ItemType, i.FeatureId" + columns + "Features" + joins +
				" UNION ALL SELECT 2, i.TaskId" + columns + "Tasks" + joins + " ORDER BY DisplayOrder IS NULL, DisplayOrder, Name",
				new MySqlParameter( "@projectId", projectId ),
				new MySqlParameter( "@assignedToId", ( object )0 ),
				new MySqlParameter( "@includeArchived", includeArchived ) );
		}

		/// <summary>
		/// The name of the project, or null when there is none of that id.
		/// </summary>
		public string GetProjectName( int projectId )
		{
			return SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "SELECT Name FROM Projects WHERE ProjectId = @id",
				new MySqlParameter( "@id", projectId ) ) as string;
		}
	}
}
