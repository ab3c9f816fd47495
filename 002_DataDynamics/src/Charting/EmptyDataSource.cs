/*
 * A single shared series with no data: count, capacity and point count are 0, every index reads 0
 * and reports both empty and null, and IsNullable is true. StatisticalDataSource stores Instance
 * in place of a null provider.
 */
namespace Charting
{
	/// <summary>
	/// ”: класс провайдеров данных.
	/// </summary>
	internal sealed class EmptyDataSource : IDataSeries
	{
		public static readonly IDataSeries	Instance = new EmptyDataSource();

		private EmptyDataSource() : base()
		{}

		public int PointCount	{get{return 0;}}
		int IDataSeries.Count	{get{return 0;}}
		int IDataSeries.Capacity	{get{return 0;}}
		bool IDataSeries.IsNullable	{get{return true;}}
		public bool m_isDate	{get{return false;}}

		public double this[int index]
		{get	{return 0;}}

		public bool IsEmpty(int index)	
		{
			return true;
		}

		public bool IsNull(int index)
		{
			return true;
		}

		public int Offset
		{
			get {return 0;}
		}

		public bool IsDescending
		{
			get	{return false;}
		}
	}
}
