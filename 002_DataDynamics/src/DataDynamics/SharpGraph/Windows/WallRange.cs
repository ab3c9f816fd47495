/*
 * Holds one wall stripe: its axis, the value range from StartValue to EndValue, the adjacent axes
 * it is drawn across, and its Backdrop. Each setter stores the value and then calls
 * NotifyOnAnyPropertyChange, passing the new value, or null for the axis.
 */
using System.ComponentModel;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A stripe of the walls between two values of an axis, drawn across the adjacent axes.
	/// </summary>
	public class WallRange : MouseEnabledComponent
	{
		private AxisBase m_primaryAxis;
		private AxesCollection m_adjacentAxes = new AxesCollection(false);
		private double m_startValue;
		private double m_endValue;
		private Backdrop m_backdrop = new Backdrop();

		public AxisBase PrimaryAxis
		{
			get { return m_primaryAxis; }
			set { m_primaryAxis = value; NotifyOnAnyPropertyChange(null); }
		}

		/// <summary>
		/// Content serialization makes the designer write the items of this read-only collection.
		/// The collection is created once with the field and is never replaced.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxesCollection AdjacentAxes
		{
			get { return m_adjacentAxes; }
		}

		public double StartValue
		{
			get { return m_startValue; }
			set { m_startValue = value; NotifyOnAnyPropertyChange(value); }
		}

		public double EndValue
		{
			get { return m_endValue; }
			set { m_endValue = value; NotifyOnAnyPropertyChange(value); }
		}

		public Backdrop Backdrop
		{
			get { return m_backdrop; }
			set { m_backdrop = value; NotifyOnAnyPropertyChange(value); }
		}
	}
}
