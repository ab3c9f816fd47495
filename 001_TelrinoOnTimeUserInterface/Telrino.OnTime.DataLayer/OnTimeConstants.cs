using System;

namespace Telrino.OnTime.DataLayer
{
	public static class OnTimeConstants
	{
		/// <summary>
		/// Dates at or before this one stand for "no date".
		/// </summary>
		public static DateTime MinValidDate
		{
			get { return new DateTime( 1900, 1, 1 ); }
		}
	}
}
