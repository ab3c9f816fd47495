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

		protected void AddColumn( string dataFieldName, string headerName )
		{
			ColumnSettings.Add( new ColumnSetting { DataFieldName = dataFieldName, HeaderName = headerName, IsVisible = true, DisplayOrder = ColumnSettings.Count + 1 } );
		}

		public ColumnSetting FindSetting( string dataFieldName )
		{
			return ColumnSettings.Find( c => c.DataFieldName == dataFieldName );
		}

		public string GetSettings()
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( List<ColumnSetting> ) ).Serialize( writer, ColumnSettings );
			return writer.ToString();
		}

		/// <summary>
		/// Takes the visibility and order of the stored columns; columns it does not name keep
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
			}
			ColumnSettings.Sort( ( a, b ) => a.DisplayOrder.CompareTo( b.DisplayOrder ) );
		}
	}

	[Serializable]
	public class ColumnSetting
	{
		public string DataFieldName { get; set; }
		public string HeaderName { get; set; }
		public bool IsVisible { get; set; }
		public int DisplayOrder { get; set; }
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
			AddColumn( "ProjectName", "Project" );
			AddColumn( "CreatedDateTime", "Created" );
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
		}
	}
}
