using System.ComponentModel;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A standard axis of a chart area (see StandardAxis).
	/// </summary>
	public class Axis : AxisBase
	{
		internal override Charting2.CoreFill ToCoreObject(int generation)
		{
			return renderAxis = WithCategoryTicks(BuildRenderAxis(null, generation));
		}

		/// <summary>
		/// A category axis without a step of its own has a tick, a grid line and a label per point.
		/// </summary>
		internal static Charting2.ChartAxis WithCategoryTicks(Charting2.ChartAxis axis)
		{
			if (axis is Charting2.AxisLayer && axis.MajorTicks.Interval <= 0)
				axis.MajorTicks.Interval = 1;
			return axis;
		}
	}

	/// <summary>
	/// An additional axis drawn beside a standard axis, with that axis' orientation.
	/// </summary>
	public class CustomAxis : AxisBase
	{
		private AxisBase m_parent;

		[Browsable(false)]
		public new AxisBase Parent
		{
			get { return m_parent; }
			set { m_parent = value; NotifyOnAnyPropertyChange(null); }
		}

		/// <summary>
		/// Built on the render axis of its parent, which places it.
		/// </summary>
		internal override Charting2.CoreFill ToCoreObject(int generation)
		{
			if (m_parent != null)
				Direction = m_parent.Direction;
			return renderAxis = Axis.WithCategoryTicks(BuildRenderAxis(m_parent == null ? null : (Charting2.ChartAxis)m_parent.GetCoreObject(generation), generation));
		}
	}
}
