using System.Data;
using System.Drawing;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A priority that items can have, with the colour its items are shown in (Color.Empty for
	/// none).
	/// </summary>
	public class PriorityType
	{
		public string Name;
		public Color DefaultColor;

		public int PriorityTypeId { get; internal set; }
		public int DisplayOrder { get; set; }

		public PriorityType()
		{
		}

		internal PriorityType( DataRow row )
		{
			PriorityTypeId = ( int )row["PriorityTypeId"];
			Name = ( string )row["Name"];
			DisplayOrder = ( int )row["DisplayOrder"];
			DefaultColor = ListTypeTable.ToColor( row["DefaultColor"] );
		}
	}
}
