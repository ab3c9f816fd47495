/*
 * Extends WinForms mouse data with the chart's hit-test result, the control involved and the
 * pointer position in chart user coordinates. The constructor copies button, clicks, position and
 * wheel delta from the original event. It then maps the device point through the hit area's
 * inverse matrix and transform info.
 */
using System.Windows.Forms;

using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	public sealed class GraphMouseEventArgs : MouseEventArgs
	{
		/// <summary>
		/// Starts at -1 until a caller assigns a count.
		/// </summary>
		private int m_itemCount = -1;
		private Point2d m_userPoint = new Point2d(0,0);
		private Control m_control = null;

        private HitTestResult m_shapeArea = null;

		internal GraphMouseEventArgs(MouseEventArgs e, HitTestResult shapeArea,Control control)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			m_control = control;
			m_shapeArea = shapeArea;

			// The inverse matrix and the transform info are both needed, and if either is null the
			// user point stays at (0,0). shapeArea itself is dereferenced, so it must not be null.
			if(shapeArea.InverseMatrix != null && shapeArea.DrawParams.TransformInfo != null)
			{
				System.Drawing.PointF[]pt = new System.Drawing.PointF[]{ new System.Drawing.PointF(e.X,e.Y) };
				shapeArea.InverseMatrix.TransformPoints(pt);

				Point2d p = shapeArea.DrawParams.TransformInfo.devicePointsToUserPoints(new Point2d(pt[0].X,pt[0].Y));
				m_userPoint = new Point2d(p.X,p.Y);
			}
		}

		public int ItemCount
		{
			get { return m_itemCount; }
			set { m_itemCount = value; }
		}

		public float UserX
		{
			get { return m_userPoint.X; }
			set { m_userPoint.X = value; }
		}

		public float UserY
		{
			get { return m_userPoint.Y; }
			set { m_userPoint.Y = value; }
		}

		public Control Control
		{
			get { return m_control; }
			set { m_control = value; }
		}

        internal HitTestResult ShapeArea
		{
			get { return m_shapeArea; }
			set { m_shapeArea = value; }
		}
	}
}
