namespace Charting
{
	internal interface IDataSeries
	{
		int Count
		{
			get;
		}
		int Capacity
		{
			get;
		}
		double this[int index]
		{
			get;
		}
		/// <summary>
		/// Empty and null are checked separately from the value returned by the indexer.
		/// </summary>
		bool IsEmpty(int index);
		bool IsNull(int index);
		bool IsNullable
		{
			get;
		}
		/// <summary>
		/// Whether the values are dates (OLE automation dates).
		/// </summary>
		bool m_isDate
		{
			get;
		}
	}
}
