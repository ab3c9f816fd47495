/*
 * Positions and draws one data-point label as text with an optional border and fill. Draw turns
 * Placement into a text anchor and a unit direction (dx, dy). It then offsets the label from the
 * point by a gap scaled from the marker size or text height, and pulls it back inside ClipBounds
 * when that is set. LabelPosition2 holds either an edge alignment or a placement with margins.
 */
using System;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using egt=DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2 {
	internal class PointLabel: PointLabelBase {
		private Line markerLine = null;
		private CoreBackdrop markerFill = null;
		private Rounding labelAlign = Rounding.Default;
		private TextStyleData labelStyle = new TextStyleData();
		private String label = string.Empty;
		private RectangleF markerRect = RectangleF.Empty;

		public Line BorderLine {
			get { return markerLine; }
			set { markerLine = value; }
		}
		public CoreBackdrop Fill {
			get { return markerFill; }
			set { markerFill = value; }
		}
		public Rounding Placement {
			get { return labelAlign; }
			set { labelAlign = value; }
		}
		public TextStyleData Style {
			get { return labelStyle; }
			set { labelStyle = value; }
		}
		public String Text {
			get { return label; }
			set { label=value; }
		}
		public RectangleF ClipBounds {
			get { return markerRect; }
			set { markerRect = value; }
		}

		/// <summary>
		/// Draws the label argument, not the Text property; when it is null or empty, or Style is
		/// null, nothing is drawn but the anti-alias mode is still set and restored.
		/// </summary>
		public void Draw(Device device, PointF point, String label, float markerSize) {
			device.SetDefaultTextAntiAliasMode(txtAntialiasStyle);

			if(label!=null && label.Length!=0 && labelStyle!=null) {
				int dx,dy;
				TextAnchor textAnchor;
				ResolvePlacement(labelAlign,out textAnchor,out dx,out dy);
				TextStyle tStyle = labelStyle.ToTextStyle();
				tStyle.Anchor = textAnchor;
				egt.Text tt = new egt.Text(tStyle,point,label);

				RectangleF bounds = device.MeasureText(tt).Bounds;
				// Gap is the larger of 60% of marker size and 30% of text height; e.g. marker 10
				// and height 20 give 6, so TopLeft (dx=1, dy=-1) moves the anchor to (x+6, y-6).
				float xinterval=(float)Math.Max(markerSize*0.6, bounds.Height*0.3);
				PointF tPos=new PointF(point.X+xinterval*dx, point.Y+xinterval*dy);

				// The far text edge (anchor plus one extent along dx/dy) is compared with each
				// bound; if it crosses, the anchor moves so that edge sits on the bound. With dx
				// or dy zero the anchor itself is checked.
				if(!markerRect.IsEmpty) {
					if(markerRect.Right<tPos.X+bounds.Width*dx)
						tPos.X=markerRect.Right-bounds.Width*dx;
					else if(markerRect.Left>tPos.X+bounds.Width*dx)
						tPos.X=markerRect.Left-bounds.Width*dx;

					if(markerRect.Bottom<tPos.Y+bounds.Height*dy)
						tPos.Y=markerRect.Bottom-bounds.Height*dy;
					else if(markerRect.Top>tPos.Y+bounds.Height*dy)
						tPos.Y=markerRect.Top-bounds.Height*dy;
				}
				tt.AnchorPoint = tPos;
				if(markerLine!=null) tt.BoundLineStyle = markerLine;

				if(markerFill!=null) {
					// The fill is fitted to the bounds measured at the original point, before the
					// anchor was moved.
					markerFill.Backdrop.FitToRectangle(bounds);
					tt.BoundFillStyle = markerFill.Backdrop;
				}

				device.Draw(tt);
			}
			device.RestoreDefaultTextAntiAliasMode(txtAntialiasStyle);
		}

		//helper functions
		public static void ResolvePlacement(Rounding align, out TextAnchor anchor,out int dx,out int dy) {
			dx=dy=0;
			switch(align) {
				case Rounding.Bottom:
					anchor = TextAnchor.BottomMiddle;
					dy=1;
					break;
				case Rounding.BottomLeft:
					anchor = TextAnchor.BottomLeft;
					dx=1; dy=1;
					break;
				case Rounding.BottomRight:
					anchor = TextAnchor.BottomRight;
					dx=-1; dy=1;
					break;
				case Rounding.Center:
					anchor = TextAnchor.Center;
					break;
				case Rounding.CenterLeft:
					anchor = TextAnchor.MiddleLeft;
					dx=1;
					break;
				case Rounding.CenterRight:
					anchor=TextAnchor.MiddleRight;
					dx=-1;
					break;
				case Rounding.Top:
					anchor = TextAnchor.TopMiddle;
					dy=-1;
					break;
				case Rounding.TopLeft:
					anchor = TextAnchor.TopLeft;
					dx=1; dy=-1;
					break;
				case Rounding.TopRight:
					anchor = TextAnchor.TopRight;
					dx=-1; dy=-1;
					break;
				case Rounding.Default:
					anchor = TextAnchor.BottomMiddle;
					break;
				default:
					throw new InvalidOperationException("invalid LabelPlacement value");
			}
		}
	}

	/// <summary>
	/// The edge constructor sets usesAlignment false and keeps only the edge; the placement
	/// constructor sets it true and keeps placement and margins.
	/// </summary>
	internal struct LabelPosition2 {
		public bool usesAlignment;
		public LegendLayout.LegendEdge Alignment;
		public Rounding Placement;
		public int MarginX, MarginY;

		public LabelPosition2(LegendLayout.LegendEdge alignment) {
			usesAlignment = false;
			Alignment = alignment;
			Placement = Rounding.Default;
			MarginX=MarginY=0;
		}

		public LabelPosition2(Rounding alignment, int marginX, int marginY) {
			usesAlignment = true;
			Placement = alignment;
			// Negative margins clamp to zero, e.g. -5 becomes 0.
			MarginX = Math.Max(0,marginX); MarginY=Math.Max(0, marginY);
			Alignment = default(LegendLayout.LegendEdge);
		}
	}
}
