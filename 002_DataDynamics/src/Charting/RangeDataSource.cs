/*
 * Read-only series that produces an arithmetic progression on demand, storing only its bounds,
 * step and derived point count. It is one-dimensional, never nullable and never descending, and an
 * index reads as empty or null exactly when it falls outside the counted points.
 */
using System;

namespace Charting
{
	/// <summary>
	/// ƒополнительный класс провайдеров данных, представл€ющий
	/// арифметическую прогрессию.
	/// </summary>
	internal sealed class RangeDataSource : IDataSeries
	{
		public RangeDataSource(double minValue, double maxValue, double delta)
		{
			if(delta == 0)
				throw new ArgumentException("delta shouldn't be equal to 0", "delta");

			this.minValue = minValue;
			this.maxValue = maxValue;
			this.delta = delta;
			// The count includes both ends when the range divides evenly; for example, min 0, max
			// 10 and delta 3 give 1 + (int)3.33 = 4 points: 0, 3, 6 and 9. A zero delta is
			// rejected above because the division would not yield a usable count.
			this.pointCount = 1 + (int)((this.maxValue - this.minValue) / this.delta);
		}

		public RangeDataSource(double minValue, double maxValue) : this(minValue, maxValue, 1)
		{}


		/// <summary>
		/// The series always reports one dimension, and its capacity is the derived point count.
		/// </summary>
		int IDataSeries.Count {get {return 1;}}
		int IDataSeries.Capacity {get {return pointCount;}}
		bool IDataSeries.IsNullable {get {return false;}}
		public bool m_isDate {get {return false;}}

		public int PointCount
		{
			get {return pointCount;}
		}

		public double this[int index]
		{
			// Values are computed without a range check, so index 5 of the 0..10 step-3 range
			// still returns 15; use IsEmpty to test validity.
			get {return minValue + delta * index;}
		}

		public int Offset
		{
			get {return 0;}
		}

		public bool IsEmpty(int index)
		{
			return !(0 <= index && index < PointCount);
		}

		public bool IsNull(int index)
		{
			return IsEmpty(index);
		}

		public bool IsDescending
		{
			get {return false;}
		}


		private double minValue;
		private double maxValue;
		private double delta;
		private int		pointCount;
	}
}
