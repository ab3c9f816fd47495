/*
 * Chart axis that maps values logarithmically when LogBase is above 1 and falls back to the base
 * linear axis when it is 0. recalcScaleFactor stores the scale factor and the log of the minimum
 * that ToWorldFromValue relies on, so it has to run first. Tick labels can be divided by a
 * power-of-ten LabelScale, which the axis title then shows.
 */
using System;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	///<summary>
	///	Logarithmic axis of a chart.
	///</summary>
	internal class LogarithmicAxis : ChartAxis
	{
		public bool IsLogarithmic
		{
			get { return (logBase > 0); }
		}
		public double LogBase
		{
			get
			{
				return logBase;
			}
			set
			{
				// 0 is accepted and switches logarithmic mapping off; any other value up to 1,
				// including negatives, throws.
				if (value != 0 && value <= 1)
				{
					value = 0;
					throw new System.ArgumentException("LogBase value should be greater than 1");
				}
				logBase = value;
			}
		}

		/// <summary>
		/// The dispScale member controls the calculated value. The label value is shown after being divided by this value.
		/// </summary>
		public double LabelScale
		{
			get
			{
				return labelScale;
			}
			set
			{
				// Accepts only values whose base-10 log is a whole number, e.g. 1000 but not 500.
				double s = System.Math.Log10(value);
				if (System.Math.Round(s, 0) != s)
				{
					throw new System.ArgumentException("LabelScale should be a whole degree of 10");
				}
				labelScale = value;
			}
		}
		
		///<summary>
		///	Show/Hide scaling
		///</summary>
		public bool ShowScaleInTitle
		{
			get
			{
				return showScaleInTitle;
			}
			set
			{
				showScaleInTitle = value;
			}
		}

		double logBase = 0;
		double labelScale = 1;
		bool showScaleInTitle = true;

		double logMin = 0;

		///<summary>
		/// コンストラクタは自身のプロパティの設定のみ行う
		///</summary>
		public LogarithmicAxis(CoreItem parent, FillMode axisDirection) : base(parent, axisDirection)
		{
		}

		public LogarithmicAxis(CoreItem parent, FillMode axisDirection, float worldX1, float worldX2) : this(parent, axisDirection)
		{}

        public LogarithmicAxis(CoreItem parent) : this(parent, FillMode.Horizontal)
        { }

		public override float ToWorldFromValue(double val)
		{
			if (IsLogarithmic)
			{
				// Values are clamped into [max(ActualMin, 1), max(ActualMax, that)] so the log
				// stays defined. With base 10, range 1..1000 and offsets 0..300, ScaleFactor is
				// 100, so the value 100 maps to 2 * 100 = 200.
				double a = Math.Max(ActualMin, 1);
				double b = Math.Max(ActualMax, a);
				val = System.Math.Log(Math.Max(a, Math.Min(val, b)), LogBase);

				return (float)((val - logMin) * ScaleFactor) + StartOffsetValue;
			}
			return base.ToWorldFromValue(val);
		}

		///<summary>
		///	Scale factor
		///</summary>
		protected override void recalcScaleFactor()
		{
			if (IsLogarithmic)
			{
				double minVal = Math.Max(ActualMin, 1);
				double maxVal = Math.Max(ActualMax, minVal);
				double worldTotal = System.Math.Log(maxVal, LogBase) - Math.Log(minVal, LogBase);
				// A degenerate range gives a scale of 0, which maps every value to
				// StartOffsetValue.
				if (double.IsInfinity(worldTotal) || double.IsNaN(worldTotal))
					worldTotal = 0;

				if (worldTotal != 0)
				{
					worldTotal = (EndOffsetValue - StartOffsetValue) / worldTotal;
				}
				ScaleFactor = worldTotal;
				logMin = System.Math.Log(minVal, LogBase);
			}
			else
				base.recalcScaleFactor();
		}

		///<summary>
		///	Returns the label of a tick.
		///</summary>
		protected override String getPointLabel(int tickNumber, double tickValue)
		{
			System.String labelValue = RangeInfoSource[tickNumber];

			// Text from RangeInfoSource wins. Otherwise the tick value is divided by LabelScale
			// and formatted with UnitSuffix as the format string, e.g. 5000 at scale 1000 shows 5.
			if (labelValue.Length == 0)
			{
				if (labelScale != 1 && labelScale != 0)
				{
					tickValue /= labelScale;
				}
				labelValue = System.String.Format(Charting.ChartUtilities.OleDateFormatter.Default,
				UnitSuffix,
				tickValue);
			}
			return labelValue;
		}

		protected override string getAxisTitle()
		{
			string title = base.getAxisTitle();

			// For example, the title "Sales" with scale 1000 becomes "Sales, *1000".
			if (labelScale != 1 && ShowScaleInTitle)
				title = title + ", *" + labelScale;

			return title;
		}
	}
}
