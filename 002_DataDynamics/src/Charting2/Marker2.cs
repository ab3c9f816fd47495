/*
 * Holds a point marker's settings (visibility, symbol, size, fill, border and an optional label)
 * and draws it at a given point. Draw builds a MarkerGlyph for the symbol and then lets the
 * PointLabel draw the text. Both are drawn inside the marker's own transform.
 */
using System;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;
using Line=DataDynamics.SharpGraph.Graphics.Line;

namespace Charting2
{
	/// <summary>
	///	A valuable <see cref="ChartElementBase">marker</see> of output from setting is given to PointStyle, 
	///	SeriesView of legend item, a trend line.
	/// </summary>
	internal class Marker2 : ChartElementBase
	{
		internal enum MarkerSymbol
		{
			None,
			FilledCircle,
			Square,
			Circle,
			TriangleDown,
			TriangleUp,
			Diamond,
			InvertedTriangle,
			Cross
		}

		/// <summary>
		/// New markers are 5 units across and stay hidden until Visible is set.
		/// </summary>
		public Marker2() : base()
		{ 
			size = 5;
		}

		private bool visible = false;

		private int size = 0;

		private Marker2.MarkerSymbol symbol = Marker2.MarkerSymbol.None;

		private CoreBackdrop fill = null;
		/// <summary>
		///	マーカーを表示するか
		/// </summary>
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		/// <summary>
		///	マーカーのサイズ
		/// </summary>
		public int Size
		{
			get
			{
				return size;
			}
			set
			{
				// Negative sizes are stored as 0, which suppresses the symbol in Draw.
				if (value < 0)
					value = 0;
				size = value;	// Size
			}
		}

		/// <summary>
		///	マーカーの形
		/// </summary>
		public Marker2.MarkerSymbol Symbol
		{
			get
			{
				return symbol;
			}
			set
			{
				symbol = value;
			}
		}

		/// <summary>
		///	マーカーの背面
		/// </summary>
		public CoreBackdrop Fill
		{
			get
			{
				return fill;
			}
			set
			{
				fill = value;
			}
		}

		/// <summary>
		///	マーカーの線
		/// </summary>
		DataDynamics.SharpGraph.Graphics.Line border = null;

		public DataDynamics.SharpGraph.Graphics.Line Border
		{
			get { return border; }
			set { border = value; }
		}

		PointLabel label = null;

		public PointLabel Label
		{
			get { return label; }
			set { label = value; }
		}

		public void Draw(Device device, PointF point, String labelText)
		{
			if (!Visible) return;

			device.PushTransform(Transform);
			// PointStyleのマーカー描画
			if (Symbol != Marker2.MarkerSymbol.None && Size > 0)
			{
				// The glyph is drawn only for a real symbol with positive size that has a fill, a
				// border or both.
				if (Fill != null || Border != null)
				{
					MarkerGlyph marker1 = new MarkerGlyph(Symbol, point, Size);

					if (border != null)
						marker1.Border = border;

					if (Fill != null)
					{
						// The fill is fitted to the size-by-size square centred on the point: size
						// 10 at (50, 50) gives (45, 45, 10, 10).
						RectangleF rc = new RectangleF(point, SizeF.Empty);
						rc.Inflate(size / 2f, size / 2f);
						Fill.Backdrop.FitToRectangle(rc);
						marker1.Fill = Fill.Backdrop;
					}
					device.Draw(marker1);
				}
			}

			if (label != null)
			{
				// Labels are drawn with PreserveColorInfo off, and the previous mode is restored
				// afterwards.
				bool bkRgbMode = device.PreserveColorInfo;
				device.PreserveColorInfo = false;
				label.Draw(device, point, labelText, size);
				device.PreserveColorInfo = bkRgbMode;
			}

			// Pairs with the push at the start, so the transform covers both symbol and label.
			device.PopTransform(Transform);
		}
	}
}
