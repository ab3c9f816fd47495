using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Scene element that can be shown or hidden and takes part in the layout: how much it wants
	/// to grow, its preferred size and its share of the free space.
	/// </summary>
	internal abstract class CoreItem : GraphElement
	{
		private bool m_visible = true;
		private bool m_isCreated;

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		/// <summary>
		/// Whether the layout has placed the element.
		/// </summary>
		public bool IsCreated
		{
			get { return m_isCreated; }
		}

		public RectangleF LayoutRect
		{
			get { return m_boundRect; }
		}

		public IMouseHandler HitTestKey
		{
			get { return MouseHandler; }
		}

		public override void SetBoundRect(Device device, RectangleF rc)
		{
			base.SetBoundRect(device, rc);
			m_isCreated = true;
		}

		/// <summary>
		/// Draws the element when it is visible, in the plane it sets up.
		/// </summary>
		public void Render(Device device)
		{
			if (!m_visible)
				return;
			PreparePlaneSettings(device);
			Draw(device);
		}

		protected virtual void PreparePlaneSettings(Device device)
		{
		}

		/// <summary>
		/// The size the element asks the layout for.
		/// </summary>
		public SizeF DesiredSize
		{
			get
			{
				ChartElement element = this as ChartElement;
				return element != null ? element.MeasuredSize : m_boundRect.Size;
			}
		}

		/// <summary>
		/// Share of the free width the element takes, by default its elasticity.
		/// </summary>
		public virtual float ExpandsWidth
		{
			get { return ElasticityX; }
		}

		public virtual float ExpandsHeight
		{
			get { return ElasticityY; }
		}

		public virtual float ElasticityX
		{
			get { return 0f; }
		}

		public virtual float ElasticityY
		{
			get { return 0f; }
		}

		public virtual SizeF PreferredSize
		{
			get { return DesiredSize; }
		}

		public virtual float StartFactor
		{
			get { return 0f; }
		}

		public virtual float EndFactor
		{
			get { return 0f; }
		}
	}
}
