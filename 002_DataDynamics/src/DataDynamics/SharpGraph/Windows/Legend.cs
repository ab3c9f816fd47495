using System.ComponentModel;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A legend of the chart, docked at a side of the chart or of a chart area.
	/// </summary>
	public class Legend : DrawCustomizableItem, INamedComponent, IChartAreaOwner
	{
		private string m_name = string.Empty;
		private GridLayout m_gridLayout;
		private bool m_dockInsideArea;
		private Alignment m_alignment = Alignment.TopRight;
		private bool m_visible = true;
		private ChartArea m_dockArea;
		private int m_marginX = 5;
		private int m_marginY = 5;
		private DockType m_dockType = DockType.Right;
		private FontInfo m_font;

		public Legend()
		{
			GridLayout = new GridLayout();
			Font = new FontInfo();
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; NotifyOnAnyPropertyChange(value); }
		}

		public GridLayout GridLayout
		{
			get { return m_gridLayout; }
			set { m_gridLayout = value; NotifyOnAnyPropertyChange(value); }
		}

		public FontInfo Font
		{
			get { return m_font; }
			set { m_font = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(false)]
		public bool DockInsideArea
		{
			get { return m_dockInsideArea; }
			set { m_dockInsideArea = value; NotifyOnAnyPropertyChange(value); }
		}

		public Alignment Alignment
		{
			get { return m_alignment; }
			set { m_alignment = value; NotifyOnAnyPropertyChange(value); }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; NotifyOnAnyPropertyChange(value); }
		}

		/// <summary>
		/// The area the legend is docked to; null docks it to the chart.
		/// </summary>
		public ChartArea DockArea
		{
			get { return m_dockArea; }
			set { m_dockArea = value; ((IGraphItem)this).IsDirty = true; }
		}

		public int MarginX
		{
			get { return m_marginX; }
			set { m_marginX = value; NotifyOnAnyPropertyChange(value); }
		}

		public int MarginY
		{
			get { return m_marginY; }
			set { m_marginY = value; NotifyOnAnyPropertyChange(value); }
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
			Legend clone = (Legend)base.Clone();
			clone.GridLayout = (GridLayout)m_gridLayout.Clone();
			clone.Font = (FontInfo)m_font.Clone();
			return clone;
		}

		/// <summary>
		/// The legend box laid out in the grid of the legend, framed in a panel of its own (the
		/// chart finds the box in the panel by its type).
		/// </summary>
		internal override CoreFill ToCoreObject(int generation)
		{
			Legend2 legend = new Legend2();
			legend.Columns = m_gridLayout.Columns;
			legend.ItemsPerColumn = m_gridLayout.Rows;
			legend.TextFormat = m_font.ResolveStyle(generation);
			legend.Border2 = new BorderElement(System.Drawing.Color.Gray, 1);
			ChartElement panel = new ChartElement();
			panel.Container = new LegendLayout(LegendLayout.LegendOrientation.Vertical);
			panel.Container.SetAlignment(legend, LegendLayout.LegendEdge.None);
			panel.Visible = m_visible;
			return panel;
		}
	}
}
