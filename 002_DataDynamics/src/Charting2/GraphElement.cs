using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	/// Element of the rendered scene: prepared for a device, placed in a bound rectangle, drawn.
	/// </summary>
	internal abstract class GraphElement : ChartElementBase, Charting.IDrawNotifier
	{
		public event Charting.DrawEventHandler PreDraw;

		public event Charting.DrawEventHandler PostDraw;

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

		/// <summary>
		/// Draws the element between its PreDraw and PostDraw events.
		/// </summary>
		public void Draw(Device device)
		{
			if (PreDraw != null)
				PreDraw(this, device);
			draw(device);
			if (PostDraw != null)
				PostDraw(this, device);
		}

		public virtual void SetBoundRect(Device device, RectangleF rc)
		{
			m_boundRect = rc;
		}
	}
}
