using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Render-side element: knows who handles the mouse over the area it draws, and the 2-D
	/// transform it is drawn under.
	/// </summary>
	internal class ChartElementBase : Charting2.CoreFill
	{
		private IMouseHandler m_mouseHandler;
		private Matrix m_transform;

		public ChartElementBase()
		{
		}

		public IMouseHandler MouseHandler
		{
			get { return m_mouseHandler; }
			set { m_mouseHandler = value; }
		}

		/// <summary>
		/// Extra transform of the element's drawing; null draws it as placed.
		/// </summary>
		public Matrix Transform
		{
			get { return m_transform; }
			set { m_transform = value; }
		}
	}
}
