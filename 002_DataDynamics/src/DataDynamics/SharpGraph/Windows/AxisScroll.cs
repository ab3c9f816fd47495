using System.ComponentModel;
using System.Drawing;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Scroll bar of an axis: shows part of the axis range and lets the user move it.
	/// </summary>
	[TypeConverter(typeof(TxExpandableObjectConverter))]
	public class AxisScroll : Item
	{
		private bool m_visible;
		private double m_position = double.NaN;
		private double m_size = double.NaN;
		private int m_buttonSize = 12;

		[DefaultValue(false)]
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// Start of the shown part in axis units; NaN starts at the axis minimum.
		/// </summary>
		public double Position
		{
			get { return m_position; }
			set { m_position = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// Length of the shown part in axis units; NaN shows the whole axis.
		/// </summary>
		public double Size
		{
			get { return m_size; }
			set { m_size = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(12)]
		public int ButtonSize
		{
			get { return m_buttonSize; }
			set { m_buttonSize = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// Whether any setting differs from the defaults (then it is worth saving).
		/// </summary>
		internal bool IsDifferent()
		{
			return m_visible || !double.IsNaN(m_position) || !double.IsNaN(m_size) || m_buttonSize != 12;
		}

		internal RangeScrollBar CreateNative(int generation)
		{
			RangeScrollBar bar = new RangeScrollBar();
			bar.Visible = m_visible;
			bar.Enabled = m_visible && !double.IsNaN(m_size);
			bar.ButtonSize = m_buttonSize;
			if (!double.IsNaN(m_position))
				bar.Position = m_position;
			if (!double.IsNaN(m_size))
				bar.VisibleSpan = m_size;
			return bar;
		}
	}
}
