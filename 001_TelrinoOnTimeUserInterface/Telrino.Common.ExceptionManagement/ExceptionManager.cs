/*
 * Writes an exception to the trace listeners, optionally preceded by key/value lines, and appends
 * the same text to a log file in the configuration file's folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Telrino.Common.Utilities;

namespace Telrino.Common.ExceptionManagement
{
	/// <summary>
	/// Records exceptions in the error log beside the configuration file.
	/// </summary>
	public static class ExceptionManager
	{
		/// <summary>
		/// The error log Publish writes.
		/// </summary>
		public static string LogPath
		{
			// The path is recomputed on every read from the configuration path, so the log always
			// sits beside that file.
			get { return Path.Combine( Path.GetDirectoryName( Utils.GetConfigPath() ), "OnTimeErrors.log" ); }
		}

		public static void Publish( Exception exception )
		{
			Publish( exception, null );
		}

		public static void Publish( Exception exception, Dictionary<string, string> additionalInfo )
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine( DateTime.Now.ToString( "u" ) );
			if( additionalInfo != null )
			{
				foreach( KeyValuePair<string, string> pair in additionalInfo )
				{
					text.AppendLine( pair.Key + ": " + pair.Value );
				}
			}
			text.AppendLine( exception.ToString() );
			// The text is traced before the file write, so it still reaches the trace listeners
			// when the log cannot be written.
			Trace.WriteLine( text.ToString() );
			// I/O and access errors are swallowed so that reporting one failure does not raise
			// another. Other exception types still propagate.
			try
			{
				File.AppendAllText( LogPath, text.ToString() );
			}
			catch( IOException )
			{
			}
			catch( UnauthorizedAccessException )
			{
			}
		}
	}
}
