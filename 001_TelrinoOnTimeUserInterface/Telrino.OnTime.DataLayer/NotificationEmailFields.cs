using System.Collections.Generic;
using System.Data;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	public static class NotificationEmailFields
	{
		/// <summary>
		/// The fields of an item kind that a template lists: those whose ids a stored list holds
		/// ("id,id,..." in display order; ids no longer there are dropped) or, with none stored,
		/// every built-in field but files and images.
		/// </summary>
		public static void InitializeFields( string storedFieldIds, ItemTypes itemType, out List<NotificationEmailField> fields )
		{
			fields = new List<NotificationEmailField>();
			using( DataSet ds = new Fields().GetByItemType( itemType ) )
			{
				if( string.IsNullOrEmpty( storedFieldIds ) )
				{
					foreach( DataRow row in ds.Tables[0].Select( "IsCustomField = false AND FieldType NOT IN (" + ( int )FieldTypes.File + ", " + ( int )FieldTypes.Image + ")", "DisplayOrder, FieldId" ) )
					{
						fields.Add( new NotificationEmailField( ( string )row["TableFieldName"], true, fields.Count + 1, ( string )row["FieldLabel"], ( int )row["FieldId"] ) );
					}
					return;
				}
				foreach( string id in storedFieldIds.Split( ',' ) )
				{
					DataRow row = ds.Tables[0].Rows.Find( int.Parse( id ) );
					if( row != null )
					{
						fields.Add( new NotificationEmailField( row["TableFieldName"] as string ?? string.Empty, true, fields.Count + 1, ( string )row["FieldLabel"], ( int )row["FieldId"] ) );
					}
				}
			}
		}
	}
}
