using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Element of the rendered scene: prepared for a device, placed in a bound rectangle, drawn.
	/// </summary>
	internal abstract class GraphElement : ChartElementBase
	{
		protected RectangleF m_boundRect;

		/// <summary>
		/// Mouse handler whose area is registered while the element draws.
		/// </summary>
		public IMouseHandler RegisteredRedraw
		{
			get { return MouseHandler; }
			set { MouseHandler = value; }
		}

		public abstract void Prepare(Device device);

		protected abstract void draw(Device device);

		public void Draw(Device device)
		{
			draw(device);
		}

		public virtual void SetBoundRect(Device device, RectangleF rc)
		{
			m_boundRect = rc;
		}
	}
}
