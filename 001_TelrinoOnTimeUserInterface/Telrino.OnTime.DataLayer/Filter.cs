using System.Data;
using System.Text;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A filter of items of one kind: its name, its creator (UserId), whether only the creator
	/// sees it (Private), and its conditions (FilterConditions) in their order.
	/// </summary>
	public class Filter
	{
		public int FilterId { get; set; }
		public FilterTypes FilterType { get; set; }
		public int UserId { get; set; }
		public string Name { get; set; }
		public bool Private { get; set; }

		public Filter()
		{
		}

		internal Filter( DataRow row )
		{
			FilterId = ( int )row["FilterId"];
			FilterType = ( FilterTypes )( int )row["FilterType"];
			UserId = ( int )row["UserId"];
			Name = ( string )row["Name"];
			Private = ( bool )row["Private"];
		}

		/// <summary>
		/// The conditions as read, one after the other, each after the AND or OR that joins it
		/// to the one before, for example "Status in (New) AND Name contains "x"".
		/// </summary>
		public string GetDisplayString()
		{
			StringBuilder builder = new StringBuilder();
			foreach( FilterCondition condition in new FilterConditions().GetByFilterId( FilterId ) )
			{
				if( builder.Length > 0 )
				{
					builder.Append( condition.IsAnd ? " AND " : " OR " );
				}
				builder.Append( condition.GetDisplayString() );
			}
			return builder.ToString();
		}

		/// <summary>
		/// Stores a copy of the filter, named "Copy of" its name, with its conditions, as a filter
		/// of the user.
		/// </summary>
		public void Copy( User user )
		{
			Filter copy = new Filter();
			copy.FilterType = FilterType;
			copy.Private = Private;
			copy.UserId = user.UserId;
			copy.Name = "Copy of " + Name;
			new Filters().Save( copy );
			FilterConditions conditions = new FilterConditions();
			foreach( FilterCondition condition in conditions.GetByFilterId( FilterId ) )
			{
				condition.FilterId = copy.FilterId;
				conditions.AddFilterCondition( condition );
			}
		}
	}
}
