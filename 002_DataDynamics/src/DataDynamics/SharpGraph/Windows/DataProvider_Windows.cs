/*
 * Data providers that hand indexed values to the point builder: constants, numeric sequences,
 * ADO.NET columns, and references to the current or another series. Each gives a Count and an
 * indexer. The point builder sizes the series by the largest Count and asks every provider for
 * each index up to that size. Self-reference providers read a PointData that must be set before
 * their indexer is used. Providers for other series read those series' CachedData.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
	//A data provider with the same number of data points in all situations
	public sealed class ConstantDataProvider : DataProvider
	{
		object constantValue;

		private ConstantDataProvider() {}

		public ConstantDataProvider(object value)
		{
			this.constantValue = value;
		}

		/// <summary>
		/// A count of 1 means the constant never makes a series longer; the indexer returns the
		/// same value for every index.
		/// </summary>
		public int Count 
		{
			get {return 1;}
		}

		public object this[int index]
		{
			get {return constantValue;}
		}
	}

	//A data provider for sequence operator
	public sealed class SequenceDataProvider : DataProvider
	{
		double start;
		double end;
		double step;

		private SequenceDataProvider() {}

		public SequenceDataProvider(double start, double end, double step)
		{
			// A zero step would make Count divide by zero.
			if(step == 0.0)
				throw new ArgumentException("value shouldn't be equal to 0", "step");
			this.start = start;
			this.end = end;
			this.step = step;
		}

		public int Count 
		{
			// Counts both ends when the range divides exactly: start 0, end 10, step 2 gives 1 + 5
			// = 6 values (0, 2, 4, 6, 8, 10). Start 0, end 1, step 0.3 gives 1 + 3 = 4 values,
			// since the cast truncates. When the step points away from end, the count can be zero
			// or negative.
			get {return 1 + (int)((end - start)/step);}
		}

		public object this[int index]
		{
			get {return start + step*index;}
		}
	}

	//A data provider for ADO.NET
	public sealed class AdoDataProvider : DataProvider
	{
		private DataView dataView;
		private string columnName;

		private AdoDataProvider() {}

		public AdoDataProvider(object dataSource, string columnName)
		{
			// The source is read once, when the provider is built; later changes to a command's
			// results are not seen.
			this.dataView = ExtractDataView(dataSource);
			this.columnName = columnName;
		}

		private DataView ExtractDataView(object genericDataSource)
		{
			object dataSource = genericDataSource;
			// An adapter is read through its SelectCommand, so it is executed like a plain
			// command.
			if(dataSource is OleDbDataAdapter)
				dataSource = ((OleDbDataAdapter)dataSource).SelectCommand;
			else if(dataSource is SqlDataAdapter)
				dataSource = ((SqlDataAdapter)dataSource).SelectCommand;
			if(dataSource is IDbCommand)
			{
				IDbCommand command = null;
				IDataReader reader = null;
				try
				{
					command = ((IDbCommand)dataSource);
					// The connection is closed in the finally block even when it was already open
					// on entry.
					if(command.Connection.State != ConnectionState.Open)
						command.Connection.Open();
					reader = command.ExecuteReader();
					DataReaderAdapter adapter = new DataReaderAdapter();
					DataTable table = new DataTable();
					table.Locale = System.Globalization.CultureInfo.InvariantCulture;
					// Every row is loaded into a new invariant-culture table, which then takes the
					// DataTable path below.
					adapter.FillTable(table, reader);
					dataSource = table;
				}
				finally
				{
					try
					{
						reader.Close();
						command.Connection.Close();
					}
					catch
					{
						
					}
				}

			}
			// Only the first table of a DataSet is used.
			if(dataSource is DataSet)
				dataSource = ((DataSet)dataSource).Tables[0];
			if(dataSource is DataTable)
				return new DataView((DataTable)dataSource);
			if(dataSource is DataView)
				return (DataView)dataSource;
			throw new ArgumentException("DataSource of type " + genericDataSource.GetType().ToString() +
				" is not supported", "genericDataSource");
		}

		public int Count
		{	
			get {return dataView.Count;}
		}

		public object this[int index]
		{
			get
			{
				// Rows are read in the view's order, and database nulls are returned as null.
				object result = dataView[index][columnName];
				if(result is DBNull)
					return null;
				return result;
			}
		}

		/// <summary>
		/// Subclasses DbDataAdapter only to reach its protected Fill(DataTable, IDataReader); the
		/// update members must exist on a concrete subclass but are never used here.
		/// </summary>
		internal class DataReaderAdapter : DbDataAdapter
		{
			public int FillTable(DataTable dataTable, IDataReader dataReader)
			{
				return base.Fill (dataTable, dataReader);
			}

			override protected RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			{
				return null;
			}

			override protected RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			{
				return null;
			}
			
			override protected void OnRowUpdated(RowUpdatedEventArgs value)
			{}
			
			override protected void OnRowUpdating(RowUpdatingEventArgs value)
			{}
		}

	}

	//A data provider that references some data of the current series
	public abstract class ReferenceDataProvider : DataProvider
	{
		/// <summary>
		/// Set by BuildPointData for each point before the indexer is read; the indexer ignores its
		/// index and reads this point.
		/// </summary>
		internal PointData partialPointData;
		public abstract object this[int index] {get;}

		internal virtual void SetPartiallyCalculatedPointData(PointData partiallyCalculatedPointData)
		{
			this.partialPointData = partiallyCalculatedPointData;
		}

		/// <summary>
		/// A count of 1 means self-references never lengthen the series.
		/// </summary>
		public virtual int Count
		{
			get {return 1;}
		}
	}

	//A data provider that references some XValue of the current series
	public sealed class SeriesSelfReferenceXDataProvider : ReferenceDataProvider
	{
		public SeriesSelfReferenceXDataProvider()
		{
		}

		public override object this[int index]
		{
			get
			{
				return this.partialPointData.XValue;
			}
		}
	}

	//A data provider that references some index of YValues of the current series
	public sealed class SeriesSelfReferenceYDataProvider : ReferenceDataProvider
	{
		int yIndex;

		private SeriesSelfReferenceYDataProvider() {}

		public SeriesSelfReferenceYDataProvider(int yIndex)
		{
			this.yIndex = yIndex;
		}

		public override object this[int index]
		{
			get
			{
				// Reads the Y slot as it stands now; a slot not yet filled returns null.
				return this.partialPointData.YValues[yIndex];
			}
		}
	}

	//A base class for data provider that references other series
	public abstract class SeriesReferenceDataProvider : DataProvider
	{
		/// <summary>
		/// Both counts and values come from the referenced series.
		/// </summary>
		public abstract int Count { get; }
		public abstract object this[int index] { get; }
		private Series referencedSeries;
		public SeriesReferenceDataProvider(Series referencedSeries)
		{
			this.referencedSeries = referencedSeries;
		}
		public Series ReferencedSeries
		{
			get {return referencedSeries;}
		}
	}

	//A data provider that references data X values of other series
	public sealed class SeriesReferenceXDataProvider : SeriesReferenceDataProvider
	{
		public SeriesReferenceXDataProvider(Series referencedSeries)
			: base (referencedSeries)
		{
		}

		public override int Count
		{
			// The referenced series must already have CachedData, and its length decides this
			// provider's count.
			get {return this.ReferencedSeries.CachedData.Length;}
		}

		public override object this[int index]
		{
			get
			{
				return ReferencedSeries.CachedData[index].XValue;
			}
		}
	}

	//A data provider that references data Y values of other series
	public sealed class SeriesReferenceYDataProvider : SeriesReferenceDataProvider
	{
		private int yIndex;

		public SeriesReferenceYDataProvider(Series referencedSeries, int yIndex)
			: base (referencedSeries)
		{
			this.yIndex = yIndex;
		}

		public override int Count
		{
			get {return this.ReferencedSeries.CachedData.Length;}
		}

		public override object this[int index]
		{
			get
			{
				return ReferencedSeries.CachedData[index].YValues[yIndex];
			}
		}
	}
}
