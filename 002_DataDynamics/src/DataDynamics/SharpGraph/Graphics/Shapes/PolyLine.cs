/*
 * A polyline that can be closed into a polygon. When it is closed and has a fill, it is filled
 * first and then stroked. A null LineStyle skips the outline, so a closed fill-only shape is
 * possible.
 */
using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics.Shapes
{
    public class PolyLine : Shape
    {
        public PolyLine()
        {
        }

		public PolyLine( PointF[] points )
		{
			m_points = points;
		}

        #region Properties
		public Backdrop FillStyle
		{
			get { return m_fillStyle; }
			set { m_fillStyle = value; }
		}

        public DataDynamics.SharpGraph.Graphics.Line LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        public PointF[] Points
        {
            get { return m_points; }
            set { m_points = value; }
        }

		/// <summary>
		/// An open polyline is never filled, even when FillStyle is set.
		/// </summary>
		public virtual bool IsClosed
		{
			get { return m_isClosed; }
			set { m_isClosed = value; }
		}
        #endregion

        #region Implementation
        protected override void DrawInternal( Device d )
        {
			// The fill is drawn before the outline so the outline stays visible on top of it.
			if( FillStyle != null && IsClosed )
				d.DrawPolygon( FillStyle, Points );
            if( this.LineStyle != null )
                d.DrawLine( this.LineStyle, Points, IsClosed );
        }
        #endregion

        #region Fields
        private DataDynamics.SharpGraph.Graphics.Line m_lineStyle;
        private PointF[] m_points;
		private Backdrop m_fillStyle;
        private bool m_isClosed = false;
        #endregion
    }
}
