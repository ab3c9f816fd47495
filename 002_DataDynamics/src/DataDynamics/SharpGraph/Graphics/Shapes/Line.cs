/*
 * A straight segment between two points, backed by a two-element array that the device receives as
 * an open polyline.
 */
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    public sealed class Line : Shape
    {
        #region Contructors

        public Line( DataDynamics.SharpGraph.Graphics.Line style, PointF startPoint, PointF endPoint )
        {
            Style = style;
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        #endregion

        #region Properties

        public DataDynamics.SharpGraph.Graphics.Line Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        /// <summary>
        /// StartPoint and EndPoint write into the fixed array, so the segment always has exactly
        /// two points.
        /// </summary>
        public PointF StartPoint
        {
            get { return m_arPoints[ 0 ]; }
            set { m_arPoints[ 0 ] = value; }
        }
        
        public PointF EndPoint
        {
            get { return m_arPoints[ 1 ]; }
            set { m_arPoints[ 1 ] = value; }
        }

        #endregion

        #region Implementation

        protected override void DrawInternal(Device d)
        {
            // The false flag keeps the device from closing the path back to the start point.
            d.DrawLine( m_style, m_arPoints, false );
        }
        #endregion

        #region Fields
        private DataDynamics.SharpGraph.Graphics.Line m_style;
        private PointF[] m_arPoints = new PointF[ 2 ];
        #endregion
    }
}
