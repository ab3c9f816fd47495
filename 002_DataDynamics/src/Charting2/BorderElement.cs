/*
 * Draws a rectangular outline with an optional drop shadow along its right and bottom edges, and
 * shrinks or grows a rectangle by the space both take. A frame calls RecalcBoundRect to turn an
 * outer rectangle into the inner one before laying out content (deflate), or to turn measured
 * content into an outer size (inflate). draw then fits the outline and shadow into m_boundRect.
 * Nothing is drawn or reserved for an outline whose line is null, has style None or has a weight
 * of zero or less.
 */
using System;
using System.Collections;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	internal class BorderElement : InsettableElement
	{
		private DataDynamics.SharpGraph.Graphics.Line m_line = new DataDynamics.SharpGraph.Graphics.Line(Color.Black, 0);
		private int m_shadowWeight = 0;
		private Color m_shadowColor = Color.Black;

		public DataDynamics.SharpGraph.Graphics.Line Border
		{
			get
			{
				return m_line;
			}
			set
			{
				m_line = value;
			}
		}

		public int ShadowWeight
		{
			get
			{
				return m_shadowWeight;
			}
			set
			{
				// Negative weights are raised to 0, which turns the shadow off in both
				// RecalcBoundRect and draw.
				m_shadowWeight = Math.Max (0, value);
			}
		}

		public Color ShadowColor
		{
			get
			{
				return m_shadowColor;
			}
			set
			{
				m_shadowColor = value;
			}
		}

		public BorderElement (DataDynamics.SharpGraph.Graphics.Line line, int shadowWeight)
		{
			Border = line;
			ShadowWeight = shadowWeight;
		}

		public BorderElement (Color color, int lineWeight) : this(new DataDynamics.SharpGraph.Graphics.Line(color, lineWeight), 0)
		{
		}

		/// <summary>
		/// The default weight of 0 means this border draws nothing and reserves no space until a
		/// weight is set.
		/// </summary>
		public BorderElement () : this(new DataDynamics.SharpGraph.Graphics.Line(Color.Black, 0), 0)
		{
		}

		public override void RecalcBoundRect(ref RectangleF rect, bool bDeflate)
		{
			// The sign flips every adjustment: true shrinks the rectangle, false grows it by the
			// same amounts.
			int iDefl = bDeflate ? 1 : -1;
			if (Border != null && Border.Style != DataDynamics.SharpGraph.Graphics.LineStyle.None && Border.Weight > 0)
			{
				// The outline takes its weight from every side, so deflating (0,0,100,50) with
				// weight 2 gives (2,2,96,46).
				rect.Offset(Border.Weight * iDefl, Border.Weight * iDefl);
				rect.Width -= 2 * Border.Weight * iDefl;
				rect.Height -= 2 * Border.Weight * iDefl;
			}
			if (ShadowWeight > 0)
			{
				// The shadow only takes room on the right and bottom, so with shadow 3 the
				// previous result becomes 93x43 at (2,2).
				rect.Width -= ShadowWeight * iDefl;
				rect.Height -= ShadowWeight * iDefl;
			}
		}

		protected override void draw(Device device) 
		{
			if (Border != null && Border.Style != DataDynamics.SharpGraph.Graphics.LineStyle.None && Border.Weight > 0)
			{
				RectangleF rc = m_boundRect;
				int lineWeight = this.Border.Weight;
				// Moving in by half the line weight keeps a centred stroke inside m_boundRect; the
				// halving is integer division, so weight 3 moves by 1.
				rc.Offset(lineWeight / 2, lineWeight / 2);
				rc.Height -= lineWeight;
				rc.Width -= lineWeight;
				// The width and height also drop by ShadowWeight so the outline ends where the
				// shadow strip starts.
				device.Draw(new Shapes.Rectangle(this.Border, new Backdrop(Color.Transparent), 
					(int)rc.X, (int)rc.Y, 
					(int)rc.Width - ShadowWeight, 
					(int)rc.Height - ShadowWeight));
			}

			// A transparent shadow still reserves room in RecalcBoundRect but is not drawn.
			if (ShadowWeight > 0 && ShadowColor != Color.Transparent)
			{
				DataDynamics.SharpGraph.Graphics.Line sLine = new DataDynamics.SharpGraph.Graphics.Line(ShadowColor, ShadowWeight);

				int halfWeight = ShadowWeight / 2;
				RectangleF rc = this.m_boundRect;
				rc.Offset(ShadowWeight, ShadowWeight);
				// With bounds (0,0,100,50) and ShadowWeight 4 (half 2), rc becomes (4,4,94,44).
				// The right line runs at x 98 from y 4 to 50, and the bottom line runs at y 48
				// from x 98 back to 4.
				rc.Height -= (2 * ShadowWeight - halfWeight);
				rc.Width -= (2 * ShadowWeight - halfWeight);
				ICollection shadowLines = new Shapes.Line[] {
					new Shapes.Line(sLine, new PointF(rc.Right, rc.Top), 
						new PointF(rc.Right, rc.Bottom + ((ShadowWeight > 1) ? ShadowWeight - halfWeight : 0))),
					new Shapes.Line(sLine, new PointF(rc.Right, rc.Bottom), new PointF(rc.Left, rc.Bottom)) };
				device.Draw(shadowLines);
			}
		}
	}
}
