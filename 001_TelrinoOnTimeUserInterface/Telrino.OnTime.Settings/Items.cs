using System.Data;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.Settings
{
	/// <summary>
	/// The item kinds as this database names them. (Items stands here because
	/// Telrino.OnTime.DataLayer.Items is the namespace of the item types.)
	/// </summary>
	public static class Items
	{
		/// <summary>
		/// Each item kind (ItemType, the key) with its plural name from the global settings
		/// (ResourceName).
		/// </summary>
		public static DataTable GetItemTypeNames( GlobalSettings gs )
		{
			DataTable table = new DataTable( "ItemTypes" );
			table.Columns.Add( "ItemType", typeof( int ) );
			table.Columns.Add( "ResourceName", typeof( string ) );
			table.PrimaryKey = new[] { table.Columns[0] };
			table.Rows.Add( ( int )ItemTypes.Defect, gs.DefectPluralString );
			table.Rows.Add( ( int )ItemTypes.Feature, gs.FeaturePluralString );
			table.Rows.Add( ( int )ItemTypes.Task, gs.TaskPluralString );
			table.Rows.Add( ( int )ItemTypes.Incident, gs.IncidentPluralString );
			return table;
		}
	}
}
