/*
 * Settings for an axis's tick marks: step, length, visibility and line. Every setter raises a
 * change notification, and Clone deep-copies the line. CreateNative copies the four values into a
 * new AxisTick on each call.
 */
using System.ComponentModel;
using Charting2;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Tick marks of an axis: their step in axis units (0 = automatic), length and line.
	/// </summary>
	[TypeConverter(typeof(TxExpandableObjectConverter))]
	public class Tick : Item
	{
		/// <summary>
		/// Starts at 0 and is copied into Interval as is.
		/// </summary>
		private double m_step;
		private int m_length = 10;
		private bool m_visible = true;
		private Line m_line = new Line();

		[DefaultValue(0d)]
		public double Step
		{
			get { return m_step; }
			set { m_step = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(10)]
		public int Length
		{
			get { return m_length; }
			set { m_length = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; NotifyOnAnyPropertyChange(value); }
		}

		public Line Line
		{
			get { return m_line; }
			set { m_line = value; NotifyOnAnyPropertyChange(value); }
		}

		public override object Clone()
		{
			Tick clone = (Tick)base.Clone();
			// The line is copied so that edits to the clone's line do not reach this tick.
			clone.m_line = (Line)m_line.Clone();
			return clone;
		}

		internal AxisTick CreateNative(int generation)
		{
			AxisTick tick = new AxisTick();
			tick.Interval = m_step;
			tick.Length = m_length;
			tick.Visible = m_visible;
			// The line is handed over as this Line instance.
			tick.TickLine = m_line;
			return tick;
		}
	}
}
