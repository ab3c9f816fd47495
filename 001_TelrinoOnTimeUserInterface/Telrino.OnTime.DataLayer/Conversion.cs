using System;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public static class Conversion
	{
		public static FieldRecordTypes ToFieldRecordType( FilterTypes filterType )
		{
			return ( FieldRecordTypes )( int )filterType;
		}

		public static FieldRecordTypes ToFieldRecordType( this ItemTypes itemType )
		{
			return ( FieldRecordTypes )( int )itemType;
		}

		/// <summary>
		/// The records shown on a main tab; ArgumentException for a tab that shows none (work logs,
		/// audit trails).
		/// </summary>
		public static FieldRecordTypes ToFieldRecordType( MainTabs mainTab )
		{
			switch( mainTab )
			{
				case MainTabs.Defects:
					return FieldRecordTypes.Defect;
				case MainTabs.Features:
					return FieldRecordTypes.Feature;
				case MainTabs.Tasks:
					return FieldRecordTypes.Task;
				case MainTabs.Incidents:
					return FieldRecordTypes.Incident;
				case MainTabs.Projects:
					return FieldRecordTypes.Project;
				case MainTabs.Emails:
					return FieldRecordTypes.Emails;
				default:
					throw new ArgumentException( "No field record type for the tab " + mainTab, "mainTab" );
			}
		}

		/// <summary>
		/// The item kind of a notification of an item (wiki pages have none).
		/// </summary>
		public static ItemTypes ToItemType( this NotificationItemType itemType )
		{
			return ( ItemTypes )( int )itemType;
		}

		/// <summary>
		/// The main tab that shows what a notification is about; wiki pages are on the projects tab.
		/// </summary>
		public static MainTabs ToMainTab( this NotificationItemType itemType )
		{
			switch( itemType )
			{
				case NotificationItemType.DEFECTS:
					return MainTabs.Defects;
				case NotificationItemType.FEATURES:
					return MainTabs.Features;
				case NotificationItemType.TASKS:
					return MainTabs.Tasks;
				case NotificationItemType.INCIDENTS:
					return MainTabs.Incidents;
				default:
					return MainTabs.Projects;
			}
		}

		/// <summary>
		/// The attachments of an item of the kind.
		/// </summary>
		public static AttachmentSourceTypes ToAttachmentSourceTypes( this ItemTypes itemType )
		{
			return ( AttachmentSourceTypes )( int )itemType;
		}

		/// <summary>
		/// The lock of an item of the kind, and the item kind of such a lock.
		/// </summary>
		public static LockTypes ToLockType( this ItemTypes itemType )
		{
			return ( LockTypes )( ( int )itemType + ( int )LockTypes.Defect );
		}

		public static ItemTypes ToItemType( this LockTypes lockType )
		{
			return ( ItemTypes )( ( int )lockType - ( int )LockTypes.Defect );
		}
	}
}
