/*
 * Converts a DateTime to its OLE Automation date number.
 */
namespace DataDynamics.SharpGraph
{
	using System;

	public sealed class ConverterUtil
	{
		private ConverterUtil()
		{
		}

		public static double DateTimeToDouble(DateTime dt) 
		{
			return dt.ToOADate();
		}
	}
}
