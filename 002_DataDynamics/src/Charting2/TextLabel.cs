/*
 * A chart element that draws one string centred in its bounds, then moved toward an edge or corner
 * by its Alignment. When the measured preferred size is more than 3 units larger than the bounds,
 * the font is scaled down for that draw. calcInternalSize reports the unscaled measured size.
 * Inverted swaps the start and end factors.
 */
using System;
using System.Drawing;
using Charting;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	internal class TextLabel : ChartElement
	{
		private Text	text = null;
		private bool	inverted = false;
		private Rounding	alignment = Rounding.undefined;

		public TextLabel()
		{
			// One Text shape is created here and reused; draw resets its style, anchor and anchor
			// point on every call.
			this.text = new Text(new TextStyle(), m_boundRect.Location, String.Empty);
		}

		public bool Inverted
		{
			get {return inverted;}
			set {inverted = value;}
		}

		/// <summary>
		/// ¬озвращает или задает текст, отображаемый в объекте TextObject.
		/// </summary>
		public string Text
		{
			get {return text.TextValue;}
			set {text.TextValue = value;}
		}

		/// <summary>
		/// ¬озвращает или устанавливает, куда выравнивать текст.
		/// </summary>
		public Rounding Alignment
		{
			get {return alignment;}
			set {alignment = value;}
		}


		private static bool IsOneOf(Rounding align, Rounding value1, Rounding value2, Rounding value3)
		{
			return (align == value1 || align == value2 || align == value3);
		}


		
		#region Reimplemented methods for drawing TextComponent

		protected override void draw(Device device)
		{
			// The start is registered only with a MouseHandler, and the matching RegisteredDrawEnd
			// at the end of the method uses the same test.
			if(MouseHandler != null)
				device.RegisteredDrawStart();

			base.draw (device);

			if(Text != null && Text.Length > 0)
			{
				TextStyleData textStyle = TextFormat;
				bool	error = false;
				RectangleF	targetRect = new RectangleF(PointF.Empty, PreferredSize);
				if(Border2 != null)
					Border2.RecalcBoundRect(ref targetRect, true);

				// The font is shrunk by the smaller of the two ratios; for bounds of 100×20, a
				// target of 150×30 and a 12-point font, the factor is min(100/151, 20/31) ≈ 0.645,
				// giving about 7.7 points. Sizes never go below 1.
				if(targetRect.Width > (m_boundRect.Width + 3) || targetRect.Height > (m_boundRect.Height + 3))
				{
					textStyle = new TextStyleData();
					textStyle.TextColor = TextFormat.TextColor;
					textStyle.BackColor = TextFormat.BackColor;

					textStyle.TextFont = TextFormat.TextFont;
					float	font_kof = Math.Min(m_boundRect.Width / (targetRect.Width + 1), m_boundRect.Height / (targetRect.Height + 1));
					Font	f = textStyle.TextFont;
					// If the scaled Font cannot be built, the original font is kept and error is
					// set, which skips the text draw while still ending the mouse registration.
					try
					{
						textStyle.TextFont = new Font(f.FontFamily, Math.Max(f.Size * font_kof, 1), f.Style, f.Unit, f.GdiCharSet, f.GdiVerticalFont);
					}
					catch
					{
						textStyle.TextFont = f;
						error = true;
					}
				}

				text.Style = textStyle.ToTextStyle();
				text.Style.Anchor = TextAnchor.Center;
				RectangleF realSize = device.MeasureText(text).Bounds;
				RectangleF rectToDrawIn = m_boundRect;
				// The anchor starts at the floored centre of the bounds. dx and dy are half the
				// free space, so a left alignment with bounds 0..100 wide and text 40 wide moves
				// the centre from 50 to 20, making the text span 0..40.
				PointF	p = new PointF((float)Math.Floor(rectToDrawIn.Left + rectToDrawIn.Width / 2), (float)Math.Floor(rectToDrawIn.Top + rectToDrawIn.Height / 2));
				float dx = (float)Math.Ceiling(rectToDrawIn.Width / 2 - realSize.Width / 2);
				float dy = (float)Math.Ceiling(rectToDrawIn.Height / 2 - realSize.Height / 2);
				if(IsOneOf(Alignment, Rounding.layoutLeft, Rounding.layoutTopLeft, Rounding.layoutBottomLeft))
					p.X -= dx;
				else if(IsOneOf(Alignment, Rounding.layoutRight, Rounding.layoutTopRight, Rounding.layoutBottomRight))
					p.X += dx;

				// Bottom alignments subtract dy and top alignments add dy, so Y moves opposite to
				// how left and right move X. If the text is larger than the bounds, dx and dy are
				// negative.
				if(IsOneOf(Alignment, Rounding.layoutBottom, Rounding.layoutBottomLeft, Rounding.layoutBottomRight))
					p.Y -= dy;
				else if(IsOneOf(Alignment, Rounding.layoutTop, Rounding.layoutTopLeft, Rounding.layoutTopRight))
					p.Y += dy;

				text.AnchorPoint = p;
				if(!error)
					device.Draw(text);
			}

			if(MouseHandler != null)
				device.RegisteredDrawEnd(MouseHandler);
		}

		/// <summary>
		/// The size is measured with the unscaled TextFormat and rounded up to whole units; empty
		/// or null text gives 0×0.
		/// </summary>
		protected override SizeF calcInternalSize(Device device)
		{
			RectangleF	bounds = RectangleF.Empty;

			if(Text != null && Text.Length > 0)
			{
				text.Style = TextFormat.ToTextStyle();
				bounds = device.MeasureText(text).Bounds;
			}
			return new SizeF((float)Math.Ceiling(bounds.Size.Width), (float)Math.Ceiling(bounds.Size.Height));
		}

		public override float StartFactor
		{
			get {return (Inverted ? 1 : 0);}
		}

		public override float EndFactor
		{
			get {return (Inverted ? 0 : 1);}
		}
		#endregion
	}
}
