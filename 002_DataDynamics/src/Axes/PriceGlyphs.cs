using System;
using System.Drawing;
using Charting2;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;
using Line = DataDynamics.SharpGraph.Graphics.Line;

namespace Axes
{
	/// <summary>
	/// Open-high-low-close mark: a vertical line from high to low, a tick to the left at the open
	/// value and one to the right at the close value (ticks at 0 are left out).
	/// </summary>
	internal class OhlcGlyph : Shape
	{
		private WallStyle m_style;
		private float m_x, m_high, m_low, m_open, m_close;

		public WallStyle Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		public void SetPosition(float x, float high, float low, float open, float close)
		{
			m_x = x;
			m_high = high;
			m_low = low;
			m_open = open;
			m_close = close;
		}

		protected override void DrawInternal(Device d)
		{
			if (m_style == null)
				return;
			float tick = m_style.Depth > 0 ? m_style.Depth : Math.Abs(m_low - m_high)/4f;
			DrawSegment(d, m_style.OuterLine, new PointF(m_x, m_high), new PointF(m_x, m_low));
			if (m_open != 0)
				DrawSegment(d, m_style.InnerLine, new PointF(m_x - tick, m_open), new PointF(m_x, m_open));
			if (m_close != 0)
				DrawSegment(d, m_style.BaseLine, new PointF(m_x, m_close), new PointF(m_x + tick, m_close));
		}

		internal static void DrawSegment(Device d, Line line, PointF start, PointF end)
		{
			if (line != null)
				d.DrawLine(line, new PointF[] {start, end}, false);
		}
	}

	/// <summary>
	/// Candlestick: a wick from high to low and a body between the open and close values.
	/// </summary>
	internal class CandlestickGlyph : Shape
	{
		private GridStyle m_style;
		private float m_x, m_high, m_low, m_open, m_close;

		public GridStyle Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		public void SetPosition(float x, float high, float low, float open, float close)
		{
			m_x = x;
			m_high = high;
			m_low = low;
			m_open = open;
			m_close = close;
		}

		protected override void DrawInternal(Device d)
		{
			if (m_style == null)
				return;
			float halfWidth = (m_style.Thickness > 0 ? m_style.Thickness : Math.Abs(m_low - m_high)/3f)/2f;
			OhlcGlyph.DrawSegment(d, m_style.TopLine, new PointF(m_x, m_high), new PointF(m_x, m_low));
			PointF[] body = new PointF[]
				{
					new PointF(m_x - halfWidth, m_open),
					new PointF(m_x + halfWidth, m_open),
					new PointF(m_x + halfWidth, m_close),
					new PointF(m_x - halfWidth, m_close)
				};
			// A body that closes above its open is an upswing.
			CoreBackdrop fill = m_close >= m_open ? m_style.TopFill : m_style.BottomFill;
			if (fill != null && fill.Backdrop != null)
			{
				fill.Backdrop.FitToRectangle(body);
				d.DrawPolygon(fill.Backdrop, body);
			}
			Line border = m_style.BottomLine != null ? m_style.BottomLine : m_style.TopLine;
			if (border != null)
				d.DrawLine(border, body, true);
		}
	}
}
