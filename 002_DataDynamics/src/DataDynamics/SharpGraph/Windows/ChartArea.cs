using System.ComponentModel;
using Charting2;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A plotting area of the chart: its axes (the standard ones in the order of StandardAxis),
	/// its walls and its 3-D projection.
	/// </summary>
	public class ChartArea : DrawCustomizableItem, INamedComponent
	{
		private string m_name = string.Empty;
		private AxesCollection m_axes;
		private WallRangesCollection m_wallRanges;
		private Projection m_projection;

		public ChartArea()
		{
			Axes = new AxesCollection();
			foreach (StandardAxis standardAxis in System.Enum.GetValues(typeof(StandardAxis)))
			{
				Axis axis = new Axis();
				axis.Name = standardAxis.ToString();
				// The second X and Y axes start hidden, as the view's opposite axes do.
				axis.Visible = standardAxis != StandardAxis.AxisX2 && standardAxis != StandardAxis.AxisY2;
				m_axes.Add(axis);
			}
			WallRanges = new WallRangesCollection();
			Projection = new Projection();
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				if (m_name != value)
				{
					m_name = value;
					NotifyOnAnyPropertyChange(value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxesCollection Axes
		{
			get { return m_axes; }
			set
			{
				m_axes = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WallRangesCollection WallRanges
		{
			get { return m_wallRanges; }
			set
			{
				m_wallRanges = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		public Projection Projection
		{
			get { return m_projection; }
			set
			{
				m_projection = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		public override object Clone()
		{
			ChartArea clone = (ChartArea)base.Clone();
			clone.Axes = (AxesCollection)m_axes.Clone();
			clone.WallRanges = (WallRangesCollection)m_wallRanges.Clone();
			clone.Projection = (Projection)m_projection.Clone();
			return clone;
		}

		/// <summary>
		/// The 3-D view the area is drawn by, with the area's projection.
		/// </summary>
		internal override CoreFill ToCoreObject(int generation)
		{
			Chart3dView view = new Chart3dView();
			view.Projection = m_projection.ProjectionType;
			view.DX = m_projection.ProjectionDX;
			view.DY = m_projection.ProjectionDY;
			view.RotationAngleX = m_projection.VerticalRotation;
			view.RotationAngleY = m_projection.HorizontalRotation;
			// The view draws the standard axes of the area, the ones the series are scaled on.
			view.XAxis = CoreAxis(StandardAxis.AxisX, FillMode.Horizontal, generation);
			view.XAxisOpposite = CoreAxis(StandardAxis.AxisX2, FillMode.Horizontal, generation);
			view.YAxis = CoreAxis(StandardAxis.AxisY, FillMode.Vertical, generation);
			view.YAxisOpposite = CoreAxis(StandardAxis.AxisY2, FillMode.Vertical, generation);
			view.ZAxis = CoreAxis(StandardAxis.AxisZ, FillMode.Depth, generation);
			// Custom axes join the render axis of their parent axis.
			for (int i = (int)StandardAxis.AxisZ + 1; i < m_axes.Count; i++)
				m_axes[i].GetCoreObject(generation);
			// A wall range is a band on the walls of its axis, across the adjacent axes.
			foreach (WallRange range in m_wallRanges)
			{
				if (range.PrimaryAxis == null)
					continue;
				WallLine band = new WallLine();
				band.TargetAxis = (ChartAxis)range.PrimaryAxis.GetCoreObject(generation);
				band.StartValue = range.StartValue;
				band.EndValue = range.EndValue;
				band.Backdrop = range.Backdrop == null ? null : (CoreBackdrop)range.Backdrop.GetCoreObject(generation);
				foreach (AxisBase axis in range.AdjacentAxes)
					band.ChildAxes.Add((ChartAxis)axis.GetCoreObject(generation));
				band.MouseHandler = range;
				view.Overlays.Add(band);
			}
			return view;
		}

		private ChartAxis CoreAxis(StandardAxis index, FillMode direction, int generation)
		{
			AxisBase axis = m_axes[(int)index];
			axis.Direction = direction;
			return (ChartAxis)axis.GetCoreObject(generation);
		}
	}
}
