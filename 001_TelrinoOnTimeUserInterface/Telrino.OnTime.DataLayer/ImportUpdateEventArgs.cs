using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// How far an import has come: the rows written so far of all the rows of the file.
	/// </summary>
	public class ImportUpdateEventArgs : EventArgs
	{
		public int ProcessedRows { get; private set; }
		public int TotalRows { get; private set; }

		public ImportUpdateEventArgs( int processedRows, int totalRows )
		{
			ProcessedRows = processedRows;
			TotalRows = totalRows;
		}
	}
}
