using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Tick marks of an axis: the step between them in axis units, their length and stroke.
	/// </summary>
	internal class AxisTick
	{
		private double m_interval;
		private float m_length;
		private bool m_visible = true;
		private Line m_tickLine = new Line();

		public double Interval
		{
			get { return m_interval; }
			set { m_interval = value; }
		}

		public float Length
		{
			get { return m_length; }
			set { m_length = value; }
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		public Line TickLine
		{
			get { return m_tickLine; }
			set { m_tickLine = value; }
		}
	}
}
