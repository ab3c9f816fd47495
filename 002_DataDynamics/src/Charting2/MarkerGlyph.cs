/*
 * Shape that draws one marker symbol of side MarkerSize centred on Center. DrawInternal computes
 * the outline points and fits the fill to the bounding square. It then draws a polygon (fill, then
 * closed border), a circle as a full sector, or a cross as two diagonal lines.
 */
using System;
using System.Drawing;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;
using Line = DataDynamics.SharpGraph.Graphics.Line;

namespace Charting2
{
	/// <summary>
	///	マーカー図形
	/// </summary>
	///<remarks>
	///	Markerとしての表示とScatter Series
	///	をまとめておく
	///</remarks>
	internal partial class MarkerGlyph : Shape
	{
		private PointF center;

		 private float size;

		private Backdrop fill;

		private Line border;

		// マーカーの形
		private Marker2.MarkerSymbol symbol;


		// Marker の中心
		public PointF Center
		{
			get { return center; }
			set { center = value; }
		}

		// サイズ
		public float MarkerSize
		{
			set { size = value; }
			get { return size; }
		}

		public Marker2.MarkerSymbol Symbol
		{
			set
			{
				symbol = value;
			}
			get
			{
				return symbol;
			}
		}
		
		// マーカーの背面
		public Backdrop Fill
		{
			get { return fill; }
			set { fill = value; }
		}

		// マーカーの線	
		public Line Border
		{
			get { return border; }
			set { border = value; }
		}

		protected override void DrawInternal(Device d)
		{
			// Nothing is drawn for zero size, no symbol, or neither fill nor border.
			if (MarkerSize == 0) return;
			if (Symbol == Marker2.MarkerSymbol.None) return;
			if (fill == null && border == null) return;

			PointF[] p = null;			// 形を示すマーカーの座標配列
			float rad = MarkerSize / 2f;		// 描画サイズの半分とx座標
			// height is about 0.254 times MarkerSize; triangles put their apex 2 * height from the
			// centre and their base height away on the other side.
			float height = MarkerSize * DEL3 * 0.88f;	// y座標

			// 表示シンボルの座標を計算
			PointF[] g1, g2, g3;
			{
				PointF[] pts = new PointF[]
				{
					new PointF(Center.X - rad, Center.Y - rad),
					new PointF(Center.X + rad, Center.Y - rad),
					new PointF(Center.X + rad, Center.Y + rad),
					new PointF(Center.X - rad, Center.Y + rad)
				};
				g1 = pts;
			}
			if (fill != null)
			{
				// The fill is fitted to the bounding square whatever the symbol.
				fill.FitToRectangle(g1);
			}
			// Unless the fill is Y-inverted, height is negated, which turns both triangles over.
			if (fill == null || !fill.IsInvertedY)
			{
				height = -height; // 出力方向を補正した
			}
			switch (Symbol)
			{
				case Marker2.MarkerSymbol.Square:
					p = g1;
					break;
				case Marker2.MarkerSymbol.TriangleDown:
				case Marker2.MarkerSymbol.InvertedTriangle:
					{
						PointF[] pts = new PointF[]
						{
							new PointF(Center.X, Center.Y + 2 * height),
							new PointF(Center.X + rad, Center.Y - height),
							new PointF(Center.X - rad, Center.Y - height)
						};
						p = pts;
					}
					break;
				case Marker2.MarkerSymbol.TriangleUp:
					{
						PointF[] pts = new PointF[]
						{
							new PointF(Center.X, Center.Y - 2 * height),
							new PointF(Center.X + rad, Center.Y + height),
							new PointF(Center.X - rad, Center.Y + height)
						};
						p = pts;
					}
					break;
				case Marker2.MarkerSymbol.Diamond:
					{
						PointF[] pts = new PointF[]
						{
							new PointF(Center.X, Center.Y - rad),
							new PointF(Center.X + rad, Center.Y),
							new PointF(Center.X, Center.Y + rad),
							new PointF(Center.X - rad, Center.Y)
						};
						p = pts;
					}
					break;
				case Marker2.MarkerSymbol.Cross:
					// A cross has no area, so it is drawn only when there is a border, as the two
					// diagonals of the bounding square.
					if (border != null)
					{
						PointF[] e1 = new PointF[]
						{
							new PointF(Center.X - rad, Center.Y - rad),
							new PointF(Center.X + rad, Center.Y + rad)
						};
						g2 = e1;
						PointF[] e2 = new PointF[]
						{
							new PointF(Center.X - rad, Center.Y + rad),
							new PointF(Center.X + rad, Center.Y - rad)
						};
						g3 = e2;

						d.DrawLine(border, g2, false);
						d.DrawLine(border, g3, false);
					}
					break;
				case Marker2.MarkerSymbol.Circle:
					// A full turn (0 to 2π) of radius rad, drawn with both the border and the
					// fill.
					d.DrawSector(border, fill, Center, 0, 0, rad, rad, 0, 6.2831855f, false);
					break;
				case Marker2.MarkerSymbol.FilledCircle:
					// A filled circle takes its fill colour from Border, or is filled with Fill
					// when there is no border.
					d.DrawSector(
						null, border != null ? new Backdrop(Border.Color) : fill,
						Center, 0, 0, rad, rad, 0, 6.2831855f, true);
					break;
			}

			if (p != null)
			{
				// Fill goes first so the outline lands on top; the border line is closed back to
				// the first point.
				if (fill != null)
				{
					d.DrawPolygon(fill, p);
				}
				if (border != null)
				{ // closeFigure は塗りつぶし時に渡すと穴が開く
					d.DrawLine(border, p, true);
				}
			}
		}

		private static readonly float DEL3 = 0.5f / (float)System.Math.Sqrt(3);
	}
}
