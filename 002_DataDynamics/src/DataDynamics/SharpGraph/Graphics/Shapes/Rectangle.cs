using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
	/// <summary>
	/// Filled and outlined rectangle in the current plane.
	/// </summary>
	public class Rectangle : PolyLine
	{
		private RectangleF m_bounds;

		public Rectangle(DataDynamics.SharpGraph.Graphics.Line lineStyle, Backdrop fillStyle, RectangleF bounds)
		{
			LineStyle = lineStyle;
			FillStyle = fillStyle;
			Bounds = bounds;
		}

		public Rectangle(DataDynamics.SharpGraph.Graphics.Line lineStyle, Backdrop fillStyle, float x, float y, float width, float height)
			: this(lineStyle, fillStyle, new RectangleF(x, y, width, height))
		{
		}

		public RectangleF Bounds
		{
			get { return m_bounds; }
			set
			{
				m_bounds = value;
				Points = new PointF[]
					{
						new PointF(value.Left, value.Top),
						new PointF(value.Right, value.Top),
						new PointF(value.Right, value.Bottom),
						new PointF(value.Left, value.Bottom)
					};
			}
		}

		/// <summary>
		/// Moves the rectangle so that its corner with the smallest coordinates is at the point.
		/// </summary>
		public PointF BottomLeft
		{
			get { return m_bounds.Location; }
			set { Bounds = new RectangleF(value, m_bounds.Size); }
		}

		public override bool IsClosed
		{
			get { return true; }
			set { }
		}
	}
}
