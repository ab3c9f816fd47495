/*
 * Legend entries that draw a small sample of a series next to its name. LegendItemView holds a
 * SeriesAppearance, either built from a series' line style and marker or supplied as is.
 * calcInternalSize measures the entry, and draw paints the sample shape from the virtual
 * getLegendMarker, then the marker and the text. The candlestick and OHLC subclasses only replace
 * that sample shape. Two static helpers pick the styled data points of a series and resolve a
 * label's text through the series' layer.
 */
using System;
using System.Drawing;
using System.Collections;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	/// <summary>
	/// Legend item view.
	/// </summary>
	internal partial class LegendItemView : LegendEntry2
	{
		/// <summary>
		/// Passes the series' label settings as a LineStyle (null when they are some other type)
		/// and the series style as the marker.
		/// </summary>
		public LegendItemView(
			ScaleKind markerStyle,
			Series2 seriesView, 
			System.String text ) : this(markerStyle, seriesView.LabelSettings as LineStyle, text, seriesView.Style)
		{
		}

		private SeriesAppearance itemData = null;

		protected Size MarkerSize = Size.Empty;

		/// <summary>
		/// Constructor for the <see cref="LegendItemView"/> class.
		/// </summary>
		public LegendItemView(
			ScaleKind markerStyle,
			LineStyle seriesStyle, 
			System.String text,
			Marker2 marker)
		{
			itemData = new SeriesAppearance();
			itemData.Pattern = markerStyle;
			itemData.Name = text;
			itemData.Marker = marker;
			// Without a LineStyle the appearance gets no fill, effects or border, so draw shows
			// only the marker and the text.
			if (seriesStyle != null)
			{
				itemData.Fill = seriesStyle.Fill;
				itemData.Effects = new BorderElement(seriesStyle.SecondaryLine, 0); 	// 面設定はオブジェクトをコピー
				itemData.Border = seriesStyle.PrimaryLine;				// これは seriesView が指す point の Line
			}
			// For an ArrowStyle with the Area pattern, the Arrow backdrop replaces the fill copied
			// above.
			if (seriesStyle is ArrowStyle && markerStyle == ScaleKind.Area) 
			{
				itemData.Fill = (seriesStyle as ArrowStyle).Arrow;
			}
		}

		/// <summary>
		/// Constructor for the <see cref="LegendItemView"/> class.
		/// </summary>
		public LegendItemView(
			SeriesAppearance legendItem)
		{
			itemData = legendItem;
		}

		protected override System.Drawing.SizeF calcInternalSize(Device device)
		{
			Text text = new Text(TextFormat.ToTextStyle(), PointF.Empty, itemData.Name);
			RectangleF rc = device.MeasureText(text).Bounds;
			// Row height is 1.4 times the text height, rounded: text 20 high gives (int)(28 + 0.5)
			// = 28. calcMarkerSize is called with it before MarkerSize is read below.
			int height = (int)(rc.Height * 1.4f + 0.5f);

			calcMarkerSize(height);

			// Width is text width plus a 5-unit gap plus marker width; height is the larger of the
			// row height and the marker height.
			return new SizeF(((int)rc.Width + 5 + MarkerSize.Width), Math.Max(height, MarkerSize.Height));
		}

		///<summary>
		///	Draw to device . Conform component name.
		///</summary>
		///<param name="device">Device of output</param>
		protected override void draw(Device device)
		{
			SeriesAppearance li = itemData;

			RectangleF rectLabel = ContentBounds;

			// The label box starts 5 units below the top of the content area.
			rectLabel.Offset(0, 5);

			//	見えなくなるほど表示位置からずれ過ぎた場合の調整
			float xScale = 1.0f, yScale = 1.0f;	
			// When the assigned box is smaller than the measured size, sample and text shrink by
			// the ratio, e.g. 60 wide for 80 desired gives xScale 0.75.
			if (rectLabel.Width < DesiredSize.Width)
			{
				xScale = rectLabel.Width / DesiredSize.Width;
			}
			if (rectLabel.Height < DesiredSize.Height)
			{
				yScale = rectLabel.Height / DesiredSize.Height;
			}

			// The device's colour mode is saved here and restored once the sample and marker are
			// drawn, before the text.
			bool bkRgbMode = device.PreserveColorInfo;
			//	色データを CMYK に変換しない
			device.PreserveColorInfo = true;

			RectangleF rcMarker = RectangleF.Empty;

			if (li.Fill != null || li.Effects != null)
			{
				if (li.Fill != null)
				{
					li.Fill.Backdrop.IsInvertedY = false;
				}
				rcMarker = new RectangleF(
					rectLabel.Left,
					rectLabel.Top,
					MarkerSize.Width * xScale,
					MarkerSize.Height * yScale);
				// Narrows the sample by 1 unit on each side horizontally.
				rcMarker.Inflate(-1, 0);	//	左端が切れる
				DataDynamics.SharpGraph.Graphics.Shapes.Shape legendMarker = getLegendMarker(li, rcMarker);
				if (legendMarker != null)
				{
					device.Draw(legendMarker);
				}
			}

			//	マーカー表示
			if (li.Marker != null)
			{
				Marker2 marker = li.Marker;
				int temp = marker.Size;
				// The marker is drawn at 45% of the row height and its own size is put back
				// afterwards, e.g. a desired height of 28 gives (int)12.6 = 12.
				marker.Size = (int)(DesiredSize.Height * 0.45f);
				PointF point = new PointF(rcMarker.Left + MarkerSize.Width / 2, rcMarker.Top + rcMarker.Height / 2);
				for (int i=0;i<1;i++)
				{
					marker.Fill.Backdrop.IsInvertedY = false;
					marker.Draw(device, point, null);
					point.X += MarkerSize.Width / 2; 
				}
				marker.Size = temp;
			}

			device.PreserveColorInfo = bkRgbMode;

			//	ラベル表示
			if (li.Name != string.Empty)
			{
				//	カスタムフォントにサイズを適応させる
				bool problemEncountered = false;
				TextStyleData style2 = new TextStyleData();
				style2.TextColor = TextFormat.TextColor;
				style2.BackColor = TextFormat.BackColor;
				style2.TextFont = TextFormat.TextFont;
				System.Drawing.Font baseFont = style2.TextFont;
				try
				{
					// The font shrinks by the smaller of the two scales but never below size 1. If
					// creating the font throws, the label is not drawn at all.
					style2.TextFont = new System.Drawing.Font(
						baseFont.FontFamily,
						Math.Max(baseFont.Size * Math.Min(xScale, yScale), 1),
						baseFont.Style,
						baseFont.Unit,
						baseFont.GdiCharSet,
						baseFont.GdiVerticalFont);
				}
				catch
				{	//	new Font() でたまにエラーが起こる
					style2.TextFont = baseFont;
					problemEncountered = true;
				}

				if (!problemEncountered)
				{
					TextStyle ts = style2.ToTextStyle();
					ts.Anchor = TextAnchor.TopLeft;
					// Text is anchored top-left, right of the scaled marker width plus a 5-unit
					// gap.
					device.Draw(new Text(ts, new PointF(rectLabel.Left + MarkerSize.Width*xScale + 5, rectLabel.Top), li.Name));
				}
			}
		}

		///<summary>
		///	Maker of returns for Legend.
		///</summary>
		protected virtual DataDynamics.SharpGraph.Graphics.Shapes.Shape getLegendMarker(SeriesAppearance li, RectangleF rcMarker)
		{
			DataDynamics.SharpGraph.Graphics.Shapes.Shape marker = null;

			// Line pattern: a horizontal line across the sample width, moved down by half the
			// marker height.
			if (li.Pattern == ScaleKind.Line && li.Border != null)
			{
				rcMarker.Offset(0, MarkerSize.Height / 2);
				DataDynamics.SharpGraph.Graphics.Shapes.Line marker2 = new DataDynamics.SharpGraph.Graphics.Shapes.Line(
					li.Border,
					rcMarker.Location,
					new PointF(rcMarker.Right, rcMarker.Top)
					);
				marker = marker2;
			}
			else if (li.Pattern == ScaleKind.Bar || li.Pattern == ScaleKind.Area)
			{
				DataDynamics.SharpGraph.Graphics.Line tempLine = (li.Effects != null && li.Effects.Border != null) ?
					li.Effects.Border.Clone() as DataDynamics.SharpGraph.Graphics.Line : new DataDynamics.SharpGraph.Graphics.Line();
				// Border weight is capped at 4. A weight above 1 insets the rectangle by
				// floor(weight / 2) on every side, e.g. weight 3 insets it by 1.
				tempLine.Weight = Math.Min(4, tempLine.Weight);
				if (tempLine.Weight > 1)
				{
					rcMarker = RectangleF.Inflate(rcMarker, -(float)Math.Floor((double)(tempLine.Weight / 2)), -(float)Math.Floor((double)(tempLine.Weight / 2)));
				}
				DataDynamics.SharpGraph.Graphics.Shapes.Rectangle rectShp = new DataDynamics.SharpGraph.Graphics.Shapes.Rectangle(tempLine, (Backdrop)null, rcMarker.X, rcMarker.Y, rcMarker.Width, rcMarker.Height);
				if(li.Fill!=null)
				{
					li.Fill.Backdrop.FitToRectangle(rcMarker);
					rectShp.FillStyle = li.Fill.Backdrop;
				}
				// For Bar, the rectangle's BottomLeft point is moved up to the vertical middle of
				// the sample.
				if (li.Pattern == ScaleKind.Bar)
				{
					rectShp.BottomLeft = new PointF(rcMarker.X, rcMarker.Y + rcMarker.Height / 2);
				}

				marker = rectShp;
			}
			// Null for other patterns and for Line without a border; draw then skips the sample
			// shape.
			return marker;
		}

		/// <summary>
		/// pointNo, PointStyle
		/// </summary>
		internal static System.Collections.Hashtable GetPointStyles(
			Series2 seriesView)
		{
			// Keys are point indexes and values are the points' entries. The table is empty when
			// the series has no layer or no point styles.
			System.Collections.Hashtable list = new System.Collections.Hashtable();

			if (seriesView.ParentLayer != null && seriesView.DataPoints.HasPointStyles)
			{
				for (int i = 0; i < seriesView.MinimumPointCount; i++)
				{
					// Kept only when the point has its own style, its first data source is not
					// empty there, and the style is a visible LineStyle.
					if (seriesView.DataPoints.HasPointSeriesStyle(i) && 
						!seriesView.FirstDataSource.IsEmpty(i))
					{
		     			LegendEntry ps = seriesView.DataPoints[i];
						if (ps != null )
						{
							if (ps.SeriesStyle is LineStyle &&	ps.SeriesStyle.Visible)
							{
								list[i] = ps;
							}
						}
					}
				}
			}
			return list;
		}

		internal static System.String ResolveLabelText(
			Series2 seriesView, LineStyle pointStyle, int pointNo)
		{
			System.String label = System.String.Empty;

			if (pointStyle != null)
			{
				label = pointStyle.Name;
			}

			// A name containing '{' is expanded by the layer's FormatLabel for this point.
			// Otherwise the name is returned as is, or empty when there is no style.
			if (label.IndexOf('{') >= 0 && 
				seriesView != null &&
				seriesView.ParentLayer != null)
			{
				//	label format パーサー
				label = seriesView.ParentLayer.FormatLabel(
					seriesView,	pointNo, label);
			}
			return label;
		}
    }


	internal class CandlestickLegendItem : LegendItemView
	{
		public CandlestickLegendItem(Series2 seriesView) : base(ScaleKind.None, seriesView, seriesView.LabelText)
		{
			series = seriesView;
		}

		private Series2 series = null;

		/// <summary>
		///	Candlestick marker.
		/// </summary>
		protected override DataDynamics.SharpGraph.Graphics.Shapes.Shape getLegendMarker(SeriesAppearance li, RectangleF rcMarker)
		{
			DataDynamics.SharpGraph.Graphics.Shapes.Shape marker = null;
			// Candlestick sample: centred horizontally and spanning top to bottom, with the two
			// inner positions at one third and two thirds of the height.
			Axes.CandlestickGlyph marker1a = new Axes.CandlestickGlyph();
			marker1a.Style = series.LabelSettings as GridStyle;
			marker1a.SetPosition(rcMarker.Left + rcMarker.Width / 2,
				rcMarker.Top, rcMarker.Bottom,
				rcMarker.Top + rcMarker.Height / 3,
				rcMarker.Top + rcMarker.Height * 2 / 3);
			marker = marker1a;
			return marker;
		}
    }

	internal class OhlcLegendItem : LegendItemView
	{
		public OhlcLegendItem(Series2 seriesView, bool fullHLOC) : base(ScaleKind.None, seriesView, seriesView.LabelText)
		{
			series = seriesView;
			showOpenClose = fullHLOC;
		}

		private Series2 series = null;

		private bool showOpenClose = false;

		/// <summary>
		///	Open-high-low-close marker.
		/// </summary>
		protected override DataDynamics.SharpGraph.Graphics.Shapes.Shape getLegendMarker(SeriesAppearance li, RectangleF rcMarker)
		{
			DataDynamics.SharpGraph.Graphics.Shapes.Shape marker = null;
			Axes.OhlcGlyph marker1a = new Axes.OhlcGlyph();
			marker1a.Style = series.LabelSettings as WallStyle;
			// Without open and close, 0 is passed for the last two positions.
			marker1a.SetPosition(rcMarker.Left + rcMarker.Width / 2,
				rcMarker.Top, rcMarker.Bottom,
				showOpenClose ? (rcMarker.Top + rcMarker.Height / 3) : 0,
				showOpenClose ? (rcMarker.Top + rcMarker.Height * 2 / 3) : 0);
			marker = marker1a;
			return marker;
		}
    }
}
