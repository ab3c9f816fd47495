using System.ComponentModel;
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Stroke style: colour, weight in pixels and dash style.
	/// </summary>
	[TypeConverter(typeof(TxExpandableObjectConverter))]
	public class Line : Item
	{
		private Color m_color = Color.Black;
		private int m_weight = 1;
		private LineStyle m_style = LineStyle.Solid;

		public Line()
		{
		}

		public Line(Color color, int weight) : this(color, weight, LineStyle.Solid)
		{
		}

		public Line(Color color, int weight, LineStyle style)
		{
			m_color = color;
			m_weight = weight;
			m_style = style;
		}

		public Color Color
		{
			get { return m_color; }
			set
			{
				m_color = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		public int Weight
		{
			get { return m_weight; }
			set
			{
				m_weight = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		public LineStyle Style
		{
			get { return m_style; }
			set
			{
				m_style = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		/// <summary>
		/// Dash and gap lengths in units of the pen width, or null for a solid line.
		/// </summary>
		[Browsable(false)]
		public float[] PenDashPattern
		{
			get
			{
				switch (m_style)
				{
					case LineStyle.Dash:
						return new float[] {3f, 1f};
					case LineStyle.Dot:
						return new float[] {1f, 1f};
					case LineStyle.DashDot:
						return new float[] {3f, 1f, 1f, 1f};
					case LineStyle.DashDotDot:
						return new float[] {3f, 1f, 1f, 1f, 1f, 1f};
					default:
						return null;
				}
			}
		}
	}
}
