using System;
using System.Collections.Generic;
using System.Data;
using Telrino.Common.Data;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A column of the items of a kind that conditions can test: the item field (DatabaseField),
	/// its name (ResourceName, a key of the string table when UseResourceName is set) and the kind
	/// of value it holds. A list or hierarchy column takes its values from a table (ListTable):
	/// their ids (ListValueColumn), names (ListDisplayColumn) and, in a hierarchy, the id of each
	/// one's parent (ListParentColumn).
	/// </summary>
	public class FilterableColumn
	{
		public int FilterableColumnId { get; set; }
		public FilterTypes FilterType { get; set; }
		public string DatabaseField { get; set; }
		public string ResourceName { get; set; }
		public bool UseResourceName { get; set; }
		public ColumnTypes ColumnType { get; set; }
		public string ListTable { get; set; }
		public string ListValueColumn { get; set; }
		public string ListDisplayColumn { get; set; }
		public string ListParentColumn { get; set; }

		public string DisplayName
		{
			get { return UseResourceName ? Utils.GetResourceString( Utils.GetResourceManager(), ResourceName, null ) : ResourceName; }
		}

		/// <summary>
		/// The values of a list or hierarchy column: id, name and, in a hierarchy, parent id;
		/// with selectable an IsSelected column (0) that the caller sets to mark what is chosen;
		/// sorted by name when sorted is set. Projects are those the user's role may see.
		/// </summary>
		public DataSet GetListItems( int userId, bool selectable, bool sorted )
		{
			string columns = ListValueColumn + ", " + ListDisplayColumn + ( string.IsNullOrEmpty( ListParentColumn ) ? string.Empty : ", " + ListParentColumn );
			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + columns + ( selectable ? ", 0 AS IsSelected" : string.Empty ) + " FROM " + ListTable + ( sorted ? " ORDER BY " + ListDisplayColumn : string.Empty ) );
			if( ListValueColumn == "ProjectId" )
			{
				User user = new Users().GetByUserId( userId, true );
				foreach( DataRow row in ds.Tables[0].Select() )
				{
					if( user == null || !user.Permissions.HasProjectAccess( ( int )row["ProjectId"] ) )
					{
						ds.Tables[0].Rows.Remove( row );
					}
				}
			}
			return ds;
		}

		/// <summary>
		/// The names of the values whose ids a condition holds ("3,7"), in list order, joined by
		/// commas.
		/// </summary>
		internal string GetListNames( string ids )
		{
			List<string> chosen = new List<string>( ids.Split( ',' ) );
			List<string> names = new List<string>();
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT " + ListValueColumn + ", " + ListDisplayColumn + " FROM " + ListTable + " ORDER BY " + ListDisplayColumn ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					if( chosen.Contains( Convert.ToString( row[0] ) ) )
					{
						names.Add( Convert.ToString( row[1] ) );
					}
				}
			}
			return string.Join( ", ", names.ToArray() );
		}
	}
}
