/*
 * Settings for the symbol drawn at each data point: its style, size, fill, outline and label.
 * Every setter raises a change notification, and the constructor goes through the setters as well.
 * Clone deep-copies the fill, outline and label. ToCoreObject converts the settings into a Marker2
 * for drawing. The marker is visible when either the symbol or the label is shown.
 */
using System.ComponentModel;
using Charting2;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The symbol drawn at each data point, with its label.
	/// </summary>
	public class Marker : DrawCustomizableItem
	{
		/// <summary>
		/// None means no symbol; the marker still counts as visible when its label is.
		/// </summary>
		private MarkerStyle m_style = MarkerStyle.None;
		private int m_size = 10;
		private Backdrop m_backdrop;
		private Line m_line;
		private LabelInfo m_label;

		public Marker()
		{
			// Setting through the properties raises the change notifications during construction
			// too.
			Backdrop = new Backdrop();
			Line = new Line();
			Label = new LabelInfo();
		}

		public MarkerStyle Style
		{
			get { return m_style; }
			set { m_style = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(10)]
		public int Size
		{
			get { return m_size; }
			set { m_size = value; NotifyOnAnyPropertyChange(value); }
		}

		public Backdrop Backdrop
		{
			get { return m_backdrop; }
			set { m_backdrop = value; NotifyOnAnyPropertyChange(value); }
		}

		public Line Line
		{
			get { return m_line; }
			set { m_line = value; NotifyOnAnyPropertyChange(value); }
		}

		public LabelInfo Label
		{
			get { return m_label; }
			set { m_label = value; NotifyOnAnyPropertyChange(value); }
		}

		public override object Clone()
		{
			Marker clone = (Marker)base.Clone();
			// The clone's setters raise notifications too; a fill, outline or label set to null
			// makes Clone throw.
			clone.Backdrop = (Backdrop)m_backdrop.Clone();
			clone.Line = (Line)m_line.Clone();
			clone.Label = (LabelInfo)m_label.Clone();
			return clone;
		}

		internal override CoreFill ToCoreObject(int generation)
		{
			Marker2 marker = new Marker2();
			marker.Symbol = ToSymbol(m_style);
			marker.Size = m_size;
			// The fill alone is null-checked here; a null fill gives a marker without one.
			marker.Fill = m_backdrop == null ? null : (CoreBackdrop)m_backdrop.ToCoreObject(generation);
			// The outline is handed over as this Line instance.
			marker.Border = m_line;
			marker.Visible = m_style != MarkerStyle.None || m_label.Visible;
			// The renderers give every marker its clip; a hidden label has no text.
			marker.Label = m_label.CreatePointLabel(generation);
			// The label object is always built; only its text is cleared when it is hidden.
			if (!m_label.Visible)
				marker.Label.Text = null;
			return marker;
		}

		/// <summary>
		/// Pyramid maps to InvertedTriangle, separately from InvTriangle, which maps to
		/// TriangleDown. None and any style not listed map to None.
		/// </summary>
		private static Marker2.MarkerSymbol ToSymbol(MarkerStyle style)
		{
			switch (style)
			{
				case MarkerStyle.Point: return Marker2.MarkerSymbol.FilledCircle;
				case MarkerStyle.Square: return Marker2.MarkerSymbol.Square;
				case MarkerStyle.Circle: return Marker2.MarkerSymbol.Circle;
				case MarkerStyle.Triangle: return Marker2.MarkerSymbol.TriangleUp;
				case MarkerStyle.InvTriangle: return Marker2.MarkerSymbol.TriangleDown;
				case MarkerStyle.Diamond: return Marker2.MarkerSymbol.Diamond;
				case MarkerStyle.Pyramid: return Marker2.MarkerSymbol.InvertedTriangle;
				case MarkerStyle.Cross: return Marker2.MarkerSymbol.Cross;
				default: return Marker2.MarkerSymbol.None;
			}
		}
	}
}
