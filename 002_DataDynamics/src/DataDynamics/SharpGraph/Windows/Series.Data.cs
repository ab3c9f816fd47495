using System;
using Charting;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	public sealed partial class Series
	{
		/// <summary>
		/// Values given as objects (numbers or dates) seen as a data series of the engine.
		/// </summary>
		internal class BoundValues : IDataSeries
		{
			private object[] m_values;

			public BoundValues(object[] values)
			{
				m_values = values;
			}

			protected virtual object GetValue(int index)
			{
				return m_values[index];
			}

			public virtual int PointCount
			{
				get { return m_values.Length; }
			}

			int IDataSeries.Count { get { return 1; } }
			int IDataSeries.Capacity { get { return PointCount; } }
			bool IDataSeries.IsNullable { get { return true; } }

			public double this[int index]
			{
				get
				{
					object value = GetValue(index);
					return value == null ? double.NaN : ConvertToDouble(value);
				}
			}

			public bool IsEmpty(int index)
			{
				return index < 0 || index >= PointCount;
			}

			public bool IsNull(int index)
			{
				return IsEmpty(index) || GetValue(index) == null;
			}

			/// <summary>
			/// Whether the values are dates: decided by the first value that is not null.
			/// </summary>
			public bool m_isDate
			{
				get
				{
					for (int i = 0; i < PointCount; i++)
					{
						object value = GetValue(i);
						if (value != null)
							return value is DateTime;
					}
					return false;
				}
			}
		}

		/// <summary>
		/// The X values of the series' points. X values that are not numbers or dates (category
		/// names) count the points instead.
		/// </summary>
		internal sealed class XValueSeries : BoundValues
		{
			private Series m_series;

			public XValueSeries(Series series) : base(null)
			{
				m_series = series;
			}

			public override int PointCount
			{
				get { return m_series.CachedData.Length; }
			}

			protected override object GetValue(int index)
			{
				object value = m_series.CachedData[index].XValue;
				if (value == null || value is string)
					return index;
				return value;
			}
		}

		/// <summary>
		/// The Y values of one index of the series' points.
		/// </summary>
		internal sealed class YValueSeries : BoundValues
		{
			private Series m_series;
			private int m_index;

			public YValueSeries(Series series, int index) : base(null)
			{
				m_series = series;
				m_index = index;
			}

			public override int PointCount
			{
				get { return m_series.CachedData.Length; }
			}

			protected override object GetValue(int index)
			{
				object[] values = m_series.CachedData[index].YValues;
				return m_index < values.Length ? values[m_index] : null;
			}
		}

		/// <summary>
		/// Names the points by their X values.
		/// </summary>
		internal sealed class PointNamer : IPointNamer
		{
			private Series m_series;

			public PointNamer(Series series)
			{
				m_series = series;
			}

			public object GetPointName(int pointNo)
			{
				PointData[] data = m_series.CachedData;
				if (pointNo < 0 || pointNo >= data.Length)
					return string.Empty;
				return data[pointNo].XValue;
			}
		}

		/// <summary>
		/// The style of each data point that has properties of its own; points without them take
		/// the series style.
		/// </summary>
		internal sealed class PointWidthCalculator : IPointStyleProvider
		{
			private Series m_series;
			private StyleBase m_seriesStyle;
			private Marker2 m_marker;

			public PointWidthCalculator(Series series, StyleBase seriesStyle, Marker2 marker)
			{
				m_series = series;
				m_seriesStyle = seriesStyle;
				m_marker = marker;
			}

			public LegendEntry GetPointStyle(int i)
			{
				if (i < 0 || i >= m_series.Points.Count)
					return null;
				DataPoint point = m_series.Points[i];
				CustomProperties own = point.Properties;
				bool hasOwn = own != null && own.GetCountOfNotNullProperties() > 0;
				// Each slice of a doughnut has a palette colour and a legend entry of its own.
				bool eachPoint = m_series.Type == ChartType.Doughnut || m_series.Type == ChartType.Doughnut3D;
				if (!hasOwn && !eachPoint)
					return null;
				CustomProperties props;
				StyleBase style = GenerateStyleObject(m_series.Type, (StyleBase)Activator.CreateInstance(m_seriesStyle.GetType()), hasOwn ? own : m_series.Properties, i, out props);
				style.Name = point.LegendText != null && point.LegendText.Length > 0 ? point.LegendText : eachPoint && point.XValue != null ? point.XValue.ToString() : string.Empty;
				Marker2 marker = m_marker;
				if (GetProperyLinkedValue(props, CustomPropertyType.Marker))
					marker = (Marker2)((Marker)props[GetPropertyKey(CustomPropertyType.Marker)]).ToCoreObject(0);
				return new LegendEntry(style, marker);
			}
		}
	}
}
