using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// How a text is drawn: font, colour, anchor, alignment, angle and size limits (0 = none).
	/// </summary>
	public class TextStyle
	{
		private Font m_font = new Font(FontFamily.GenericSansSerif, 8);
		private Color m_color = Color.Black;
		private int m_maxWidth = 0;
		private int m_maxHeight = 0;
		private TextAnchor m_anchor = TextAnchor.TopLeft;
		private TextAlign m_align = TextAlign.Left;
		private float m_angle = 0f;

		public TextStyle()
		{
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public int MaxWidth
		{
			get { return m_maxWidth; }
			set { m_maxWidth = value; }
		}

		public int MaxHeight
		{
			get { return m_maxHeight; }
			set { m_maxHeight = value; }
		}

		public TextAnchor Anchor
		{
			get { return m_anchor; }
			set { m_anchor = value; }
		}

		public TextAlign Align
		{
			get { return m_align; }
			set { m_align = value; }
		}

		/// <summary>
		/// Rotation in degrees about the anchor point.
		/// </summary>
		public float Angle
		{
			get { return m_angle; }
			set { m_angle = value; }
		}

		/// <summary>
		/// Whether the font draws its lines top to bottom.
		/// </summary>
		public bool IsVertical
		{
			get { return m_font != null && m_font.GdiVerticalFont; }
		}
	}
}
