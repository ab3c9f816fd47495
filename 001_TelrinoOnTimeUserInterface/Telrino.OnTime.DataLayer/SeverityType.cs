using System.Data;
using System.Drawing;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A severity that items can have, with the colour its items are shown in (Color.Empty for
	/// none).
	/// </summary>
	public class SeverityType
	{
		public string Name;
		public Color DefaultColor;

		public int SeverityTypeId { get; internal set; }
		public int DisplayOrder { get; set; }

		public SeverityType()
		{
		}

		internal SeverityType( DataRow row )
		{
			SeverityTypeId = ( int )row["SeverityTypeId"];
			Name = ( string )row["Name"];
			DisplayOrder = ( int )row["DisplayOrder"];
			DefaultColor = ListTypeTable.ToColor( row["DefaultColor"] );
		}
	}
}
