using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The items of one kind, read and written in its table; the subclass of each kind (Features,
	/// ...) names the table and the columns the lists show.
	/// </summary>
	public abstract class OnTimeItems
	{
		/// <summary>
		/// The singular names of the kinds, by ItemTypes number (ItemTypes names each kind twice).
		/// </summary>
		internal static readonly string[] Kinds = { "Defect", "Feature", "Task", "Incident" };

		/// <summary>
		/// The item kinds a project's contents are counted and copied by (the detailed copy has no incidents).
		/// </summary>
		internal static readonly ItemTypes[] StoredItemTypes = { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task };

		public abstract ItemTypes ItemType { get; }
		internal abstract string TableName { get; }
		internal abstract string IdColumn { get; }
		internal abstract OnTimeItem CreateItem();

		/// <summary>
		/// The columns an item of this kind stores, besides its id and LastUpdatedDateTime.
		/// </summary>
		internal abstract string[] Columns { get; }

		public FieldRecordTypes FieldRecordType { get { return Conversion.ToFieldRecordType( ItemType ); } }
		public FilterTypes FilterType { get { return ( FilterTypes )( int )ItemType; } }

		public static OnTimeItems GetOnTimeItems( ItemTypes itemType )
		{
			switch( itemType )
			{
				case ItemTypes.Defect:
					return new Defects();
				case ItemTypes.Feature:
					return new Features();
				case ItemTypes.Task:
					return new Tasks();
				default:
					return new Incidents();
			}
		}

		/// <summary>
		/// The item with the id, or null when there is none.
		/// </summary>
		public OnTimeItem GetByItemId( int itemId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "SELECT t.*, (SELECT COUNT(*) FROM {0} s WHERE s.ParentId = t.{1}) AS SubitemCount FROM {0} t WHERE t.{1} = @id", TableName, IdColumn ), new MySqlParameter( "@id", itemId ) ) )
			{
				if( ds.Tables[0].Rows.Count == 0 ) return null;
				DataRow row = ds.Tables[0].Rows[0];
				OnTimeItem item = CreateItem();
				item.ItemId = itemId;
				item.LastUpdated = ( DateTime )row["LastUpdatedDateTime"];
				item.SubitemCount = Convert.ToInt32( row["SubitemCount"] );
				foreach( string column in Columns )
				{
					if( row.Table.Columns.Contains( column ) ) item.Values[column] = row[column];
				}
				CustomFields.LoadValues( item );
				return item;
			}
		}

		/// <summary>
		/// The item as the user sees it; every user of the program sees every item it may open.
		/// </summary>
		public OnTimeItem GetByItemId( int itemId, int userId, UserTypes userType )
		{
			return GetByItemId( itemId );
		}

		/// <summary>
		/// The item's row with the names of its status, priority, people and project, in the columns
		/// asked for (all when none are named).
		/// </summary>
		public DataSet GetByItemIdWithNames( int itemId, string columns )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "SELECT {0} FROM ({1}) i WHERE i.{2} = @id", string.IsNullOrEmpty( columns ) ? "*" : columns, ListSelect, IdColumn ), new MySqlParameter( "@id", itemId ) );
		}

		/// <summary>
		/// Stores a new item and gives it its id; an item at no step starts on the first step of
		/// its project's workflow.
		/// </summary>
		public int AddItem( OnTimeItem item )
		{
			if( item.WorkflowStepId == 0 ) item.WorkflowStepId = GetFirstWorkflowStepId( item.ProjectId );
			List<string> columns = Columns.Where( c => item.Values.ContainsKey( c ) ).ToList();
			List<MySqlParameter> parameters = columns.Select( c => new MySqlParameter( "@" + c, item.Values[c] ) ).ToList();
			item.ItemId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "INSERT INTO {0} ({1}) VALUES ({2}); SELECT LAST_INSERT_ID();", TableName, string.Join( ", ", columns ), string.Join( ", ", columns.Select( c => "@" + c ) ) ),
				parameters.ToArray() ) );
			CustomFields.SaveValues( item );
			item.LastUpdated = GetByItemId( item.ItemId ).LastUpdated;
			Audit( item, AuditTypes.New, AuditSources.Manual, string.Empty );
			return item.ItemId;
		}

		/// <summary>
		/// The first step of the project's workflow for this kind, 0 when it has none.
		/// </summary>
		internal int GetFirstWorkflowStepId( int projectId )
		{
			Workflow workflow = new Workflows().GetEntireWorkflow( new ProjectWorkflowSettingsHandler().GetByProjectAndItemType( projectId, ItemType ).WorkflowId );
			return workflow != null && workflow.WorkflowSteps.Count > 0 ? workflow.WorkflowSteps[0].WorkflowStepId : 0;
		}

		/// <summary>
		/// Stores the item's values; its audit trail gets each field changed with the old and new
		/// value, from the audit source. Notifications are for the notification service.
		/// </summary>
		public void UpdateItem( OnTimeItem item, AuditSources auditSource, bool sendNotifications )
		{
			List<string> columns = Columns.Where( c => item.Values.ContainsKey( c ) ).ToList();
			OnTimeItem old = GetByItemId( item.ItemId );
			DataTable fields = new Fields().GetByRecordType( FieldRecordType ).Tables[0];
			List<string> changes = old == null ? new List<string>() : columns.Where( c => Convert.ToString( old.GetValueByTableFieldName( c ) ) != Convert.ToString( item.GetValueByTableFieldName( c ) ) )
				.Select( c => string.Format( Telrino.Common.Utilities.Utils.GetResourceManager().GetString( "auditTrail_FieldChanged" ), FieldLabel( fields, c ), AuditValue( c, old.GetValueByTableFieldName( c ) ), AuditValue( c, item.GetValueByTableFieldName( c ) ) ) ).ToList();
			List<MySqlParameter> parameters = columns.Select( c => new MySqlParameter( "@" + c, item.Values[c] ) ).ToList();
			parameters.Add( new MySqlParameter( "@itemId", item.ItemId ) );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "UPDATE {0} SET {1} WHERE {2} = @itemId", TableName, string.Join( ", ", columns.Select( c => c + " = @" + c ) ), IdColumn ),
				parameters.ToArray() );
			CustomFields.SaveValues( item );
			OnTimeItem stored = GetByItemId( item.ItemId );
			if( stored != null ) item.LastUpdated = stored.LastUpdated;
			if( changes.Count > 0 ) Audit( item, AuditTypes.Changed, auditSource, string.Join( Environment.NewLine, changes ) );
		}

		/// <summary>
		/// The names the audit trail shows for the ids in the item's columns.
		/// </summary>
		private static readonly Dictionary<string, string> AuditNames = new Dictionary<string, string>
		{
			{ "ProjectId", "SELECT Name FROM Projects WHERE ProjectId = @id" }, { "StatusTypeId", "SELECT Name FROM StatusTypes WHERE StatusTypeId = @id" },
			{ "PriorityTypeId", "SELECT Name FROM PriorityTypes WHERE PriorityTypeId = @id" }, { "SeverityTypeId", "SELECT Name FROM SeverityTypes WHERE SeverityTypeId = @id" },
			{ "WorkflowStepId", "SELECT StepName FROM WorkflowSteps WHERE WorkflowStepId = @id" }, { "AssignedToId", "SELECT TRIM(CONCAT(FirstName, ' ', LastName)) FROM Users WHERE UserId = @id" },
			{ "ActualUnitTypeId", "SELECT Name FROM TimeUnitTypes WHERE TimeUnitTypeId = @id" }, { "RemainingUnitTypeId", "SELECT Name FROM TimeUnitTypes WHERE TimeUnitTypeId = @id" },
			{ "DurationUnitTypeId", "SELECT Name FROM TimeUnitTypes WHERE TimeUnitTypeId = @id" }
		};

		/// <summary>
		/// The label of the column among the kind's fields (table Fields), or the column's name
		/// when no field names it.
		/// </summary>
		private static string FieldLabel( DataTable fields, string column )
		{
			DataRow field = fields.Rows.Cast<DataRow>().FirstOrDefault( r => r["TableFieldName"] as string == column );
			return field == null ? column : ( string )field["FieldLabel"];
		}

		private static object AuditValue( string column, object value )
		{
			string select;
			return AuditNames.TryGetValue( column, out select ) ? SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, select, new MySqlParameter( "@id", value ) ) ?? value : value;
		}

		/// <summary>
		/// Writes an entry of the item's audit trail, by the signed-in user.
		/// </summary>
		private void Audit( OnTimeItem item, AuditTypes auditType, AuditSources auditSource, string details )
		{
			User user = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO AuditTrails (ItemType, ItemId, ItemName, ItemProjectId, AuditType, AuditSource, AuditDateTime, UserId, Details) VALUES (@itemType, @itemId, @name, @projectId, @auditType, @auditSource, NOW(3), @userId, @details)",
				new MySqlParameter( "@itemType", ( int )ItemType ), new MySqlParameter( "@itemId", item.ItemId ), new MySqlParameter( "@name", item.Name ?? string.Empty ), new MySqlParameter( "@projectId", item.ProjectId ),
				new MySqlParameter( "@auditType", ( int )auditType ), new MySqlParameter( "@auditSource", ( int )auditSource ), new MySqlParameter( "@userId", user == null ? 0 : user.UserId ), new MySqlParameter( "@details", details ) );
		}

		/// <summary>
		/// Saves the item's values as changed by hand.
		/// </summary>
		public void UpdateItem( OnTimeItem item )
		{
			UpdateItem( item, AuditSources.Manual, false );
		}

		/// <summary>
		/// The subitems of the item that the permissions reach (all of them when null).
		/// </summary>
		internal List<OnTimeItem> GetSubItems( int parentId, SecurityRolePermissions permissions )
		{
			List<OnTimeItem> items = new List<OnTimeItem>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, string.Format( "SELECT {0} FROM {1} WHERE ParentId = @id ORDER BY {0}", IdColumn, TableName ), new MySqlParameter( "@id", parentId ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					OnTimeItem item = GetByItemId( ( int )row[0] );
					if( permissions == null || permissions.HasProjectAccess( item.ProjectId ) ) items.Add( item );
				}
			}
			return items;
		}

		/// <summary>
		/// Moves the item with its subitems (those the permissions reach; all when null) to another
		/// project, into the project's workflow (its first step) when it has one; or adds copies of
		/// them there when copy is set, which keep their workflow step.
		/// </summary>
		public void UpdateItemProject( OnTimeItem item, int projectId, ProjectWorkflowSettings projectWorkflowSettings, Workflow workflow, bool copy, SecurityRolePermissions permissions )
		{
			List<OnTimeItem> subItems = item.SubitemType == SubitemTypes.Parent ? GetSubItems( item.ItemId, permissions ) : new List<OnTimeItem>();
			if( !copy )
			{
				subItems.Add( item );
				foreach( OnTimeItem moved in subItems )
				{
					moved.ProjectId = projectId;
					if( workflow != null && workflow.WorkflowSteps.Count > 0 ) moved.WorkflowStepId = workflow.WorkflowSteps[0].WorkflowStepId;
					UpdateItem( moved, AuditSources.Manual, false );
				}
				return;
			}
			int copyId = Copy( item.ItemId, projectId, item.ParentId );
			foreach( OnTimeItem subItem in subItems )
			{
				Copy( subItem.ItemId, projectId, copyId );
			}
		}

		private int Copy( int itemId, int projectId, int parentId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT * FROM " + TableName + " WHERE " + IdColumn + " = @id", new MySqlParameter( "@id", itemId ) ) )
			{
				List<string> columns = new List<string>();
				List<MySqlParameter> parameters = new List<MySqlParameter>();
				foreach( DataColumn column in ds.Tables[0].Columns )
				{
					if( column.ColumnName == IdColumn || column.ColumnName == "LastUpdatedDateTime" || column.ColumnName == "CreatedDateTime" )
					{
						continue;
					}
					object value = ds.Tables[0].Rows[0][column];
					value = column.ColumnName == "ProjectId" ? projectId : column.ColumnName == "ParentId" ? ( object )parentId : value;
					columns.Add( column.ColumnName );
					parameters.Add( new MySqlParameter( "@p" + parameters.Count, value ) );
				}
				return Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO " + TableName + " (" + string.Join( ", ", columns.ToArray() ) + ") VALUES (" + string.Join( ", ", parameters.ConvertAll( p => p.ParameterName ).ToArray() ) + "); SELECT LAST_INSERT_ID();", parameters.ToArray() ) );
			}
		}

		public void Delete( int itemId )
		{
			OnTimeItem item = GetByItemId( itemId );
			if( item != null ) Audit( item, AuditTypes.Deleted, AuditSources.Manual, string.Empty );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "DELETE FROM {0} WHERE {1} = @id; DELETE FROM CustomFieldValues WHERE ItemId = @id AND FieldId IN (SELECT FieldId FROM Fields WHERE RecordType = @recordType)", TableName, IdColumn ),
				new MySqlParameter( "@id", itemId ), new MySqlParameter( "@recordType", ( int )FieldRecordType ) );
		}

		/// <summary>
		/// The rows of the lists: the item's columns, its number, the names of what its ids point at
		/// and the average and count of its votes.
		/// </summary>
		protected virtual string ListSelect
		{
			get
			{
				return string.Format( "SELECT t.*, t.{1} AS {2}Number, s.Name AS StatusName, p.Name AS PriorityName, " +
					"TRIM(CONCAT(IFNULL(u.FirstName, ''), ' ', IFNULL(u.LastName, ''))) AS AssignedToName, pr.Name AS ProjectName, " +
					"(SELECT CAST(IFNULL(AVG(v.VoteNumber), 0) AS DECIMAL(2,1)) FROM Votes v WHERE v.ItemType = {3} AND v.ItemId = t.{1}) AS VoteAverage, (SELECT COUNT(*) FROM Votes v WHERE v.ItemType = {3} AND v.ItemId = t.{1}) AS VoteCount " +
					CustomFields.ListColumns( FieldRecordType, IdColumn ) + " " +
					"FROM {0} t LEFT JOIN StatusTypes s ON s.StatusTypeId = t.StatusTypeId LEFT JOIN PriorityTypes p ON p.PriorityTypeId = t.PriorityTypeId " +
					"LEFT JOIN Users u ON u.UserId = t.AssignedToId LEFT JOIN Projects pr ON pr.ProjectId = t.ProjectId", TableName, IdColumn, IdColumn.Substring( 0, IdColumn.Length - 2 ), ( int )Conversion.ToVoteItemType( ItemType ) );
			}
		}

		/// <summary>
		/// The items of the page the user has selected: the selected project (with its subprojects
		/// when the user shows their items), or all projects; on the customers and users trees'
		/// pages the selected contact's, customer's or assignee's items, of the selected project only
		/// while their project bar filters by it; on the releases tree's page the selected release's
		/// items (at a tree's root, the items of any customer, release or assignee). Archived items
		/// only when the user's view of the kind includes them; allItems ignores the selection.
		/// </summary>
		public DataSet GetPage( PageIdType pageId, int pageNumber, int pageSize, User user, bool allItems )
		{
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			string where = " WHERE 1 = 1";
			ViewData view = user.Settings.GetItemView( ItemType );
			if( !view.IncludeArchived ) where += " AND i.Archived = 0";
			if( ItemType == ItemTypes.Task && !user.Settings.TasksShowCompleted ) where += " AND i.IsCompleted = 0";
			int projectId = user.Settings.UserView.SelectedProjectId;
			UserSettings.UserViewSettings selection = user.Settings.UserView;
			bool projectBar = pageId == PageIdType.Customers || pageId == PageIdType.CustomersAll || pageId == PageIdType.User;
			if( !allItems && projectId > 0 && ( pageId == PageIdType.Project || projectBar && user.Settings.FilterByProjectSelection ) )
			{
				List<int> projectIds = new List<int> { projectId };
				if( user.Settings.SubprojectItemsVisible ) projectIds = new Projects().GetProjectAndSubprojectIds( projectId );
				where += " AND i.ProjectId IN (" + string.Join( ", ", projectIds ) + ")";
			}
			if( !allItems && ( projectBar || pageId == PageIdType.Releases ) )
			{
				string selectedColumn = pageId == PageIdType.Releases ? "i.ReleaseId" : pageId == PageIdType.User ? "i.AssignedToId" : "i.ReportedByCustomerContactId";
				int selectedId = pageId == PageIdType.Releases ? selection.SelectedReleaseId : pageId == PageIdType.User ? selection.SelectedUserId : selection.SelectedCustomerContactId;
				string selected = selectedId == 0 ? " > 0" : " = @selectedId";
				if( selectedId == 0 && selectedColumn == "i.ReportedByCustomerContactId" && selection.SelectedCustomerId > 0 )
				{
					selectedId = selection.SelectedCustomerId;
					selected = " IN (SELECT CustomerContactId FROM CustomerContacts WHERE CustomerId = @selectedId)";
				}
				where += " AND " + selectedColumn + selected;
				parameters.Add( new MySqlParameter( "@selectedId", selectedId ) );
			}
			if( !string.IsNullOrEmpty( view.SearchString ) && !string.IsNullOrEmpty( view.SearchField ) && Columns.Concat( new[] { "Name", IdColumn } ).Contains( view.SearchField ) )
			{
				where += string.Format( " AND CAST(i.{0} AS CHAR) LIKE @search", view.SearchField );
				parameters.Add( new MySqlParameter( "@search", "%" + view.SearchString + "%" ) );
			}
			else if( !string.IsNullOrEmpty( view.SearchString ) )
			{
				where += " AND (i.Name LIKE @search OR i.Description LIKE @search)";
				parameters.Add( new MySqlParameter( "@search", "%" + view.SearchString + "%" ) );
			}
			if( view.FilterEnabled && view.FilterId > 0 )
			{
				where += new Filters().GetWhereClause( view.FilterId, "i", parameters );
			}
			string order = string.Join( ", ", view.WindowsData.SortStrings.Where( s => !string.IsNullOrEmpty( s ) ).Select( s => "i." + s ) );
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				string.Format( "SELECT i.* FROM ({0}) i{1}{2}", ListSelect, where, order.Length > 0 ? " ORDER BY " + order : string.Empty ), parameters.ToArray() );
			ds.Tables[0].PrimaryKey = new[] { ds.Tables[0].Columns[IdColumn] };
			FormatWork( ds.Tables[0] );
			return ds;
		}

		/// <summary>
		/// The lists show the actual and remaining work with the abbreviation of its unit ("2 hr"),
		/// as the work log tab writes them into the list's rows; none shows blank. The work in minutes
		/// is kept beside it (ActualDurationMinutes, RemainingDurationMinutes) for the totals.
		/// </summary>
		private static void FormatWork( DataTable table )
		{
			foreach( string column in new[] { "ActualDuration", "RemainingDuration" } )
			{
				if( !table.Columns.Contains( column ) ) continue;
				string unitColumn = column == "ActualDuration" ? "ActualUnitTypeId" : "RemainingUnitTypeId";
				DataColumn text = new DataColumn( column + "Text", typeof( string ) );
				table.Columns.Add( text );
				DataColumn minutes = table.Columns.Add( column + "Minutes", typeof( double ) );
				DataTable units = new TimeUnitTypes().GetAllDataSet().Tables[0];
				foreach( DataRow row in table.Rows )
				{
					DataRow[] unit = units.Select( "TimeUnitTypeId = " + Convert.ToInt32( row[unitColumn] ) );
					float time = Convert.ToSingle( row[column] );
					row[text] = time == 0 ? string.Empty : string.Format( unit.Length == 0 ? "{0:0.##}" : "{0:0.##} {1}", time, unit.Length == 0 ? null : unit[0]["Abbreviation"] );
					row[minutes] = unit.Length == 0 ? time : time * Convert.ToDouble( unit[0]["ConversionFactor"] );
				}
				int ordinal = table.Columns[column].Ordinal;
				table.Columns.Remove( column );
				text.ColumnName = column;
				text.SetOrdinal( ordinal );
			}
		}

		/// <summary>
		/// One row: the number of items of the page (Count) and their work in minutes
		/// (TotalActualMinutes, TotalRemainingMinutes).
		/// </summary>
		public DataSet GetTotalItemsCount( PageIdType pageId, User user )
		{
			DataSet page = GetPage( pageId, 0, 0, user, false );
			DataTable table = new DataTable();
			table.Columns.Add( "Count", typeof( int ) );
			table.Columns.Add( "TotalActualMinutes", typeof( double ) );
			table.Columns.Add( "TotalRemainingMinutes", typeof( double ) );
			table.Rows.Add( page.Tables[0].Rows.Count, page.Tables[0].Rows.Cast<DataRow>().Sum( r => ( double )r["ActualDurationMinutes"] ), page.Tables[0].Rows.Cast<DataRow>().Sum( r => ( double )r["RemainingDurationMinutes"] ) );
			DataSet ds = new DataSet();
			ds.Tables.Add( table );
			return ds;
		}
	}

	public class Features : OnTimeItems
	{
		public override ItemTypes ItemType { get { return ItemTypes.Feature; } }
		internal override string TableName { get { return "Features"; } }
		internal override string IdColumn { get { return "FeatureId"; } }
		internal override OnTimeItem CreateItem() { return new Feature(); }
		internal override string[] Columns { get { return new[] { "ProjectId", "Name", "Description", "Notes", "StatusTypeId", "PriorityTypeId", "AssignedToId", "RequestedById", "ReportedByCustomerContactId", "ReleaseId", "WorkflowStepId", "ParentId", "PubliclyViewable", "PercentComplete", "EstimatedDuration", "DurationUnitTypeId", "RemainingDuration", "RemainingUnitTypeId", "Archived", "DueDate", "StartDate", "CompletionDate", "PlannedBuildNumber", "ActualDuration", "ActualUnitTypeId" }; } }
	}

	public class Defects : OnTimeItems
	{
		public override ItemTypes ItemType { get { return ItemTypes.Defect; } }
		internal override string TableName { get { return "Defects"; } }
		internal override string IdColumn { get { return "DefectId"; } }
		internal override OnTimeItem CreateItem() { return new Defect(); }
		internal override string[] Columns { get { return new[] { "ProjectId", "Name", "Description", "StatusTypeId", "PriorityTypeId", "AssignedToId", "SeverityTypeId", "ReportedById", "Archived", "Notes", "ReportedByCustomerContactId", "ReleaseId", "WorkflowStepId", "ParentId", "PubliclyViewable", "DueDate", "DateFound", "DateFixed", "BuildNumber", "BuildNumberOfFix", "EstimatedDuration", "DurationUnitTypeId", "ActualDuration", "ActualUnitTypeId", "RemainingDuration", "RemainingUnitTypeId" }; } }

		/// <summary>
		/// The rows of the lists, with the name of the defect's severity.
		/// </summary>
		protected override string ListSelect
		{
			get { return base.ListSelect.Replace( " FROM Defects t ", ", sv.Name AS SeverityName FROM Defects t LEFT JOIN SeverityTypes sv ON sv.SeverityTypeId = t.SeverityTypeId " ); }
		}
	}

	public class Tasks : OnTimeItems
	{
		public override ItemTypes ItemType { get { return ItemTypes.Task; } }
		internal override string TableName { get { return "Tasks"; } }
		internal override string IdColumn { get { return "TaskId"; } }
		internal override OnTimeItem CreateItem() { return new Task(); }
		internal override string[] Columns { get { return new[] { "ProjectId", "Name", "Description", "StatusTypeId", "PriorityTypeId", "AssignedToId", "CategoryTypeId", "EstimatedDuration", "DurationUnitTypeId", "ActualDuration", "ActualUnitTypeId", "Archived", "Notes", "ReportedById", "ReportedByCustomerContactId", "ReleaseId", "WorkflowStepId", "ParentId", "PubliclyViewable", "PercentComplete", "RemainingDuration", "RemainingUnitTypeId", "IsCompleted", "CompletionDate", "DueDate", "StartDate" }; } }
	}

	public class Incidents : OnTimeItems
	{
		public override ItemTypes ItemType { get { return ItemTypes.Incident; } }
		internal override string TableName { get { return "Incidents"; } }
		internal override string IdColumn { get { return "IncidentId"; } }
		internal override OnTimeItem CreateItem() { return new Incident(); }
		internal override string[] Columns { get { return new[] { "ProjectId", "Name", "Description", "StatusTypeId", "PriorityTypeId", "AssignedToId", "ReportedById", "Archived", "IncidentNumber", "Notes", "ReportedByCustomerContactId", "ReleaseId", "WorkflowStepId", "ParentId", "PubliclyViewable", "EscalationLevelId", "SeverityTypeId", "DueDate", "StartDate", "CompletionDate", "ReportedDate", "EstimatedDuration", "DurationUnitTypeId", "ActualDuration", "ActualUnitTypeId", "RemainingDuration", "RemainingUnitTypeId" }; } }

		/// <summary>
		/// The rows of the lists: an incident is shown by the number it was given, or its id while it
		/// has none.
		/// </summary>
		protected override string ListSelect
		{
			get { return base.ListSelect.Replace( "t.*, t.IncidentId AS IncidentNumber", "t.IncidentId, t.LastUpdatedDateTime, t.CreatedDateTime, t." + string.Join( ", t.", Columns.Where( c => c != "IncidentNumber" ) ) + ", IF(t.IncidentNumber = '', CAST(t.IncidentId AS CHAR), t.IncidentNumber) AS IncidentNumber" ); }
		}
	}
}
