using System.Data;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A unit that durations are given in, with the number of minutes one unit is.
	/// </summary>
	public class TimeUnitType
	{
		public int TimeUnitTypeId { get; internal set; }
		public string Name { get; set; }
		public string Abbreviation { get; set; }
		public double ConversionFactor { get; set; }
		public int DisplayOrder { get; set; }

		public TimeUnitType()
		{
		}

		internal TimeUnitType( DataRow row )
		{
			TimeUnitTypeId = ( int )row["TimeUnitTypeId"];
			Name = ( string )row["Name"];
			Abbreviation = ( string )row["Abbreviation"];
			ConversionFactor = ( double )row["ConversionFactor"];
			DisplayOrder = ( int )row["DisplayOrder"];
		}
	}
}
