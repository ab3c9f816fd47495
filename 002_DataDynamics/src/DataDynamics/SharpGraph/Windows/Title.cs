using System.ComponentModel;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A title of the chart, docked at a side of the chart or of a chart area.
	/// </summary>
	public class Title : MouseEnabledComponent, IChartAreaOwner
	{
		private string m_text = string.Empty;
		private ChartArea m_dockArea;
		private DockType m_dockType = DockType.Top;
		private Alignment m_alignment = Alignment.Center;
		private FontInfo m_font;

		public Title()
		{
			Font = new FontInfo();
		}

		public string Text
		{
			get { return m_text; }
			set { m_text = value; NotifyOnAnyPropertyChange(value); }
		}

		public FontInfo Font
		{
			get { return m_font; }
			set { m_font = value; NotifyOnAnyPropertyChange(value); }
		}

		public Alignment Alignment
		{
			get { return m_alignment; }
			set { m_alignment = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// The area the title is docked to; null docks it to the chart.
		/// </summary>
		public ChartArea DockArea
		{
			get { return m_dockArea; }
			set { m_dockArea = value; ((IGraphItem)this).IsDirty = true; }
		}

		public DockType DockType
		{
			get { return m_dockType; }
			set { m_dockType = value; NotifyOnAnyPropertyChange(value); }
		}

		ChartArea IChartAreaOwner.OwnerArea
		{
			get { return m_dockArea; }
		}

		public override object Clone()
		{
			Title clone = (Title)base.Clone();
			clone.Font = (FontInfo)m_font.Clone();
			return clone;
		}

		internal override CoreFill ToCoreObject(int generation)
		{
			TextLabel label = new TextLabel();
			label.Text = m_text;
			label.Alignment = (Rounding)m_alignment;
			label.TextFormat = m_font.ResolveStyle(generation);
			label.MouseHandler = this;
			return label;
		}
	}
}
