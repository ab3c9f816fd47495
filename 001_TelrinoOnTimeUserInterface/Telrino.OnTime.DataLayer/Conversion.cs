using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public static class Conversion
	{
		public static FieldRecordTypes ToFieldRecordType( FilterTypes filterType )
		{
			return ( FieldRecordTypes )( int )filterType;
		}

		public static FieldRecordTypes ToFieldRecordType( ItemTypes itemType )
		{
			return ( FieldRecordTypes )( int )itemType;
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
	}
}
