/*
 * Holds an item's row as a case-insensitive map from column name to value. Typed properties read
 * it through GetInt, GetString and GetDate, which turn missing or DBNull values into 0, an empty
 * string or MinValidDate, and setters write straight into the map. The subclasses supply the item
 * type and the column that holds the reporter. Copying, duplicating and converting to another kind
 * go through OnTimeItems.GetOnTimeItems for the kind, which creates and stores the items.
 * UpdateActualTime recomputes actual work from the item's WorkLogs rows.
 */
using System;
using System.Collections.Generic;
using Telrino.OnTime.DataLayer.Alerts;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An item of one of the item tables (Defects, Features, Tasks, Incidents): the values of its
	/// row by column name. The kind's subclass names its table, id column and the column of the
	/// person who reported it.
	/// </summary>
	public abstract class OnTimeItem
	{
		/// <summary>
		/// Keys are compared ignoring case, so "projectid" and "ProjectId" reach the same entry. A
		/// value may be DBNull, null or a typed value, and the getters below handle each of these.
		/// </summary>
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );

		public abstract ItemTypes ItemType { get; }
		internal abstract string ReportedByColumn { get; }

		public int ItemId { get; set; }
		public DateTime LastUpdated { get; set; }
		public int SubitemCount { get; internal set; }
		/// <summary>
		/// A subitem takes precedence over a parent. An item with ParentId 7 is SubItem even when
		/// it has subitems of its own, while ParentId 0 with SubitemCount 3 gives Parent.
		/// </summary>
		public SubitemTypes SubitemType { get { return ParentId > 0 ? SubitemTypes.SubItem : SubitemCount > 0 ? SubitemTypes.Parent : SubitemTypes.None; } }

		/// <summary>
		/// The number users know the item by.
		/// </summary>
		public virtual string ItemNumber
		{
			get { return ItemId.ToString(); }
		}

		/// <summary>
		/// The subitems of the item that the permissions reach (all of them when null).
		/// </summary>
		public List<OnTimeItem> GetSubItems( SecurityRolePermissions permissions )
		{
			return OnTimeItems.GetOnTimeItems( ItemType ).GetSubItems( ItemId, permissions );
		}

		public int ProjectId { get { return GetInt( "ProjectId" ); } set { Values["ProjectId"] = value; } }
		public string Name { get { return GetString( "Name" ); } set { Values["Name"] = value; } }
		public string Description { get { return GetString( "Description" ); } set { Values["Description"] = value; } }
		public int StatusTypeId { get { return GetInt( "StatusTypeId" ); } set { Values["StatusTypeId"] = value; } }
		public int PriorityTypeId { get { return GetInt( "PriorityTypeId" ); } set { Values["PriorityTypeId"] = value; } }
		public int AssignedToId { get { return GetInt( "AssignedToId" ); } set { Values["AssignedToId"] = value; } }
		/// <summary>
		/// The column name comes from the subclass: Feature keeps the reporter in RequestedById and
		/// the other kinds in ReportedById, so this property reaches the right column for each
		/// kind.
		/// </summary>
		public int ReportedById { get { return GetInt( ReportedByColumn ); } set { Values[ReportedByColumn] = value; } }
		public int ReportedByCustomerContactId { get { return GetInt( "ReportedByCustomerContactId" ); } set { Values["ReportedByCustomerContactId"] = value; } }
		public int ReleaseId { get { return GetInt( "ReleaseId" ); } set { Values["ReleaseId"] = value; } }
		public int WorkflowStepId { get { return GetInt( "WorkflowStepId" ); } set { Values["WorkflowStepId"] = value; } }
		public int ParentId { get { return GetInt( "ParentId" ); } set { Values["ParentId"] = value; } }
		public bool PubliclyViewable { get { return GetInt( "PubliclyViewable" ) != 0; } set { Values["PubliclyViewable"] = value; } }
		public bool Archived { get { return GetInt( "Archived" ) != 0; } set { Values["Archived"] = value; } }
		public byte PercentComplete { get { return ( byte )GetInt( "PercentComplete" ); } set { Values["PercentComplete"] = value; } }
		public float RemainingDuration { get { return Convert.ToSingle( GetValueByTableFieldName( "RemainingDuration" ) ?? 0f ); } set { Values["RemainingDuration"] = value; } }
		public int RemainingUnitTypeId { get { return GetInt( "RemainingUnitTypeId" ); } set { Values["RemainingUnitTypeId"] = value; } }
		/// <summary>
		/// A missing or DBNull value comes back as an empty string, which is mapped to 0 here. Any
		/// other value goes to Convert.ToSingle.
		/// </summary>
		public float EstimatedDuration { get { return Convert.ToSingle( GetValueByTableFieldName( "EstimatedDuration" ) is string ? 0f : GetValueByTableFieldName( "EstimatedDuration" ) ); } set { Values["EstimatedDuration"] = value; } }
		public int DurationUnitTypeId { get { return GetInt( "DurationUnitTypeId" ); } set { Values["DurationUnitTypeId"] = value; } }
		public float ActualDuration { get { return Convert.ToSingle( GetValueByTableFieldName( "ActualDuration" ) is string ? 0f : GetValueByTableFieldName( "ActualDuration" ) ); } set { Values["ActualDuration"] = value; } }
		public int ActualUnitTypeId { get { return GetInt( "ActualUnitTypeId" ); } set { Values["ActualUnitTypeId"] = value; } }
		public DateTime DueDate { get { return GetDate( "DueDate" ); } set { Values["DueDate"] = value; } }
		public FieldRecordTypes FieldRecordType { get { return Conversion.ToFieldRecordType( ItemType ); } }

		public LockTypes LockType { get { return Conversion.ToLockType( ItemType ); } }
		public AttachmentSourceTypes AttachmentSourceType { get { return Conversion.ToAttachmentSourceTypes( ItemType ); } }
		/// <summary>
		/// AlertItemTypes uses the same numbers as ItemTypes. NotificationTypes is one higher, so
		/// ItemTypes value 0 becomes NotificationTypes 1.
		/// </summary>
		public AlertItemTypes AlertItemType { get { return ( AlertItemTypes )( int )ItemType; } }
		public NotificationTypes NotificationType { get { return ( NotificationTypes )( ( int )ItemType + 1 ); } }

		/// <summary>
		/// Whether the item has anything on the detail tabs that mark content.
		/// </summary>
		public bool HasAttachments { get { return Attachments.CountByItem( Conversion.ToAttachmentSourceTypes( ItemType ), ItemId ) > 0; } }
		/// <summary>
		/// An item with ItemId 0 answers false without querying the work log.
		/// </summary>
		public bool HasWorkLog { get { return ItemId > 0 && new WorkLogs().GetByItem( ItemType, ItemId ).Tables[0].Rows.Count > 0; } }
		public bool HasRelatedItems { get { return ItemId > 0 && new ItemRelations().GetByItem( ItemType, ItemId ).Tables[0].Rows.Count > 0; } }
		/// <summary>
		/// These four always answer false.
		/// </summary>
		public bool HasEmails { get { return false; } }
		public bool HasAlerts { get { return false; } }
		public bool HasNotifications { get { return false; } }
		public bool HasSCMFiles { get { return false; } }

		public object GetValueByTableFieldName( string tableFieldName )
		{
			object value;
			// Missing columns and DBNull both come back as string.Empty, so callers can call
			// ToString on the result. A stored null is returned as null.
			return Values.TryGetValue( tableFieldName, out value ) && value != DBNull.Value ? value : string.Empty;
		}

		public void SetValueByTableFieldName( string tableFieldName, object value )
		{
			// The column is not checked against the item's table, so any key is kept.
			Values[tableFieldName] = value;
		}

		/// <summary>
		/// Sets the column of the field (table Fields) to the value.
		/// </summary>
		public void SetValueByFieldId( int fieldId, object value )
		{
			// When the field id is unknown, or the field has no table column, the values are left
			// unchanged.
			Field field = new Fields().GetByFieldId( fieldId );
			if( field != null && !string.IsNullOrEmpty( field.TableFieldName ) )
			{
				Values[field.TableFieldName] = value;
			}
		}

		/// <summary>
		/// A new item of the same kind with the same values, not yet stored.
		/// </summary>
		public OnTimeItem Copy( User user )
		{
			// Only the Values entries are carried over, by reference. ItemId and LastUpdated are
			// properties outside the map, so the copy does not receive them.
			OnTimeItem copy = OnTimeItems.GetOnTimeItems( ItemType ).CreateItem();
			foreach( KeyValuePair<string, object> value in Values )
			{
				copy.Values[value.Key] = value.Value;
			}
			return copy;
		}

		/// <summary>
		/// Stores a copy of the item (with the name, project and release it has here) and returns it; duplicateSubitems is for items with subitems,
		/// which items of this database do not have.
		/// </summary>
		public OnTimeItem Duplicate( User user, GlobalSettings gs, bool duplicateSubitems )
		{
			// AddItem stores the copy, and the same object is then returned to the caller.
			OnTimeItem copy = Copy( user );
			OnTimeItems.GetOnTimeItems( ItemType ).AddItem( copy );
			return copy;
		}

		public OnTimeItem Duplicate( User user, GlobalSettings gs )
		{
			return Duplicate( user, gs, false );
		}

		/// <summary>
		/// Stores the item as an item of another kind, on the first step of that kind's workflow;
		/// moving deletes this one, a copy is related to it by the default copy relation (0: none).
		/// </summary>
		protected T CopyTo<T>( ItemTypes itemType, bool move, GlobalSettings gs ) where T : OnTimeItem
		{
			OnTimeItems target = OnTimeItems.GetOnTimeItems( itemType );
			OnTimeItem copy = target.CreateItem();
			// Only columns of the target table are carried over. Columns the source has but the
			// target table lacks are dropped.
			foreach( string column in target.Columns )
			{
				// The reporter goes through the properties because the column name can differ, so
				// a Defect's ReportedById lands in a Feature's RequestedById. WorkflowStepId is
				// left out so the copy does not carry a step of the source kind's workflow.
				if( column == copy.ReportedByColumn ) copy.ReportedById = ReportedById;
				else if( Values.ContainsKey( column ) && column != "WorkflowStepId" ) copy.Values[column] = Values[column];
			}
			target.AddItem( copy );
			// The source is deleted only after AddItem has stored the copy. A copy, rather than a
			// move, is linked to its source only when a default relation type is set.
			if( move ) OnTimeItems.GetOnTimeItems( ItemType ).Delete( ItemId );
			else if( gs.DefaultItemCopyRelationTypeId > 0 ) new ItemRelations().Add( gs.DefaultItemCopyRelationTypeId, ItemType, ItemId, itemType, copy.ItemId );
			return ( T )copy;
		}

		/// <summary>
		/// Each wrapper fixes the target kind and the type of the result.
		/// </summary>
		public Defect CopyToDefect( User user, bool move, GlobalSettings gs, bool includeSubitems ) { return CopyTo<Defect>( ItemTypes.Defect, move, gs ); }
		public Feature CopyToFeature( User user, bool move, GlobalSettings gs, bool includeSubitems ) { return CopyTo<Feature>( ItemTypes.Feature, move, gs ); }
		public Task CopyToTask( User user, bool move, GlobalSettings gs, bool includeSubitems ) { return CopyTo<Task>( ItemTypes.Task, move, gs ); }
		public Incident CopyToIncident( User user, bool move, GlobalSettings gs, bool includeSubitems ) { return CopyTo<Incident>( ItemTypes.Incident, move, gs ); }

		/// <summary>
		/// The item's actual work becomes the total of its work log, in its unit of actual work (or
		/// the unit of the latest entry while it has none).
		/// </summary>
		public void UpdateActualTime()
		{
			// Work is added up in minutes so that entries in different units can be combined.
			double minutes = 0;
			int unitTypeId = ActualUnitTypeId;
			using( System.Data.DataSet ds = new WorkLogs().GetByItem( ItemType, ItemId ) )
			{
				foreach( System.Data.DataRow row in ds.Tables[0].Rows )
				{
					minutes += TimeUnitTypes.GetDurationMinutes( Convert.ToSingle( row["WorkDuration"] ), ( int )row["WorkDurationUnitTypeId"] );
					// While the item has no unit of its own, each row overwrites unitTypeId, so
					// the unit of the last row read wins.
					if( ActualUnitTypeId == 0 ) unitTypeId = ( int )row["WorkDurationUnitTypeId"];
				}
			}
			// With no unit on the item and no work log rows, ActualUnitTypeId and ActualDuration
			// are left untouched.
			if( unitTypeId == 0 ) return;
			ActualUnitTypeId = unitTypeId;
			// The total in minutes is divided by the minutes in one unit. For example, 210 minutes
			// with a unit of 60 minutes gives 3.5.
			ActualDuration = ( float )( minutes / TimeUnitTypes.GetDurationMinutes( 1, unitTypeId ) );
		}

		protected int GetInt( string column )
		{
			object value;
			// A missing entry, null or DBNull gives 0. Boolean setters store bools, and
			// Convert.ToInt32(true) gives 1, which is why PubliclyViewable and Archived test != 0.
			return Values.TryGetValue( column, out value ) && value != null && value != DBNull.Value ? Convert.ToInt32( value ) : 0;
		}

		/// <summary>
		/// A date column's value; OnTimeConstants.MinValidDate (no date) when it has none.
		/// </summary>
		protected DateTime GetDate( string column )
		{
			object value;
			// Only a stored DateTime counts. DBNull, a missing entry or any other type gives
			// MinValidDate.
			return Values.TryGetValue( column, out value ) && value is DateTime ? ( DateTime )value : OnTimeConstants.MinValidDate;
		}

		private string GetString( string column )
		{
			object value;
			// A missing entry, null or DBNull gives an empty string, and any other value gives its
			// ToString.
			return Values.TryGetValue( column, out value ) && value != null && value != DBNull.Value ? value.ToString() : string.Empty;
		}
	}

	public class Defect : OnTimeItem
	{
		public override ItemTypes ItemType { get { return ItemTypes.Defect; } }
		internal override string ReportedByColumn { get { return "ReportedById"; } }
		public int DefectId { get { return ItemId; } }
		public int SeverityTypeId { get { return GetInt( "SeverityTypeId" ); } set { Values["SeverityTypeId"] = value; } }
		public DateTime DateFound { get { return GetDate( "DateFound" ); } set { Values["DateFound"] = value; } }
		public DateTime DateFixed { get { return GetDate( "DateFixed" ); } set { Values["DateFixed"] = value; } }
		public string BuildNumber { get { return GetValueByTableFieldName( "BuildNumber" ).ToString(); } set { Values["BuildNumber"] = value; } }
		public string BuildNumberOfFix { get { return GetValueByTableFieldName( "BuildNumberOfFix" ).ToString(); } set { Values["BuildNumberOfFix"] = value; } }
	}

	public class Feature : OnTimeItem
	{
		public override ItemTypes ItemType { get { return ItemTypes.Feature; } }
		/// <summary>
		/// Features keep the reporter in this column instead of ReportedById, and CopyTo uses this
		/// name when moving the reporter between kinds.
		/// </summary>
		internal override string ReportedByColumn { get { return "RequestedById"; } }
		public int FeatureId { get { return ItemId; } }
		public string Notes { get { return GetValueByTableFieldName( "Notes" ).ToString(); } set { Values["Notes"] = value; } }
		public DateTime StartDate { get { return GetDate( "StartDate" ); } set { Values["StartDate"] = value; } }
		public DateTime CompletionDate { get { return GetDate( "CompletionDate" ); } set { Values["CompletionDate"] = value; } }
		public string PlannedBuildNumber { get { return GetValueByTableFieldName( "PlannedBuildNumber" ).ToString(); } set { Values["PlannedBuildNumber"] = value; } }
	}

	public class Task : OnTimeItem
	{
		public override ItemTypes ItemType { get { return ItemTypes.Task; } }
		internal override string ReportedByColumn { get { return "ReportedById"; } }
		public int CategoryTypeId { get { return GetInt( "CategoryTypeId" ); } set { Values["CategoryTypeId"] = value; } }
		public DateTime StartDate { get { return GetDate( "StartDate" ); } set { Values["StartDate"] = value; } }
		public DateTime CompletionDate { get { return GetDate( "CompletionDate" ); } set { Values["CompletionDate"] = value; } }
		public int TaskId { get { return ItemId; } }
		public string Notes { get { return GetValueByTableFieldName( "Notes" ).ToString(); } set { Values["Notes"] = value; } }
		/// <summary>
		/// Only a stored bool true reads as true. A missing value, which comes back as an empty
		/// string, reads as false, and so does any value that is not a boxed bool.
		/// </summary>
		public bool IsCompleted { get { return GetValueByTableFieldName( "IsCompleted" ) as bool? == true; } set { Values["IsCompleted"] = value; } }
	}

	public class Incident : OnTimeItem
	{
		public override ItemTypes ItemType { get { return ItemTypes.Incident; } }
		internal override string ReportedByColumn { get { return "ReportedById"; } }
		public int IncidentId { get { return ItemId; } }
		/// <summary>
		/// An empty incident number falls back to the id, so item 42 with no number shows as "42".
		/// </summary>
		public string IncidentNumber { get { string number = GetValueByTableFieldName( "IncidentNumber" ).ToString(); return number.Length > 0 ? number : ItemId.ToString(); } }
		public override string ItemNumber { get { return IncidentNumber; } }
		public int EscalationLevelId { get { return GetInt( "EscalationLevelId" ); } set { Values["EscalationLevelId"] = value; } }
		public int SeverityTypeId { get { return GetInt( "SeverityTypeId" ); } set { Values["SeverityTypeId"] = value; } }
		public DateTime StartDate { get { return GetDate( "StartDate" ); } set { Values["StartDate"] = value; } }
		public DateTime CompletionDate { get { return GetDate( "CompletionDate" ); } set { Values["CompletionDate"] = value; } }
		public DateTime ReportedDate { get { return GetDate( "ReportedDate" ); } set { Values["ReportedDate"] = value; } }
	}
}
