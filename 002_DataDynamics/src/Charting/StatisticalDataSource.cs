/*
 * Wraps any IDataSeries and forwards its values, taking the point count from the provider's
 * Capacity and the dimension from its Count. It adds scans that skip null points: GetMinMax over
 * the whole series, and Aggregate or AggregateRange for maximum, minimum, sum and positive-only
 * sum. A null provider assigned through DataProvider is swapped for EmptyDataSource.Instance, so
 * the forwarding members still have an object to call.
 */
using System;

namespace Charting
{
	/// <summary>
	/// ƒополнительный класс-обертка дл€ провайдеров данных,
	/// дополн€ющий свойства сусуальных провайдеров данных новыми полезными
	/// методами.
	/// </summary>
	internal sealed class StatisticalDataSource : IDataSeries
	{
		public StatisticalDataSource(IDataSeries dataProvider) 
		{
			provider = dataProvider;
		}


		public IDataSeries DataProvider
		{
			// The getter hides the empty placeholder by returning null, and the setter turns null
			// into the placeholder.
			get {return provider.Equals(EmptyDataSource.Instance) ? null : provider;}
			set {provider = (value == null ? EmptyDataSource.Instance : value);}
		}
		private IDataSeries	provider = EmptyDataSource.Instance;


		/// <summary>
		/// ¬ычисл€ет минимальное и максимально значени€ провайдера данных,
		/// игнориру€ пустые и нулевые значени€.
		/// </summary>
		/// <param name="minValue">¬ыходной параметр: минимальное значение функции.</param>
		/// <param name="maxValue">¬ыходной параметр: максимальное значение функции.</param>
		public void GetMinMax(out double minValue, out double maxValue)
		{
			// The scan starts from inverted extremes, so with no points, or only null ones,
			// minValue stays double.MaxValue and maxValue stays double.MinValue; callers can
			// detect this case because min is then greater than max.
			maxValue = double.MinValue;
			minValue = double.MaxValue;
			int	index = PointCount;
			while(--index >= 0)
			{
				if(IsNull(index))
					continue;

				double	value = this[index];
				if(value > maxValue)
					maxValue = value;

				if(value < minValue)
					minValue = value;
			}
		}

		public double Aggregate(MarkerShape func)
		{
			return AggregateRange(func, 0, PointCount);
		}

		public double AggregateRange(MarkerShape func, int startPoint, int count)
		{
			// MarkerShape.none returns the total point count without scanning, and it ignores
			// startPoint and count.
			if(func == MarkerShape.none)
				return PointCount;

			double	result = 0;
			// The range is clamped before scanning: with 10 points, startPoint 4 and count -1 give
			// count 6, count 20 is also cut to 6, and startPoint -3 becomes 0. Any other negative
			// count skips every loop and returns the starting value.
			startPoint = Math.Max(0, startPoint);
			if(count == -1)
				count = PointCount - startPoint;
			count = Math.Min(count, PointCount - startPoint);

			int	i, j, k, l;
			switch(func)
			{
				case MarkerShape.maximum:
					// A range with only null points returns double.MinValue for maximum and
					// double.MaxValue for minimum, not 0.
					result = double.MinValue;
					i = count;
					while(--i >= 0)
					{
						if(IsNull(i + startPoint))
							continue;

						result = Math.Max(result, this[i + startPoint]);
					}
					break;

				case MarkerShape.minimum:
					result = double.MaxValue;
					j = count;
					while(--j >= 0)
					{
						if(IsNull(j + startPoint))
							continue;

						result = Math.Min(result, this[j + startPoint]);
					}
					break;

				case MarkerShape.sum:
					k = count;
					while(--k >= 0)
					{
						if(IsNull(k + startPoint))
							continue;

						result += this[k + startPoint];
					}
					break;

				case MarkerShape.positiveSum:
					l = count;
					while(--l >= 0)
					{
						if(IsNull(l + startPoint))
							continue;

						// Negative values count as 0 here, so points 3, -2 and 5 give 8, while
						// plain sum gives 6. Shapes not handled by the switch return 0.
						result += Math.Max(0, this[l + startPoint]);
					}
					break;
			}

			return result;
		}


		/// <summary>
		/// These explicit members expose the wrapper through IDataSeries: Count maps to Dimension,
		/// Capacity to PointCount, and IsNullable to IsSorted, which reads the provider's
		/// IsNullable.
		/// </summary>
		int IDataSeries.Count {get {return Dimension;}}
		int IDataSeries.Capacity {get {return PointCount;}}
		bool IDataSeries.IsNullable {get {return IsSorted;}}
		public bool m_isDate {get {return provider.m_isDate;}}

		public int PointCount
		{
			get {return provider.Capacity;}
		}

		public double this[int index]
		{
			get	{return provider[index];}
		}

		public int Dimension
		{
			get {return provider.Count;}
		}

		public bool IsEmpty(int index)
		{
			// Out-of-range indexes count as empty without asking the provider, and IsNull tests
			// IsEmpty first, so provider.IsNull only ever receives in-range indexes.
			if(0 <= index && index < PointCount)
				return provider.IsEmpty(index);

			return true;
		}

		public bool IsNull(int index)
		{
			return IsEmpty(index) || provider.IsNull(index);
		}

		public bool IsSorted
		{
			get	{return provider.IsNullable;}
		}
	}
}
