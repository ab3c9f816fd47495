using System.ComponentModel;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A standard axis of a chart area (see StandardAxis).
	/// </summary>
	public class Axis : AxisBase
	{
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
	}
}
