/*
 * A smooth curve through a point array, drawn by the device as a cardinal curve with the given
 * tension and line style. The point array is held by reference, so changes to it after assignment
 * show up in the next draw.
 */
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    public sealed class Curve : Shape
    {
        /// <summary>
        /// Default tension given to every new curve.
        /// </summary>
        public const float DEF_TENSION = 0.5F;

        public Curve()
        {
        }

        public Curve( DataDynamics.SharpGraph.Graphics.Line lineStyle, PointF[] pointData )
        {
            LineStyle = lineStyle;
            Points = pointData;
        }

        #region Properties
        public PointF[] Points
        {
            get { return m_pointData; }
            set { m_pointData = value; }
        }

        public DataDynamics.SharpGraph.Graphics.Line LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        public float Tension
        {
            get { return m_tension; }
            set { m_tension = value; }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// A curve needs at least two points; a null or single-point array draws nothing and raises
        /// no error.
        /// </summary>
        protected override void DrawInternal( Device d )
        {
            if (Points != null && Points.Length > 1)
            {
                d.DrawCurve( this.LineStyle, Tension, Points );
            }
        }
        #endregion

        #region Fields

        private DataDynamics.SharpGraph.Graphics.Line m_lineStyle;
        private PointF[] m_pointData;
        private float m_tension = DEF_TENSION;

        #endregion
    }
}
