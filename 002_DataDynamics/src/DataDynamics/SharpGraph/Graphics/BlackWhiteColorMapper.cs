/*
 * Turns chart styles into black-and-white versions: backdrops, lines and text styles each come
 * back as a new object, and the input is left alone. When a backdrop's colour must stay
 * distinguishable (preserveColor), it becomes a black-on-white hatch. Each source colour gets one
 * pattern, kept in a table that all calls share, so the same colour maps to the same pattern until
 * ResetMap clears the table. Other backdrops become solid grey by luminance, and lines and visible
 * text become black.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Maps colours for black and white output. Fills that carry information (series, markers)
	/// get a hatch pattern of their own per colour; other fills become grey; lines and text
	/// become black.
	/// </summary>
	internal class BlackWhiteColorMapper : IStyleTranslator
	{
		/// <summary>
		/// Patterns are handed out in this order and wrap around, so the thirteenth distinct colour
		/// gets the first pattern again.
		/// </summary>
		private static readonly HatchStyle[] Patterns = new HatchStyle[]
			{
				HatchStyle.BackwardDiagonal, HatchStyle.Cross, HatchStyle.ForwardDiagonal, HatchStyle.DiagonalCross,
				HatchStyle.Horizontal, HatchStyle.Vertical, HatchStyle.DottedGrid, HatchStyle.LargeCheckerBoard,
				HatchStyle.SmallConfetti, HatchStyle.Weave, HatchStyle.ZigZag, HatchStyle.Sphere
			};

		/// <summary>
		/// Maps each source Color to its HatchStyle; it only grows until ResetMap.
		/// </summary>
		private Hashtable m_patterns = new Hashtable();

		public Backdrop Translate(Backdrop bk, bool preserveColor)
		{
			// A transparent backdrop is returned as the same instance, not a clone.
			if (bk.Style == BackdropStyle.Transparent)
				return bk;
			Backdrop result = (Backdrop)bk.Clone();
			if (preserveColor)
			{
				object pattern = m_patterns[bk.Color];
				if (pattern == null)
				{
					// The table's size before the insert is the new colour's index: the first
					// colour gets BackwardDiagonal, the second Cross, and the thirteenth gets 12 %
					// 12 = 0, which is BackwardDiagonal again.
					pattern = Patterns[m_patterns.Count%Patterns.Length];
					m_patterns[bk.Color] = pattern;
				}
				result.Style = BackdropStyle.Pattern;
				result.Pattern = (HatchStyle)pattern;
				result.Color = Color.Black;
				result.Color2 = Color.White;
			}
			else
			{
				result.Style = BackdropStyle.Solid;
				result.Color = ToGray(bk.Color);
			}
			return result;
		}

		public Line Translate(Line li, bool preserveColor)
		{
			Line result = (Line)li.Clone();
			// Only fully transparent lines keep their colour; any other alpha becomes opaque
			// black, so a half-transparent line loses its transparency.
			if (li.Color.A != 0)
				result.Color = Color.Black;
			return result;
		}

		public TextStyle Translate(TextStyle ts, bool preserveColor)
		{
			// The style is rebuilt field by field rather than cloned, so any TextStyle property
			// not copied here takes its default.
			TextStyle result = new TextStyle();
			result.Font = ts.Font;
			result.Color = ts.Color.A != 0 ? Color.Black : ts.Color;
			result.MaxWidth = ts.MaxWidth;
			result.MaxHeight = ts.MaxHeight;
			result.Anchor = ts.Anchor;
			result.Align = ts.Align;
			result.Angle = ts.Angle;
			return result;
		}

		public void ResetMap()
		{
			m_patterns.Clear();
		}

		private static Color ToGray(Color color)
		{
			// Luminance uses the weights 0.299, 0.587 and 0.114, and the cast truncates: pure red
			// (255,0,0) gives 76.2, which becomes 76. Alpha is carried over unchanged.
			int level = (int)(0.299*color.R + 0.587*color.G + 0.114*color.B);
			return Color.FromArgb(color.A, level, level, level);
		}
	}
}
