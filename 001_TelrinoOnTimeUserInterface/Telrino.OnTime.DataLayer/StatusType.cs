using System.Data;
using System.Drawing;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A status that items can have, with the colour its items are shown in (Color.Empty for
	/// none).
	/// </summary>
	public class StatusType
	{
		public string Name;
		public Color DefaultColor;

		public int StatusTypeId { get; internal set; }
		public int DisplayOrder { get; set; }

		public StatusType()
		{
		}

		internal StatusType( DataRow row )
		{
			StatusTypeId = ( int )row["StatusTypeId"];
			Name = ( string )row["Name"];
			DisplayOrder = ( int )row["DisplayOrder"];
			DefaultColor = ListTypeTable.ToColor( row["DefaultColor"] );
		}
	}
}
