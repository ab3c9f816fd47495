/*
 * Turns a series' X and Y member strings into data providers, then into an array of point data.
 * The X and Y strings are parsed by the shared formula parser. Each parsed expression becomes a
 * constant, a sequence, a column of a data source, a reference to this or another series, or a
 * compiled formula that wraps such providers. BuildPointData sizes the result by the longest
 * provider. It reads plain providers first and self-references second, so those can see values
 * already placed in the same point. GetDataMembers lists bindable column names for a data source,
 * and CheckSeriesRecursion bounds how deep series references may chain.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace DataDynamics.SharpGraph.Windows
{
	//Serie's point data before run of DataPoviders
	internal sealed class PointData
	{
		/// <summary>
		/// Starts as the value of a non-reference X provider; for a self-reference X provider,
		/// BuildPointData fills it in through the setter afterwards.
		/// </summary>
		private object xValue;
		/// <summary>
		/// The array passed in is kept, not copied; BuildPointData goes on writing reference
		/// results into it after the point has been built.
		/// </summary>
		private object[] yValues;
		private bool isPartial = false;

		private PointData() {}
		/// <summary>
		/// Either argument may hold nulls for slots still waiting on reference providers.
		/// </summary>
		public PointData(object xValue, object[] yValues)
		{
			this.xValue = xValue;
			this.yValues = yValues;
		}

		public object XValue
		{
			get{return xValue;}
			set{xValue = value;}
		}

		public object[] YValues
		{
			get{return yValues;}
		}

		public bool IsPartial
		{
			get{return isPartial;}
			set{isPartial = value;}
		}
	}

	/// <summary>
	/// Utility class for data binding operations.
	/// </summary>
	public sealed class BindingUtil
    {
        private BindingUtil()
        {
        }

		//Parser for formulas
		private static l.ExpressionParser parser = new l.ExpressionParser();
		/// <summary>
		/// Single parser instance shared by every caller of this class.
		/// </summary>
		internal static l.ExpressionParser FormulaParser
		{
			get{return parser;}
		}

		/// <summary>
		/// Standard check for DataSource type.
		/// Will be called in DataSource property's setter.
		/// Throws ArgumentException in case of non-supported DataSource type.
		/// </summary>
		/// <param name="dataSource">
		/// Data source to check. Null is a valid type.
		/// </param>
		public static void CheckDataSource(object dataSource)
		{
			// Null is accepted so that a data source can be cleared; any other value must be one
			// of the six listed ADO.NET types.
			if(dataSource != null)
				if(!(dataSource is DataSet)
					&& !(dataSource is DataView)
					&& !(dataSource is DataTable)
					&& !(dataSource is IDbCommand)
					&& !(dataSource is OleDbDataAdapter)
					&& !(dataSource is SqlDataAdapter))
					throw new ArgumentException("Unsupported type for DataSource" + dataSource.GetType().Name);
		}

		/// <summary>
		/// Uses the same data source for both X and Y members.
		/// </summary>
		internal static PointData[] GetSeriesPoints(Series series, object dataSource)
		{
			return ResolveSeriesPoints(series, dataSource, series.ValueMemberX, dataSource, series.ValueMembersY);
		}

        internal static PointData[] ResolveSeriesPoints(Series series, 
			object xDataSource, string valueMemberX, object yDataSource, string valueMembersY)
        {
        	// Series names used in formulas are looked up in the parent collection, so a series
        	// that belongs to no SeriesCollection cannot be resolved.
        	SeriesCollection seriesCollection = ((IGraphItem)series).Parent as SeriesCollection;
			if(seriesCollection == null)
				throw new InvalidOperationException("Can't find containing collection for series " + series.Name);
		
			return BuildPointData(series, seriesCollection, xDataSource, valueMemberX, yDataSource, valueMembersY);
        }

		/// <summary>
		/// Generate DataProvider from formula based on dataSource and series collection to query for
		/// data and series referenced within the formula
		/// </summary>
		/// <param name="formula">Formula to be interpreted to generate data provider</param>
		/// <param name="dataSource">Data source for the generate data provider</param>
		/// <param name="series">Series collection for referenced series from the formula</param>
		internal static DataProvider ParseValueFormula(string formula, object dataSource, SeriesCollection series)
		{
			// The root node's children are the comma-separated expressions; an X member must hold
			// exactly one, so a value such as "A, B" is rejected.
			l.ParseNode rootElement = parser.ParseFormulaExpression(formula);
			if(rootElement.children.Count != 1)
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
					"Value should have exactly one expression, but was {0}",
					rootElement.children.Count),
					"ValueMemberX");
			return GenerateDataProviderFromExpression(
				(l.ParseNode)rootElement.children[0], dataSource, series);
		}

		//yValueMembers is a comma separated list of expressions
		internal static PointData[] BuildPointData(Series theSeries,
			SeriesCollection seriesCollection, object xDataSource, string valueMemberX, object yDataSource, string valueMembersY)
		{
			// Providers from a previous binding are always dropped, even when the method then
			// returns null because no Y members are given.
			theSeries.DataProviders.Clear();

			if(valueMembersY == null || valueMembersY.Length == 0)
				return null;

			DataProvider xDataProvider = null;
			ArrayList allDataProviders = new ArrayList();
			ArrayList yDataProviders;
			// allDataProviders receives the Y providers first and the X provider last.
			xDataProvider = ResolveProviders(valueMemberX, xDataSource, seriesCollection, valueMembersY, yDataSource, out yDataProviders, allDataProviders);
			theSeries.DataProviders.AddRange(allDataProviders);
			// The point count is the largest provider count. For example, a 10-row column and a
			// constant give 10 points, and the constant repeats at every index because its indexer
			// ignores the index.
			int dataProvidersSize = GetMaxProviderCount(allDataProviders);
			int yDataProvidersSize = yDataProviders.Count;

			// The engine must be prepared before any formula provider is read below, and it is
			// released once all points exist.
			FormulaEngine formulaCalculator = CreateFormulaEngine(allDataProviders);
			PointData[] pointsData = new PointData[dataProvidersSize];

			for(int i=0; i<dataProvidersSize; ++i)
			{
				// Pass one reads only the plain providers; reference providers need the PointData
				// object that does not exist yet.
				object partiallyX = null;
				if(xDataProvider != null && !(xDataProvider is ReferenceDataProvider))
					partiallyX = xDataProvider[i];
				object[] partiallyYs = new object[yDataProvidersSize];
				for(int j=0; j<yDataProvidersSize; ++j)
				{
					DataProvider provider = (DataProvider)yDataProviders[j];
					if(!(provider is ReferenceDataProvider))
						partiallyYs[j] = provider[i];
				}

				// partiallyYs is the same array the point keeps, so the later writes to
				// partiallyYs[j] land in pointData.YValues.
				PointData pointData = new PointData(partiallyX, partiallyYs);
				//set partialy generated point data for referenced providers
				if(xDataProvider != null &&  xDataProvider is ReferenceDataProvider)
				{
					// X references are resolved before Y references, so a Y self-reference to X
					// sees the resolved value, while an X reference to a Y slot filled by a
					// reference provider still sees null.
					ReferenceDataProvider referenceDataProvider = (ReferenceDataProvider)xDataProvider;
					referenceDataProvider.SetPartiallyCalculatedPointData(pointData);
					pointData.XValue = xDataProvider[i];
				}
				// Y references run in index order, so one can read an earlier reference slot but
				// sees null in a later one.
				for(int j=0; j<yDataProvidersSize; ++j)
				{					
					DataProvider provider = (DataProvider)yDataProviders[j];
					if(provider is ReferenceDataProvider)
					{
						ReferenceDataProvider referenceDataProvider = (ReferenceDataProvider)provider;
						referenceDataProvider.SetPartiallyCalculatedPointData(pointData);
						object providerPoint = provider[i];
						partiallyYs[j] = providerPoint;
					}
				}
				pointsData[i] = pointData;
			}
			
			// Unprepare closes the script engine; a later CreateFormulaEngine call builds a new
			// one.
			if(formulaCalculator != null)
			{
				formulaCalculator.Unprepare();
				formulaCalculator = null;
			}

			return pointsData;
		}

		/// <summary>
		/// Only FormulaDataProviders need script compilation; with none, null is returned and no
		/// engine is created. Each formula provider is handed the engine before Prepare compiles
		/// and runs it.
		/// </summary>
		internal static FormulaEngine CreateFormulaEngine(ArrayList allDataProviders)
		{
			ArrayList formulaProviders = new ArrayList();
			foreach(DataProvider dataProvider in allDataProviders)
				if(dataProvider is FormulaDataProvider)
					formulaProviders.Add(dataProvider);

			FormulaEngine formulaCalculator = null;
			if(formulaProviders.Count > 0)
				formulaCalculator = new ScriptFormulaEngine(ToggleState.VB_NET);
			
			foreach(FormulaDataProvider formulaProvider in formulaProviders)
				formulaProvider.SetFormulaCalculator(formulaCalculator);
			
			if(formulaCalculator != null)
				formulaCalculator.Prepare();

			return formulaCalculator;
		}

		/// <summary>
		/// Returns the X provider, or null when the X member is null or blank. The Y providers go
		/// to the out list in the order written, and all of them, plus X if present, are appended
		/// to allDataProviders.
		/// </summary>
		internal static DataProvider ResolveProviders(string valueMemberX, object xDataSource, SeriesCollection series, 
			string valueMembersY, object yDataSource, out ArrayList yDataProviders, ArrayList allDataProviders)
		{
			yDataProviders = new ArrayList();
			DataProvider xDataProvider = null;
			if(valueMemberX != null && valueMemberX.Trim().Length > 0)
				xDataProvider = ParseValueFormula(valueMemberX, xDataSource, series);

			l.ParseNode rootElement = null;
			if(valueMembersY != null && valueMembersY.Trim().Length > 0)
			{
				rootElement = parser.ParseFormulaExpression(valueMembersY);
			}
			// Walks a chain of list nodes: in each node the first child tagged "expression" is the
			// item, and the child right after it, if any, is the next list node.
			while(rootElement != null)
			{
				l.ParseNode expressionElement = null;
				int iRootElement = 0;
				// Each list node must contain an expression child; the index is not checked
				// against the child count before it is used.
				do
				{
					expressionElement = (l.ParseNode)rootElement.children[iRootElement];
					iRootElement++;
				} while(expressionElement.tag != "expression");
				if(iRootElement < rootElement.children.Count)
					rootElement = (l.ParseNode)rootElement.children[iRootElement];
				else
					rootElement = null;

				yDataProviders.Add(GenerateDataProviderFromExpression(expressionElement, yDataSource, series));
			}

			allDataProviders.AddRange(yDataProviders);
			if(xDataProvider != null)
				allDataProviders.Add(xDataProvider);

			return xDataProvider;
		}

		internal static int GetMaxProviderCount(ArrayList dataProviders)
		{
			int dataProvidersSize = 0;
			foreach(DataProvider dataProvider in dataProviders)
			{
				int size = dataProvider.Count;
				if(size > dataProvidersSize)
					dataProvidersSize = size;
			}
			return dataProvidersSize;
		}

		/// <summary>
		/// A lone string or numeric literal becomes a constant, and a lone term matching an
		/// intrinsic pattern becomes that provider; any other expression becomes a
		/// FormulaDataProvider.
		/// </summary>
		private static DataProvider GenerateDataProviderFromExpression(l.ParseNode expressionElement, object dataSource, SeriesCollection series)
		{
			if(expressionElement.tag != "expression")
				throw new ArgumentException("expressionElement should be of Type expression", "expressionElement");

			if(expressionElement.children.Count == 1)
			{
				l.ParseNode item = (l.ParseNode)expressionElement.children[0];
				if(item.tag == "term" && item.children.Count == 1)
				{
					l.ParseNode subItem = (l.ParseNode)item.children[0];
					if(subItem.tag == "str_const")
					{
						ConstantDataProvider stringConstantDataProvider = new ConstantDataProvider(subItem.text);
						return stringConstantDataProvider;
					}
					else if(subItem.tag == "numerical")
					{
						// Numbers are parsed with the invariant culture, so "1.5" means one and a
						// half whatever the current locale.
						ConstantDataProvider stringConstantDataProvider = new ConstantDataProvider(Double.Parse(subItem.text, CultureInfo.InvariantCulture));
						return stringConstantDataProvider;
					}
				} 
				DataProvider intrinsicDataProvider = null;
				// Returns null for terms that are not intrinsic, such as calls other than
				// sequence; execution then falls through to the formula path.
				intrinsicDataProvider = GenerateIntrinsicDataProvider(item, dataSource, series);
				if(intrinsicDataProvider != null)
					return intrinsicDataProvider;
			}

			//generate not-intrinsic provider further
			FormulaDataProvider formulaDataProvider = new FormulaDataProvider();
			// Rewrites the parse tree in place, so it must run before ToString. The expression
			// text then refers to the replaced terms through the provider list, not by their
			// original names.
			GenerateInternalDataProvidersFomExpression(formulaDataProvider, expressionElement, dataSource, series);
			formulaDataProvider.Expression = expressionElement.ToString();
			return formulaDataProvider;
		}

		/// <summary>
		/// Depth-first walk. Each term that maps to an intrinsic provider is registered with the
		/// formula and swapped for the text "internalProviders(n)(i)". That text matches the
		/// parameter names of the generated script function, and n is the id the formula returned.
		/// </summary>
		private static void GenerateInternalDataProvidersFomExpression(FormulaDataProvider formulaDataProvider, l.ParseNode formulaElement, object dataSource, SeriesCollection series)
		{
			bool nonTerm = true;
			if(formulaElement.tag == "term")
			{
				DataProvider intrinsicDataProvider = GenerateIntrinsicDataProvider(formulaElement, dataSource, series);
				if(intrinsicDataProvider != null)
				{
					nonTerm = false;
					int providerId = formulaDataProvider.AddInternalDataProvider(intrinsicDataProvider);
					// Clearing the children stops the walk from descending into the replaced term.
					formulaElement.tag = "regenerated";
					formulaElement.children.Clear();
					formulaElement.text = string.Format(CultureInfo.InvariantCulture,
						"internalProviders({0})(i)", providerId);
				}
			}
			
			if(nonTerm)
			{
				foreach(l.ParseNode subElement in formulaElement.children)
				{
					GenerateInternalDataProvidersFomExpression(formulaDataProvider, subElement, dataSource, series);
				}
			}
		}

		/// <summary>
		/// Patterns are tried in a fixed order: sequence call, bare X, series X, bare Y with an
		/// index, series Y with an index, then bare identifier as a column. Because bare X is
		/// tested before the column case, an identifier spelled X is never bound as a column.
		/// </summary>
		private static DataProvider GenerateIntrinsicDataProvider(l.ParseNode termElement, object dataSource, SeriesCollection series)
		{
			//sequence
			if(termElement.tag == "term" && termElement.children.Count == 2)
			{
				l.ParseNode id = (l.ParseNode)termElement.children[0];
				if(id.tag == "id" && id.text == "sequence")
				{
					l.ParseNode addition_id_mod = (l.ParseNode)termElement.children[1];
					if(addition_id_mod.tag == "addition_id_mod" && addition_id_mod.children.Count == 1)
					{
						l.ParseNode func_call_mod = (l.ParseNode)addition_id_mod.children[0];
						if(func_call_mod.tag == "func_call_mod" && func_call_mod.children.Count == 3)
						{
							l.ParseNode params_list = (l.ParseNode)func_call_mod.children[1];
							if(params_list.tag == "params_list")
							{
								// All three arguments must be plain numeric literals; otherwise
								// the term falls through and ends up in a formula.
								double[] args = GetParamsListDoubleArray(params_list);
								if(args != null && args.Length == 3)
									return new SequenceDataProvider(args[0], args[1], args[2]);
							}
						}
					}
				}
			}

			//current Series X value
			if(termElement.tag == "term" && termElement.children.Count == 1)
			{
				l.ParseNode child = (l.ParseNode)termElement.children[0];
				if(child.tag == "id" && child.text == "X")
					return new SeriesSelfReferenceXDataProvider();
			}

			//referenced Series X value
			if(termElement.tag == "term" && termElement.children.Count == 2)
			{
				l.ParseNode id = (l.ParseNode)termElement.children[0];
				if(id.tag == "id")
				{
					string referencedSeriesName = id.text;
					l.ParseNode addition_id_mod = (l.ParseNode)termElement.children[1];
					if(addition_id_mod.tag == "addition_id_mod" && addition_id_mod.children.Count == 1)
					{
						l.ParseNode double_id_mod = (l.ParseNode)addition_id_mod.children[0];
						if(double_id_mod.tag == "double_id_mod" && double_id_mod.children.Count == 2)
						{
							l.ParseNode xId = (l.ParseNode)double_id_mod.children[1];
							if(xId.tag == "id" && xId.text == "X")
							{
								// Throws if no series has that name, so a formula naming an
								// unknown series fails when it is bound, not when it is drawn.
								Series referencedSeries = GetSeriesByName(referencedSeriesName, series);
								return new SeriesReferenceXDataProvider(referencedSeries);
							}
						}
					}
				}
			}

			//current Series Y value
			if(termElement.tag == "term" && termElement.children.Count == 2)
			{
				l.ParseNode id = (l.ParseNode)termElement.children[0];
				if(id.tag == "id" && id.text == "Y")
				{
					l.ParseNode addition_id_mod = (l.ParseNode)termElement.children[1];
					if(addition_id_mod.tag == "addition_id_mod" && addition_id_mod.children.Count == 1)
					{
						l.ParseNode indexed_id_mod = (l.ParseNode)addition_id_mod.children[0];
						if(indexed_id_mod.tag == "indexed_id_mod" && indexed_id_mod.children.Count == 3)
						{
							l.ParseNode num = (l.ParseNode)indexed_id_mod.children[1];
							if(num.tag == "numerical")
							{
								// The index inside the brackets is an integer literal parsed with
								// the invariant culture; no range check happens here.
								int yIndex = Int32.Parse(num.text, CultureInfo.InvariantCulture);
								return new SeriesSelfReferenceYDataProvider(yIndex);
							}
						}

					}
				}
			}

			//referenced Series Y value
			if(termElement.tag == "term" && termElement.children.Count == 2)
			{
				l.ParseNode id = (l.ParseNode)termElement.children[0];
				if(id.tag == "id")
				{
					string referencedSeriesName = id.text;
					l.ParseNode addition_id_mod = (l.ParseNode)termElement.children[1];
					if(addition_id_mod.tag == "addition_id_mod" && addition_id_mod.children.Count == 1)
					{
						l.ParseNode double_id_mod = (l.ParseNode)addition_id_mod.children[0];
						if(double_id_mod.tag == "double_id_mod" && double_id_mod.children.Count == 3)
						{
							l.ParseNode id2 = (l.ParseNode)double_id_mod.children[1];
							if(id2.tag == "id" && id2.text == "Y")
							{
								l.ParseNode addition_id_mod2 = (l.ParseNode)double_id_mod.children[2];
								if(addition_id_mod2.tag == "addition_id_mod" && addition_id_mod2.children.Count == 1)
								{
									l.ParseNode indexed_id_mod = (l.ParseNode)addition_id_mod2.children[0];
									if(indexed_id_mod.tag == "indexed_id_mod" && indexed_id_mod.children.Count == 3)
									{
										l.ParseNode num = (l.ParseNode)indexed_id_mod.children[1];
										if(num.tag == "numerical")
										{
											int yIndex = Int32.Parse(num.text, CultureInfo.InvariantCulture);
											Series referencedSeries = GetSeriesByName(referencedSeriesName, series);
											return new SeriesReferenceYDataProvider(referencedSeries, yIndex);
										}
									}
								}

							}
						}
					}
				}
			}

			//AdoDataSource
			if(termElement.tag == "term" && termElement.children.Count == 1)
			{
				l.ParseNode id = (l.ParseNode)termElement.children[0];
				if(id.tag == "id")
				{
					// Any other lone identifier is treated as a column name in the data source.
					string columnName = id.text;
					// Column binding is the only pattern here that needs a data source, and only
					// here does a missing one raise an error.
					if(dataSource == null)
						throw new InvalidOperationException(
							string.Format(CultureInfo.CurrentCulture,
							"Formula contains binding to column {0} but no datasource specified", columnName));
					return new AdoDataProvider(dataSource, columnName);
				}
			}

			// Null means the term is not intrinsic.
			return null;
		}

		private static Series GetSeriesByName(string seriesName, SeriesCollection seriesCollection)
		{
			Series theSeries = seriesCollection[seriesName];
			if(theSeries == null)
				throw new InvalidOperationException("Can't find series named '" + seriesName + "'");
			return theSeries;
		}

		/// <summary>
		/// Collects call arguments with the same list walk as the Y members. Any argument other
		/// than a lone numeric literal makes the whole result null, so an argument such as 1+1 does
		/// not count as a number.
		/// </summary>
		private static double[] GetParamsListDoubleArray(l.ParseNode paramsListElement)
		{
			l.ParseNode currentElement = paramsListElement;
			ArrayList paramAsDoubles = new ArrayList();
			while(currentElement != null)
			{
				int i = 0;
				l.ParseNode expressionElement = null;
				do
				{
					expressionElement = (l.ParseNode)currentElement.children[i];
					i++;
				} while(expressionElement.tag != "expression");
				if(expressionElement.children.Count == 1)
				{
					l.ParseNode item1 = (l.ParseNode)expressionElement.children[0];
					if(item1.tag == "term" && item1.children.Count == 1)
					{
						l.ParseNode numElement = (l.ParseNode)item1.children[0];
						if(numElement.tag == "numerical")
						{
							paramAsDoubles.Add(Double.Parse(numElement.text, CultureInfo.InvariantCulture));
						}
						else
							return null;
					}
					else
						return null;
				}
				else
					return null;
				if(i < currentElement.children.Count)
					currentElement = (l.ParseNode)currentElement.children[i];
				else
					currentElement = null;
			}
			// ArrayList.ToArray with typeof(double) yields a double[] of the boxed values in
			// argument order.
			return (double[])paramAsDoubles.ToArray(typeof(double));
		}
		
		/// <summary>
		/// Get available data members (DataColumn names in case of ADO.NET)
		/// </summary>
		/// <param name="dataSource">DataSource to look for. Can be Null.</param>
		/// <param name="forYValue">Whether we are looking for YValue. Lets us discard unsuitable data members</param>
		public static ArrayList GetDataMembers(object dataSource, bool forYValue)
		{
			// An empty list is returned, never null, including when no branch below matches, such
			// as a DataSet with no tables.
			ArrayList columnNames = new ArrayList();
			if(dataSource == null)
				return columnNames;
                
			// A DataView contributes the columns of its underlying table.
			DataTable dataTable = null;
			if(dataSource is DataTable)
				dataTable = ((DataTable)dataSource);
			else if(dataSource is DataView)
				dataTable = ((DataView)dataSource).Table;
			else if(dataSource is DataSet && ((DataSet)dataSource).Tables.Count > 0)
				dataTable = ((DataSet)dataSource).Tables[0];
			else if(dataSource is OleDbDataAdapter)
			{
				dataTable = new DataTable();
				// FillSchema with SchemaType.Mapped fetches only column schema and returns the
				// filled table, so no rows are loaded.
				dataTable = ((OleDbDataAdapter)dataSource).FillSchema(dataTable, SchemaType.Mapped);
			}
			else if (dataSource is SqlDataAdapter)
			{
				dataTable = new DataTable();
				dataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
				dataTable = ((SqlDataAdapter)dataSource).FillSchema(dataTable, SchemaType.Mapped);
			}
			else if (dataSource is OleDbDataReader)
			{
				OleDbDataReader odr = dataSource as OleDbDataReader;
				for (int i = 0; i < odr.FieldCount; ++i)
				{
					// Readers are inspected through their field metadata without advancing, so
					// forYValue=true skips string-typed fields.
					if (!forYValue || odr.GetFieldType(i) != typeof(string))
						columnNames.Add(odr.GetName(i));
				}
			}
			else if (dataSource is SqlDataReader)
			{
				SqlDataReader sqldr = dataSource as SqlDataReader;
				for (int i = 0; i < sqldr.FieldCount; ++i)
				{
					if (!forYValue || sqldr.GetFieldType(i) != typeof(string))
						columnNames.Add(sqldr.GetName(i));
				}
			}
			else if (dataSource is OleDbCommand)
			{
				OleDbCommand odc = (OleDbCommand)dataSource;
				if (odc.Connection != null)
				{
					// The connection is opened only when needed, and below it is closed only if it
					// was closed on entry, leaving a caller's open connection as it was.
					bool wasClosed = odc.Connection.State != System.Data.ConnectionState.Open;
					if (wasClosed)
						odc.Connection.Open();
					try
					{
						OleDbDataReader odr = odc.ExecuteReader();
						// Names are collected only when the command returns at least one row, so
						// an empty result gives no names; errors while executing are swallowed.
						if (odr.Read())
						{
							for (int i = 0; i < odr.FieldCount; i++)
							{
								if (!forYValue || odr.GetFieldType(i) != typeof(string))
									columnNames.Add(odr.GetName(i));
							}
						}
						odr.Close();
					}
					catch 
					{
					}
					if (wasClosed)
					{
						odc.Connection.Close();
					}
				}
			}
			else if (dataSource is SqlCommand)
			{
				SqlCommand sqlc = (SqlCommand)dataSource;
				if (sqlc.Connection != null)
				{
					bool wasClosed = sqlc.Connection.State != System.Data.ConnectionState.Open;
					if (wasClosed)
						sqlc.Connection.Open();
					try
					{
						SqlDataReader sqldr = sqlc.ExecuteReader();
						if (sqldr.Read())
						{
							for (int i = 0; i < sqldr.FieldCount; i++)
							{
								if (!forYValue || sqldr.GetFieldType(i) != typeof(string))
									columnNames.Add(sqldr.GetName(i));
							}
						}
						sqldr.Close();
					}
					catch
					{
					}
					if (wasClosed)
						sqlc.Connection.Close();
				}
			}

			// Every table-based source ends here; with forYValue set, string columns are left out
			// because they cannot serve as Y values.
			if(dataTable != null)
			{
				foreach(DataColumn column in dataTable.Columns)
				{
					if(!forYValue || column.DataType != typeof(string))
						columnNames.Add(column.ColumnName);
				}
			}
			return columnNames;
		}

		/// <summary>
		/// Follows each series referenced by the provider, directly or inside a formula, by calling
		/// that series' ValidateValueMembers with currentDepth + 1.
		/// </summary>
		internal static void CheckSeriesRecursion(SharpGraph control, DataProvider dataProvider, 
			int maxDepth, int currentDepth)
		{
			// Reaching maxDepth is reported as a recursive reference, so a cycle of series
			// references ends here.
			if(currentDepth == maxDepth)
				throw new ArgumentException("Series can't have recursive references");

			// Only formulas and other-series references are followed; constants, columns and
			// self-references end the check.
			ArrayList allDataProviders = new ArrayList();
			FormulaDataProvider formulaDataProvider = dataProvider as FormulaDataProvider;
			if(formulaDataProvider != null)
				allDataProviders.AddRange(formulaDataProvider.InternalDataProviders);
			else if(dataProvider is SeriesReferenceDataProvider)
				allDataProviders.Add(dataProvider);
			else
				return;

			foreach(DataProvider tmpDataProvider in allDataProviders)
			{
				SeriesReferenceDataProvider referenceDataProvider = tmpDataProvider as SeriesReferenceDataProvider;
				if(referenceDataProvider != null)
				{
					referenceDataProvider.ReferencedSeries.ValidateValueMembers(control, currentDepth + 1);
				}
			}
		}
	}
}
