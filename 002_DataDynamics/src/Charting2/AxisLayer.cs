/*
 * Gives an axis text labels for its ticks. Ticks get a label only when they lie more than half a
 * major interval below ActualMax. Each label is tried in order: the RangeInfoSource entry, the
 * name from the assigned IPointNamer, then the tick value plus one. UnitSuffix is used as the
 * format string at each formatted step, and anchor points sit half a unit past each value.
 */
using DataDynamics.SharpGraph.Graphics;

using Charting;

namespace Charting2
{
	/// <summary>
	/// Specialized Axis class that can track and display string labels from name providers.
	/// </summary>
	internal class AxisLayer : ChartAxis
	{
		/// <summary>
		/// Optional; when null, getPointLabel skips straight from the RangeInfoSource entry to the
		/// numeric fallback.
		/// </summary>
		private IPointNamer datasource = null;
		public IPointNamer PointNames
		{
			get
			{
				return datasource;
			}
			set
			{
				datasource = value;
			}
		}

		public AxisLayer(CoreItem parent, FillMode axisDirection)
			: base(parent, axisDirection)
		{
		}

		public AxisLayer(CoreItem parent, FillMode axisDirection, float worldX1, float worldX2)
			: this(parent, axisDirection)
		{
		}

		public AxisLayer(CoreItem parent)
			: this(parent, FillMode.Bottom)
		{
		}

		protected override float getAnchorPointX(double pointValue)
		{
			// Adding 0.5 places the anchor in the middle of a unit slot rather than on its edge,
			// so value 2 maps to world position 2.5.
			return ToWorldFromValue(pointValue + 0.5);
		}

		protected override string getPointLabel(int tickNumber, double tickValue)
		{
			string ret = "";

			// With ActualMax 5 and interval 1, tick 4.6 gives 0.4, which is not above 0.5, so it
			// stays unlabelled, while tick 4 gives 1 and is labelled.
			if (ActualMax - tickValue > 0.5 * MajorTickSettings.Interval)
			{
				ret = RangeInfoSource[tickNumber];
                if (ret.Length == 0 && datasource != null)
                {
                    // The tick value is cut to an int to use as the point index, so 3.7 asks for
                    // name 3.
                    object objCat = datasource.GetPointName((int)tickValue);
                    if (objCat != null)
                        ret = string.Format(ChartUtilities.OleDateFormatter.Default, UnitSuffix, objCat);
                }

				if (ret.Length == 0)
				{
                    // The one is added so tick 0 reads as "1": a one-based count of points.
                    ret = string.Format(ChartUtilities.OleDateFormatter.Default, UnitSuffix, tickValue + 1);
				}
			}
			return ret;
		}
	}
}
