using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The work logged on items (table WorkLogs), with the name of the user who did it.
	/// </summary>
	public class WorkLogs
	{
		public DataSet GetByItem( Items.ItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT w.*, TRIM(CONCAT(IFNULL(u.FirstName, ''), ' ', IFNULL(u.LastName, ''))) AS UserName FROM WorkLogs w LEFT JOIN Users u ON u.UserId = w.UserId WHERE w.ItemType = @itemType AND w.ItemId = @itemId ORDER BY w.WorkDateTime",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}

		public void Delete( int workLogId )
		{
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "DELETE FROM WorkLogs WHERE WorkLogId = @id", new MySqlParameter( "@id", workLogId ) );
		}

		private static readonly string[] SortFields = { "WorkDateTime", "UserName", "ItemType", "ItemName", "WorkLogTypeName", "WorkDuration", "Description", "ProjectName" };

		/// <summary>
		/// The list's display fields, filled in after the query, sort by the fields they show.
		/// </summary>
		private static readonly Dictionary<string, string> DisplayFields = new Dictionary<string, string> { { "WorkDate", "WorkDateTime" }, { "ItemTypeName", "ItemType" }, { "Duration", "WorkDuration" } };

		/// <summary>
		/// The work logged on the items of the selected project (with its subprojects when the user
		/// shows their items; every project when none is selected) that the user's work log filters
		/// let through (item kind, user, date range); on the users tree the selected user stands for
		/// the user filter. Each row has the item's name and project, the user's name, the unit's
		/// abbreviation and the work log type's name; sorted by the user's first sort field, else
		/// newest first.
		/// </summary>
		public DataSet GetPage( PageIdType pageIdType, User user )
		{
			WorkLogsFilterSettings filter = user.Settings.WorkLogsFilterSettings;
			filter.WorkDateRange.SetBounds( DateTime.Today );
			string where = " WHERE 1 = 1";
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			int projectId = user.Settings.UserView.SelectedProjectId;
			if( projectId > 0 )
			{
				List<int> projectIds = user.Settings.SubprojectItemsVisible ? new Projects().GetProjectAndSubprojectIds( projectId ) : new List<int> { projectId };
				where += " AND i.ProjectId IN (" + string.Join( ", ", projectIds ) + ")";
			}
			if( filter.UseItemType )
			{
				where += " AND w.ItemType = @itemType";
				parameters.Add( new MySqlParameter( "@itemType", ( int )filter.ItemType ) );
			}
			bool usersTree = user.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.UserMasterView;
			if( usersTree ? user.Settings.UserView.SelectedUserId > 0 : filter.UseUserId )
			{
				where += " AND w.UserId = @userId";
				parameters.Add( new MySqlParameter( "@userId", usersTree ? user.Settings.UserView.SelectedUserId : filter.UserId ) );
			}
			if( filter.WorkDateRange.UseFromDate )
			{
				where += " AND w.WorkDateTime >= @from";
				parameters.Add( new MySqlParameter( "@from", filter.WorkDateRange.FromDate ) );
			}
			if( filter.WorkDateRange.UseToDate )
			{
				where += " AND w.WorkDateTime <= @to";
				parameters.Add( new MySqlParameter( "@to", filter.WorkDateRange.ToDate ) );
			}
			string sort = user.Settings.WorkLogsSortStrings[0];
			string sortField = sort.EndsWith( " DESC" ) ? sort.Substring( 0, sort.Length - 5 ) : sort;
			string orderBy = "WorkDateTime DESC";
			if( DisplayFields.ContainsKey( sortField ) || Array.IndexOf( SortFields, sortField ) >= 0 )
			{
				orderBy = ( DisplayFields.ContainsKey( sortField ) ? DisplayFields[sortField] : sortField ) + sort.Substring( sortField.Length );
			}
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				"SELECT * FROM (SELECT w.WorkLogId, w.ItemType, w.ItemId, i.Name AS ItemName, i.ProjectId, p.Name AS ProjectName, w.UserId, TRIM(CONCAT(IFNULL(u.FirstName, ''), ' ', IFNULL(u.LastName, ''))) AS UserName, " +
				"w.WorkDateTime, w.WorkDuration, w.WorkDurationUnitTypeId, t.Abbreviation AS TimeUnitAbbreviation, w.WorkLogTypeId, wt.Name AS WorkLogTypeName, w.Description FROM WorkLogs w " +
				"JOIN (SELECT 0 AS ItemType, DefectId AS ItemId, Name, ProjectId FROM Defects UNION ALL SELECT 1, FeatureId, Name, ProjectId FROM Features UNION ALL " +
				"SELECT 2, TaskId, Name, ProjectId FROM Tasks UNION ALL SELECT 3, IncidentId, Name, ProjectId FROM Incidents) i ON i.ItemType = w.ItemType AND i.ItemId = w.ItemId " +
				"LEFT JOIN Projects p ON p.ProjectId = i.ProjectId LEFT JOIN Users u ON u.UserId = w.UserId LEFT JOIN TimeUnitTypes t ON t.TimeUnitTypeId = w.WorkDurationUnitTypeId " +
				"LEFT JOIN WorkLogTypes wt ON wt.WorkLogTypeId = w.WorkLogTypeId" + where + ") x ORDER BY " + orderBy + ", WorkLogId DESC", parameters.ToArray() );
		}
	}
}
