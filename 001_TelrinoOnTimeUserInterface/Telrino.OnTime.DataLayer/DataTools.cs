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
		/// Whether the client reaches its data through the web service; this client always reads
		/// the database of its connection string.
		/// </summary>
		public static bool UseWebService()
		{
			return false;
		}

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
		/// <summary>
		/// A stored detail text for display: its attachment images (src "attachment:id") read from
		/// the local server at the port.
		/// </summary>
		public static string GetAttachmentsBody( string body, int port )
		{
			return ( body ?? string.Empty ).Replace( "src=\"attachment:", string.Format( "src=\"http://127.0.0.1:{0}/attachments/", port ) );
		}

		/// <summary>
		/// A detail text as edited, for storing: images of the local server become "attachment:id"
		/// again (the port changes from run to run); with trim, surrounding space is dropped.
		/// </summary>
		public static string SaveWinBody( string body, bool trim )
		{
			string text = System.Text.RegularExpressions.Regex.Replace( body ?? string.Empty, "src=\"http://127.0.0.1:\\d+/attachments/", "src=\"attachment:" );
			return trim ? text.Trim() : text;
		}

		/// <summary>
		/// The column's values of the rows of the view, in its order.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<T> GetListFromDataView<T>( DataView view, string column )
		{
			foreach( DataRowView row in view )
			{
				yield return ( T )row[column];
			}
		}
	}
}
