/*
 * A drawable shape that holds a text style, an anchor point, a string and optional outline and
 * fill styles for its box. Drawing hands all five to Device.DrawText unchanged.
 */
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
	/// <summary>
	/// A string placed at an anchor point, optionally in a filled and outlined box.
	/// </summary>
	public class Text : Shape
	{
		private TextStyle m_style;
		private PointF m_anchorPoint;
		private string m_text;
		/// <summary>
		/// The constructor leaves both box styles null; they stay null unless they are set.
		/// </summary>
		private DataDynamics.SharpGraph.Graphics.Line m_boundLineStyle;
		private Backdrop m_boundFillStyle;

		public Text(TextStyle style, PointF anchorPoint, string text)
		{
			m_style = style;
			m_anchorPoint = anchorPoint;
			m_text = text;
		}

		public TextStyle Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		public PointF AnchorPoint
		{
			get { return m_anchorPoint; }
			set { m_anchorPoint = value; }
		}

		public string TextValue
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public DataDynamics.SharpGraph.Graphics.Line BoundLineStyle
		{
			get { return m_boundLineStyle; }
			set { m_boundLineStyle = value; }
		}

		public Backdrop BoundFillStyle
		{
			get { return m_boundFillStyle; }
			set { m_boundFillStyle = value; }
		}

		protected override void DrawInternal(Device d)
		{
			// The fields are passed as held, including nulls for box styles that were never set.
			d.DrawText(m_style, m_anchorPoint, m_text, m_boundLineStyle, m_boundFillStyle);
		}
	}
}
