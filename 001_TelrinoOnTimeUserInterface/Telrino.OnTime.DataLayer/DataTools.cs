using System;
using System.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.DataLayer
{
	public static class DataTools
	{
		/// <summary>
		/// The product this client runs as.
		/// </summary>
		public static ValidProducts CurrentClientType { get; set; }

		/// <summary>
		/// The connection string of the AppSettings that the application published in its
		/// AppDomain under the name "AppSettings".
		/// </summary>
		public static string GetConnectionString()
		{
			AppSettings settings = AppDomain.CurrentDomain.GetData( "AppSettings" ) as AppSettings;
			return settings == null ? null : settings.ConString;
		}

		/// <summary>
		/// A new table with the rows of a table that a filter selects, in the order sort gives.
		/// </summary>
		public static DataTable CopySubTable( DataTable table, string filter, string sort )
		{
			return new DataView( table, filter, sort, DataViewRowState.CurrentRows ).ToTable();
		}
	}
}
