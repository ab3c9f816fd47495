/*
 * Settings item for the chart frame: its line, shadow weight and shadow colour. Each setter raises
 * a change notification. Clone deep-copies the line, and GetCoreBorder builds a fresh
 * BorderElement from the current values on every call.
 */
using System.ComponentModel;
using System.Drawing;
using Charting2;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The frame of the chart: its line and drop shadow.
	/// </summary>
	[TypeConverter(typeof(TxExpandableObjectConverter))]
	public class Border : Item
	{
		/// <summary>
		/// The default is a black line of weight 0.
		/// </summary>
		private Line m_line = new Line(Color.Black, 0);
		private int m_shadowWeight;
		private Color m_shadowColor = Color.Gray;

		public Line Line
		{
			get { return m_line; }
			set { m_line = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(0)]
		public int ShadowWeight
		{
			get { return m_shadowWeight; }
			set { m_shadowWeight = value; NotifyOnAnyPropertyChange(value); }
		}

		public Color ShadowColor
		{
			get { return m_shadowColor; }
			set { m_shadowColor = value; NotifyOnAnyPropertyChange(value); }
		}

		public override object Clone()
		{
			Border clone = (Border)base.Clone();
			// The line is copied so that editing the clone's line cannot change this border. The
			// colour and weight are value types and are copied by the base clone.
			clone.m_line = (Line)m_line.Clone();
			return clone;
		}

		internal BorderElement GetCoreBorder(int generation)
		{
			// The shadow colour is set after construction, because the constructor takes only the
			// line and the weight.
			BorderElement border = new BorderElement(m_line, m_shadowWeight);
			border.ShadowColor = m_shadowColor;
			return border;
		}
	}
}
