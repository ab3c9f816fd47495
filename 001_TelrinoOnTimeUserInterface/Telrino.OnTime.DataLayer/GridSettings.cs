using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The columns of an item grid: which show and in what order. The kind's grid settings class
	/// lists its columns; GetSettings/SetSettings turn the choice into XML and back.
	/// </summary>
	public class GridSettings
	{
		public List<ColumnSetting> ColumnSettings { get; } = new List<ColumnSetting>();

		/// <summary>
		/// For a list that shows only the visible columns: they come first, so its n-th column is
		/// the n-th setting.
		/// </summary>
		protected bool VisibleColumnsFirst { get; set; }

		protected ColumnSetting AddColumn( string dataFieldName, string headerName )
		{
			ColumnSetting column = new ColumnSetting { DataFieldName = dataFieldName, HeaderName = headerName, IsVisible = true, DisplayOrder = ColumnSettings.Count + 1 };
			ColumnSettings.Add( column );
			return column;
		}

		/// <summary>
		/// A hidden column for each custom field of the item kind (Custom_[FieldId], under its
		/// label), in the fields' order after the kind's own columns; dates and numbers in the
		/// field's format.
		/// </summary>
		protected void AddCustomFieldColumns( FieldRecordTypes recordType )
		{
			using( System.Data.DataSet fields = new Fields().GetByRecordType( recordType ) )
			{
				foreach( System.Data.DataRow row in fields.Tables[0].Select( "IsCustomField = 1 AND TableFieldName IS NOT NULL", "DisplayOrder" ) )
				{
					ColumnSetting column = AddColumn( ( string )row["TableFieldName"], ( string )row["FieldLabel"] );
					column.IsVisible = false;
					if( row["Format"].ToString().StartsWith( "{" ) ) column.FormatString = row["Format"].ToString();
				}
			}
		}

		public ColumnSetting FindSetting( string dataFieldName )
		{
			return ColumnSettings.Find( c => c.DataFieldName == dataFieldName );
		}

		/// <summary>
		/// The column that groups by the field, or null.
		/// </summary>
		public ColumnSetting FindSettingByGroupName( string dataGroupName )
		{
			return ColumnSettings.Find( c => c.DataGroupName == dataGroupName );
		}

		/// <summary>
		/// The settings as XML; a list that puts the visible columns first gets them first again,
		/// so a column just hidden leaves the others their places.
		/// </summary>
		public string GetSettings()
		{
			SortColumns();
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( List<ColumnSetting> ) ).Serialize( writer, ColumnSettings );
			return writer.ToString();
		}

		/// <summary>
		/// Takes the visibility, order and width of the stored columns; columns it does not name keep
		/// their defaults and come after them. Empty settings leave the defaults.
		/// </summary>
		public void SetSettings( string settings )
		{
			if( string.IsNullOrEmpty( settings ) )
			{
				return;
			}
			List<ColumnSetting> stored;
			using( StringReader reader = new StringReader( settings ) )
			{
				stored = ( List<ColumnSetting> )new XmlSerializer( typeof( List<ColumnSetting> ) ).Deserialize( reader );
			}
			foreach( ColumnSetting column in ColumnSettings )
			{
				ColumnSetting saved = stored.Find( c => c.DataFieldName == column.DataFieldName );
				column.DisplayOrder = saved == null ? stored.Count + column.DisplayOrder : saved.DisplayOrder;
				column.IsVisible = saved == null ? column.IsVisible : saved.IsVisible;
				column.Size = saved == null ? column.Size : saved.Size;
			}
			SortColumns();
		}

		private void SortColumns()
		{
			ColumnSettings.Sort( ( a, b ) => VisibleColumnsFirst && a.IsVisible != b.IsVisible ? b.IsVisible.CompareTo( a.IsVisible ) : a.DisplayOrder.CompareTo( b.DisplayOrder ) );
		}

		/// <summary>
		/// Moves the column at one place of the order to another.
		/// </summary>
		public void UpdateColumnDisplayOrder( int oldDisplayIndex, int newDisplayIndex )
		{
			ColumnSetting moved = ColumnSettings[oldDisplayIndex];
			ColumnSettings.RemoveAt( oldDisplayIndex );
			ColumnSettings.Insert( newDisplayIndex, moved );
			for( int i = 0; i < ColumnSettings.Count; i++ )
			{
				ColumnSettings[i].DisplayOrder = i + 1;
			}
		}
		public List<ColumnSetting> GetSortedSettings( Comparison<ColumnSetting> comparison )
		{
			List<ColumnSetting> sorted = new List<ColumnSetting>( ColumnSettings );
			sorted.Sort( comparison );
			return sorted;
		}
	}

	[Serializable]
	public class ColumnSetting
	{
		public string DataFieldName { get; set; }
		public string HeaderName { get; set; }
		public bool IsVisible { get; set; }
		public int DisplayOrder { get; set; }

		/// <summary>
		/// The width in pixels; whether HeaderName is a string table key; the format of a cell
		/// ("" for the value as it is); and the field a list groups by under this column
		/// (null: the column cannot group).
		/// </summary>
		public int Size { get; set; } = 100;
		public bool HeaderNameIsResource { get; set; }
		public string FormatString { get; set; }
		public string DataGroupName { get; set; }
		public bool IsGroupable { get { return DataGroupName != null; } }
		/// <summary>
		/// The record type the column's field belongs to (the item kind's own for its columns).
		/// </summary>
		public FieldRecordTypes FieldType { get; set; }
	}

	public class DefectGridSettings : GridSettings
	{
		public DefectGridSettings()
		{
			AddColumn( "DefectNumber", "Number" );
			AddColumn( "Name", "Name" );
			AddColumn( "StatusName", "Status" );
			AddColumn( "PriorityName", "Priority" );
			AddColumn( "SeverityName", "Severity" );
			AddColumn( "AssignedToName", "Assigned To" );
			AddColumn( "ProjectName", "Project" );
			AddColumn( "CreatedDateTime", "Created" );
			AddColumn( "VoteAverage", "Vote Average" );
			AddColumn( "VoteCount", "Vote Count" );
			AddCustomFieldColumns( FieldRecordTypes.Defect );
		}
	}

	public class FeatureGridSettings : GridSettings
	{
		public FeatureGridSettings()
		{
			AddColumn( "FeatureNumber", "Number" );
			AddColumn( "Name", "Name" );
			AddColumn( "StatusName", "Status" );
			AddColumn( "PriorityName", "Priority" );
			AddColumn( "AssignedToName", "Assigned To" );
			AddColumn( "ProjectName", "Project" );
			AddColumn( "CreatedDateTime", "Created" );
			AddColumn( "VoteAverage", "Vote Average" );
			AddColumn( "VoteCount", "Vote Count" );
			AddCustomFieldColumns( FieldRecordTypes.Feature );
		}
	}

	public class TaskGridSettings : GridSettings
	{
		public TaskGridSettings()
		{
			AddColumn( "TaskNumber", "Number" );
			AddColumn( "Name", "Name" );
			AddColumn( "StatusName", "Status" );
			AddColumn( "PriorityName", "Priority" );
			AddColumn( "AssignedToName", "Assigned To" );
			AddColumn( "ActualDuration", "Actual" );
			AddColumn( "RemainingDuration", "Remaining" );
			AddColumn( "PercentComplete", "% Complete" );
			AddColumn( "ProjectName", "Project" );
			AddColumn( "CreatedDateTime", "Created" );
			AddColumn( "VoteAverage", "Vote Average" );
			AddColumn( "VoteCount", "Vote Count" );
			AddCustomFieldColumns( FieldRecordTypes.Task );
		}
	}

	public class IncidentGridSettings : GridSettings
	{
		public IncidentGridSettings()
		{
			AddColumn( "IncidentNumber", "Number" );
			AddColumn( "Name", "Name" );
			AddColumn( "StatusName", "Status" );
			AddColumn( "PriorityName", "Priority" );
			AddColumn( "AssignedToName", "Assigned To" );
			AddColumn( "ProjectName", "Project" );
			AddColumn( "CreatedDateTime", "Created" );
			AddColumn( "VoteAverage", "Vote Average" );
			AddColumn( "VoteCount", "Vote Count" );
			AddCustomFieldColumns( FieldRecordTypes.Incident );
		}
	}

	public class AuditTrailsGridSettings : GridSettings
	{
		public AuditTrailsGridSettings()
		{
			VisibleColumnsFirst = true;
			AddColumn( "ItemTypeName", "Item Type" ).DataGroupName = "ItemType";
			AddColumn( "ItemName", "Item" );
			AddColumn( "AuditTypeName", "Change" ).DataGroupName = "AuditType";
			AddColumn( "AuditSourceName", "Source" ).DataGroupName = "AuditSource";
			AddColumn( "ChangedBy", "Changed By" ).DataGroupName = "UserId";
			AddColumn( "AuditDate", "Date" ).DataGroupName = "AuditDate";
			AddColumn( "AuditTime", "Time" );
			AddColumn( "ProjectName", "Project" ).DataGroupName = "ItemProjectId";
		}
	}

	public class WorkLogsGridSettings : GridSettings
	{
		public WorkLogsGridSettings()
		{
			VisibleColumnsFirst = true;
			AddColumn( "WorkDate", "Date" ).DataGroupName = "WorkDate";
			AddColumn( "UserName", "User" ).DataGroupName = "UserId";
			AddColumn( "ItemTypeName", "Item Type" ).DataGroupName = "ItemType";
			AddColumn( "ItemName", "Item" );
			AddColumn( "WorkLogTypeName", "Work Log Type" ).DataGroupName = "WorkLogTypeId";
			AddColumn( "Duration", "Duration" );
			AddColumn( "Description", "Description" );
			AddColumn( "ProjectName", "Project" ).DataGroupName = "ProjectId";
		}
	}
}
